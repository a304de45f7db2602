using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;

using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Specifies an abstract base class for providing layout management functionality for a <see cref="Control"/>'s children.
	/// </summary>
	[Designer("Infragistics.Win.Misc.Design.ControlLayoutManagerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[ProvideProperty("MinimumSize", typeof(Control))]
	[ProvideProperty("PreferredSize", typeof(Control))]
	[ProvideProperty("IncludeInLayout", typeof(Control))]
    [DefaultProperty("ContainerControl")]
	[ToolboxItemFilter( "System.Windows.Forms", ToolboxItemFilterType.Allow )]
	public abstract class ControlLayoutManagerBase : UltraComponentBase, IExtenderProvider, Infragistics.Win.Layout.ILayoutContainer, ISupportInitialize
	{
		#region Private Members

		private IContainer container;
		private bool isInitializing;
		private Hashtable controls;
		private bool isDisposing;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private Layout.LayoutManagerBase layoutManager;
		private Control containerControl;
		private Margins margins;
		private int layoutSuspendedCount;
		private bool isLayoutPending;
		internal const string BaseRegistryKey = "Software\\Infragistics\\Misc";
		private Layout.ILayoutContainer layoutContainer;
		private Control tempControlBeingRemoved;
		internal bool suspendAutoCreationOfConstraints;
		private IServiceProvider serviceProvider;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlLayoutManagerBase"/> class.
		/// </summary>
		/// <param name="container">The container instance that the new instance will be added to.</param>
		protected ControlLayoutManagerBase( IContainer container ) : base()
		{
			this.container = container;

			if ( this.container != null )
				this.container.Add( this );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlLayoutManagerBase"/> class.
		/// </summary>
		protected ControlLayoutManagerBase() : this( null )
		{
		}

		#endregion // Constructors

		#region Base Class Overrides

		#region Dispose

		/// <summary>
		/// Releases the resources used by this instance and unhooks the container control.
		/// </summary>
		/// <param name="disposing">True if managed resources should be released.</param>
		protected override void Dispose( bool disposing )
		{
			// Clearing the container during dispose unhooks its events. The isDisposing flag is
			// set first so that code reacting to the change can tell it is a dispose.
			if ( disposing )
			{
				this.isDisposing = true;
				this.ContainerControl = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region ContainerControl

		/// <summary>
		/// Gets/sets a reference to the <see cref="Control"/> containing other controls whose layout needs to be managed.
		/// </summary>
		/// <value>The <see cref="Control"/> containing other controls whose layout needs to be managed.</value>
		[DefaultValue( null )]
		[Editor( "Infragistics.Win.Misc.Design.LayoutControlContainerTypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )]
		[TypeConverter( typeof( Infragistics.Win.Misc.Design.LayoutControlContainerTypeConverter ) )]
		[LocalizedCategory( "LC_Layout" )]
		[LocalizedDescription( "LD_ControlLayoutManagerBase_P_ContainerControl" )]
		public Control ContainerControl
		{
			get
			{
				return this.containerControl;
			}
			set
			{
				if ( this.containerControl != value )
				{
					this.SetContainerControl(value);
				
					this.NotifyPropChange( ControlLayoutManagerPropertyIds.ContainerControl );
				}
			}
		}

		#endregion // ContainerControl

		#region Margins

		/// <summary>
		/// Gets the container control's margins.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[LocalizedDescription( "LD_ControlLayoutManagerBase_P_Margins" )]
		[LocalizedCategory( "LC_Layout" )]
		public Margins Margins
		{
			get
			{
				// Margins are created on first access and hooked so that their changes trigger a
				// layout. HasMargins and ShouldSerializeMargins read the field so that they do not
				// create margins.
				if ( null == this.margins )
				{
					this.margins = new Margins( 0, 0, 0, 0, true );
					// add our OnSubObjectPropChanged as a listener
					this.margins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.margins;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="Margins"/> have been specified for this instance.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasMargins
		{
			get
			{
				return null != this.margins;
			}
		}
		
		/// <summary>
		/// Indicates whether the <see cref="Margins"/> need to be serialized.
		/// </summary>
		protected internal bool ShouldSerializeMargins()
		{
			return ( null == this.margins ) ? false : this.margins.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Margins"/> to their default settings.
		/// </summary>
		public void ResetMargins()
		{
			if ( null != this.margins )
				this.margins.Reset();
		}

		#endregion Margins

		#region IsLayoutSuspended

		/// <summary>
		/// Gets a value indicating whether the layout is in the suspended state.
		/// </summary>
		/// <remarks>
		/// <p class="body">To suspend layout, use the <see cref="SuspendLayout"/> method followed by a call to the <see cref="ResumeLayout()"/> method. This property will return True after the <see cref="SuspendLayout"/> is called and before any layout is performed.</p>
		/// </remarks>
		/// <value>
		/// True if the layout is suspended, False if the layout is not suspended.
		/// </value>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsLayoutSuspended
		{
			get
			{
				return this.layoutSuspendedCount > 0;
			}
		}

		#endregion // IsLayoutSuspended

		#region PreferredSize
		/// <summary>internal. do not use</summary>
		/// <remarks>see <see cref="LayoutManagerBase.CalculatePreferredSize(Layout.ILayoutContainer, Control)"/></remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public Size PreferredSize
		{
			get
			{
				if ( this.ContainerControl == null )
					return Size.Empty;

				return this.LayoutManager.CalculatePreferredSize( this, this.ContainerControl );
			}
		}
		#endregion // PreferredSize

		#region MinimumSize
		/// <summary>internal. do not use</summary>
		/// <remarks>see <see cref="LayoutManagerBase.CalculateMinimumSize(Layout.ILayoutContainer, Control)"/></remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public Size MinimumSize
		{
			get
			{
				if ( this.ContainerControl == null )
					return Size.Empty;

				return this.LayoutManager.CalculateMinimumSize( this, this.ContainerControl );
			}
		}
		#endregion // MinimumSize

		#endregion // Public Properties

		#region Internal Properties

		internal bool IsInitializing
		{
			get
			{
				return this.isInitializing;
			}
		}

		internal bool IsDisposing
		{
			get
			{
				return this.isDisposing;
			}
		}

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		#region LayoutContainer

		// This property helps simplify some design-time logic
		// by having an ILayoutContainer to apply design-time
		// constraints to regardless of how the control is
		// loading at this time.
		//
		internal Layout.ILayoutContainer LayoutContainer
		{
			get
			{
				return this.layoutContainer;
			}
			set
			{
				this.layoutContainer = value;
			}
		}

		internal Layout.ILayoutContainer LayoutContainerResolved
		{
			get
			{
				// Falls back to this instance when no separate container such as the design-time
				// one has been set.
				return null == this.layoutContainer
					? this
					: this.layoutContainer;
			}
		}

		#endregion // LayoutContainer

		#region ServiceProvider

		internal IServiceProvider ServiceProvider
		{
			get
			{
				if ( null != this.serviceProvider )
					return this.serviceProvider;

				// Outside design mode, with no explicit provider, null is returned and removals
				// are never deferred.
				return this.DesignMode
					? this.Site
					: null;
			}
			set
			{
				this.serviceProvider = value;
			}
		}

		#endregion // ServiceProvider

		#endregion // Internal Properties

		#region Private Properties

		private Hashtable Controls
		{
			get
			{
				if ( null == this.controls )
					this.controls = new Hashtable();

				return this.controls;
			}
		}

		#endregion // Private Properties

		#region Protected Properties

		/// <summary>
		/// Returns a LayoutManagerBase instance that handles the layout management.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		protected Layout.LayoutManagerBase LayoutManager
		{
			get
			{
				if ( null == this.layoutManager )
					this.layoutManager = this.CreateLayoutManager();

				return this.layoutManager;
			}
		}

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the SubObjectPropChangeEventHandler that can be added as a listener to sub-object's SubObjectPropChanged events.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion // SubObjectPropChangeHandler

		#endregion Protected Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region GetMinimumSize

		/// <summary>
		/// Returns the MinimumSize of the specified control.
		/// </summary>
		/// <param name="control">The control whose MinimumSize is requested.</param>
		/// <returns>The MinimumSize, or an empty size if the control has no layout item.</returns>
		[LocalizedCategory( "LC_Layout" )]
		[LocalizedDescription( "LD_ControlLayoutManagerBase_P_MinimumSize" )]
		public Size GetMinimumSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null == item )
				return Size.Empty;

			return item.MinimumSize;
		}

		#endregion // GetMinimumSize

		#region GetPreferredSize

		/// <summary>
		/// Returns the PreferredSize of the specified control.
		/// </summary>
		/// <param name="control">The control whose PreferredSize is requested.</param>
		/// <returns>The PreferredSize, or an empty size if the control has no layout item.</returns>
		[LocalizedCategory( "LC_Layout" )]
		[LocalizedDescription( "LD_ControlLayoutManagerBase_P_PreferredSize" )]
		public Size GetPreferredSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null == item )
				return Size.Empty;

			return item.PreferredSize;
		}

		#endregion // GetPreferredSize

		#region GetIncludeInLayout

		/// <summary>
		/// Returns whether the specified control is included in the layout.
		/// </summary>
		/// <param name="control">The control whose IncludeInLayout is requested.</param>
		/// <returns>The IncludeInLayout value, or false if the control has no layout item.</returns>
		[LocalizedCategory( "LC_Layout" )]
		[LocalizedDescription( "LD_ControlLayoutManagerBase_P_IncludeInLayout" )]
		public bool GetIncludeInLayout( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null == item )
				return false;

			return item.IncludeInLayout;
		}

		#endregion // GetIncludeInLayout

		#region ResetMinimumSize

		/// <summary>
		/// Resets the MinimumSize to its default value.
		/// </summary>
		/// <param name="control">The which will be affected.</param>
		public void ResetMinimumSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				item.ResetMinimumSize();
		}

		#endregion // ResetMinimumSize

		#region ResetPreferredSize

		/// <summary>
		/// Resets the PreferredSize to its default value.
		/// </summary>
		/// <param name="control">The which will be affected.</param>
		public void ResetPreferredSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				item.ResetPreferredSize();
		}

		#endregion // ResetPreferredSize

		#region ResetIncludeInLayout

		/// <summary>
		/// Resets the IncludeInLayout to its default value.
		/// </summary>
		/// <param name="control">The control which will be affected.</param>
		public void ResetIncludeInLayout( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				item.IncludeInLayout = item.IncludeInLayoutDefault;
		}

		#endregion // ResetIncludeInLayout

		#region SetIncludeInLayout

		/// <summary>
		/// Sets the IncludeInLayout.
		/// </summary>
		/// <param name="control">The control which will be affected.</param>
		/// <param name="includeInLayout">True to include the control in the layout, otherwise false.</param>
		public void SetIncludeInLayout( Control control, bool includeInLayout )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, true );

			if ( null != item && item.IncludeInLayout != includeInLayout )
			{
				item.IncludeInLayout = includeInLayout;
				this.PerformLayout( true );
			}
		}

		#endregion // SetIncludeInLayout

		#region SetMinimumSize

		/// <summary>
		/// Sets the MinimumSize.
		/// </summary>
		/// <param name="control">The control which will be affected.</param>
		/// <param name="size">The new Size.</param>
		public void SetMinimumSize( Control control, Size size )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, true );

			if ( null != item )
			{
				// The value is also written when it equals the current one but is not yet
				// explicit. Setting the default value explicitly then marks it for serialization.
				if ( item.MinimumSize != size || item.ShouldSerializeMinimumSize() == false )
				{
					item.MinimumSize = size;
					this.PerformLayout( true );
				}
			}
		}

		#endregion // SetMinimumSize

		#region SetPreferredSize

		/// <summary>
		/// Sets the PreferredSize.
		/// </summary>
		/// <param name="control">The control which will be affected.</param>
		/// <param name="size">The new Size.</param>
		public void SetPreferredSize( Control control, Size size )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, true );

			if ( null != item )
			{
				if ( item.PreferredSize != size || item.ShouldSerializePreferredSize() == false )
				{
					item.PreferredSize = size;
					this.PerformLayout( true );
				}
			}
		}

		#endregion // SetPreferredSize

		#region ShouldSerializeIncludeInLayout

		/// <summary>
		/// Indicates if the IncludeInLayout property needs to be serialized.
		/// </summary>
		/// <param name="control">The items whose properties may need to be serialized.</param>
		/// <returns>true if the IncludeInLayout property needs to be persisted.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeIncludeInLayout( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				return item.IncludeInLayout != item.IncludeInLayoutDefault;

			return false;
		}

		#endregion // ShouldSerializeIncludeInLayout

		#region ShouldSerializeMinimumSize

		/// <summary>
		/// Indicates if the MinimumSize property needs to be serialized.
		/// </summary>
		/// <param name="control">The items whose properties may need to be serialized.</param>
		/// <returns>true if the MinimumSize properties needs to be persisted.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeMinimumSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				return item.ShouldSerializeMinimumSize();

			return false;
		}

		#endregion // ShouldSerializeMinimumSize

		#region ShouldSerializePreferredSize

		/// <summary>
		/// Indicates if the PreferredSize property needs to be serialized.
		/// </summary>
		/// <param name="control">The items whose properties may need to be serialized.</param>
		/// <returns>true if the PreferredSize property needs to be persisted.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializePreferredSize( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, false );

			if ( null != item )
				return item.ShouldSerializePreferredSize();

			return false;
		}

		#endregion // ShouldSerializePreferredSize

		#region SuspendLayout
		/// <summary>
		/// Suspends the execution of layout related operations, such as calling the layout manager to reposition child controls.
		/// </summary>
		/// <remarks>
		/// <p class="body">To suspend layout, use the <b>SuspendLayout</b> method followed by a call to the <see cref="ResumeLayout()"/> method. Calls to this method can be nested, requiring equal number of calls to the <see cref="ResumeLayout()"/>. An operation which causes layout to be performed will defer the operation if one or more layout suspensions are active. The actual layout will be performed when all layout suspensions have been cancelled, if the <b>IsLayoutPending</b> is True.</p>
		/// </remarks>
		public void SuspendLayout()
		{
			this.layoutSuspendedCount++;
		}
		#endregion // SuspendLayout

		#region ResumeLayout
		/// <summary>
		/// Resumes the execution of layout related operations if the <see cref="SuspendLayout()"/> method was previously called one or more times, layout is not suspended (<see cref="IsLayoutSuspended"/> is False), and optionally processes a pending layout operation.
		/// </summary>
		public void ResumeLayout()
		{
			this.ResumeLayout( true );
		}

		/// <summary>
		/// Resumes the execution of layout related operations if the <see cref="SuspendLayout()"/> method was previously called one or more times, layout is not suspended (<see cref="IsLayoutSuspended"/> is False), and optionally processes a pending layout operation.
		/// </summary>
		/// <param name="processingPendingLayout">True if pending layout operations should be processed, otherwise False.</param>
		public void ResumeLayout( bool processingPendingLayout )
		{
			// Extra ResumeLayout calls are ignored once the count is zero, so the count never goes
			// negative.
			if ( this.layoutSuspendedCount > 0 )
			{
				this.layoutSuspendedCount--;

				// Layout runs only when the outermost suspension is released, a layout was
				// requested meanwhile, and the caller asked for it.
				if ( 0 == this.layoutSuspendedCount		// no layout suspensions
					 && this.isLayoutPending
					 && processingPendingLayout )			// process pending layout
					this.PerformLayout( true, true );
			}
		}

		#endregion // ResumeLayout

		#region PerformLayout
		/// <summary>
		/// Forces layout of the control's children as well as its own layout.
		/// </summary>
		public void PerformLayout( )
		{
			this.PerformLayout( false );
		}

		/// <summary>
		/// Forces layout of the control's children as well as its own layout with an option to specify if all child cached layout information should be invalidated first.
		/// </summary>
		/// <param name="invalidateLayout">True if all cached layout information should be invalidated, otherwise false.</param>
		public void PerformLayout( bool invalidateLayout )
		{
			this.PerformLayout( invalidateLayout, true );
		}
		#endregion // PerformLayout

		#region IsValidControlContainer

		/// <summary>
		/// Decides whether a control may be chosen as the container. Outside design mode, and for
		/// null or the current container, the answer is always yes.
		/// </summary>
		internal bool IsValidControlContainer( Control control, bool excludeIfManagedByOtherLayoutMgr )
		{
			if ( false == this.DesignMode )
				return true;

			if ( null == control )
				return true;

			if ( this.ContainerControl == control )
				return true;

			if ( this.ContainerControl is IStatusBar )
				return false;

			// At design time, a control already fully managed by another layout manager, with
			// every child included, is rejected.
			if ( excludeIfManagedByOtherLayoutMgr )
			{
				ControlLayoutManagerBase otherCntrl = this.GetLayoutManagerForControl( control );

				if ( null != otherCntrl )
				{
					if ( otherCntrl.ContainerControl != null && 
						otherCntrl.AreAllControlsIncludedInLayout() )
					{
						return false;
					}
				}
			}

			if ( control is UltraGridBagLayoutPanel )
				return false;

			if ( control is Form || control is Panel || control is System.Windows.Forms.GroupBox )
				return true;
			
			if ( control is TabControl )
				return false;

			// Included UltraGroupBox since their behavior is more 
			// like a normal container than a scrollable control
			// 
			if ( control is UltraGroupBox && !(control is UltraExpandableGroupBox) )
				return true;

			if ( false == control is ScrollableControl )
				return false;

			if ( control is ManagedContainerControlBase )
				return false;

			// For a UserControl, the designer lookup does not change the result, because both
			// paths return true.
			if ( control is UserControl )
			{
				IDesignerHost host = this.GetService( typeof(IDesignerHost)) as IDesignerHost;

				if ( null != host )
				{
					foreach (Control child in control.Controls )
					{
						if ( null != host.GetDesigner( child ) )
							return true;
					}
				}
			}

			return true;
		}

		#endregion // IsValidControlContainer

		#region InternalReloadControlList
		internal void InternalReloadControlList()
		{
			this.ReloadControlsList();
		}
		#endregion // InternalReloadControlList

		#endregion // Public Methods

		#region Internal Methods

		#region SetContainerControl

		/// <summary>
		/// Switches the managed container. The events are unhooked from the old container before
		/// the switch and hooked on the new one after the list is rebuilt, so changes made during
		/// the rebuild do not fire back into this manager.
		/// </summary>
		internal void SetContainerControl( Control value )
		{
			if (this.containerControl == value)
				return;

			Control oldContainerControl = this.containerControl;

			if (this.containerControl != null)
			{
				this.containerControl.ControlAdded -= new ControlEventHandler(this.OnContainerControl_ControlAdded);
				this.containerControl.ControlRemoved -= new ControlEventHandler(this.OnContainerControl_ControlRemoved);
				this.containerControl.Disposed -= new EventHandler(this.OnContainerControl_Disposed);
				this.containerControl.Layout -= new LayoutEventHandler(this.OnContainerControl_Layout);
			}

			// The field itself is assigned inside UpdateContainerControl, so after this call
			// containerControl is the new value.
			this.UpdateContainerControl(this.containerControl, value);

			// During initialization the list is rebuilt in EndInit instead, or after the designer
			// finishes loading.
			if (!this.IsInitializing)
				this.ReloadControlsList();

			if (this.containerControl != null)
			{
				this.containerControl.ControlAdded += new ControlEventHandler(this.OnContainerControl_ControlAdded);
				this.containerControl.ControlRemoved += new ControlEventHandler(this.OnContainerControl_ControlRemoved);
				this.containerControl.Disposed += new EventHandler(this.OnContainerControl_Disposed);
				this.containerControl.Layout += new LayoutEventHandler(this.OnContainerControl_Layout);
			}

			this.PerformLayout(true);

			// Subclasses see the change only after the new container is hooked up and laid out.
			this.OnContainerControlChanged(oldContainerControl, this.containerControl);
		}
		#endregion // SetContainerControl

		#endregion // Internal Methods
		
		#region Protected Methods

		#region ISupportInitialize Members

		/// <summary>
		/// Sets all the properties of this instance.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			this.isInitializing = true;
			this.OnBeginInit();
		}

		/// <summary>
		/// Finishes the initialization of this instance.
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			this.isInitializing = false;

			IDesignerHost designerHost = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			// if we're not loading maintain a controls list. otherwise, add a listener to the designerhost
			// so that we can wait for it to finish loading.
			//
			if ( null == designerHost || designerHost.Loading == false )
				this.ReloadControlsList();
			else
				designerHost.LoadComplete += new EventHandler( this.OnDesignerHostLoadComplete );

			this.OnEndInit();
		}

		#endregion // ISupportInitialize Members

		#region IExtenderProvider Members

		bool IExtenderProvider.CanExtend( object obj )
		{
			Control control = obj as Control;

			// A control that is being removed during a designer transaction
			// still needs its extended properties.
			// 
			if ( control == this.tempControlBeingRemoved )
				return true;

			// Only direct children of the container are extended, and docking areas are excluded.
			return null != control && null != this.ContainerControl && this.ContainerControl.Controls.Contains( control ) &&
				false == (control is Infragistics.Win.UltraWinDock.IDockingArea);
		}

		#endregion // IExtenderProvider Members

		#region OnEndInit

		/// <summary>
		/// Invoked after the control has been initialized.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion // OnEndInit

		#region OnBeginInit

		/// <summary>
		/// Invoked before the control is being initialized.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		#endregion // OnBeginInit

		#region CreateLayoutManager

		/// <summary>
		/// Returns a LayoutManagerBase instance that handles the layout management.
		/// </summary>
		protected abstract Layout.LayoutManagerBase CreateLayoutManager();

		#endregion // CreateLayoutManager
	
		#region CreateLayoutItem

		/// <summary>
		/// Abstract method which must be defined to return an ControlLayoutItem suitable for use by this instance.
		/// </summary>
		/// <param name="control">The control for which a <see cref="ControlLayoutItem"/> will be returned.</param>
		/// <returns>The <see cref="ControlLayoutItem"/> instance for the <paramref name="control"/> the control for which the layout item is requested.</returns>
		/// <seealso cref="ControlLayoutItem"/>
		/// <seealso cref="UltraTabPageControlLayoutManager.CreateLayoutItem"/>
		/// <seealso cref="UltraGridBagLayoutManager.CreateLayoutItem"/>
		protected virtual ControlLayoutItem CreateLayoutItem( Control control )
		{
			return new ControlLayoutItem( control );
		}
		#endregion // CreateLayoutItem

		#region OnControlLayoutItemRemoved

		/// <summary>
		/// Called when a <see cref="ControlLayoutItem"/> is removed from the internal collection of managed controls.
		/// </summary>
		/// <param name="layoutItem">The <see cref="ControlLayoutItem"/> instance that was removed.</param>
		protected virtual void OnControlLayoutItemRemoved( ControlLayoutItem layoutItem )
		{
			// empty base impl.
		}
		#endregion // OnControlLayoutItemRemoved

		#region PerformLayout
		/// <summary>
		/// Forces layout of the control's children.
		/// </summary>
		/// <param name="invalidateLayout">True if all cached layout information should be invalidated, otherwise false.</param>
		/// <param name="invokeControlPerformLayout">True to invoke the <see cref="Control.PerformLayout()"/> method, false to manually cause the child controls to be layed out.</param>
		protected virtual void PerformLayout( bool invalidateLayout, bool invokeControlPerformLayout )
		{
			if ( null == this.ContainerControl )
				return;

			// Cached sizes are invalidated even when layout is suspended or initializing. The
			// deferred layout that runs later then uses fresh measurements.
			if ( invalidateLayout )
				this.LayoutManager.InvalidateLayout();

			// if layout is suspended, indicate that a layout is pending and exit
			if ( true == this.IsLayoutSuspended )
			{
				// The pending flag is what makes ResumeLayout run the layout once the last
				// suspension is released.
				this.isLayoutPending = true;
				return;
			}

			// don't do a layout while initializing
			if ( true == this.IsInitializing )
				return;

			if ( false == invokeControlPerformLayout )
			{
				// The container is suspended around the layout so that moving children does not
				// raise nested Layout events for each SetBounds. ResumeLayout(true) then performs
				// one pending layout.
				Control container = this.ContainerControl;

				// do our layout this way so that our OnContainerControl_Layout
				// handler isn't invoked as a result of a call to ContainerControl.PerformLayout().
				container.SuspendLayout();
				this.LayoutManager.LayoutContainer( this.LayoutContainerResolved, container );
				container.ResumeLayout( true );
			}
			else
			{
				this.ContainerControl.PerformLayout();
			}
		}
		#endregion // PerformLayout

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property is changed on a sub-object (like the Margins).
		/// </summary>
		/// <param name="propChangeInfo">Original source PropChangeInfo.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo)
		{
			// Only changes coming from this instance's own margins cause a layout and are passed
			// on.
			if (propChangeInfo.Source == this.margins)
			{
				this.PerformLayout( true );

				this.NotifyPropChange( ControlLayoutManagerPropertyIds.Margins, propChangeInfo );
			}
		}
		#endregion // OnSubObjectPropChanged

		#region OnContainerControlChanged

		/// <summary>
		/// Called immediately after a new container has been hooked up
		/// and the previous container has been unhooked.
		/// </summary>
		/// <param name="previousContainerControl">The ContainerControl prior to the change.</param>
		/// <param name="newContainerControl">The new ContainerControl after it has been hooked up.</param>
		protected virtual void OnContainerControlChanged( Control previousContainerControl, Control newContainerControl )
		{
		}

		#endregion // OnContainerControlChanged

		#endregion // Protected Methods

		#region Private Methods

		#region GetControlLayoutItem
		/// <summary>
		/// Looks up the layout item for a control. With createIfNull set, a non-null control gets a
		/// new item that is initialised by the derived class before being stored. A null control
		/// never produces an item.
		/// </summary>
		internal protected ControlLayoutItem GetControlLayoutItem( Control control, bool createIfNull )
		{
			if ( this.Controls.ContainsKey( control ) )
				return (ControlLayoutItem)this.Controls[control];

			if ( control != null && createIfNull )
			{
				ControlLayoutItem item = this.CreateLayoutItem( control );

				// The constraint must be set before the item is stored or added to the layout.
				// AddControlToList and ReloadControlsList read item.Constraint right after this
				// returns.
				this.InitializeConstraint( item );

				this.Controls.Add( control, item );

				return item;
			}

			return null;
		}
		#endregion GetControlLayoutItem

		#region InitializeConstraint

		/// <summary>
		/// Initializes the specified <see cref="ControlLayoutItem"/> prior
		/// to its addition to the collection of layout items.
		/// </summary>
		/// <param name="layoutItem">The <see cref="ControlLayoutItem"/> to be initialized.</param>
		protected abstract void InitializeConstraint( ControlLayoutItem layoutItem );

		#endregion // InitializeConstraint

		#region OnContainerControl_Disposed

		private void OnContainerControl_Disposed(object sender, EventArgs e)
		{
			// When the container goes away, the manager lets go of it. This unhooks the events and
			// clears the tracked controls.
			this.ContainerControl = null;
		}
		#endregion // OnContainerControl_Disposed

		// The windows dragdrop manager and the FormDesigner do things a bit differently.
		// The FormDesigner removes the original child control and then adds a new one.
		// We have to be more careful and generic during these drag-drop operations,
		// specifically by observing whether any entities have been removed on our 
		// behalf during that operation so we can add similar entities back.
		//
		private ArrayList tempRemoveControlList;

		#region OnContainerControl_ControlAdded
		private void OnContainerControl_ControlAdded( object sender, ControlEventArgs e )
		{
			// While constraints are being created elsewhere, added controls are not tracked here.
			// They must then be registered explicitly through AddControlToList or a reload.
			if (this.suspendAutoCreationOfConstraints)
				return;

			// A control re-added during the same transaction is taken off the pending list. It
			// then keeps its existing layout item and is not removed when the transaction closes.
			if ( null != tempRemoveControlList && tempRemoveControlList.Contains( e.Control ) )
			{
				// If we have a pending removal, we'll remove the control from that
				// list so it doesn't get removed from the Controls Hashtable by
				// our OnDesignerTransactionClosed.
				//
				tempRemoveControlList.Remove( e.Control );
				return;
			}

			// Refresh the control so that its extended properties are in sync
			// and a control that was removed and added again gets a new layout item.
			// 
			TypeDescriptor.Refresh( e.Control );

			this.AddControlToList( e.Control );

			this.PerformLayout( true );
		}
		#endregion OnContainerControl_ControlAdded

		#region OnContainerControl_ControlRemoved
		/// <summary>
		/// Inside a designer transaction the removal is deferred. A drag-drop may remove a control
		/// and add it back, and the control's layout item must survive that.
		/// </summary>
		private void OnContainerControl_ControlRemoved( object sender, ControlEventArgs e )
		{
			// While in a designer transaction, undo the extended property changes
			// and delay the removal until the transaction is closed.
			//
			IServiceProvider sp = this.ServiceProvider;

			if (sp != null)
			{
				System.ComponentModel.Design.IDesignerHost host = sp.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;

				if (host != null && host.InTransaction)
				{
					// The previous value is saved and restored in finally so that nested removals
					// do not lose the outer control. While this field is set, CanExtend still
					// reports the control as extendable.
					System.Windows.Forms.Control actualTempControl	= this.tempControlBeingRemoved;
					this.tempControlBeingRemoved					= e.Control;

					try
					{
						// shadow our 'default' values
						object[] attributes = this.GetType().GetCustomAttributes(typeof(System.ComponentModel.ProvidePropertyAttribute), true);
						for (int i = 0; i < attributes.Length; i++ )
						{
							System.ComponentModel.ProvidePropertyAttribute provideAttr = attributes[i] as System.ComponentModel.ProvidePropertyAttribute;
							System.ComponentModel.PropertyDescriptor providedProp = TypeDescriptor.GetProperties(e.Control)[provideAttr.PropertyName];

							if ( providedProp != null && providedProp.ShouldSerializeValue( e.Control ) )
							{
								System.ComponentModel.Design.IComponentChangeService compChanger = sp.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;
								// compChanger is used without a null check, so a host in a
								// transaction is expected to offer IComponentChangeService.
								compChanger.OnComponentChanging( e.Control, providedProp );
								compChanger.OnComponentChanged( e.Control, providedProp, providedProp.GetValue( e.Control ), null );
							}
						}
					}
					finally
					{
						this.tempControlBeingRemoved = actualTempControl;
					}

					// Do the delayed remove.
					//
					if ( null != this.tempRemoveControlList )
					{
						this.tempRemoveControlList.Add( e.Control );
					}
					else
					{
						this.tempRemoveControlList = new ArrayList();
						this.tempRemoveControlList.Add( e.Control );
						host.TransactionClosed += new DesignerTransactionCloseEventHandler(OnDesignerTransactionClosed);
					}

					return;
				}
			}

			this.OnControlRemovedHelper( e.Control );
		}
		#endregion OnContainerControl_ControlRemoved

		#region OnContainerControl_Layout
		private void OnContainerControl_Layout(object sender, LayoutEventArgs e)
		{
			if (this.suspendAutoCreationOfConstraints)
				return;

			// A child added without ControlAdded being handled shows up here as the affected
			// control. It is picked up only when exactly one child is missing from the layout
			// items, so a bulk mismatch is left to ReloadControlsList.
			if ( e.AffectedControl != null && 
				this.ContainerControl.Controls.Count == this.LayoutManager.LayoutItems.Count + 1 && 
				null == this.GetControlLayoutItem( e.AffectedControl, false ) &&
				this.ContainerControl.Controls.Contains( e.AffectedControl ) )
			{
				this.AddControlToList( e.AffectedControl );
			}

			// just make sure we keep in sync
			//
			this.VerifyControlsListOrder();

			// invokeControlPerformLayout is false here because this handler already runs inside
			// the container's layout. Calling ContainerControl.PerformLayout again would re-enter
			// this handler.
			this.PerformLayout( true, false );
		}
		#endregion OnContainerControl_Layout

		#region OnControlRemovedHelper

		private void OnControlRemovedHelper( Control control )
		{
			TypeDescriptor.Refresh( control );

			this.RemoveControlFromList( control );

			this.PerformLayout( true );
		}
		#endregion // OnControlRemovedHelper

		#region OnDesignerTransactionClosed

		private void OnDesignerTransactionClosed(object sender, DesignerTransactionCloseEventArgs e)
		{
			IDesignerHost host = (IDesignerHost)sender;

			// The handler detaches itself and the list is cleared before processing. A removal in
			// a later transaction then starts a new list and a new subscription.
			host.TransactionClosed -= new DesignerTransactionCloseEventHandler(this.OnDesignerTransactionClosed);

			System.Collections.ArrayList removeList = this.tempRemoveControlList;
			this.tempRemoveControlList = null;

			if ( null != removeList && removeList.Count > 0 )
			{
				// Do the delayed remove.
				//
				for ( int i = 0; i < removeList.Count; i++ )
				{
					// Entries are controls the container reported removed, so each is dropped from
					// both tables and a layout follows.
					this.OnControlRemovedHelper( removeList[i] as Control );
				}
			}
		}

		#endregion // OnDesignerTransactionClosed

		#region AddControlToList

		/// <summary>
		/// Adds the item for a control to the layout manager, or moves it to the end if it is
		/// already present. This keeps the item order matching the order in which controls are
		/// added.
		/// </summary>
		internal void AddControlToList( Control control )
		{
			ControlLayoutItem item = this.GetControlLayoutItem( control, true );

			if ( false == this.LayoutManager.LayoutItems.Contains( item ) )
			{
				// A newly added item makes the control's extended properties visible, so its
				// descriptors are refreshed.
				this.LayoutManager.LayoutItems.Add( item, item.Constraint );
				TypeDescriptor.Refresh( control );
			}
			else
			{
				// Re-add our item in case it is in a different position than it was before.
				//
				this.LayoutManager.LayoutItems.Remove( item );
				this.LayoutManager.LayoutItems.Add( item, item.Constraint );
			}
		}

		#endregion // AddControlToList

		#region RemoveControlFromList
		private void RemoveControlFromList( Control control )
		{
			// To make the removal quicker, don't do anything if we are initializing.
			//
			if ( this.IsInitializing )
				return;

			if ( this.Controls.ContainsKey( control ) )
			{
				ControlLayoutItem item = (ControlLayoutItem)this.Controls[control];

				this.Controls.Remove( control );
				this.LayoutManager.LayoutItems.Remove( item );

				// Derived classes are notified only after the item has left both the control table
				// and the layout items.
				this.OnControlLayoutItemRemoved( item );
			}
		}
		#endregion RemoveControlFromList

		#region ReloadControlsList
		/// <summary>
		/// Rebuilds the control table and the layout item order from the container's current
		/// children. Items that already exist are reused so their constraints survive.
		/// </summary>
		private void ReloadControlsList()
		{
			// With no container, every tracked control is removed through RemoveControlFromList so
			// that derived classes get OnControlLayoutItemRemoved for each.
			if ( null == this.ContainerControl )
			{
				// Access the field not property to avoid instantiating the controls list unnecessarily.
				// 
				if ( null != this.controls )
				{
					// transform to array to avoid errors about collection modification
					//
					int count  = this.controls.Count;
					// The keys are copied first because RemoveControlFromList changes the
					// Hashtable during the loop.
					object[] controlArray = new object[count];
					this.controls.Keys.CopyTo( controlArray, 0 );

					// Remove the controls from this control layout manager instead of just clearing them.
					//
					foreach ( Control ctrl in controlArray )
					{
						this.RemoveControlFromList( ctrl );
					}
				}

				return;
			}

			// Create a temp Hashtable to accumulate controls.
			//
			Hashtable tmpControlsTable = new Hashtable();

			// Instead of just clearing the controls, insert them
			// at their location so that the new layout will require minimal
			// repositioning of previously placed items.
			//
			int index = 0;
			for ( index = 0; index < this.ContainerControl.Controls.Count; index++ )
			{
                Control control = this.ContainerControl.Controls[ index ];
				// Existing items are returned unchanged, so the settings a control already had are
				// kept across reloads.
				ControlLayoutItem item = this.GetControlLayoutItem( control, true );

				tmpControlsTable[ control ] = item;

                if (!this.LayoutManager.LayoutItems.Contains(item))
                {
                    this.LayoutManager.LayoutItems.Add(item, item.Constraint);
                }
                else
                {
                    // An item already in the layout is moved to the child's index rather than
                    // rebuilt. The previously placed items then need minimal repositioning.
                    this.LayoutManager.LayoutItems.Remove(item);

                    this.LayoutManager.LayoutItems.Insert(index, item, item.Constraint);
                }
			}

			// Access the field not property to avoid instantiating the controls list unnecessarily.
			// 
			if ( null != this.controls )
			{
				// Remove the controls that no longer exist in the container.
				//
				// transform to array to avoid errors about collection modification
				//
				int count = this.controls.Count;
				object[] controlArray = new object[count];
				this.controls.Keys.CopyTo( controlArray, 0 );

				// Anything not found among the current children is removed properly before the
				// table is replaced. Otherwise layout items for departed controls would stay in
				// the layout manager.
				foreach ( Control ctrl in controlArray )
				{
					if ( false == tmpControlsTable.ContainsKey( ctrl ) )
						this.RemoveControlFromList( ctrl );
				}
			}

			// The new table holds exactly the current children, so keys for departed controls do
			// not linger.
			this.controls = tmpControlsTable;

			foreach ( Control cntrl in this.containerControl.Controls )
			{
				// We need to refresh the control as well.
				//
				TypeDescriptor.Refresh( cntrl );
			}
		}
		#endregion ReloadControlsList

		#region VerifyControlsListOrder
		private void VerifyControlsListOrder()
		{
			// Reordering is attempted only when both lists have the same length and every child is
			// already tracked. In any other state an index would point at the wrong item or past
			// the end.
			if ( this.ContainerControl.Controls.Count != this.LayoutManager.LayoutItems.Count )
				return;
		
			for ( int i = 0; i < this.ContainerControl.Controls.Count; i++ )
			{
				Control control = this.ContainerControl.Controls[ i ];
			
				if ( false == this.Controls.Contains( control ) )
					return;

				ControlLayoutItem item = (ControlLayoutItem)this.LayoutManager.LayoutItems[ i ];

				// The layout item at position i must belong to the child at position i. Otherwise
				// the layout order drifts from the container's z-order.
				if ( control != item.Control )
				{
					ControlLayoutItem itemNext = (ControlLayoutItem)this.controls[ control ];
					
					// Instead of setting the index, call Remove and then Insert.
					//
					object constraint = this.LayoutManager.LayoutItems.GetConstraint( itemNext );
					this.LayoutManager.LayoutItems.Remove( itemNext );
					this.LayoutManager.LayoutItems.Insert( i, itemNext, constraint  );
				}
			}
		}
		#endregion // VerifyControlsListOrder

		#region OnDesignerHostLoadComplete
		/// <summary>
		/// Runs once after designer load. The handler detaches itself, then rebuilds the list and
		/// forces a full container layout.
		/// </summary>
		private void OnDesignerHostLoadComplete( object sender, EventArgs e )
		{
			IDesignerHost host = sender as IDesignerHost;

			host.LoadComplete -= new EventHandler( this.OnDesignerHostLoadComplete );

			this.ReloadControlsList();

			// We really do need to call PerformLayout here.
			this.PerformLayout( true, true );
		}
		#endregion // OnDesignerHostLoadComplete

		#region GetLayoutManagerForControl

		private ControlLayoutManagerBase GetLayoutManagerForControl( Control control )
		{
			IDesignerHost designerHost = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			// With no designer host or container, no other manager can be found and null is
			// returned.
			if ( null == designerHost || null == designerHost.Container )
				return null;

			foreach ( IComponent component in designerHost.Container.Components )
			{
				ControlLayoutManagerBase clm = component as ControlLayoutManagerBase;

				if ( null != clm && clm != this && clm.ContainerControl == control )
					return clm;
			}

			return null;
		}

		#endregion // GetLayoutManagerForControl

		#region AreAllControlsIncludedInLayout

		private bool AreAllControlsIncludedInLayout()
		{
			if ( null != this.ContainerControl )
			{
				foreach ( Control control in this.ContainerControl.Controls )
				{
					// A child with no layout item counts as not included, because
					// GetIncludeInLayout returns false for it.
					if ( false == this.GetIncludeInLayout( control ) )
					{
						return false;
					}
				}
			}

			return true;
		}

		#endregion // AreAllControlsIncludedInLayout

		#region UpdateContainerControl
		/// <summary>
		/// Changes the container so that designer property grids pick up the extended properties
		/// for both the old and the new children.
		/// </summary>
		private void UpdateContainerControl( Control oldContainerControl, Control newContainerControl )
		{
			// When an extender provider service is available, the extender is removed
			// while the container changes so that the extended properties of the
			// controls are recreated once it is added again.
			//
			IExtenderProviderService provider = this.GetService( typeof( IExtenderProviderService ) ) as IExtenderProviderService;

			// Without an extender service, refreshing each child's descriptors is the only way its
			// extended properties follow the new container.
			if ( null == provider ) 
			{
				this.containerControl = newContainerControl;

				if ( null != oldContainerControl )
					foreach ( Control cntrl in oldContainerControl.Controls )
					{
						// We need to refresh the control as well.
						//
						TypeDescriptor.Refresh( cntrl );
					}

				if ( null != newContainerControl )
					foreach ( Control cntrl in newContainerControl.Controls )
					{
						// We need to refresh the control as well.
						//
						TypeDescriptor.Refresh( cntrl );
					}
			}
			else
			{
				// With an extender service, the provider is removed while the field changes and
				// added back afterwards. The children's extended properties are then rebuilt
				// against the new container.
				provider.RemoveExtenderProvider( this );

				if ( null != oldContainerControl )
					foreach ( Control cntrl in oldContainerControl.Controls )
					{
						// The result is not used. The call only makes the property descriptors for
						// each child get built while the provider is absent.
						PropertyDescriptorCollection hold = TypeDescriptor.GetProperties( cntrl );
					}

				if ( null != newContainerControl )
					foreach ( Control cntrl in newContainerControl.Controls )
					{
						PropertyDescriptorCollection hold = TypeDescriptor.GetProperties( cntrl );
					}

				this.containerControl = newContainerControl;

				provider.AddExtenderProvider( this );
			}
		}

		#endregion // UpdateContainerControl

		#endregion // Private Methods

		#endregion // Methods

        #region Nested Classes

        internal class DesignTimeLayoutContainer : Layout.ILayoutContainer
		{
			private ControlLayoutManagerBase layoutManager;

			internal DesignTimeLayoutContainer( ControlLayoutManagerBase layoutManager )
			{
				this.layoutManager = layoutManager;
			}

			/// <summary>
			/// At design time, items are positioned through the property descriptors so that the
			/// designer records the change. The direct path is used only when those properties are
			/// missing.
			/// </summary>
			void Layout.ILayoutContainer.PositionItem( Layout.ILayoutItem item, Rectangle rect, object containerContext )
			{
				ControlLayoutItem cli = (ControlLayoutItem)item;
				System.ComponentModel.PropertyDescriptor locationProp = TypeDescriptor.GetProperties( cli.Control )["Location"];
				System.ComponentModel.PropertyDescriptor sizeProp = TypeDescriptor.GetProperties( cli.Control )["Size"];

				if ( null != locationProp && null != sizeProp )
				{
					locationProp.SetValue( cli.Control, rect.Location );
					sizeProp.SetValue( cli.Control, rect.Size );
				}
				else
					((Layout.ILayoutContainer)this.layoutManager).PositionItem( item, rect, containerContext );
			}

			Rectangle Layout.ILayoutContainer.GetBounds( object containerContext )
			{
				return ((Layout.ILayoutContainer)this.layoutManager).GetBounds( containerContext );
			}
		}

		#endregion // Nested Classes

        #region ILayoutContainer Interface Implementation

        /// <summary>
        /// Positions one child inside the rectangle the layout manager computed. Auto-sized
        /// controls are shrunk to their preferred size, but never beyond the rectangle.
        /// </summary>
        void Layout.ILayoutContainer.PositionItem( Layout.ILayoutItem item, Rectangle rect, object containerContext )
		{
			ControlLayoutItem cli = (ControlLayoutItem)item;
			if (cli.Control.AutoSize)
			{
				// We need to constrain to the rect so that the preferred size
				// isn't calculated without regards for the space in the rect.
				//
				Size constrainingSize = rect.Size;
				// The preferred size is asked for against the rectangle so that wrapping controls
				// report a size that fits it. Without that bound, a label could report a single
				// unbroken line wider than the rect.
				Size preferred = cli.Control.GetPreferredSize(constrainingSize);

				// For TextBoxBase controls, the GetPreferredSize can lie
				// since it is adding the scroll bar size to the preferred size
				// of a control that cannot accomodate a scroll bar.
				// Since the text box will shrink itself when the rect gets too small,
				// we just ignore the width for text boxes and the height when multiline.
				//
				TextBoxBase tb = cli.Control as TextBoxBase;
				// Text boxes keep the full rect width because their preferred width is not used.
				// Single-line boxes take the smaller of preferred and available height, and
				// multiline boxes keep the full rect.
				if (null != tb)
				{
					if (false == tb.Multiline)
						rect.Height = Math.Min( preferred.Height, constrainingSize.Height );
				}
				else
				{
					// Other auto-sized controls take the smaller of preferred and available on
					// each axis. For example, preferred 120x30 in a 100x50 rect gives 100x30.
					rect.Width = Math.Min( preferred.Width, constrainingSize.Width );
					rect.Height = Math.Min( preferred.Height, constrainingSize.Height );
				}
			}

			cli.Control.SetBounds( rect.X, rect.Y, rect.Width, rect.Height );
		}

		/// <summary>
		/// The layout area is the container's display rectangle, shrunk by the margins only when
		/// margins have been created.
		/// </summary>
		Rectangle Layout.ILayoutContainer.GetBounds( object containerContext )
		{
			Rectangle rect = this.ContainerControl.DisplayRectangle;

			if (null != this.margins)
				rect = this.margins.AdjustRect(rect, false);

			return rect;
		}
		#endregion ILayoutContainer Interface Implementation
	}
}
