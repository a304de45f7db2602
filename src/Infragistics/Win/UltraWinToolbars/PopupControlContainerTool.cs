using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

/*
 * These classes are used for displaying a user control on a toolbar.
 */

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Object used for displaying a <see cref="System.Windows.Forms.Control"/> on a toolbar.
    /// </summary>
    /// <seealso cref="UltraToolbar"/>
    /// <seealso cref="ControlContainerUIElement"/>
    /// <seealso cref="PopupControlContainerTool.Control"/>
    /// <seealso cref="PopupControlContainerTool"/>
#if !COMPACT_FRAMEWORK
	[Serializable()]
	[TypeConverter(typeof(PopupControlContainerTool.PopupControlContainerToolConverter))]
#endif
    public class PopupControlContainerTool : PopupControlContainerToolBase, ISerializable
    {
        #region Constructor helpers

        #region PopupControlContainerToolExtraSharedProps class

        private class PopupControlContainerToolExtraSharedProps : SubObjectBase, IControlContainerExtraSharedProps
        {
            #region Member Variables

            private PopupControlContainerTool owningTool = null;

            private Control control = null;
            private String controlName = null;

            private ToolBase toolWithControl = null;

            private bool enabledPreCustomize = false;
            private bool customizing = false;

            private DockStyle? controlDock = DockStyle.None;
            private Size controlSize = Size.Empty;

            #endregion // Member Variables

            #region Constructor

            internal PopupControlContainerToolExtraSharedProps(PopupControlContainerTool owningTool)
            {
                this.owningTool = owningTool;
            }

            #endregion // Constructor

            #region Properties

            #region Control

            public Control Control
            {
                get { return control; }
                set
                {
                    if (value != control)
                    {
                        owningTool.VerifyCanBeModified();

                        if (owningTool.ToolWithContainedControl != null)
                            owningTool.ToolWithContainedControl.SetToolWithContainedControl(false, null);

                        control = value;
                        controlName = ToolbarsManagerUtilities.GetName(control);

                        UltraToolbarsManager toolbarsManager = owningTool.ToolbarsManager;

                        // only set toolWithControl if we are on a toolbarsManager that has already been initialized.
                        // SetToolwithContainedControl will be called for this at initialization.
                        if (control != null && toolbarsManager != null && toolbarsManager.Initialized)
                        {
                            this.ControlDock = control.Dock;
                            this.ControlSize = control.Size;
                            toolbarsManager.InternalSetToolWithControlHelper(owningTool.ToolWithContainedControl, owningTool.SharedProps.RootTool, null);
                        }

						ToolsCollection tools = owningTool.SharedProps.ToolInstances;
						int count = tools.Count;

						for (int i = 0; i < count; i++)
						{
							if (tools[i].IsOnBackStage == false)
								continue;

							// if the tool is open on the backstage, refresh its menu list
							PopupControlContainerTool popupControlContainerTool = tools[i] as PopupControlContainerTool;
							bool toolIsOpen = popupControlContainerTool.IsOpen;
							if (toolIsOpen)
							{
								toolbarsManager.Ribbon.ApplicationMenu2010.BackStageManager.RefreshMenuList();
								break;
							}
						} 
						
                        this.owningTool.CallNotifyPropChange(PropertyIds.Control);
                    }
                }
            }

            #endregion Control

            #region ControlName

            internal string ControlName
            {
                get
                {
                    // return the name that we store unless we use the one on the
                    // cached control.
                    if (control != null)
                        return ToolbarsManagerUtilities.GetName(control);

                    return this.controlName;
                }
                set
                {
                    if (value != null && value.Length == 0)
                        value = null;

                    if (value != this.controlName)
                    {
                        owningTool.VerifyCanBeModified();

                        this.controlName = value;
                        this.SyncControlWithName(false);
                    }
                }
            }

            #endregion ControlName

            #region ToolWithControl

            internal ToolBase ToolWithControl
            {
                get
                {
                    if (null == this.toolWithControl)
                        return null;

                    if (null == ToolbarsManagerUtilities.GetParent(this.Control))
                        return null;

                    return this.toolWithControl;
                }

                set
                {
                    if (value != this.toolWithControl)
                    {
                        this.toolWithControl = value;
                    }
                }
            }

            #endregion ToolWithControl

            #region ControlDock
            internal DockStyle? ControlDock
            {
                get { return this.controlDock; }
                set { this.controlDock = value; }
            }
            #endregion //ControlDock

            #region ControlSize
            internal Size ControlSize
            {
                get { return this.controlSize; }
                set { this.controlSize = value; }
            }
            #endregion //ControlSize
            #endregion Properties

            #region Methods

            /// <summary>
            /// Invoked when an XP style embeddable editor should go into customize mode
            /// </summary>
            internal void OnCustomizeModeBegin()
            {
                if (customizing || null == this.control)
                    return;

                if (this.owningTool.ToolbarsManagerInControl != null
                        && this.owningTool.ToolbarsManagerInControl.IsDesignMode)
                    return;

				this.customizing = true;
                this.enabledPreCustomize = this.control.Enabled;
                this.control.Enabled = false;
            }

            /// <summary>
            /// Invoked when an XP style embeddable editor should come out of customize mode
            /// </summary>
            internal void OnCustomizeModeEnd()
            {
                if (!this.customizing)
                    return;

                this.customizing = false;

                if (this.control != null)
                    this.control.Enabled = this.enabledPreCustomize;
            }

            /// <summary>
            /// Updates the contained control from the control name control property
            /// </summary>
            /// <param name="allowUpdateControlName"></param>
            /// <returns></returns>
            public bool SyncControlWithName(bool allowUpdateControlName)
            {
                // if we don't have a control name, then null out the contained control
                // property unless we were passed true for the 'allowUpdate' flag.
                if (controlName == null)
                {
                    if (allowUpdateControlName)
                    {
                        if (this.Control != null)
                            this.controlName = ToolbarsManagerUtilities.GetName(this.Control);
                    }
                    else
                        this.Control = null;

                    return true;
                }

                // if we have a control name, try to find the cached control if any
                // (or use the cached one if valid).
                if (control != null && ToolbarsManagerUtilities.GetName(control) == controlName)
                    return true;

                UltraToolbarsManager mgr = this.owningTool.ToolbarsManager;

                if (mgr != null && mgr.Initialized)
                {
                    Control c = mgr.GetControlFromName(this.controlName);

                    if (c != null)
                    {
                        this.Control = c;
                        return true;
                    }
                }

                this.Control = null;

                return false;
            }
            #endregion Methods
        }

        #endregion PopupControlContainerToolExtraSharedProps class

        #endregion Constructor helpers

        #region Base Class Overrides

        #region Customization Mode

        /// <summary>
        /// Invoked when toolbar or toolbar manager enters customize mode.
        /// </summary>
        protected internal override void OnCustomizeModeBegin()
        {
            this.ExtraSharedProps.OnCustomizeModeBegin();
        }

        /// <summary>
        /// Invoked when toolbar or toolbars manager comes out of customize mode.
        /// </summary>
        protected internal override void OnCustomizeModeEnd()
        {
            this.ExtraSharedProps.OnCustomizeModeEnd();
        }

        #endregion Customization Mode

        #region Initialize

        /// <summary>
        /// Used by the UltraToolbarManager. Do not call directly.
        /// </summary>
        /// <param name="parentCollection">Parent collection for this tool.</param>
        protected internal override void Initialize(ToolsCollectionBase parentCollection)
        {
            base.Initialize(parentCollection);

            ControlContainerUtilities.InitializeControl(this, this.controlName);
        }

        #endregion // Initialize

        #region InitializeFrom

        /// <summary>
        /// Initializes this tool from the specified source tool.
        /// </summary>
        /// <param name="sourceTool">Tool to copy the settings from.</param>
        /// <param name="cloneNewInstance">True if a new instance is being cloned.</param>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            base.InitializeFrom(sourceTool, cloneNewInstance);

            PopupControlContainerTool sourceContainerTool = sourceTool as PopupControlContainerTool;

            if (sourceContainerTool != null)
                this.controlName = sourceContainerTool.controlName;
        }

        #endregion // InitializeFrom

        #region IsControlContainer

        /// <summary>
        /// Indicates whether the tool is for displaying a user control. Popup control containers, 
        /// labels and emebeddable field controls are control containers.
        /// </summary>
        public override bool IsControlContainer { get { return true; } }

        #endregion // IsControlContainer

        #region IsContainedControlShared

        /// <summary>
        /// Indicates whether the contained control is shared between the tool instances.
        /// </summary>
        protected internal override bool IsContainedControlShared
        {
            get { return true; }
        }

        #endregion // IsContainedControlShared

        #region OnToolbarManagerDisposing

        internal override void OnToolbarManagerDisposing()
        {
            ControlContainerUtilities.OnToolbarManagerDisposing(this);

            base.OnToolbarManagerDisposing();
        }

        #endregion // OnToolbarManagerDisposing

        #region SyncControlAfterLoad

        internal override void SyncControlAfterLoad()
        {
            this.SyncControlWithName();

            base.SyncControlAfterLoad();
        }

        #endregion // SyncControlAfterLoad

        #region ToolWithContainedControl

        /// <summary>
        /// Retrieves the tool containing the specified control.
        /// </summary>
        protected internal override ToolBase ToolWithContainedControl
        {
            get { return ExtraSharedProps.ToolWithControl; }
        }

        /// <summary>
        /// Sets ToolWithContainedControl using the internal property. This is done instead of
        /// using the public property since the public property modifications throw exceptions
        /// when called once the manager has been initialized.
        /// </summary>
        /// <param name="tool">The tool for the ToolWithContainedControl</param>
        protected internal override void InternalSetToolWithContainedControl(ToolBase tool)
        {
            ExtraSharedProps.ToolWithControl = tool;
        }

        #endregion ToolWithContainedControl

        #region UIRole

        #region UIRoleOnMenus

        /// <summary>
        /// Specifies the appearance of the popup control container when displayed on a menu.
        /// </summary>
        public override UIRole UIRoleOnMenus
        {
            get
            {
                return StyleUtils.GetRole(this.ToolbarsManagerInControl,
                    StyleUtils.Role.MenuItemPopupControlContainer);
            }
        }

        #endregion // UIRoleOnMenus

        #region UIRoleOnRibbonGroups

        /// <summary>
        /// Specifies the appearance of the popup control container when displayed on a toolbar in a ribbon group.
        /// </summary>
        public override UIRole UIRoleOnRibbonGroups
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManagerInControl;
                return manager == null ? null :
                    StyleUtils.GetRole(manager,
                    StyleUtils.Role.RibbonGroupItemPopupControlContainer);
            }
        }

        #endregion // UIRoleOnRibbonGroups

        #region UIRoleOnToolbars

        /// <summary>
        /// Specifies the appearance of the popup control container when displayed on a toolbar.
        /// </summary>
        public override UIRole UIRoleOnToolbars
        {
            get
            {
                return StyleUtils.GetRole(this.ToolbarsManagerInControl,
                    StyleUtils.Role.ToolbarItemPopupControlContainer);
            }
        }

        #endregion UIRoleOnToolbars

        #endregion // UIRole

        #endregion Base Class Overrides

        #region Member Variables

        private string controlName = null;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Key to be associated with this tool.</param>
        public PopupControlContainerTool(string key)
            : base(key)
        {
        }

        #region Deserializing Constructor

		// When an object is marked as serializeable, this constructor gets called to deserialize the object that was
		// serialized.  When an object is serialized, base information for each object in the inheritance chain down to
		// MarshalByRefObject is serialized
#if !COMPACT_FRAMEWORK
        /// <param name="info">Object containing serialized data</param>
        /// <param name="context">Source of the serialized data</param>
        protected PopupControlContainerTool(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEnumerator siEnum = info.GetEnumerator();
            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;
                switch (entry.Name)
                {
                    case "Control":

                        this.controlName = (string)Utils.DeserializeProperty(entry, typeof(string), this.controlName);
                        break;
                }
            }
        }
#endif

        #endregion Deserializing Constructor

        #endregion Constructor

        #region Properties

        #region Public Properties

        #region ControlContainerTool_strings

		#region Control
        /// <summary>
        /// Control to be displayed.
        /// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> To associate a control with the tool at runtime, set the 
		/// <see cref="UltraToolbarsManager.LoadControlDelegate"/> property on the manager.</para>
		/// </remarks>
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_PopupControlContainerTool_P_Control")]
#if !COMPACT_FRAMEWORK
		[TypeConverter("Infragistics.Win.UltraWinToolbars.Design.ContainerToolControlConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
#endif
        public override Control Control
        {
            get { return this.ExtraSharedProps.Control; }
            set
            {
                this.ExtraSharedProps.ControlDock = value != null ? value.Dock : null;

                if (ControlContainerUtilities.SetControl(this, this.ExtraSharedProps, value) == true)
                    this.controlName = null;
                else
                {
                    if (value == null)
                    {
                        // If the control has a name (ControlName property) and we are resetting the control, 
                        // reset the contained control property back to it's original value.
                        if (controlName != null && this.ToolbarsManager.ForceControlNameToExtraSharedProps)
                            this.ExtraSharedProps.ControlName = controlName;
                    }
                }
            }
        }

        /// <summary>
        /// Called internally to determine whether to serialize the control property
        /// </summary>
        /// <returns></returns>
		protected bool ShouldSerializeControl()
        {
            return this.IsRootTool ? ControlContainerTool.ShouldSerializeControlReference(this) : false;
        }

        /// <summary>
        /// Resets the contained control property to its default value (null).
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetControl()
        {
            this.ExtraSharedProps.Control = null;
        }

		#endregion // Control

		#region ControlName

		/// <summary>
		/// Returns or sets the unique identifier (<see cref="Control.Name"/>) for a control. The name determines which control to return from the <see cref="UltraToolbarsManager.LoadControlDelegate"/>.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> To associate a control with the tool at runtime, set the 
		/// <see cref="UltraToolbarsManager.LoadControlDelegate"/> property on the manager.</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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
		/// Returns / sets whether the <see cref="ControlName"/> should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeControlName()
		{
			// The control should have priority over the control name so
			// we should only serialize the name if we don't serialize the
			// control.
			//
			return	this.IsRootTool && this.ExtraSharedProps.ControlName != null &&
					this.ShouldSerializeControl() == false;
		}

		#endregion // ControlName

		#endregion ControlContainerTool_strings

		#region Reset

		/// <summary>
		/// Resets properties to their default values.
		/// </summary>
		public	override void Reset()
		{
			this.ResetControl();
		}
		#endregion Reset

		#region SyncControlWithName

		internal void SyncControlWithName()
		{
			ControlContainerUtilities.SyncControlWithName( this, this.ExtraSharedProps );
		}

		#endregion // SyncControlWithName

		#region ResizeControlToFillArea
		internal bool ResizeControlToFillArea(Rectangle fillArea)
		{
			Control contained = this.Control;

			if (contained == null)
				return false;

			PopupControlContainerToolExtraSharedProps sharedProps = this.ExtraSharedProps;

			// initialize the value if necessary
			if (sharedProps != null && sharedProps.ControlDock == null)
				sharedProps.ControlDock = contained.Dock;

			if (sharedProps.ControlDock == DockStyle.Fill)
			{
				contained.Dock = DockStyle.None;
				contained.Location = fillArea.Location;
				Size size = fillArea.Size;
				// compensate for the back stage header size
				size.Height -= this.ToolbarsManager.Ribbon.ApplicationMenu2010.BackStageHeaderHeight;
				contained.Size = size;
				return true;
			}

			return false;
		}
		#endregion //ResizeControlToFillArea

		#region GetDockedSize
		internal Size? GetDockedSize()
		{
			if (this.Control == null)
				return null;

			PopupControlContainerToolExtraSharedProps sharedProps = this.ExtraSharedProps;

			if (sharedProps.ControlDock == null || sharedProps.ControlDock != DockStyle.Fill)
				return null;

			// return empty size since we should use the size of the contained if possible
			return Size.Empty;
		}
		#endregion //GetDockedSize

		#region GetControlSize
		internal Size GetControlSize()
		{
			return this.ExtraSharedProps.ControlSize;
		}
		#endregion //GetControlSize


		#region Clone
		/// <summary>
		/// Used by the UltraToolbarsManager. Can be overridden by classes that subclass ToolBase.
		/// </summary>
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			PopupControlContainerTool tool = new PopupControlContainerTool(Key);
			tool.InitializeFrom(this, cloneNewInstance);

			return tool;
		}
		#endregion // Clone

		#region DefaultAccessibleRole
		/// <summary>
		/// Returns the default accessible role
		/// </summary>
		protected override System.Windows.Forms.AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return System.Windows.Forms.AccessibleRole.ButtonDropDown;
			}
		}
		#endregion // DefaultAccessibleRole

		#region GetObjectData
		/// <summary>
		/// Method required by ISerialzable
		/// </summary>
		/// <param name="info">Object containing data to be serialized</param>
		/// <param name="context">Target of the serialization</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected	override	void	GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeControl())
				Utils.SerializeProperty(info, "Control",
				ToolbarsManagerUtilities.GetName(this.Control));
			else if (this.ShouldSerializeControlName())
				Utils.SerializeProperty(info, "Control", this.ControlName);
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		#endregion // GetObjectData

		#endregion Public Properties

		#region Private/Internal Properties

		#region ExtraSharedProps

        /// <summary>
        /// Returns a count of extra shared properties this control container tool requires.
        /// The owning object adjusts the index passed to GetExtraSharedProps/SetExtraSharedProps
        /// based on the count returned from this property. This implementation calls into the
        /// bese class implementation to determine the number of extra shared props in the base 
        /// class and adds one to it.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected override int ExtraSharedPropsCount
        {
            get { return base.ExtraSharedPropsCount + 1; }
        }

        private PopupControlContainerToolExtraSharedProps ExtraSharedProps
        {
            get
            {
                PopupControlContainerToolExtraSharedProps sharedProps =
                    this.GetExtraSharedProps(base.ExtraSharedPropsCount)
                    as PopupControlContainerToolExtraSharedProps;

                if (sharedProps == null)
                {
                    if ( null != this.SharedProps.RootTool )
                        sharedProps = new PopupControlContainerToolExtraSharedProps(this.SharedProps.RootTool as PopupControlContainerTool);
                    else
                        sharedProps = new PopupControlContainerToolExtraSharedProps(this);

                    this.SetExtraSharedProps(sharedProps, base.ExtraSharedPropsCount);
                }

                return sharedProps;
            }
        }
        #endregion ExtraSharedProps

        #endregion //Private/Internal Properties

        #endregion Properties

        #region ControlContainerToolConverter class

        /// <summary>
        /// Custom TypeConverter to provide designer support for the PopupControlContainerTool class.
        /// </summary>
        public class PopupControlContainerToolConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Determines whether this converter is able to convert an object to the 
            /// specified type.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // this TypeConverter will only handle conversion to an InstanceDescriptor type.
                // all other conversions will be performed by default converter.
                if (typeof(InstanceDescriptor).Equals(destinationType))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Performs the required conversion.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (typeof(InstanceDescriptor).Equals(destinationType))
                {
                    ConstructorInfo constructorInfo = typeof(PopupControlContainerTool).GetConstructor(new Type[] { typeof(string) });

                    PopupControlContainerTool tool = (PopupControlContainerTool)value;
                    return new InstanceDescriptor(constructorInfo, new object[] { tool.Key }, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        } 
        #endregion // ControlContainerToolConverter class
    }

    abstract public class PopupControlContainerToolBase : TearawayToolBase
    {
        #region Private Members
        private AppearanceHolder serializedPopupAppearanceHolder = null;
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="key">The key for the tool.</param>
        protected PopupControlContainerToolBase(string key) : base(key)
        { }

        #region Deserializing Constructor

		// When an object is marked as serializeable, this constructor gets called to deserialize the object that was
		// serialized.  When an object is serialized, base information for each object in the inheritance chain down to
		// MarshalByRefObject is serialized
#if !COMPACT_FRAMEWORK
        /// <param name="info">Object containing serialized data</param>
        /// <param name="context">Source of the serialized data</param>
        protected PopupControlContainerToolBase(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            SerializationInfoEnumerator siEnum = info.GetEnumerator();
            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;
                switch (entry.Name)
                {
                    case "PopupAppearance":

                        this.serializedPopupAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.serializedPopupAppearanceHolder);
                        break;
                }
            }
        }
#endif

        #endregion //Deserializing Constructor

        #endregion // Constructor

        #region Nested Classes

        #region PopupControlContainerToolBaseSharedProps
        private class PopupControlContainerToolBaseSharedProps : SubObjectBase
		{
			#region Private Variables

			private PopupControlContainerToolBase owningTool;
			internal AppearanceHolder popupAppearanceHolder = null;

			#endregion Private Variables

			#region Constructor

			internal PopupControlContainerToolBaseSharedProps( PopupControlContainerToolBase owningTool )
			{
				this.owningTool = owningTool;
			}
			#endregion Constructor

			#region Methods

			#region OnDispose

			/// <summary>
			/// Called when an object is being disposed.
			/// </summary>
			protected override void OnDispose()
			{
				if (null != this.popupAppearanceHolder)
				{
					this.popupAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.popupAppearanceHolder = null;
				}

                this.owningTool = null;

                base.OnDispose();
			}
			#endregion // OnDispose

			#endregion Methods 

			#region Properties

			#region PopupAppearance

			internal AppearanceBase PopupAppearance
			{
				get
				{
					if (null == this.popupAppearanceHolder)
					{
						this.popupAppearanceHolder = new AppearanceHolder();
						this.popupAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.popupAppearanceHolder, this.owningTool.ToolbarsManager );

					return this.popupAppearanceHolder.Appearance;
				}

				set
				{
					if (null == this.popupAppearanceHolder || !this.popupAppearanceHolder.HasAppearance ||
						value != this.popupAppearanceHolder.Appearance)
					{
						if (null == this.popupAppearanceHolder)
						{
							this.popupAppearanceHolder = new AppearanceHolder();
							this.popupAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
						}

						ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.popupAppearanceHolder, this.owningTool.ToolbarsManager );

						this.popupAppearanceHolder.Appearance = value;
						this.owningTool.CallNotifyPropChange(PropertyIds.PopupAppearance);
					}
				}
			}

			#endregion //PopupAppearance

			#region HasPopupAppearance

			internal bool HasPopupAppearance
			{
				get
				{
					if (this.popupAppearanceHolder != null)
						return this.popupAppearanceHolder.HasAppearance;

					return false;
				}
			}

			#endregion //HasPopupAppearance

			#region ShouldSerializePopupAppearance

			internal bool ShouldSerializePopupAppearance()
			{
				if (this.HasPopupAppearance)
					return this.popupAppearanceHolder.ShouldSerialize();

				return false;
			}

			#endregion //ShouldSerializePopupAppearance

			#region ResetPopupAppearance

			internal void ResetPopupAppearance()
			{
				if (this.HasPopupAppearance)
				{
					this.popupAppearanceHolder.Reset();
					this.owningTool.CallNotifyPropChange(PropertyIds.PopupAppearance);
				}
			}

			#endregion //ResetPopupAppearance

			#endregion Properties
		}
		#endregion // PopupControlContainerToolBaseSharedProps

		#endregion // Nested Classes

		#region Base Class Overrides

        #region CalculateLogicalSizeOfToolInstance

        /// <summary>
        /// Used by the Tab Groups sizing manager. 
        /// </summary>
        protected internal override System.Drawing.Size CalculateLogicalSizeOfToolInstance()
        {
            Size minSize = new Size(0, 0);
            Size prefSize = new Size(0, 0);

            if (this.ShowAsDropDownControl == true)
            {
                UltraToolbarBase toolBase = this.OwningToolbarInternal;

                if (toolBase.TearawayToolOwnerInternal != null)
                {
                    if (this.Control != null)
                    {
                        if (this.IsVertical == true)
                        {
                            Size size = this.Control.Size;
                            return new Size(size.Height, size.Width);
                        }

                        return this.Control.Size;
                    }
                    else
                        return this.DefaultSize;
                }
            }

            return base.CalculateLogicalSizeOfToolInstance();
        }

        #endregion // CalculateLogicalSizeOfToolInstance

        #region CreateMenuAgent

        /// <exclude />
        [StrongNameIdentityPermission(SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
        internal override Infragistics.Win.UltraWinToolbars.MenuAgentBase CreateMenuAgent()
        {
            return new PopupControlContainerAgent(this.ToolBeingDisplayed);
        }

        #endregion // CreateMenuAgent

        #region GetObjectData

        /// <summary>
        /// Method required by ISerialzable
        /// </summary>
        /// <param name="info">Object containing data to be serialized</param>
        /// <param name="context">Target of the serialization</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if (this.ShouldSerializePopupAppearance())
                Utils.SerializeProperty(info, "PopupAppearance", this.ExtraSharedProps.popupAppearanceHolder);
        }

        #endregion // GetObjectData

        #region GetToolbarUIElement

        /// <summary>
        /// Returns the user interface element for this tool instance.
        /// </summary>
        /// <param name="tool">Tool for which the <see cref="UIElement"/> is being created.</param>
        /// <param name="parentElement">Parent element for the UIElement.</param>
        /// <param name="previousElement">Existing UIElement for the tool.</param>
        /// <param name="drawAsActive">Pass true if the parent element is active, or else false.</param>
        /// <param name="drawAsPressed">Pass true if the tool is pressed, or else false.</param>
        /// <returns>UIElement for the tool.</returns>
        protected internal override UIElement GetToolbarUIElement(
            ToolBase tool,
            UIElement parentElement,
            UIElement previousElement,
            bool drawAsActive,
            bool drawAsPressed)
        {
            if (this.ShowAsDropDownControl == true)
            {
                ControlContainerUIElement cuiElement = null;

                if (previousElement != null
                    && previousElement.GetType() == typeof(ControlContainerUIElement))
                {
                    cuiElement = previousElement as ControlContainerUIElement;
                }

                if (cuiElement == null)
                {
                    cuiElement = new ControlContainerUIElement(
                        parentElement, tool, this.Control);
                }
                else
                {
                    cuiElement.InitializeElement(tool, this.Control);
                }

                return cuiElement;
            }

            return base.GetToolbarUIElement(
                tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }

        /// <summary>
        /// Returns the Type of the user interface element that this tool uses.
        /// </summary>
        /// <returns>Type of the user interface element that this tool uses.</returns>
        protected internal override System.Type GetToolbarUIElementType()
        {
            if (this.ShowAsDropDownControl == true)
            {
                return typeof(ControlContainerUIElement);
            }

            return base.GetToolbarUIElementType();
        }

        #endregion GetToolbarUIElement

        #region Initialize

        /// <summary>
        /// Used by the UltraToolbarManager. Do not call directly.
        /// </summary>
        /// <param name="parentCollection">Parent collection for this tool.</param>
        protected internal override void Initialize(ToolsCollectionBase parentCollection)
        {
		    base.Initialize(parentCollection);

            // After deserialization, hook into the appearance's property change earlier than the
            // container toolbar. This allows us to verify tearaway state prior to the
            // container toolbar's InvokeItemSettingsChanged method.
            if (this.serializedPopupAppearanceHolder != null)
            {
                this.ExtraSharedProps.popupAppearanceHolder = this.serializedPopupAppearanceHolder;
                this.ExtraSharedProps.popupAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.serializedPopupAppearanceHolder = null;
            }

            // Set the collections on appearanceHolders that were being serialized.  Used to set
            // collections lazily because we didn't have an UltraToolbarsManager object ready.
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

            if (toolbarsManager != null)
            {
                if (this.ExtraSharedProps.popupAppearanceHolder != null)
                    this.ExtraSharedProps.popupAppearanceHolder.Collection = toolbarsManager.Appearances;
            }
        }

		#endregion Initialize

        #region IsControlContainer

        /// <summary>
        /// Indicates whether the tool is for displaying a user control.
        /// </summary>
        public override bool IsControlContainer { get { return true; } }

        #endregion // IsControlContainer

        #region OnDispose

        /// <summary>
        /// Called when object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            if (null != this.ExtraSharedProps && null != this.ExtraSharedProps.popupAppearanceHolder)
            {
                this.ExtraSharedProps.popupAppearanceHolder.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.ExtraSharedProps.popupAppearanceHolder = null;
            }

            base.OnDispose();
        }

        #endregion // OnDispose

        #region OnPopupToolbarCreated

        /// <summary>
        /// Invoked when the popup toolbar is created.
        /// </summary>
        protected override void OnPopupToolbarCreated()
        {
            PopupToolbar.Settings.AllowDockTop = DefaultableBoolean.False;
            PopupToolbar.Settings.AllowDockBottom = DefaultableBoolean.False;
            PopupToolbar.Settings.AllowDockLeft = DefaultableBoolean.False;
            PopupToolbar.Settings.AllowDockRight = DefaultableBoolean.False;
        }

        #endregion OnPopupToolbarCreated

        #region OnSubObjectPropChanged

        /// <summary>
        /// Invoked when a property of a sub object has changed.
        /// </summary>
        /// <param name="propChange">The structure that encapsulates the inner details of the PropChanged operation.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            if (HasPopupAppearance && propChange.Source == this.ExtraSharedProps.popupAppearanceHolder.RootAppearance)
                this.NotifyPropChange(PropertyIds.PopupAppearance, propChange);
            else
                base.OnSubObjectPropChanged(propChange);
        }

        #endregion OnSubObjectPropChanged

        #region OnTearawayToolbarCreated

        /// <summary>
        /// Invoked when a tearaway toolbar has been created
        /// </summary>
        protected override void OnTearawayToolbarCreated()
        {
            TearawayToolbar.Settings.AllowDockTop = DefaultableBoolean.False;
            TearawayToolbar.Settings.AllowDockBottom = DefaultableBoolean.False;
            TearawayToolbar.Settings.AllowDockLeft = DefaultableBoolean.False;
            TearawayToolbar.Settings.AllowDockRight = DefaultableBoolean.False;
        }

        #endregion OnTearawayToolbarCreated

        #region Reset

        /// <summary>
        /// Resets properties to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.ResetPopupAppearance();
        }

        #endregion // Reset

        #region SyncControlAfterLoad

        internal override void SyncControlAfterLoad()
        {
            if (this.ToolWithContainedControl == null)
                ToolbarsManager.InternalSetToolWithControlHelper(null, this, null);

            base.SyncControlAfterLoad();
        }

        #endregion // SyncControlAfterLoad

        #endregion Base Class Overrides

        #region Properties

        #region Public Properties

        #region PopupAppearance

        /// <summary>
        /// Used to specify the appearance of a control container with an elliptical popup image special appearance (<see cref="AppearanceData.ImageBackgroundSpecialAppearance"/>).
        /// </summary>
        /// <remarks>
        /// In order for the elliptical popup image to appear around a control container tool, its <b>PopupAppearance</b> has to be set to an appearance that has its 
        /// <see cref="AppearanceData.ImageBackgroundSpecialAppearance"/> set to <b>EllipticalPopupImage.</b> 
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PopupControlContainerToolBase_P_PopupAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase PopupAppearance
        {
            get
            {
                return this.ExtraSharedProps.PopupAppearance;
            }
            set
            {
                this.ExtraSharedProps.PopupAppearance = value;
            }
        }

        /// <summary>
        /// Indicates whether the tool has its popup appearance set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPopupAppearance
        {
            get { return this.ExtraSharedProps.HasPopupAppearance; }
        }

        #region ShouldSerializePopupAppearance

        /// <summary>
        /// Called internally to determine whether the popup appearance property should be serialized.
        /// </summary>
        /// <returns></returns>
		protected bool ShouldSerializePopupAppearance()
        {
            return this.IsRootTool ? this.ExtraSharedProps.ShouldSerializePopupAppearance( ) : false;
        }

        #endregion //ShouldSerializePopupAppearance

        #region ResetPopupAppearance

        /// <summary>
        /// Resets the popup appearance. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPopupAppearance()
        {
            this.ExtraSharedProps.ResetPopupAppearance();
        }

        #endregion //ResetPopupAppearance

        #endregion //PopupAppearance

        #endregion //Public Properties

        #region Non-Public Properties

        #region ShowAsDropDownControl

        internal bool ShowAsDropDownControl
        {
            get
            {
                if (this.OwnerIsToolbarInternal == true)
                {
                    ToolBase toolBase = this.OwningToolbarInternal.TearawayToolOwnerInternal;

                    if (toolBase != null)
                    {
                        if (toolBase is PopupMenuTool)
                            return false; // this is a menu item

                        if (this.OwningToolbarInternal.ToolbarType == ToolbarType.Tearaway
                            || toolBase.OwnerIsToolbarsManager == true
                            // The MergePlaceholderTool should be drawn as a dropdown tool just as if it
                            // weren't merged.
                            || toolBase is MdiMergePlaceholderTool)
                            return true; // this is a menu or tearaway

                        if (this.IsSameLogicalTool(toolBase))
                            return true; // this is a tearaway
                    }
                }

                return false;
            }
        }

        #endregion //ShowAsDropDownControl

        #region CleanupForMerge

        internal void CleanupForMerge()
        {
            if (false == this.IsContainedControlShared)
                return;

            this.RemoveMenuAgent();

            // Also empty out the popup toolbar since we are going to recreate it after
            // clearing out the agent to make sure we don't clear our the tools collection
            // of the agents that we recreate in the popup toolbar.
            //
            if (this.HasPopupToolbar)
            {
                this.PopupToolbar.Tools.ClearInternal();
                this.ReattachPopupToolbarOnMerge(null);
            }
        }

        #endregion // CleanupForMerge

        #region ExtraSharedProps

        /// <summary>
        /// Returns a count of extra shared properties this control container tool requires.
        /// The owning object adjusts the index passed to GetExtraSharedProps/SetExtraSharedProps
        /// based on the count returned from this property. This implementation calls into the
        /// bese class implementation to determine the number of extra shared props in the base 
        /// class and adds one to it.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        protected override int ExtraSharedPropsCount
        {
            get { return base.ExtraSharedPropsCount + 1; }
        }

        private PopupControlContainerToolBase.PopupControlContainerToolBaseSharedProps ExtraSharedProps
        {
            get
            {
                PopupControlContainerToolBase.PopupControlContainerToolBaseSharedProps sharedProps =
                    this.GetExtraSharedProps(base.ExtraSharedPropsCount)
                    as PopupControlContainerToolBase.PopupControlContainerToolBaseSharedProps;

                if (sharedProps == null)
                {
                    if ( null != this.SharedProps.RootTool )
                        sharedProps = new PopupControlContainerToolBase.PopupControlContainerToolBaseSharedProps( this.SharedProps.RootTool as PopupControlContainerToolBase );
                    else
                        sharedProps = new PopupControlContainerToolBase.PopupControlContainerToolBaseSharedProps(this);

                    this.SetExtraSharedProps(sharedProps, base.ExtraSharedPropsCount);
                }

                return sharedProps;
            }
        }

        #endregion ExtraSharedProps

        #region DefaultDropDownArrowStyle

        /// <summary>
        /// Overridden. Returns default drop down style for PopupControlContainerTool.
        /// </summary>
        protected override DropDownArrowStyle DefaultDropDownArrowStyle
        {
            get
            {
                return this.IsOnBackStage ? DropDownArrowStyle.Standard : DropDownArrowStyle.Segmented;
            }
        } 
        #endregion //DefaultDropDownArrowStyle

        #endregion Non-Public Properties

        #endregion Properties
    }
}
