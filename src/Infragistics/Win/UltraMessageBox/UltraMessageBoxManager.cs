using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraMessageBox
{
	/// <summary>
	/// A component that allows the user to customize the appearance and behavior of a message box.
	/// </summary>
	[ ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraMessageBoxManager.png" ) ]
	[ ToolboxItemFilter("System.Windows.Forms") ]
	[ LicenseProvider( typeof(Infragistics.Shared.UltraLicenseProvider) ) ]
	[ Designer("Infragistics.Shared.UltraComponentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner)) ]
	[Infragistics.Shared.ProductLicense("UltraMessageBoxManager")]
	[Infragistics.Shared.LocalizedDescriptionAttribute("LD_UltraMessageBoxManager")]
	public class UltraMessageBoxManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportTouchMetrics
	{	
		#region Nested Types

		internal class MessageBoxManagerComponentRole : ComponentRole
		{
			#region Constructor

			/// <summary>
			/// The role name must match the component name used in application styling, so that
			/// style settings are looked up under "UltraMessageBoxManager".
			/// </summary>
			internal MessageBoxManagerComponentRole( UltraMessageBoxManager messageBoxManager ) : base( messageBoxManager, "UltraMessageBoxManager" ) 
			{				
			}

			#endregion // Constructor

			#region Base Class Overrides

			/// <summary>
			/// Left empty on purpose. An application style change needs no immediate action on this
			/// component, because the look is resolved when a message box is built.
			/// </summary>
			protected override void OnStyleChanged()
			{
			}

			/// <summary>
			/// Events are marshalled through the containing control. This can be null outside the
			/// designer, in which case there is no synchronizing object.
			/// </summary>
			protected override System.ComponentModel.ISynchronizeInvoke SynchronizingObject
			{
				get 
				{
					return this.MessageBoxManager.GetContainingControl();
				}
			}

			#endregion // Base Class Overrides

			#region Properties

			internal UltraMessageBoxManager MessageBoxManager
			{
				get { return (UltraMessageBoxManager)this.Component; }
			}
			#endregion // Properties
		}

		#endregion // Nested Types

		#region Fields

		/// <summary>
		/// These names identify the styleable properties to the application styling framework.
		/// Renaming them would stop existing style settings from applying.
		/// </summary>
		internal const string AppStyling_ButtonAlignment = "ButtonAlignment";
		internal const string AppStyling_Style = "Style";

		#region Private

		private Infragistics.Shared.UltraLicense license;
		private HAlign							 buttonAlignment;
		private System.ComponentModel.IContainer container;
		private Control							 containingControl;
		private DefaultableBoolean				 enableSounds;
		private int								 maximumWidth;
		private int								 minimumWidth;
		private SubObjectPropChangeEventHandler	 subObjectPropChangeHandler;
		private MessageBoxStyle					 style;
		private DialogStartPosition				 startPosition;

		#region Appearance

		private AppearancesCollection		appearances;
		private AppearanceHolder			appearanceHolder;
		private AppearanceHolder			buttonAppearanceHolder;
		private AppearanceHolder			buttonAreaAppearanceHolder;
		private AppearanceHolder			contentAreaAppearanceHolder;
		private AppearanceHolder			footerAppearanceHolder;
		private AppearanceHolder			headerAppearanceHolder;
		private AppearanceHolder			buttonPressedAppearanceHolder;
		private AppearanceHolder			buttonHotTrackAppearanceHolder;

		#endregion Appearance

		#endregion Private

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraMessageBoxManager"/> class.
		/// </summary>
		public UltraMessageBoxManager()
		{
			// License validation failures other than a missing file propagate out of the
			// constructor. A FileNotFoundException alone is swallowed, which leaves the license
			// null. Dispose and the IUltraLicensedComponent.License getter both tolerate a null
			// license.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraMessageBoxManager), this) as Infragistics.Shared.UltraLicense;
			}
			catch(System.IO.FileNotFoundException) 
			{
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraMessageBoxManager"/> class
		/// bound to the specified <see cref="IContainer"/>.
		/// </summary>
		/// <param name="container"><see cref="IContainer"/> to which the manager is bound</param>
		public UltraMessageBoxManager( System.ComponentModel.IContainer container ) : this()
		{	
			this.container = container;
			if ( this.container != null )
				this.container.Add( this );
		}

		#endregion // Constructors

		#region Hide Inheritted Props

		/// <summary>
		/// Visible and Enabled are inherited from the base class but have no meaning for a
		/// non-visual manager. They are hidden from the property grid, IntelliSense and designer
		/// serialization.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new bool Visible { get { return base.Visible; } set { base.Visible = value; } }
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new bool Enabled { get { return base.Enabled; } set { base.Enabled = value; } }

		#endregion // Hide Inheritted Props

		#region Public

		/// <summary>
		/// Gets and (userControl) sets UIElements contained control
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]		
		[System.ComponentModel.DefaultValue(null)]
		public System.Windows.Forms.Control ContainingControl
		{		
			get { return this.containingControl; }
			set
			{
				if ( value != this.containingControl )
				{				
					// Only the field is updated. No notification is raised when the containing
					// control changes.
					this.containingControl = value;
				}
			}
		}

		#endregion // Public

		#region Overridden Methods

		#region CreateComponentRole

		/// <summary>
		/// Called when a <see cref="ComponentRole"/> instance is needed
		/// </summary>
		/// <returns></returns>
		protected override ComponentRole CreateComponentRole() 
		{
			return new MessageBoxManagerComponentRole( this );
		}

		#endregion // CreateComponentRole

		#region ChangeControlsEnabledState

		/// <summary>
		/// The manager has no child controls of its own, so the enabled, visible, dirty and
		/// invalidate hooks required by the base class have nothing to act on.
		/// </summary>
		protected override void ChangeControlsEnabledState() 
		{		

		}		

		#endregion // ChangeControlsEnabledState

		#region ChangeControlsVisibleState

		protected override void ChangeControlsVisibleState() 
		{		

		}		

		#endregion // ChangeControlsVisibleState

		#region DirtyChildElements

		protected override void DirtyChildElements() 
		{
		}

		#endregion // DirtyChildElements	

		#region InvalidateControls

		protected override void InvalidateControls() 
		{
		}

		#endregion // InvalidateControls

		#region Dispose

		/// <summary>
		/// Every appearance holder is unhooked from the shared handler before it is reset. Reset
		/// may raise property-change events, and those must not call back into a manager that is
		/// being torn down. Each field is then set to null so the Has* checks report false
		/// afterwards.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.appearanceHolder )
				{
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.appearanceHolder.Reset();
					this.appearanceHolder = null;
				}

				if ( null != this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.headerAppearanceHolder.Reset();
					this.headerAppearanceHolder = null;
				}

				if ( null != this.contentAreaAppearanceHolder )
				{
					this.contentAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.contentAreaAppearanceHolder.Reset();
					this.contentAreaAppearanceHolder = null;
				}

				if ( null != this.buttonAreaAppearanceHolder )
				{
					this.buttonAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.buttonAreaAppearanceHolder.Reset();
					this.buttonAreaAppearanceHolder = null;
				}

				if ( null != this.buttonAppearanceHolder )
				{
					this.buttonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.buttonAppearanceHolder.Reset();
					this.buttonAppearanceHolder = null;
				}

				if ( null != this.footerAppearanceHolder )
				{
					this.footerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.footerAppearanceHolder.Reset();
					this.footerAppearanceHolder = null;
				}

				if ( null != this.buttonPressedAppearanceHolder )
				{
					this.buttonPressedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.buttonPressedAppearanceHolder.Reset();
					this.buttonPressedAppearanceHolder = null;
				}

				if ( null != this.buttonHotTrackAppearanceHolder )
				{
					this.buttonHotTrackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.buttonHotTrackAppearanceHolder.Reset();
					this.buttonHotTrackAppearanceHolder = null;
				}
				
				// The license is released last and only on an explicit dispose. It is not touched
				// on the finalizer path, where managed objects may already be gone.
				if ( null != license )
				{
					license.Dispose();
					license = null;
				}
			}

			// The base dispose runs after local cleanup on both paths, so base-class teardown
			// never sees half-released holders.
			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region Site

		/// <summary>
		/// The containing control is only looked up from the designer host when sited in design
		/// mode. At run time, ContainingControl keeps whatever was assigned to it, which may be
		/// null.
		/// </summary>
		public override ISite Site 
		{
			set 
			{
				base.Site = value;
				if ( value != null && value.DesignMode )
					this.containingControl = this.GetContainingControl();
			}

			get
			{
				return base.Site;
			}
		}

		#endregion // Site

		#endregion // OverriddenMethods

		#region Properties

        #region Public
    
		#region Appearances

		[LocalizedDescription("LD_UltraMessageBox_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearancesCollection Appearances 
		{ 
			get 
			{ 
				// The collection is created on first access with no owner and is hooked to the
				// shared handler. ShouldSerializeAppearances checks the field rather than this
				// property, so asking whether to serialize never creates the collection.
				if ( null == this.appearances )
				{
					this.appearances = new AppearancesCollection( null );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Appearances"/> collection is not empty (contains one or more appearances)
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			// Only a non-empty collection is written by the designer. Both a null collection and
			// an empty one produce no serialized code.
			return  ( null != this.appearances && this.appearances.Count > 0 );
		}

		/// <summary>
		/// Resets the appearances by removing them from the <see cref="Appearances"/> collection.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void ResetAppearances()
		{
			// Only reset of we actually have a collection, otherwise
			// it is not necessary.
			if (null != this.appearances)
			{
				// Use the clear method so any events will be fired when the
				// operation is complete.
				//
				this.appearances.Clear();

				// The notification is raised only when a collection existed. If the collection was
				// never created, nothing changed and no event is raised.
				NotifyPropChange( MessageBoxPropertyIds.Appearances );
			}
		}

				/// <summary>
		/// Gets and sets the <see cref="AppearanceBase"/> of the UltraMessageBoxManager 
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The holder is relinked to the current collection on every get. The collection
				// may have been created after the holder, or replaced since, so a holder that
				// refers to a collection by index always resolves against the live one.
				this.appearanceHolder.Collection = this.appearances;

				// Reading Appearance creates the holder as a side effect. Code that only wants to
				// test for presence should use HasAppearance, which does not allocate anything.
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// An assignment is skipped only when the holder exists, already holds an
				// appearance, and that appearance is the same reference. The first assignment
				// therefore always notifies, even when the value is null.
				if ( null == this.appearanceHolder ||
					 !this.appearanceHolder.HasAppearance ||
					 value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// The collection is set before the appearance. The holder then knows which
					// collection to resolve against when the new value is stored.
					this.appearanceHolder.Collection = this.appearances;

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasAppearance
		{
			get
			{
				// This checks both that the holder exists and that it holds an appearance. It
				// never creates the holder, which is why the ShouldSerialize and Reset methods
				// rely on it.
				return  ( null != this.appearanceHolder &&
						  this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// The short-circuit guarantees the holder is non-null before ShouldSerialize is called
			// on it.
			return  ( this.HasAppearance &&
					  this.appearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// Resetting an appearance that was never set is a no-op and raises no notification.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Gets/sets the cell button appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				if ( null == this.buttonAppearanceHolder )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder pattern as Appearance: the holder is created and subscribed on
				// first use, then relinked to the collection on every access.
				this.buttonAppearanceHolder.Collection = this.appearances;

				return this.buttonAppearanceHolder.Appearance;
			}

			set
			{
				// The same three-part check as Appearance decides whether this assignment counts
				// as a change.
				if ( null == this.buttonAppearanceHolder ||
					 !this.buttonAppearanceHolder.HasAppearance ||
					 value != this.buttonAppearanceHolder.Appearance )
				{
					if ( null == this.buttonAppearanceHolder )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAppearanceHolder.Collection = this.appearances;

					this.buttonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.ButtonAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasButtonAppearance
		{
			get
			{
				return  ( null != this.buttonAppearanceHolder &&
						  this.buttonAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonAppearance()
		{
			return  ( this.HasButtonAppearance &&
					  this.buttonAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the button appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonAppearance()
		{
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.ButtonAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the cell pressed button appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_ButtonPressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonPressedAppearance
		{
			get
			{
				if ( null == this.buttonPressedAppearanceHolder )
				{
					this.buttonPressedAppearanceHolder = new AppearanceHolder();
					this.buttonPressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.buttonPressedAppearanceHolder.Collection = this.appearances;

				return this.buttonPressedAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.buttonPressedAppearanceHolder ||
					 !this.buttonPressedAppearanceHolder.HasAppearance ||
					 value != this.buttonPressedAppearanceHolder.Appearance )
				{
					if ( null == this.buttonPressedAppearanceHolder )
					{
						this.buttonPressedAppearanceHolder = new AppearanceHolder();
						this.buttonPressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonPressedAppearanceHolder.Collection = this.appearances;

					this.buttonPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.ButtonPressedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasButtonPressedAppearance
		{
			get
			{
				return  ( null != this.buttonPressedAppearanceHolder &&
						  this.buttonPressedAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonPressedAppearance()
		{
			return  ( this.HasButtonPressedAppearance &&
					  this.buttonPressedAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the pressed button appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonPressedAppearance()
		{
			if ( this.HasButtonPressedAppearance )
			{
				this.buttonPressedAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.ButtonPressedAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the cell HotTrack button appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_ButtonHotTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonHotTrackAppearance
		{
			get
			{
				if ( null == this.buttonHotTrackAppearanceHolder )
				{
					this.buttonHotTrackAppearanceHolder = new AppearanceHolder();
					this.buttonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.buttonHotTrackAppearanceHolder.Collection = this.appearances;

				return this.buttonHotTrackAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.buttonHotTrackAppearanceHolder ||
					 !this.buttonHotTrackAppearanceHolder.HasAppearance ||
					 value != this.buttonHotTrackAppearanceHolder.Appearance )
				{
					if ( null == this.buttonHotTrackAppearanceHolder )
					{
						this.buttonHotTrackAppearanceHolder = new AppearanceHolder();
						this.buttonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonHotTrackAppearanceHolder.Collection = this.appearances;

					this.buttonHotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.ButtonHotTrackAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasButtonHotTrackAppearance
		{
			get
			{
				return  ( null != this.buttonHotTrackAppearanceHolder &&
						  this.buttonHotTrackAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonHotTrackAppearance()
		{
			return  ( this.HasButtonHotTrackAppearance &&
					  this.buttonHotTrackAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the hot-tracked button appearance
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonHotTrackAppearance()
		{
			if ( this.HasButtonHotTrackAppearance )
			{
				this.buttonHotTrackAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.ButtonHotTrackAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the button area appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_ButtonAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAreaAppearance
		{
			get
			{
				if ( null == this.buttonAreaAppearanceHolder )
				{
					this.buttonAreaAppearanceHolder = new AppearanceHolder();
					this.buttonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.buttonAreaAppearanceHolder.Collection = this.appearances;

				return this.buttonAreaAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.buttonAreaAppearanceHolder ||
					 !this.buttonAreaAppearanceHolder.HasAppearance ||
					 value != this.buttonAreaAppearanceHolder.Appearance )
				{
					if ( null == this.buttonAreaAppearanceHolder )
					{
						this.buttonAreaAppearanceHolder = new AppearanceHolder();
						this.buttonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.buttonAreaAppearanceHolder.Collection = this.appearances;

					this.buttonAreaAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.ButtonAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasButtonAreaAppearance
		{
			get
			{
				return  ( null != this.buttonAreaAppearanceHolder &&
						  this.buttonAreaAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonAreaAppearance()
		{
			return  ( this.HasButtonAreaAppearance &&
					  this.buttonAreaAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the button area appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonAreaAppearance()
		{
			if ( this.HasButtonAreaAppearance )
			{
				this.buttonAreaAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.ButtonAreaAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the content area appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_ContentAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ContentAreaAppearance
		{
			get
			{
				if ( null == this.contentAreaAppearanceHolder )
				{
					this.contentAreaAppearanceHolder = new AppearanceHolder();
					this.contentAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.contentAreaAppearanceHolder.Collection = this.appearances;

				return this.contentAreaAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.contentAreaAppearanceHolder ||
					 !this.contentAreaAppearanceHolder.HasAppearance ||
					 value != this.contentAreaAppearanceHolder.Appearance )
				{
					if ( null == this.contentAreaAppearanceHolder )
					{
						this.contentAreaAppearanceHolder = new AppearanceHolder();
						this.contentAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.contentAreaAppearanceHolder.Collection = this.appearances;

					this.contentAreaAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.ContentAreaAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasContentAreaAppearance
		{
			get
			{
				return  ( null != this.contentAreaAppearanceHolder &&
						  this.contentAreaAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeContentAreaAppearance()
		{
			return  ( this.HasContentAreaAppearance &&
					  this.contentAreaAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the content area appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetContentAreaAppearance()
		{
			if ( this.HasContentAreaAppearance )
			{
				this.contentAreaAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.ContentAreaAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the footer appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_FooterAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase FooterAppearance
		{
			get
			{
				if ( null == this.footerAppearanceHolder )
				{
					this.footerAppearanceHolder = new AppearanceHolder();
					this.footerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.footerAppearanceHolder.Collection = this.appearances;

				return this.footerAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.footerAppearanceHolder ||
					 !this.footerAppearanceHolder.HasAppearance ||
					 value != this.footerAppearanceHolder.Appearance )
				{
					if ( null == this.footerAppearanceHolder )
					{
						this.footerAppearanceHolder = new AppearanceHolder();
						this.footerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.footerAppearanceHolder.Collection = this.appearances;

					this.footerAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.FooterAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasFooterAppearance
		{
			get
			{
				return  ( null != this.footerAppearanceHolder &&
						  this.footerAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFooterAppearance()
		{
			return  ( this.HasFooterAppearance &&
					  this.footerAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the footer appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFooterAppearance()
		{
			if ( this.HasFooterAppearance )
			{
				this.footerAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.FooterAppearance );
			}
		}

		/// <summary>
		/// Gets/sets the header appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[LocalizedDescription("LD_UltraMessageBox_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Same lazy-holder and relinking pattern as Appearance.
				this.headerAppearanceHolder.Collection = this.appearances;

				return this.headerAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.headerAppearanceHolder ||
					 !this.headerAppearanceHolder.HasAppearance ||
					 value != this.headerAppearanceHolder.Appearance )
				{
					if ( null == this.headerAppearanceHolder )
					{
						this.headerAppearanceHolder = new AppearanceHolder();
						this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.headerAppearanceHolder.Collection = this.appearances;

					this.headerAppearanceHolder.Appearance = value;

					this.NotifyPropChange( MessageBoxPropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance is present on the holder
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasHeaderAppearance
		{
			get
			{
				return  ( null != this.headerAppearanceHolder &&
						  this.headerAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Returns true if there is a value to serialize
		/// </summary>
		/// <returns>true if the appearance holder should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHeaderAppearance()
		{
			return  ( this.HasHeaderAppearance &&
					  this.headerAppearanceHolder.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the header appearance
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderAppearance()
		{
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset();

				this.NotifyPropChange( MessageBoxPropertyIds.HeaderAppearance );
			}                
		}

        #endregion // Appearances

		#region ButtonAlignment

		/// <summary>
		/// Specifies the button alignment of the message box
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_ButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public HAlign ButtonAlignment
		{
			get
			{
				return this.buttonAlignment;
			}
			set
			{
				// Assigning the current value returns early and raises no notification. Undefined
				// enum values are rejected only when they differ from the stored value.
				if ( this.buttonAlignment != value )
				{
					// Casting an arbitrary int to HAlign compiles, so this check is what keeps
					// out-of-range values from being stored.
					if ( !Enum.IsDefined( typeof( HAlign ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( HAlign ) );

					this.buttonAlignment = value;
					this.NotifyPropChange( MessageBoxPropertyIds.ButtonAlignment );
				}
			}
		}

		/// <summary>
		/// Returns true if the ButtonAlignment property should be persisted.
		/// </summary>
		/// <returns>true if should be persisted</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeButtonAlignment()
		{
			// HAlign.Default is the unserialized state. The field starts at the enum's zero value,
			// so that must equal HAlign.Default for a new component to serialize nothing.
			return this.buttonAlignment != HAlign.Default;
		}

		/// <summary>
		/// Resets the button alignment by setting it to 'HAlign.Default'
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonAlignment()
		{
			// This goes through the setter, so resetting raises a notification only when the value
			// actually changes.
			this.ButtonAlignment = HAlign.Default;
		}

		#endregion //ButtonAlignment

		#region EnableSounds

		/// <summary>
		/// Enables/disables the playing of sounds when displaying a message box
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_EnableSounds")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public DefaultableBoolean EnableSounds
		{
			get
			{
				return this.enableSounds;
			}
			set
			{
				if ( this.enableSounds != value )
				{
					// Enum range check, as for ButtonAlignment.
					if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

					this.enableSounds = value;
					this.NotifyPropChange( MessageBoxPropertyIds.EnableSounds );
				}
			}
		}

		/// <summary>
		/// Returns true if the EnableSounds property should be persisted.
		/// </summary>
		/// <returns>true if should be persisted</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeEnableSounds()
		{
			// Only a value other than Default is written by the designer.
			return this.enableSounds != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the EnableSounds property by setting it back to 'Default'
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetEnableSounds()
		{
			this.EnableSounds = DefaultableBoolean.Default;
		}

		#endregion //EnableSounds        
    
		#region MaximumWidth

		/// <summary>
		/// Gets/sets the maximum width of the message box.
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_MaximumWidth")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public int MaximumWidth
		{
			get
			{
				return this.maximumWidth;
			}
			set
			{
				// No range check is made here. Any int, including negative values, is stored and
				// notified as given.
				if ( this.maximumWidth != value )
				{
					this.maximumWidth = value;
					this.NotifyPropChange( MessageBoxPropertyIds.MaximumWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the MaximumWidth property should be persisted.
		/// </summary>
		/// <returns>true if should be persisted</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMaximumWidth( )
		{
			// Zero is treated as "not set" and is not serialized. For example, a width of 400 is
			// written to the designer code, while 0 is left out.
			return this.maximumWidth != 0;
		}

		/// <summary>
		/// Resets the MaximumWidth property by setting it back to 0
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMaximumWidth()
		{
			this.MaximumWidth = 0;
		}

		#endregion // MaximumWidth        

		#region MinimumWidth

		/// <summary>
		/// Gets/sets the minimum width of the message box.
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_MinimumWidth")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public int MinimumWidth
		{
			get
			{
				return this.minimumWidth;
			}
			set
			{
				// No range check, and no ordering check against MaximumWidth. Each bound is stored
				// independently.
				if ( this.minimumWidth != value )
				{
					this.minimumWidth = value;
					this.NotifyPropChange( MessageBoxPropertyIds.MinimumWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the MinimumWidth property should be persisted.
		/// </summary>
		/// <returns>true if should be persisted</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMinimumWidth( )
		{
			// Zero is treated as "not set" and is not serialized, the same as for MaximumWidth.
			return this.minimumWidth != 0;
		}

		/// <summary>
		/// Resets the MinimumWidth property by setting it back to 0
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMinimumWidth()
		{
			this.MinimumWidth = 0;
		}
		#endregion // MinimumWidth        
    
		#region Style

		/// <summary>
		/// Specifies the style of the message box.
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_Style")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public MessageBoxStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				if ( this.style != value )
				{
					// Enum range check, as for ButtonAlignment.
					if ( !Enum.IsDefined( typeof( MessageBoxStyle ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( MessageBoxStyle ) );

					this.style = value;
					this.NotifyPropChange( MessageBoxPropertyIds.Style );
				}
			}
		}

		/// <summary>
		/// Returns true if the Style property should be persisted.
		/// </summary>
		/// <returns>true if should be persisted</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStyle()
		{
			// Only a value other than MessageBoxStyle.Default is written by the designer.
			return this.style != MessageBoxStyle.Default;
		}

		/// <summary>
		/// Resets the Style property by setting it back to 'Default'
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetStyle()
		{
			this.Style = MessageBoxStyle.Default;
		}
		#endregion // Style

		#region StartPosition

		/// <summary>
		/// Specifies where the window's upper left corner is when it first appears.
		/// </summary>
		[LocalizedDescription("LD_UltraMessageBox_P_StartPosition")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[System.ComponentModel.DefaultValue(DialogStartPosition.Default)]
		public DialogStartPosition StartPosition
		{
			// Serialization of this property is driven by the DefaultValue attribute rather than a
			// ShouldSerialize method. Only a value other than DialogStartPosition.Default is
			// written.
			get
			{
				return this.startPosition;
			}
			set
			{
				if ( this.startPosition != value )
				{
					// Enum range check, as for ButtonAlignment.
					if ( !Enum.IsDefined( typeof( DialogStartPosition ), value ) )
						throw new InvalidEnumArgumentException( "value", (int)value, typeof( DialogStartPosition ) );

					this.startPosition = value;
					this.NotifyPropChange( MessageBoxPropertyIds.StartPosition );
				}
			}
		}
		#endregion // StartPosition

		#endregion //Public

		#region Private

		/// <summary>
		/// The delegate is created lazily and cached. Every subscription and unsubscription then
		/// uses the same instance, so the `-=` calls in Dispose detach exactly the handler that was
		/// added. A new delegate created each time would fail to detach from the multicast event.
		/// </summary>
		private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion //Private

		#endregion // Properties

		#region Methods

		#region Show/ShowDialogHelper Method Overrides

		#region Ultra Message Box

		/// <summary>
		/// Displays a message box.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		public static DialogResult Show( string text )
		{
			// Defaults for the short overloads: an empty caption, an OK button, no icon, Button1
			// as the default button, help button Default, and no help info.
			return ShowDialogHelper( null, text, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box in front of the specified window.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		public static DialogResult Show( IWin32Window owner, string text )
		{
			return ShowDialogHelper( owner, text, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box with the specified button and caption.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		public static DialogResult Show( string text, string caption )
		{
			return ShowDialogHelper( null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None , MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box in front of the specified window with the specified button and caption.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption )
		{
			return ShowDialogHelper( owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box with the specified text, caption and buttons.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons )
		{
			return ShowDialogHelper( null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box in front of the specified window with the specified text, caption, and buttons.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons )
		{
			return ShowDialogHelper( owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, and icon.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
		{
			return ShowDialogHelper( null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box in front of the specified window with the specified text, caption, buttons, and icon.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
		{
			return ShowDialogHelper( owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon and
		/// default button.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton )
		{
			return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box in front of the specified window with the specified text, caption, buttons,icon, and default button.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> that specifies the default button for the message box.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton )
		{
			return ShowDialogHelper( owner, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, null );
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon, and
		/// default button, default button and the ability to display the help button.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="displayHelpButton">A boolean value specifying whether the help button should be displayed on the message box.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool displayHelpButton )
		{
			// A bool is mapped to True or False explicitly. The overloads without this parameter
			// pass DefaultableBoolean.Default instead, which leaves the help button decision to
			// whatever resolves Default.
			return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, displayHelpButton ? DefaultableBoolean.True : DefaultableBoolean.False, null );
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath )
		{
			// The HelpInfo belongs to this call only. It is disposed in the finally block after
			// the dialog closes, so it cannot be kept or reused once Show returns. The same
			// pattern repeats in every help-file overload below.
			HelpInfo helpInfo = new HelpInfo( helpFilePath );
			try
			{
				return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified owner, text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath );
			try
			{
				return ShowDialogHelper( owner, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="helpNavigator">The type of searching to use. <see cref="HelpInfo.Navigator"/>.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, HelpNavigator helpNavigator )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, helpNavigator );
			try
			{
				return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="keyword">The keyword to use as the search string. <see cref="HelpInfo.Keyword"/>.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, string keyword )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, keyword );
			try
			{
				return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified owner, text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="helpNavigator">The type of searching to use. <see cref="HelpInfo.Navigator"/>.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, HelpNavigator helpNavigator )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, helpNavigator );
			try
			{
				return ShowDialogHelper( owner, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified owner, text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="keyword">The keyword to use as the search string. <see cref="HelpInfo.Keyword"/>.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, string keyword )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, keyword );
			try
			{
				return ShowDialogHelper( owner, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="helpNavigator">The type of searching to use. <see cref="HelpInfo.Navigator"/>.</param>
		/// <param name="param">The <see cref="HelpInfo.Parameter"/> object to send with the request.</param>
		public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, HelpNavigator helpNavigator, object param )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, helpNavigator, param );
			try
			{
				return ShowDialogHelper( null, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Displays a message box with the specified owner, text, caption, buttons, icon,
		/// default button and the ability to display the help button as well 
		/// as display the help content based on information taken from the
		/// help file specified.
		/// </summary>
		/// <param name="owner">An <see cref="IWin32Window"/> value specifying the <see cref="MessageBoxInfoBase.Owner"/> of the message box.</param>
		/// <param name="text">A string value specifying the <see cref="MessageBoxInfoBase.Text"/> of the message box.</param>
		/// <param name="caption">A string value specifying the <see cref="MessageBoxInfoBase.Caption"/> of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values specifying which buttons to display on the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values specifying which icon to display on the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values the specifies the default button for the message box.</param>
		/// <param name="helpFilePath">The path and filename of the help file. <see cref="HelpInfo.FilePath"/>.</param>
		/// <param name="helpNavigator">The type of searching to use. <see cref="HelpInfo.Navigator"/>.</param>
		/// <param name="param">The <see cref="HelpInfo.Parameter"/> object to send with the request.</param>
		public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string helpFilePath, HelpNavigator helpNavigator, object param )
		{
			HelpInfo helpInfo = new HelpInfo( helpFilePath, helpNavigator, param );
			try
			{
				return ShowDialogHelper( owner, text, caption, buttons, icon, defaultButton, DefaultableBoolean.Default, helpInfo );
			}
			finally
			{
				if ( helpInfo != null )
				{
					((IDisposable)helpInfo).Dispose();
				}
			}
		}

		#endregion // Ultra Message Box

		/// <summary>
		/// Opens a message box with the information specifed in the <see cref="UltraMessageBoxInfo"/> object.
		/// </summary>
		public static DialogResult Show( UltraMessageBoxInfo messageBoxInfo )
		{
			// Unlike the argument-based overloads, this one does not dispose the caller's info
			// object. The caller keeps ownership of it and may show it again.
			return ShowDialogHelper( messageBoxInfo );
		}


		/// <summary>
		/// Opens a message box with the information specifed in the <see cref="UltraMessageBoxInfo"/> object.
		/// </summary>
		public DialogResult ShowMessageBox( UltraMessageBoxInfo messageBoxInfo )
		{
 			// Stamps this manager onto the caller's info object before showing it. After the call
 			// the object still refers to this manager, which is a lasting change to the argument.
 			// A null argument fails here, before anything is shown.
 			messageBoxInfo.Manager = this;
			return Show( messageBoxInfo );

		}

		#region ShowDialogHelper

		/// <summary>
		/// Wraps loose arguments in a temporary UltraMessageBoxInfo using MessageBoxStyle.Default,
		/// shows it, and disposes it in a finally block. The info object lives for exactly one
		/// dialog. The helpInfo passed in is not disposed here; each caller that creates one
		/// disposes it itself.
		/// </summary>
		private static DialogResult ShowDialogHelper( IWin32Window owner,
													  string text,
													  string caption,
													  MessageBoxButtons buttons,
													  MessageBoxIcon icon,
													  MessageBoxDefaultButton defaultButton,
													  DefaultableBoolean displayHelpButton,
													  HelpInfo helpInfo )
		{
			UltraMessageBoxInfo messageBoxInfo = new UltraMessageBoxInfo( MessageBoxStyle.Default,
																		 owner,
																		 text,
																		 caption,
																		 buttons,
																		 icon,
																		 defaultButton,
																		 displayHelpButton,
																		 helpInfo );
			try
			{
				return UltraMessageBoxManager.ShowDialogHelper( messageBoxInfo );
			}
			finally
			{
				if ( messageBoxInfo != null )
				{
					((IDisposable)messageBoxInfo).Dispose();
				}
			}

		}

		/// <summary>
		/// Shared end point for every Show overload. It builds a fresh dialog per call and always
		/// disposes it, whether ShowDialog returns normally or throws, so no dialog instance
		/// outlives a single message box.
		/// </summary>
		private static DialogResult ShowDialogHelper( UltraMessageBoxInfo messageBoxInfo )
		{
			MessageBoxDialog dialog = new MessageBoxDialog();

			try
			{
				// Reset the calculated maximum display width/height.
				messageBoxInfo.Metrics.ResetDisplayScreen();

				// The display screen metrics are reset before InitializeDialog runs.
				// Initialization therefore sees freshly calculated limits rather than those left
				// by an earlier message box that reused the same info object.
				dialog.InitializeDialog( messageBoxInfo );

				// Save the current cross thread setting so we can reset it when we're done.
				bool illegalCrossThreadCallsSetting = Control.CheckForIllegalCrossThreadCalls;

				try
				{
					// We can't rely on the exception handler here due to some of the controls
					// and events that are being used here so just always turn off illegal cross thread
					// calls and set it back when we're done.
					//
					Control.CheckForIllegalCrossThreadCalls = false;

					// With no explicit owner the dialog is parented to Utilities.ActiveForm. The
					// null-coalescing operator only falls back when Owner is null, so an owner
					// passed by the caller always wins.
					IWin32Window owner = messageBoxInfo.Owner ?? Utilities.ActiveForm;
					DialogResult result = dialog.ShowDialog( owner );

					return result;

				}
				finally
				{
					// Restores the exact value captured before the dialog was shown. This runs in
					// a finally block, so the process-wide cross-thread check is never left
					// switched off after this call, even when ShowDialog throws.
					Control.CheckForIllegalCrossThreadCalls = illegalCrossThreadCallsSetting;
				}
			}
			finally
			{
				if ( dialog != null )
				{
					((IDisposable)dialog).Dispose();
				}
			}
		}

		#endregion // ShowDialogHelper
	
		#endregion // Show/ShowDialogHelper Method Overrides

		#region GetContainingControl

		/// <summary>
		/// Returns null whenever there is no IDesignerHost service, for example when the component
		/// is unsited or running outside a designer. It also returns null when the root component
		/// is not a Control.
		/// </summary>
		private System.Windows.Forms.Control GetContainingControl()
		{
			System.ComponentModel.Design.IDesignerHost idh = this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			if ( idh == null )
				return null;

			return idh.RootComponent as System.Windows.Forms.Control;
		}

		#endregion	//GetContainingControl

		#region OnSubObjectPropChange

		/// <summary>
		/// Called when sub-object raises a SubObjectPropChange event.
		/// </summary>
		/// <param name="propChangeInfo">Contains information about the change.</param>
		protected virtual void OnSubObjectPropChange( PropChangeInfo propChangeInfo )
		{
			// The branches are tested in a fixed order and only the first match raises a
			// notification. If two holders shared the same RootAppearance, only the earlier
			// property in this chain would be reported as changed.
			if ( this.HasAppearance &&
				 propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				// The original change info is forwarded so listeners can see which nested
				// appearance property changed, not just which top-level appearance did.
				this.NotifyPropChange( MessageBoxPropertyIds.Appearance, propChangeInfo );
			}
			else if ( this.HasHeaderAppearance &&
				propChangeInfo.Source == this.headerAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.HeaderAppearance, propChangeInfo );
			}
			else if ( this.HasContentAreaAppearance &&
				propChangeInfo.Source == this.contentAreaAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.ContentAreaAppearance, propChangeInfo );
			}
			else if ( this.HasButtonAreaAppearance &&
				propChangeInfo.Source == this.buttonAreaAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.ButtonAreaAppearance, propChangeInfo );
			}
			else if ( this.HasButtonAppearance &&
				propChangeInfo.Source == this.buttonAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.ButtonAppearance, propChangeInfo );
			}
			else if ( this.HasFooterAppearance &&
				propChangeInfo.Source == this.footerAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.FooterAppearance, propChangeInfo );
			}
			else if ( this.HasButtonPressedAppearance &&
				propChangeInfo.Source == this.buttonPressedAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.ButtonPressedAppearance, propChangeInfo );
			}
			else if ( this.HasButtonHotTrackAppearance &&
				propChangeInfo.Source == this.buttonHotTrackAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( MessageBoxPropertyIds.ButtonHotTrackAppearance, propChangeInfo );
			}
		}
		#endregion //OnSubObjectPropChange

		#endregion // Methods

		#region Events

		public event EventHandler HelpButtonClicked;

		internal void OnHelpButtonClicked()
		{
			// The help-button event is raised only when there are subscribers. It is sent with
			// EventArgs.Empty, so handlers receive no extra data.
			if ( HelpButtonClicked != null )
				HelpButtonClicked( this, EventArgs.Empty );
		}
		#endregion // Events  

		#region IDesign related members
		/// <summary>
		/// A design-time entry point for the about dialog. Its value is always null; only the
		/// attached editor matters.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[LocalizedDescription("LD_UltraMessageBox_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorAttribute(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]	
		[DesignOnly(true)]		
		[ParenthesizePropertyName(true)]		
		public object About { get { return null; } }
		#endregion //IDesign related members

		#region IUltraLicensedComponent
		/// <summary>
		/// Returns the license for this component.
		/// </summary>
		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{ get	{ return this.license; } }
		#endregion
	
		#region TouchMetricsEnabled

		internal bool TouchMetricsEnabled
		{
			get
			{
				// Whether touch metrics are enabled is decided by the touch providers registered
				// on this component's container.
				return TouchProviderManager.AreTouchMetricsEnabled(this.Container);
			}
		}

		internal Size AdjustForTouchMode(Size size, UltraMessageBoxInfo messageBoxInfo)
		{
			// Scales the given size using the containing control and the info object's resolved
			// touch setting. It can be used even when ContainingControl is null at run time.
			return TouchUtilities.AdjustForTouchMode(this.ContainingControl, messageBoxInfo.TouchMetricsEnabledResolved, size);
		}

		/// <summary>
		/// The manager keeps no cached touch state, so provider registration and state changes need
		/// no handling here.
		/// </summary>
		void ISupportTouchMetrics.OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
		{
		}

		void ISupportTouchMetrics.OnTouchProviderStateChange(bool invalidate)
		{
		}
	
		#endregion TouchMetricsEnabled
	}
}
