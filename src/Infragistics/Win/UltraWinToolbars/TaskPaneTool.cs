using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TaskPaneTool Class

	/// <summary>
	/// Represents a tool that displays a UltraPanel in an UltraTaskPaneToolbar.
	/// </summary>
	/// <seealso cref="UltraToolbarsManager.Tools"/>
	[Serializable]
	[TypeConverter(typeof(TaskPaneTool.TaskPaneToolConverter))]
	public class TaskPaneTool : ToolBase, ISerializable
	{
		#region Private Members

		private TaskPaneToolExtraSharedProps serializedProps;
		private string controlName;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TaskPaneTool"/> class.
		/// </summary>
		/// <param name="key">The string key of the tool.</param>
		/// <seealso cref="ToolsCollection.Add(string)"/>
		/// <seealso cref="ToolsCollection.Add(string, string)"/>
		public TaskPaneTool(string key) : base(key)
		{
		}

		#endregion // Constructor

		#region Constructor used for Deserialization

		/// <summary>
		/// Initializes a new instance of the <b>TaskPaneTool</b> class during deserialization.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see>.</param>
		/// <param name="context">The context (<see cref="StreamingContext"/>) for the action.</param>
		protected TaskPaneTool(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Entries are matched by name, so their order in the stream does not matter and
			// unknown names are skipped. Values go into SerializedProps because the tool has no
			// owning collection yet, and Initialize later copies them into the shared props.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;

				switch (entry.Name)
				{
					case "Control":
						// The control name is kept on the tool rather than in the shared props,
						// because the control can only be looked up once the tool has been
						// initialized with a toolbars manager.
						this.controlName = (string)Utils.DeserializeProperty(entry, typeof(string), this.controlName);
						break;
					case "HeaderCaption":
						this.SerializedProps.headerCaption = (string)Utils.DeserializeProperty(entry, typeof(string), this.SerializedProps.headerCaption);
						break;
					case "ResizeMode":
						this.SerializedProps.resizeMode = (TaskPaneToolResizeMode)Utils.DeserializeProperty(entry, typeof(TaskPaneToolResizeMode), this.SerializedProps.resizeMode);
						break;
					case "AutoActivateControl":
						this.SerializedProps.autoActivateControl = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.SerializedProps.autoActivateControl);
						break;
				}
			}
		}

		#endregion Constructor used for Deserialization

		#region Properties

		#region Public Properties

		#region AutoActivateControl

		/// <summary>
		/// Returns or sets a value that specifies whether the child control should be automatically activated when displayed in an <see cref="UltraDockableWindow"/>.  The default value is False.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this to true will automatically call Activate() on the child control when it is displayed in an <see cref="UltraDockableWindow"/>.  If more than one child control in the UltraDockableWindow has its AutoActivateControl set to true, the first one will be activated.</p>
		/// </remarks>
		/// <seealso cref="UltraTaskPaneToolbar.AutoActivateControl"/>
		[LocalizedDescription("LD_TaskPaneTool_P_AutoActivateControl")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AutoActivateControl
		{
			get
			{
				return this.ExtraSharedProps.AutoActivateControl;
			}

			set
			{
				this.ExtraSharedProps.AutoActivateControl = value;
			}
		}

		/// <summary>
		/// Returns true if AutoActivateControl property is to be persisted.
		/// </summary>
		protected internal bool ShouldSerializeAutoActivateControl()
		{
			// Only the root tool persists this setting, so instances that share the props are not
			// written more than once. The same rule applies to the other ShouldSerialize methods.
			return this.IsRootTool && DefaultableBoolean.Default != this.ExtraSharedProps.AutoActivateControl;
		}

		/// <summary>
		/// Resets the AutoActivateControl property to its default value.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoActivateControl()
		{
			this.AutoActivateControl = DefaultableBoolean.Default;
		}

		#endregion // AutoActivateControl

		#region HeaderCaption

		/// <summary>
		/// Returns or sets the caption of the button displayed in the optional header of the UltraDockableWindow displaying this tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">An <see cref="UltraDockableWindow"/> has an optional header area displaying the caption of the tool being displayed in the UltraDockableWindow. This header area can contain tool buttons as well which are available in UltraDockableWindow's <see cref="UltraDockableWindow.HeaderButtons"/> collection. If this optional header caption is null, then UltraDockableWindow tries to resolve the caption via ToolbarsManager's following resolution mechanism.</p>
		/// <p class="body">Resolving the HeaderCaption of an UltraDockableWindow is done by checking the following properties in order until a non-null value is found: <see cref="HeaderCaption"/> of each tool in the UltraDockableWindow's collection of displayed tools, followed by the following properties of the owner toolbar of the displayed tools:  <see cref="UltraTaskPaneToolbar.ToolbarHeaderText"/>, <see cref="UltraTaskPaneToolbar.CaptionAreaText"/> and  <see cref="DockableWindow.Text"/>.</p>
		/// </remarks>
		[LocalizedDescription("LD_TaskPaneTool_P_HeaderCaption")]
		[Localizable(true)]
		[LocalizedCategory("LC_Appearance")]
		public string HeaderCaption
		{
			get
			{
				return this.ExtraSharedProps.HeaderCaption;
			}

			set
			{
				this.ExtraSharedProps.HeaderCaption = value;
			}
		}

		/// <summary>
		/// Returns true if HeaderCaption property is to be persisted.
		/// </summary>
		protected internal bool ShouldSerializeHeaderCaption()
		{
			return this.IsRootTool && null != this.ExtraSharedProps.HeaderCaption;
		}

		/// <summary>
		/// Resets the HeaderCaption property to its default value.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderCaption()
		{
			this.HeaderCaption = null;
		}

		#endregion // HeaderCaption

		#endregion Public Properties

		#region Internal Properties

		internal UltraTaskPaneToolbar OwningTaskPaneToolbar
		{
			get
			{
                // The tool's owner is either a toolbar, in which case its tearaway owner tool is
                // used, or a menu. The task pane toolbar is then found through that owner.
                ToolBase tearawayTool = this.OwnerIsToolbarInternal
                      ? this.OwningToolbarInternal.TearawayToolOwnerInternal
                      : this.OwningMenuInternal;

                ToolBase tool = tearawayTool;

				// The result is null unless that owner tool sits on a toolbar that belongs to a
				// task pane toolbar.
				return null != tool && tool.OwnerIsToolbarInternal && null != tool.OwningToolbarInternal.OwningTaskPaneToolbar ? 
					tool.OwningToolbarInternal.OwningTaskPaneToolbar : null;
			}
		}
		
		#endregion // Internal Properties

		#region ResizeMode


		#region ResizeMode

        /// <summary>
        /// Returns or sets a value which determines how the child control is sized in relation to the <see cref="UltraDockableWindow"/> when the docked window is resized.
        /// </summary>
        /// <remarks>
        /// <p class="body">The default value for the ResizeMode property is determined by the <see cref="UltraTaskPaneToolbar.ToolResizeMode"/> property of the owning <see cref="UltraTaskPaneToolbar"/>.</p>
        /// <seealso cref="UltraTaskPaneToolbar.ToolResizeMode"/>
        /// <seealso cref="TaskPaneToolResizeMode"/>
        /// </remarks>
        [LocalizedDescription("")]
		[LocalizedCategory("LC_Behavior")]
		public TaskPaneToolResizeMode ResizeMode
		{
			get
			{
				return this.ExtraSharedProps.ResizeMode;
			}

			set
			{
				this.ExtraSharedProps.ResizeMode = value;
			}
		}

		/// <summary>
		/// Returns true if ResizeMode property is to be persisted.
		/// </summary>
		protected internal bool ShouldSerializeResizeMode() 
		{
			return this.IsRootTool && TaskPaneToolResizeMode.Default != this.ExtraSharedProps.ResizeMode;
		}

		/// <summary>
		/// Resets the ResizeMode property to its default value.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetResizeMode()
		{
			this.ResizeMode = TaskPaneToolResizeMode.Default;
		}

		#endregion // ResizeMode

        #region ResizeModeResolved

        /// <summary>
        /// Returns the resolved ResizeMode.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TaskPaneToolResizeMode ResizeModeResolved
		{
			get
			{
				// An explicit per-tool mode always takes priority. Next comes an owning toolbar's
				// ToolResizeMode, but only when that value is non-default, which is what its
				// ShouldSerialize check reports.
				if (TaskPaneToolResizeMode.Default != this.ResizeMode)
					return this.ResizeMode;

				// If the resize mode is default then check to see if the owning toolbar has its ToolResizeMode set
				// to something and if so, return that. Otherwise return AutoSizeBothDimensions.
				//
				if ( null != this.OwningTaskPaneToolbar && this.OwningTaskPaneToolbar.ShouldSerializeToolResizeMode( ) )
					return this.OwningTaskPaneToolbar.ToolResizeMode;

				// This is the fallback when neither the tool nor its owning toolbar specifies a
				// mode.
				return TaskPaneToolResizeMode.AutoSizeBothDimensions;
			}
		}

		#endregion // ResizeModeResolved

		#endregion // ResizeMode

		#region SerializedProps

		/// <summary>
		/// These props are created lazily and are used only during deserialization, before the tool
		/// has a shared props slot. Initialize copies them over and then sets the field back to
		/// null.
		/// </summary>
		private TaskPaneToolExtraSharedProps SerializedProps
		{
			get
			{
				if (this.serializedProps == null)
					this.serializedProps = new TaskPaneToolExtraSharedProps(this);
				
				return this.serializedProps;
			}
		}

		#endregion // SerializedProps

		#region ExtraSharedProps

		/// <summary>
		/// Returns the number of extra shared property objects used by this tool.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				return base.ExtraSharedPropsCount + 1;
			}
		}

		private TaskPaneToolExtraSharedProps ExtraSharedProps
		{
			get
			{
				// The slot index equals the base class's count, so this tool's props occupy the
				// one extra slot that ExtraSharedPropsCount adds.
				TaskPaneToolExtraSharedProps props = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as TaskPaneToolExtraSharedProps;

				if (null == props)
				{
					// When the props are created lazily, they are owned by the root tool if one
					// exists, so change checks and notifications go through the root tool for
					// every instance.
					if (null != this.SharedProps.RootTool)
						props = new TaskPaneToolExtraSharedProps(this.SharedProps.RootTool as TaskPaneTool);
					else
						props = new TaskPaneToolExtraSharedProps(this);

					this.SetExtraSharedProps(props, base.ExtraSharedPropsCount);
				}

				return props;
			}
		}

		#endregion // ExtraSharedProps
		
		#endregion // Properties

		#region Methods

		#region Internal Methods

		internal void OnControlSet()
		{
			// Nothing is reparented while the manager is missing, not yet initialized, or still
			// loading. SyncControlAfterLoad runs after loading.
			if (null == this.ToolbarsManager || !this.ToolbarsManager.Initialized || this.ToolbarsManager.Loading)
				return;

			foreach (ToolBase t in this.SharedProps.ToolInstances)
			{
				ToolBase tool = t.ToolBeingDisplayed;

				if (tool.OwningToolbar is UltraTaskPaneToolbar)
				{					
					UltraTaskPaneToolbar toolbar = (UltraTaskPaneToolbar)tool.OwningToolbar;

					// Only the instance that is currently selected in its pane has its control
					// reparented. The other instances pick the control up when they are selected.
					if (toolbar.SelectedTaskPaneTool == tool)
						toolbar.EnsureSelectedToolControlIsParented(  );
				}
			}
		}

		internal void SyncControlWithName()
		{
			ControlContainerUtilities.SyncControlWithName( this, this.ExtraSharedProps );
		}

		private void SynchronizeVisibleSetting()
		{
			ControlContainerUtilities.SynchronizeVisibleSetting( this, this.ExtraSharedProps, typeof( Infragistics.Win.Pager.UltraPagerContentControl ), false );
		}

		#endregion // Internal Methods

		#region Base Class Overrides

		internal override void AddMenuItems(ToolBase tool, MenuItemsCollection menuItems, MenuItemBase[] oldMenuItems)
		{
            MenuItemBase newMenuItem = new TaskPaneToolMenuItem(tool);

			menuItems.Add( newMenuItem );

        }

		/// <summary>
		/// Creates a copy of this <b>TaskPaneTool</b>.
		/// </summary>
		/// <param name="cloneNewInstance">If true, the tool is cloned for inclusion as an instance tool in a <see cref="ToolsCollectionBase"/>.</param>
		/// <returns>A copy of this <b>TaskPaneTool</b>.</returns>
		/// <seealso cref="ToolBase.InitializeFrom"/>
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			TaskPaneTool newInstance = new TaskPaneTool(this.Key);

			newInstance.InitializeFrom(this, cloneNewInstance);

			return newInstance;
		}

		/// <summary>
		/// Returns value of AccessibleRole property for this object
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.None;
			}
		}

        /// <summary>
        /// Returns the string that specifies the default action description of the object
        /// </summary>
        protected override string DefaultAction
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the default value for whether multiple instances of the tool are allowed.
		/// </summary>
		protected internal override bool DefaultAllowMultipleInstances
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the default value for whether the tool is shown in the customizer.
		/// </summary>
		protected internal override bool DefaultShowInCustomizer
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the type of the tool UIElement.
		/// </summary>
		/// <returns>The type of the tool UIElement for the tool.</returns>
		protected internal override Type GetToolbarUIElementType()
		{
			return null;
		}

		/// <summary>
		/// Returns a value that determines whether a tool instance is visible on menus.
		/// </summary>
		/// <seealso cref="ToolBase.IsVisibleOnToolbar"/>
		/// <seealso cref="ToolBase.IsVisibleOnMenus"/>
		protected internal override bool IsVisibleOnMenus
		{
			get
			{
				return true;
			}
		}

		internal override bool IsVisibleOnToolbar(UltraToolbarBase toolbar)
		{
			// This tool only appears on toolbars that belong to a task pane toolbar, even though
			// IsVisibleOnToolbars is false.
			return null != toolbar && null != toolbar.OwningTaskPaneToolbar;
		}

		/// <summary>
		/// Returns a value that determines whether a tool instance is visible on toolbars or not.
		/// </summary>
		/// <seealso cref="ToolBase.IsVisibleOnToolbar"/>
		/// <seealso cref="ToolBase.IsVisibleOnMenus"/>
		/// <seealso cref="ToolBase.IsVisibleOnVerticalToolbars"/>
		protected internal override bool IsVisibleOnToolbars
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a value that determines whether a tool instance is visible on vertical toolbars or not.
		/// </summary>
		/// <seealso cref="ToolBase.IsVisibleOnToolbar"/>
		/// <seealso cref="ToolBase.IsVisibleOnMenus"/>
		/// <seealso cref="ToolBase.IsVisibleOnToolbars"/>
		protected internal override bool IsVisibleOnVerticalToolbars
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Notification method called when a shortcut key is pressed.
		/// </summary>
		protected internal override void OnShortcutKeyPressed()
		{
			// A shortcut key acts like a click, so it activates the pane.
			this.OnToolClick();
		}

		/// <summary>
		/// Raises the SubObjectPropChanged event. Derived classes can override this method to perform additional processing.
		/// </summary>
		/// <param name="propChange">PropChangeInfo object associated with the event.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			base.OnSubObjectPropChanged(propChange);

			// Any change to a sub-object can affect visibility, so the control's visible state is
			// resynchronized after the base handling.
			this.SynchronizeVisibleSetting();
		}

		internal override void OnToolbarManagerDisposing()
		{
			ControlContainerUtilities.OnToolbarManagerDisposing( this );

			base.OnToolbarManagerDisposing();
		}

		internal override void SyncControlAfterLoad()
		{
			// The control is resolved from its name before the base post-load step runs.
			this.SyncControlWithName();
			base.SyncControlAfterLoad ();
		}

		/// <summary>
		/// Returns the role used when the tool is displayed on menus.
		/// </summary>
		public override UIRole UIRoleOnMenus
		{
			get
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemTaskPane);
			}
		}

		/// <summary>
		/// Returns the role used when the tool is displayed on ribbon groups.
		/// </summary>
		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the role used when the tool is displayed on toolbars.
		/// </summary>
		public override UIRole UIRoleOnToolbars
		{
			get
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemButton);
			}
		}

		#endregion // Base Class Overrides

		/// <summary>
		/// This method is called when a tool is clicked. This method does not raise the <see cref="UltraToolbarsManager.ToolClick"/> event but it does result in the raising of the <see cref="UltraToolbarsManager.ToolClick"/> event.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is called when a tool is clicked. Every instance of a tool has a corresponding UI element associated where all of the user interaction takes place. When a user clicks this UI element it calls the OnToolClick method of the tool this UI element is displaying.</p>
		/// </remarks>
		protected internal override void OnToolClick()
		{
			// Always use the main tool when activating the pane.
			//
			TaskPaneTool tool = this;

			// When the tool is owned by the manager, the click is redirected to the first visible
			// instance, either the tool itself or the tool underlying it, because only that
			// instance has a task pane to activate.
			if ( this.OwnerInternal is UltraToolbarsManager )
			{
				foreach ( ToolBase t in this.SharedProps.ToolInstances )
				{
					ToolBase tb = t is TaskPaneTool ? t : t.UnderlyingTool;

					if ( tb is TaskPaneTool && ((TaskPaneTool)tb).VisibleResolved )
					{
						tool = (TaskPaneTool)tb;
						break;
					}
				}
			}

			UltraTaskPaneToolbar taskPaneToolbar = tool.OwningTaskPaneToolbar;

			// When the chosen tool is not in a task pane toolbar, the click does nothing.
			if ( null != taskPaneToolbar )
				taskPaneToolbar.OnTaskPaneToolClick( tool );
		}

		/// <summary>
		/// Raises the VisibleChanged event
		/// </summary>
		protected internal override void OnVisibleChanged()
		{
			// The control's visibility is updated before VisibleChanged is raised, so handlers see
			// the control in its new state.
			this.SynchronizeVisibleSetting();
			
			base.OnVisibleChanged();
		}

		#region Control

		/// <summary>
		/// Returns or sets the <see cref="Control"/> that will be displayed on a <see cref="UltraTaskPaneToolbar"/> associated with this tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">You must derive a new class from <see cref="Infragistics.Win.UltraWinDock.DockableControlPane"/> and place all the items you wish to display within a <see cref="UltraTaskPaneToolbar"/> on that class.</p>
		/// <p class="body">A Control that contains no child controls will not cause an items to appear on a <see cref="UltraTaskPaneToolbar"/>.</p>
		/// </remarks>
		[LocalizedDescription("LD_ControlContainerTool_P_Control")]
		[LocalizedCategory("LC_Data")]
		[TypeConverter("Infragistics.Win.UltraWinToolbars.Design.ContainerToolControlConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override System.Windows.Forms.Control Control
		{
			get
			{
				// The visible setting is resynchronized on every read, so the control's visibility
				// follows the tool's visibility.
				this.SynchronizeVisibleSetting();
				return this.ExtraSharedProps.Control;
			}

			set
			{
				// Instead of disallowing setting the control for child tools, pass the buck
				// to the main tool so that it results shared behavior between the tool instances.
				//
				if ( ControlContainerUtilities.SetControl( this, this.ExtraSharedProps, value ) )
					this.controlName = null;
			}
		}

		/// <summary>
		/// Returns true if Control property is to be persisted.
		/// </summary>
		protected bool ShouldSerializeControl()
		{
			return this.IsRootTool && ControlContainerTool.ShouldSerializeControlReference( this );
		}

		/// <summary>
		/// Resets the Control property to its default value.
		/// </summary>		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetControl()
		{
			this.ExtraSharedProps.Control = null;
		}

		#endregion // Control

		#region ControlName

		/// <summary>
		/// Returns or sets the name of the control to where this item will forward the docking and mouse up events.
		/// </summary>
		/// <remarks>
		/// <p class="body">See the remarks section of the <see cref="Control"/> property for more information.</p>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Browsable( false )]
		public string ControlName
		{
			get
			{
				return this.ExtraSharedProps.ControlName;
			}

			set
			{
				this.ExtraSharedProps.ControlName = value;
			}
		}

		/// <summary>
		/// Called by code generation to determine whether or not to persist the ControlName property.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		protected bool ShouldSerializeControlName()
		{
			// The name is written only when the control reference itself is not, so at most one
			// "Control" entry is emitted.
			return this.IsRootTool && null != this.ExtraSharedProps.ControlName && ! this.ShouldSerializeControl( );
		}

		#endregion // ControlName

		#region IsControlContainer

		/// <summary>
		/// Indicates if this unknown derived type supports the Control property. 
		/// This can be used to determine if casting the instance to ControlContainerTool is safe.
		/// </summary>
		/// <remarks>
		/// <p class="body">Typically there is an association between ControlContainerTool and ControlContainerToolUIElement.
        /// However, a tool may expose a <see cref="ToolBase.Control"/> but it might not be a
        /// ControlContainerTool derived tool. For example, the TaskPaneTool
		/// derives from ToolBase and not ControlContainerTool, yet it still implements the protected ToolbaseOverrides.
		/// In that situation this member should return true. This can be used to find those instances
		/// where casting the tool to ControlContainerTool is not safe.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsControlContainer
		{
			get 
			{
				return true;
			}
		}
		#endregion // IsControlContainer

		#region IsContainedControlShared

		/// <summary>
		/// Returns true if the same control is exposed through multiple tools.
		/// </summary>
		protected internal override bool IsContainedControlShared
		{
			get { return true; }
		}

		#endregion // IsContainedControlShared

		#region ToolWithContainedControl

		/// <summary>
		/// Retrieves the tool that exposes a the specified Control.
		/// </summary>		
		protected internal override ToolBase ToolWithContainedControl
		{
			get { return this.ExtraSharedProps.ToolWithControl; }
		}

		/// <summary>
		/// Called to set the tool that exposes a contained control.
		/// </summary>
		/// <param name="tool">Tool that exposes a contained control.</param>
		protected internal override void InternalSetToolWithContainedControl(ToolBase tool)
		{
			this.ExtraSharedProps.ToolWithControl = tool;
		}

		#endregion ToolWithContainedControl

		#region Initialize

		/// <summary>
		/// Initializes the tool when it is added to a tools collection.
		/// </summary>
		/// <param name="parentCollection">The collection the tool belongs to.</param>
		protected internal override void Initialize(ToolsCollectionBase parentCollection) 
		{
			base.Initialize (parentCollection);

			#region Serialized Props

			// This step runs after base.Initialize, so ExtraSharedProps can resolve to the shared
			// slot. The fields are assigned directly, which skips VerifyCanBeModified and the
			// change notifications while loading.
			if (null != this.serializedProps)
			{
				this.ExtraSharedProps.headerCaption = this.serializedProps.headerCaption;
				this.ExtraSharedProps.resizeMode = this.serializedProps.resizeMode;
				this.ExtraSharedProps.autoActivateControl = this.serializedProps.autoActivateControl;

				this.serializedProps = null;
			}

			#endregion // Serialized Props

			// The name that was read during deserialization is passed on here, after the shared
			// props are in place.
			ControlContainerUtilities.InitializeControl( this, this.controlName );
		}

		/// <summary>
		/// Initializes an inheriting member from the instance of the TaskPaneTool class it is being created from.
		/// </summary>
		/// <param name="sourceTool">The ToolBase instance from which initialization is being done.</param>		
		/// <param name="cloneNewInstance">If true, the tool is cloned for inclusion as an instance tool in a <see cref="ToolsCollectionBase"/>.</param>
		/// <seealso cref="ToolBase.Clone"/>
		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			// A source that is not a TaskPaneTool still gets the base initialization, but it has
			// no task pane settings to copy.
			if ( null == sourceTool || !(sourceTool is TaskPaneTool) )
				return;

			// Settings are copied whenever the new instance has shared props of its own; an
			// instance for a tools collection shares the source's and needs no copy.
			if (!cloneNewInstance || this.SharedProps != sourceTool.SharedProps)
			{
				this.ExtraSharedProps.headerCaption = ((TaskPaneTool)sourceTool).ExtraSharedProps.HeaderCaption;
				this.ExtraSharedProps.resizeMode = ((TaskPaneTool)sourceTool).ExtraSharedProps.resizeMode;
				this.ExtraSharedProps.autoActivateControl = ((TaskPaneTool)sourceTool).ExtraSharedProps.autoActivateControl;
				this.controlName = ((TaskPaneTool)sourceTool).controlName;
			}
		}

		/// <summary>
		/// Provides an implementation of the <see cref="ISerializable"/> interface.
		/// </summary>
		/// <param name="info">The 
		/// <see cref="System.Runtime.Serialization.SerializationInfo"/> 
		/// to populate with data.
		/// </param>
		/// <param name="context">The <see cref="StreamingContext"/> for the operation.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			base.GetObjectData(info, context);

			// Both branches use the "Control" key, so the deserialization constructor reads back a
			// name in either case.
			if (this.ShouldSerializeControl())
			{
				Utils.SerializeProperty( info, "Control", ToolbarsManagerUtilities.GetName( this.Control ) );
			}
			else if (this.ShouldSerializeControlName())
				Utils.SerializeProperty( info, "Control", this.ControlName );

			if (this.ShouldSerializeHeaderCaption())
				Utils.SerializeProperty(info, "HeaderCaption", this.HeaderCaption);

			if (this.ShouldSerializeResizeMode())
				Utils.SerializeProperty(info, "ResizeMode", this.ResizeMode);

			if (this.ShouldSerializeAutoActivateControl())
				Utils.SerializeProperty(info, "AutoActivateControl", this.AutoActivateControl);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		#endregion Initialize

		#endregion Methods

		#region TaskPaneToolConverter Class

		/// <summary>
		/// Type converter for the <see cref="TaskPaneTool"/> class.
		/// </summary>
		public class TaskPaneToolConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determines if the tool can be serialized to a specific format in code.
			/// </summary>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the tool to a specific format in code.
			/// </summary>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					// Get the constructor
					System.Reflection.ConstructorInfo ci = typeof(TaskPaneTool).GetConstructor(new Type[] {typeof(string)});
					// The designer recreates the tool from its key alone. The other settings are
					// persisted as separate properties.
					TaskPaneTool tool = (TaskPaneTool)value;

					// return an instance descriptor to create out tool
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {tool.Key}, false);
				}

				return base.ConvertTo (context, culture, value, destinationType);
			}
		}

		#endregion

		#region TaskPaneToolExtraSharedProps Class

		/// <summary>
		/// These settings are shared by every instance of the tool through the extra shared props
		/// slot. Their setters route modify checks and change notifications through owningTool.
		/// </summary>
		private class TaskPaneToolExtraSharedProps : SubObjectBase, IControlContainerExtraSharedProps
		{
			private TaskPaneTool owningTool;
			private Control control;
			private string controlName;
			private ToolBase toolWithControl;

			internal string headerCaption;
			internal TaskPaneToolResizeMode resizeMode = TaskPaneToolResizeMode.Default;
			internal DefaultableBoolean autoActivateControl = DefaultableBoolean.Default;

			internal TaskPaneToolExtraSharedProps(TaskPaneTool owningTool) 
			{
				this.owningTool = owningTool;
			}

			internal DefaultableBoolean AutoActivateControl
			{
                get
				{
					return this.autoActivateControl;
				}
				set
				{
					// Assigning the same value does nothing: there is no modify check and no
					// notification. The other setters in this class follow the same rule.
					if (value != this.autoActivateControl)
					{
						this.owningTool.VerifyCanBeModified();

						this.autoActivateControl = value;
                        this.owningTool.CallNotifyPropChange( PropertyIds.AutoActivateControl );
					}
				}
			}

			public Control Control
			{
                get
                {
                    return this.control;
                }
				set
				{
					if ( value != this.control )
					{
						this.owningTool.VerifyCanBeModified();

						this.control = value;

						// The name is taken from the new control, so ControlName and Control stay
						// consistent, and a null control gives the name the value GetName returns
						// for null.
						this.controlName = ToolbarsManagerUtilities.GetName( this.control );
						this.owningTool.CallNotifyPropChange( PropertyIds.Control );

						// If the tool is displayed in a task pane toolbar, make sure the
						// selected tool's control is parented again.
						//
						this.owningTool.OnControlSet();
					}
				}
			}

			internal string ControlName
			{
				get
				{
					// A control that is set takes priority over the stored name, so renaming the
					// control shows up here without having to update controlName.
					if ( null != this.control )
						return ToolbarsManagerUtilities.GetName( this.control );

					return this.controlName;
				}
				set
				{
					// An empty string is treated the same as null, so both mean "no name" and the
					// value is only written to the serialized data when a real name is present.
					if ( null != value )
						value = value.Length == 0 ? null : value;

					if ( value != this.controlName )
					{
						this.owningTool.VerifyCanBeModified();

						this.controlName = value;
						// Passing false means a null name clears Control instead of taking its
						// name from the current control, so clearing the name also detaches the
						// control.
						this.SyncControlWithName( false );
					}
				}
			}

			/// <summary>
			/// Indicates the text to display as the caption in the header window associated
			/// with the child control of this task pane tool.
			/// </summary>
			internal string HeaderCaption
			{
				get
				{
					return this.headerCaption;
				}
				set
				{
					if ( value != this.headerCaption )
					{
						this.owningTool.VerifyCanBeModified( );

						this.headerCaption = value;
						this.owningTool.CallNotifyPropChange( PropertyIds.HeaderCaption );
					}
				}
			}

			internal TaskPaneToolResizeMode ResizeMode
			{
				get
				{
					return this.resizeMode;
				}

				set
				{
					if ( value != this.resizeMode )
					{
						this.owningTool.VerifyCanBeModified();

						this.resizeMode = value;
						this.owningTool.CallNotifyPropChange( PropertyIds.ResizeMode );
					}
				}
			}

			internal ToolBase ToolWithControl
			{
				get
				{
					// A null cached tool returns null right away, without touching the control.
					if ( null == this.toolWithControl )
						return null;

					// Accessing the control's parent can fail when the toolbars manager
					// has been disposed. In such cases, return the cached value.
					//
					if ( null != this.Control )
					{
						try
						{
							// A control with no parent is not hosted by any tool at the moment, so
							// null is returned even though a tool is cached.
							if ( null == this.Control.Parent )
								return null;
						}
						catch
						{
						}
					}

					// This line is also reached when reading Parent throws, so a failed read
					// returns the cached tool instead of failing.
					return this.toolWithControl;
				}
				set
				{
					if ( value != this.toolWithControl )
						this.toolWithControl = value;
				}
			}

			/// <summary>
			/// Synchronizes the control obtained through this tool's <see cref="Control"/> property with the <see cref="ControlName"/>.
			/// </summary>
			/// <returns>Returns true if the control is synchronized sucessfully with the <see cref="ControlName"/> otherwise returns false.</returns>
			public bool SyncControlWithName( bool allowUpdateControlName )
			{
				// Name wasn't specified. Use the control as the control.
				//
				if ( null == this.controlName )
				{
					// The true mode keeps an existing control and records its name. The false mode
					// treats a null name as a request to drop the control.
					if ( allowUpdateControlName )
					{
						if ( null != this.Control )
							this.controlName = ToolbarsManagerUtilities.GetName( this.Control );
					}
					else
						this.Control = null;

					return true;
				}

				// If Control property was set and the Control.Name is same as ControlName, then
				// don't search for the control referred to by ControlName as such a search could
				// result in losing of all the contained controls.
				//
				if ( null != this.control && ToolbarsManagerUtilities.GetName( this.control ) == this.controlName )
					return true;

				// Find a control with operatable the specified name and set this.Control equalt to that.
				//
				UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
				// A lookup is only possible once the manager is initialized. Before then,
				// execution falls through and Control is cleared, and the method returns false.
				if ( null != manager && manager.Initialized )
				{
					Control ctl = manager.GetControlFromName( this.controlName );

					if ( null != ctl )
					{
						this.Control = ctl;
						return true;
					}
				}

				// Control with the specified name was not found.
				//
				this.Control = null;
				return false;
			}
		}

		#endregion // TaskPaneToolExtraSharedProps Class
	}

	#endregion // TaskPaneTool Class
}
