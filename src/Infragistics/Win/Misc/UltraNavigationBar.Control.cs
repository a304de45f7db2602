#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#endregion // Using directives

namespace Infragistics.Win.Misc
{
	#region UltraNavigationBar

	/// <summary>
	/// UltraNavigationBar controls which are similar to the Mail Outlook navigation bar.
	/// </summary>	
	[DefaultProperty("RootLocation")]
	[DefaultEvent("SelectedLocationChanged")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[ToolboxBitmap(typeof(Infragistics.Win.Misc.ControlBase), "ToolboxBitmaps.CLR2.UltraNavigationBar.png"),]
	[Designer("Infragistics.Win.Misc.UltraWinNavigationBar.Design.UltraNavigationBarDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_ClassDescription")]
	[Infragistics.Shared.LicensedProducts("UltraNavigationBar")]
	public class UltraNavigationBar
		: UltraControlBase, ISupportInitialize, IUltraLicensedComponent, ISubObjectOwner
	{
		#region Member Variables

		private AppearanceHolder[]							 appearanceHolder;

		private NavigationBarActionButtonsCollection		 actionButtons;
		private UltraNavigationBarActionButtonSettings		 actionButtonSettings;
		private UltraNavigationBarLocation					 activeLocation;
		private AppearancesCollection						 appearances;
		private UltraNavigationBarLocationSettings			 locationSettings;
		private DefaultableBoolean							 drawsFocusRect;
		private DefaultableBoolean							 selectedLocationImageVisible;
		private UltraNavigationBarRootLocation				 rootLocation;
		private SubObjectPropChangeEventHandler				 subObjectPropChangeHandler;
		private ControlUIElementBase						 mainElement;

		private bool										 isInitializing;

		private UltraNavigationBarEventManager				 eventManager;
		private SelectedLocationsList						 selectedLocations;
		private NavigationBarPreviousLocationsCollection	 previousLocations;
		private NavigationBarAppearanceManager				 appearanceManager;
		private NavigationBarImageManager					 imageManager;
		private VistaColorization							 vistaColorization;
		private VistaColorScheme							 defaultColorScheme;
		private NavigationBarMetrics						 metrics;
		private NavigationBarEditorOwner					 editorOwner;
		private UltraLocationsDropDownListControl			 locationsDropDownListControl;
		private LocationExpansionManager					 locationExpansionManager;
		private _KeyActionManager							 keyActionManager;
		private UltraNavigationBarKeyActionMappings			 keyActionMappings;
		private ToolTip										 toolTip;
		private UltraLicense								 license;
		private UltraNavigationBarPreviousLocationsSettings  previousLocationsSettings;

		internal VersionManager	versionManager = new VersionManager();

		private static readonly Size			defaultImageSizeActual					= new Size(16, 16);
		internal const string					defaultPathSeparator					= "\\";
		/// <summary>
		/// A path that starts with this prefix is parsed as a network path, with the prefix kept on
		/// its first segment.
		/// </summary>
		internal const string					NetworkPrefix							= "\\\\";

		private Size	imageSize			= Size.Empty;
		private string	pathSeparator		= defaultPathSeparator;

		// Added autoSize and nonAutoSizeHeight properties.
		//
		private const bool defaultAutoSize	= true;
		private bool	autoSize			= true;
		private int		nonAutoSizeHeight	= 24;

		/// <summary>
		/// These indexes lay out appearanceHolder. The count must stay equal to the number of
		/// indexes.
		/// </summary>
		private const int APPEARANCE_PROPERTY_COUNT	= 3;
		private const int APPEARANCE_INDEX			= 0;
		private const int HOTTRACKAPPEARANCE_INDEX	= 1;
		private const int EDITMODEAPPEARANCE_INDEX	= 2;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// UltraNavigationBar constructor.
		/// </summary>
		public UltraNavigationBar()
		{
			// The license is checked when the control is constructed.
			this.license = Utilities.ValidateLicense( typeof( UltraNavigationBar ), this );

		}

		#endregion Constructor

		#region Events

		/// <summary>
		/// Occurs when an action button is clicked.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ActionButtonClicked")]
		public event ActionButtonClickedHandler ActionButtonClicked
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_ACTIONBUTTONCLICKED, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_ACTIONBUTTONCLICKED, value );
			}
		}

		/// <summary>
		/// Occurs when the location is entering in edit mode.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_EnteringEditMode")]
		public event EnteringEditModeHandler EnteringEditMode
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_ENTERINGEDITMODE, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_ENTERINGEDITMODE, value );
			}
		}

		/// <summary>
		/// Occurs when the location has entered in edit mode.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_EnteredEditMode")]
		public event EnteredEditModeHandler EnteredEditMode
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_ENTEREDEDITMODE, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_ENTEREDEDITMODE, value );
			}
		}

		/// <summary>
		/// Occurs when the location is about to exit edit mode.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ExitingEditMode")]
		public event ExitingEditModeHandler ExitingEditMode
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_EXITINGEDITMODE, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_EXITINGEDITMODE, value );
			}
		}

		/// <summary>
		/// Occurs when the location has exited edit mode.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ExitedEditMode")]
		public event ExitedEditModeHandler ExitedEditMode
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_EXITEDEDITMODE, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_EXITEDEDITMODE, value );
			}
		}

		/// <summary>
		/// Occurs when a location is being initialized.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_InitializeLocations")]
		public event InitializeLocationsHandler InitializeLocations
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_INITIALIZELOCATIONS, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_INITIALIZELOCATIONS, value );
			}
		}

		/// <summary>
		/// Occurs when the active location is about to be changed.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ActiveLocationChanging")]
		public event ActiveLocationChangingHandler ActiveLocationChanging
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGING, value );
			}
		}

		/// <summary>
		/// Occurs when the active location has changed.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ActiveLocationChanged")]
		public event ActiveLocationChangedHandler ActiveLocationChanged
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGED, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGED, value );
			}
		}

		/// <summary>
		/// Occurs when a location is about to be expanded.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_LocationExpanding")]
		public event LocationExpandingHandler LocationExpanding
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDING, value );
			}
		}

		/// <summary>
		/// Occurs when a location has been expanded.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_LocationExpanded")]
		public event LocationExpandedHandler LocationExpanded
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDED, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDED, value );
			}
		}

		/// <summary>
		/// Occurs when the selected location is about to be changed.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_SelectedLocationChanging")]
		public event SelectedLocationChangingHandler SelectedLocationChanging
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGING, value );
			}
		}

		/// <summary>
		/// Occurs when the selected location has changed.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_SelectedLocationChanged")]
		public event SelectedLocationChangedHandler SelectedLocationChanged
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGED, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGED, value );
			}
		}

		/// <summary>
		/// Occurs when there was an error in parsing a path from the <see cref="FromFullPath(string)"/> method or the <see cref="NavigateTo(string,bool)"/> method.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_NavigationPathParseError")]
		public event NavigationPathParseErrorHandler NavigationPathParseError
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_NAVIGATIONPATHPARSEERROR, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_NAVIGATIONPATHPARSEERROR, value );
			}
		}

		/// <summary>
		/// Occurs when a location has been collapsed.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_LocationCollapsed")]
		public event LocationCollapsedHandler LocationCollapsed
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONCOLLAPSED, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONCOLLAPSED, value );
			}
		}

		/// <summary>
		/// Occurs when a location is about to display its tooltip text.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_LocationToolTipDisplaying")]
		public event LocationToolTipDisplayingHandler LocationToolTipDisplaying
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_LOCATIONTOOLTIPDISPLAYING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_LOCATIONTOOLTIPDISPLAYING, value );
			}
		}

		/// <summary>
		/// Occurs when an action button is about to display its 
		/// tooltip text.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_ActionButtonToolTipDisplaying")]
		public event ActionButtonToolTipDisplayingHandler ActionButtonToolTipDisplaying
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_ACTIONBUTTONTOOLTIPDISPLAYING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_ACTIONBUTTONTOOLTIPDISPLAYING, value );
			}
		}

		/// <summary>
		/// Occurs when the Previous Locations dropdown button is about to display its
		/// tooltip text.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_E_PreviousLocationsDropDownButtonToolTipDisplaying")]
		public event ToolTipDisplayingHandler PreviousLocationsDropDownButtonToolTipDisplaying
		{
			add 
			{
				this.Events.AddHandler( UltraNavigationBarEventManager.EVENT_PREVIOUSLOCATIONSDROPDOWNBUTTONTOOLTIPDISPLAYING, value );
			}

			remove
			{
				this.Events.RemoveHandler( UltraNavigationBarEventManager.EVENT_PREVIOUSLOCATIONSDROPDOWNBUTTONTOOLTIPDISPLAYING, value );
			}
		}

		#endregion Events

		#region Properties

		#region ActionButtons


		/// <summary>
		/// Returns the action buttons collection.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription( "UltraNavigationBar_P_ActionButtons" ) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigationBarActionButtonsCollection ActionButtons
		{
			get
			{
				if ( this. actionButtons == null )
				{
					this.actionButtons = new NavigationBarActionButtonsCollection( this );
					
					this.actionButtons.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.actionButtons;
			}
		}

		/// <summary>
		/// UltraNavigationBar.ActionButtons ShouldSerialize method.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeActionButtons( )
		{
			if ( this.actionButtons != null )
				return this.actionButtons.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// UltraNavigationBar.ActionButtons Reset method.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetActionButtons( )
		{
			if ( this.actionButtons != null )
				this.actionButtons.Reset();
		}

		#endregion ActionButtons

		#region ActionButtonSettings


		/// <summary>
		/// Provides access to settings for the action buttons
		/// within this navigation bar.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_ActionButtonSettings") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraNavigationBarActionButtonSettings ActionButtonSettings
		{
			get
			{
				if ( this.actionButtonSettings == null )
				{
					this.actionButtonSettings = new UltraNavigationBarActionButtonSettings( this );
					
					this.actionButtonSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.actionButtonSettings;
			}
		}

		/// <summary>
		/// Ultra NavigationBar.ActionButtonSettings ShouldSerialize method.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeActionButtonSettings( )
		{
			if ( this.actionButtonSettings != null )
				return this.actionButtonSettings.ShouldSerializeHelper();

			return false;
		}

		/// <summary>
		/// Ultra NavigationBar.ActionButtonSettings Reset method.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetActionButtonSettings( )
		{
			if ( this.actionButtonSettings != null )
				this.actionButtonSettings.ResetHelper();
		}

		internal bool HasActionButtonSettings
		{
			get { return null != this.actionButtonSettings && this.actionButtonSettings.ShouldSerializeHelper( ); }
		}

		#endregion ActionButtonSettings

		#region Appearances

		/// <summary>
		/// Custom appearance settings for this navigation bar
		/// and the various elements it contains
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_Appearances")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances
		{
			get
			{
				if (this.appearances == null)
				{
					this.appearances = new AppearancesCollection(null);
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}

		/// <summary>
		/// This is the ShouldSerialize Method for the 'Appearances' Collection Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAppearances()
		{
			return (null != this.appearances && this.appearances.Count > 0);
		}

		/// <summary>
		/// This is the Reset Method for the 'Appearances' Collection Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetAppearances()
		{
			if (null != this.appearances)
			{
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances = null;
			}
		}

		/// <summary>
		/// Custom appearance settings for the elements that comprise this navigation bar.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_Appearance")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				return this.GetAppearance( UltraNavigationBar.APPEARANCE_INDEX );
			}
			set
			{
				bool dirty = this.SetAppearance( UltraNavigationBar.APPEARANCE_INDEX, value );

				if ( dirty )
					this.NotifyPropChange( NavigationBarPropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Returns whether the Appearance property has been set (read-only).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				int index = UltraNavigationBar.APPEARANCE_INDEX;
				return this.GetHasAppearance( index );
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'Appearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			int index = UltraNavigationBar.APPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance( index );
		}

		/// <summary>
		/// This is the reset method for the 'Appearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new void ResetAppearance()
		{
			int index = UltraNavigationBar.APPEARANCE_INDEX;
			this.ResetAppearance( index );
		}


		/// <summary>
		/// Specifies whether the control automatically adjusts the height of its display area based on the height of the rows of locations within it.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_AutoSize")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public override bool AutoSize
		{
			get
			{
				return this.autoSize;
			}
			set
			{
				// Changes are applied only when the value differs, so AutoSize events are not
				// raised twice.
				if ( value != this.autoSize )
				{
					this.autoSize = value;

					if ( this.autoSize )
					{
						// FixedHeight is set before Height is assigned. The user height is saved
						// first, so turning AutoSize off later can restore it.
						this.SetStyle( ControlStyles.FixedHeight, true );
						this.NonAutoSizeHeight = this.Height;
						this.Height = this.CalculateAutoSizeHeight( );
					}
					else
					{
						// FixedHeight is cleared before Height is restored, so the saved
						// NonAutoSizeHeight can be applied.
						this.SetStyle( ControlStyles.FixedHeight, false );																
						this.Height = this.NonAutoSizeHeight;
					}

					this.NotifyPropChange( NavigationBarPropertyIds.AutoSize );
					this.OnAutoSizeChanged( EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'AutoSize' Property.
		/// </summary>
		protected bool ShouldSerializeAutoSize( )
		{
			return ! this.autoSize;
		}

		/// <summary>
		/// This is the Reset method for the 'AutoSize' Property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public new void ResetAutoSize( )
		{
			this.AutoSize = true;
		}

		/// <summary>
		/// Height equals the taller of the text row and the image row, plus the control borders.
		/// With the default 16-pixel image, the image row is 16 plus the larger of the two image
		/// paddings.
		/// </summary>
		private int CalculateAutoSizeHeight( )
		{
			int height = this.Metrics.LocationButtonTextHeight;
			height += NavigationBarMetrics.LocationButtonTextPadding.Height;
			height += NavigationBarMetrics.LocationButtonBorders.Height;

			int imageHeight = this.ImageSizeResolved.Height + Math.Max( NavigationBarMetrics.ImagePadding.Height, NavigationBarMetrics.LocationButtonImagePadding.Height );
			
			height = Math.Max( height, imageHeight );
			height += NavigationBarMetrics.ControlBorders.Height;
			
			return height;
		}

		/// <summary>
		/// Specifies the height of this control when AutoSize is false.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int NonAutoSizeHeight
		{
			get
			{
				return this.nonAutoSizeHeight;
			}
			set
			{
				// Negative heights are rejected. Zero is allowed.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( );

				this.nonAutoSizeHeight = value;

				this.NotifyPropChange( NavigationBarPropertyIds.AutoSize );
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'NonAutoSizeHeight' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeNonAutoSizeHeight()
		{
			// Regardless of whater AutoSize is set to true or false, serialize the
			// associated property.
			return true;
		}

		/// <summary>
		/// The default width is 400. The default height follows the auto-size calculation, so a new
		/// control starts at its natural height.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(400, this.CalculateAutoSizeHeight());
			}
		}


		/// <summary>
		/// Returns the appearance in edit mode.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_EditModeAppearance")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		public AppearanceBase EditModeAppearance
		{
			get
			{
				return this.GetAppearance( UltraNavigationBar.EDITMODEAPPEARANCE_INDEX );
			}
			set
			{
				bool dirty = this.SetAppearance( UltraNavigationBar.EDITMODEAPPEARANCE_INDEX, value );

				if ( dirty )
					this.NotifyPropChange( NavigationBarPropertyIds.EditModeAppearance );
			}
		}

		/// <summary>
		/// Returns whether the EditModeAppearance property has been set (read-only).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasEditModeAppearance
		{
			get
			{
				int index = UltraNavigationBar.EDITMODEAPPEARANCE_INDEX;
				return this.GetHasAppearance( index );
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'EditModeAppearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEditModeAppearance()
		{
			int index = UltraNavigationBar.EDITMODEAPPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance( index );
		}

		/// <summary>
		/// This is the reset method for the 'EditModeAppearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditModeAppearance()
		{
			int index = UltraNavigationBar.EDITMODEAPPEARANCE_INDEX;
			this.ResetAppearance( index );
		}

		/// <summary>
		/// Custom appearance settings for the appearance used to show hot tracking text.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_HotTrackAppearance")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackAppearance
		{
			get
			{
				return this.GetAppearance( UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX );
			}
			set
			{
				bool dirty = this.SetAppearance( UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX, value );

				if ( dirty )
					this.NotifyPropChange( NavigationBarPropertyIds.HotTrackAppearance );
			}
		}

		/// <summary>
		/// Returns whether the HotTrackAppearance property has been set (read-only).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackAppearance
		{
			get
			{
				int index = UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX;
				return this.GetHasAppearance( index );
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'HotTrackAppearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHotTrackAppearance()
		{
			int index = UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX;
			return this.GetShouldSerializeAppearance( index );
		}

		/// <summary>
		/// This is the reset method for the 'HotTrackAppearance' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackAppearance()
		{
			int index = UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX;
			this.ResetAppearance( index );
		}
		#endregion Appearances
		#region ActiveLocation


		/// <summary>
		/// Returns or sets the location which has active appearance.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraNavigationBarLocation ActiveLocation
		{
			get
			{
				return this.activeLocation;
			}
			set
			{
				this.SetActiveLocationHelper( value, true, true );
			}
		}

		internal bool SetActiveLocationHelper( UltraNavigationBarLocation location, bool fireEvents, bool notifyPropChange )
		{
			return this.SetActiveLocationHelper( location, fireEvents, notifyPropChange, 
				LocationElementKind.TextButton );
		}

		internal bool SetActiveLocationHelper( UltraNavigationBarLocation location, bool fireEvents, 
			bool notifyPropChange, LocationElementKind elementKind )
		{
			return this.SetActiveLocationHelper( location, fireEvents, notifyPropChange, elementKind, false );
		}

		internal bool SetActiveLocationHelper( UltraNavigationBarLocation location, bool fireEvents, 
			bool notifyPropChange, LocationElementKind elementKind, bool byKeyboard )
		{
			// A location from another bar is rejected before any event fires.
			if ( null != location && location.NavigationBar != this )
				throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_MustBeAssociatedWithThisControl") );

			// Setting the same location again returns true without firing events.
			if ( location == this.activeLocation )
				return true;

			bool cancel = false;
			UltraNavigationBarEventManager mgr = fireEvents ? this.EventManager : null;

			if ( null != mgr )
			{
				ActiveLocationChangingEventArgs args = new ActiveLocationChangingEventArgs( location );
				mgr.FireEvent( UltraNavigationBarEventIds.ActiveLocationChanging, args );
				cancel = args.Cancel;
			}

			if ( cancel )
				return false;
			
			// Don't change the selected location if the active location is a list item within
			// the dropped-down location drop down list control.
			// 
			bool isListItem = LocationElementKind.ListItem == elementKind;
			// Activating a location outside the selected path also selects it, through the full
			// selection events. List items in the open drop-down are excluded so that moving
			// through the list does not navigate.
			if ( null != location && ! isListItem )
				this.SelectedLocations.SelectIfNotInPath( location );

			// The old location is kept so that its element can be repainted as inactive.
			UltraNavigationBarLocation oldActiveLocation = this.activeLocation;
			this.activeLocation = location;

			if ( null != mgr )
			{
				ActiveLocationChangedEventArgs args = new ActiveLocationChangedEventArgs( location );
				mgr.FireEvent( UltraNavigationBarEventIds.ActiveLocationChanged, args );
			}

			// When active location changes by pressing cursor down and up keys while using
			// keyboard, we need to clear the HotTrackingButton since the location has to be
			// displayed as focussed because of the active location change and not because
			// of hot tracking. Clearing the HotTrackingButton will cause this.
			// 
			if ( byKeyboard )
			{
				LocationUIElement.hotTrackingButton = null;
				LocationExpansionManager.hotTrackingItem = null;
			}

			UIElement oldElement = null != oldActiveLocation ? oldActiveLocation.UIElement : null;
			UIElement newElement = null != this.activeLocation ? this.activeLocation.UIElement : null;

			// Dirty both elements so that when activating the next or previous location makes it scroll,
			// the scrolled-out location gets redrawn.
			// 
			if ( null != oldElement )
				oldElement.DirtyChildElements( true );

			if ( null != newElement )
				newElement.DirtyChildElements( true );

			if ( notifyPropChange )
				this.NotifyPropChange( NavigationBarPropertyIds.ActiveLocation );

			// Notify the accessbility clients so that screen readers
			// can detect navigation bar locations.
			// 
			if ( null != activeLocation )
			{
				UIElement targetElement = null;
				if ( elementKind == LocationElementKind.ListItem )
				{
					UltraLocationsDropDownListControl dropDownListControl = this.LocationsDropDownListControl;
					UltraLocationsDropDownListControlUIElement ddListElement = null != dropDownListControl ? dropDownListControl.UIElement : null;
					targetElement = ddListElement.GetDescendant( typeof( LocationListItemUIElement ), activeLocation );
				}
				else if ( null != newElement )
				{
					targetElement = newElement.GetDescendant( typeof( LocationTextButtonUIElement ) ) as LocationTextButtonUIElement;
					targetElement = targetElement != null ? targetElement : newElement.GetDescendant( typeof( LocationDropDownButtonUIElement ) ) as LocationDropDownButtonUIElement;    
				}

				// Screen readers are told only about elements that appear in the accessible
				// elements list. An index of -1 sends nothing.
				int childID = null != this.UIElement && null != this.UIElement.AccessibleElements ? 
					this.UIElement.AccessibleElements.IndexOf( targetElement ) : -1;

				if ( childID >= 0 )
				{
					this.AccessibilityNotifyClientsInternal( AccessibleEvents.Focus, childID );
					this.AccessibilityNotifyClientsInternal( AccessibleEvents.Selection, childID );
				}
			}

			return true;
		}

		#endregion ActiveLocation
		#region DrawsFocusRect

		/// <summary>
		/// Specifies whether focus rect should be displayed for locations.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_DrawsFocusRect") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		public DefaultableBoolean DrawsFocusRect
		{
			get
			{
				return this.drawsFocusRect;
			}
			set
			{
				if (value != this.drawsFocusRect)
				{
					this.drawsFocusRect = value;

					this.NotifyPropChange(NavigationBarPropertyIds.DrawsFocusRect);
				}
			}
		}

		/// <summary>
		/// Returns true if the DrawsFocusRect property is non-default.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeDrawsFocusRect()
		{
			return this.drawsFocusRect != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the DrawsFocusRect property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDrawsFocusRect()
		{
			this.DrawsFocusRect = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns the computed value of DrawsFocusRect property.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool DrawsFocusRectResolved
		{
			get
			{
				switch ( this.DrawsFocusRect )
				{
					case DefaultableBoolean.False :
						return false;
					case DefaultableBoolean.True :
						return true;
					// Default resolves to false, so focus rectangles appear only when the property
					// is explicitly True.
					default :
						return false;
				}
			}
		}

		#endregion DrawsFocusRect
		#region ExpandedLocation


		/// <summary>
		/// Specifies the expanded locatoin.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraNavigationBarLocation ExpandedLocation
		{
			get
			{
				// Reading this never creates the expansion manager. When nothing is expanded, the
				// result is null.
				return null == locationExpansionManager || ! locationExpansionManager.IsExpanded( ) ? null
					: this.locationExpansionManager.ExpandedLocation;
			}
			set
			{
				UltraNavigationBarLocation expandedLocation = this.ExpandedLocation;

				if ( value != expandedLocation )
				{
					if ( null == value )
						this.ExpansionManager.Collapse( );
					else
					{
						// Only locations that belong to this bar can be expanded.
						if ( null == value.NavigationBar || value.NavigationBar != this )
							throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_ExpandedLocation") );

						this.ExpansionManager.ExpandLocation( value );
					}
				}
			}
		}

		internal void NotifyExpandedLocationChanged( )
		{
			this.NotifyPropChange( NavigationBarPropertyIds.ExpandedLocation );
		}

		#endregion ExpandedLocation
		#region ImageSize


		/// <summary>
		/// Returns or sets the image size to use for every location.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_ImageSize") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}
			set
			{
				if (value != this.imageSize)
				{
					this.imageSize = value;
					this.NotifyPropChange(NavigationBarPropertyIds.ImageSize);
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageSize property is non-default.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeImageSize()
		{
			return ! this.imageSize.IsEmpty;
		}

		/// <summary>
		/// Resets the ImageSize property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetImageSize()
		{
			this.ImageSize = Size.Empty;
		}

		/// <summary>
		/// Returns the computed value of ImageSize property.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public Size ImageSizeResolved
		{
			get
			{
				Size size = this.ImageSize;
				// An empty ImageSize means the 16 x 16 default.
				return size.IsEmpty ? defaultImageSizeActual : size;
			}
		}

		#endregion ImageSize
		#region PathSeparator


		/// <summary>
		/// The character string that is expected between items in a path.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_PathSeparator") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		public string PathSeparator
		{
			get
			{
				// The getter never returns null, so callers can split on the result.
				return null != this.pathSeparator ? this.pathSeparator : string.Empty;
			}
			set
			{
				if ( value != this.pathSeparator )
				{
					// An empty separator would make splitting meaningless, so null and empty
					// values are rejected before anything is stored.
					if ( null == value || value.Length <= 0 )
						throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_PathSeparatorCannotBeEmpty") );
					

					string oldPathSeparator = this.pathSeparator;
					this.pathSeparator = value;
					try
					{
						// Checks the existing location texts against the newly assigned separator.
						// A failure there is reported as an exception that names the rejected
						// value.
						NavigationBarLocationsCollection.VerifyAgainstPathSeparator( this.RootLocation, this );
					}
					catch
					{
						this.pathSeparator = oldPathSeparator;
						throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_PathSeparator", value ) );
					}

					this.NotifyPropChange( NavigationBarPropertyIds.PathSeparator );
				}
			}
		}

		/// <summary>
		/// This is the ShouldSerialize method for the 'PathSeparator' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePathSeparator()
		{
			return this.pathSeparator != defaultPathSeparator;
		}

		
		/// <summary>
		/// This is the reset method for the 'PathSeparator' Property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPathSeparator()
		{
			this.PathSeparator = defaultPathSeparator;
		}

		#endregion PathSeparator
		#region LocationSettings


		/// <summary>
		/// Provides access to settings for all of the locations
		/// within this navigation bar.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_LocationSettings") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraNavigationBarLocationSettings LocationSettings
		{
			get
			{
				if ( this.locationSettings == null )
				{
					this.locationSettings = new UltraNavigationBarLocationSettings( this );
					
					this.locationSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.locationSettings;
			}
		}

		/// <summary>
		/// Returns true if the LocationSettings property is non-default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLocationSettings()
		{
			return null != this.locationSettings && this.locationSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the LocationSettings property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLocationSettings()
		{
			if ( null != this.locationSettings )
				this.locationSettings.Reset();
		}

		internal bool HasLocationSettings
		{
			get
			{
				return this.ShouldSerializeLocationSettings();
			}
		}

		#endregion LocationSettings

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the handler that is hooked into the sub objects' SubObjectPropChanged events.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion // SubObjectPropChangeHandler

		#region PreviousLocations

		/// <summary>
		/// Gets the collection of previously selected locations.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public NavigationBarPreviousLocationsCollection PreviousLocations
		{
			get
			{
				if ( null == this.previousLocations )
				{
					this.previousLocations = new NavigationBarPreviousLocationsCollection( this );
					this.previousLocations.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.previousLocations;
			}
		}

		/// <summary>
		/// Returns true if the PreviousLocations property is non-default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePreviousLocations()
		{
			return null != this.previousLocations && this.previousLocations.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the PreviousLocations property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPreviousLocations()
		{
			if ( null != this.previousLocations )
				this.previousLocations.Clear( );
		}

		#endregion // PreviousLocations

		#region PreviousLocationsSettings

		/// <summary>
		/// Provides programmatic access to a number of UI attributes on a per-element basis.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_PreviousLocationsSettings") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_PreviousLocations")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public UltraNavigationBarPreviousLocationsSettings PreviousLocationsSettings
		{
			get
			{
				if ( null == this.previousLocationsSettings )
				{
						this.previousLocationsSettings = new UltraNavigationBarPreviousLocationsSettings( this );
					
					this.previousLocationsSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.previousLocationsSettings;
			}
		}

		/// <summary>
		/// Returns true if the PreviousLocationsSettings property is non-default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePreviousLocationsSettings()
		{
			return null != this.previousLocationsSettings && this.previousLocationsSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the PreviousLocationsSettings property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPreviousLocationsSettings()
		{
			if ( null != this.previousLocationsSettings )
				this.previousLocationsSettings.Reset();
		}

		internal bool HasPreviousLocationsSettings
		{
			get
			{
				return this.ShouldSerializePreviousLocationsSettings();
			}
		}

		/// <summary>
		/// Whether the dropdown button in the PreviousLocations edit area is visible.
		/// </summary>
		internal bool PreviousLocationsDropDownButtonVisible
		{
			get
			{
				// Without settings, the drop-down button is shown.
				return null != this.previousLocationsSettings ?
					this.previousLocationsSettings.DropDownButtonVisibleResolved : true;
			}
		}

		/// <summary>
		/// The maximum number of locations to store in the 
		/// PreviousLocations collection.
		/// </summary>
		internal int PreviousLocationsMaxItems
		{
			get
			{
				// Without settings, the history keeps up to 25 locations.
				return null != this.previousLocationsSettings ?
					this.previousLocationsSettings.MaximumItems : 25;
			}
		}

		/// <summary>
		/// The maximum number of items to display in the dropdown
		/// list at one time.
		/// </summary>
		internal int PreviousLocationsMaxDropDownItems
		{
			get
			{
				int ret = this.previousLocationsSettings != null 
					? this.previousLocationsSettings.MaximumDropDownItems : 14;

				// Zero or a negative value means "no limit", expressed as int.MaxValue. Without
				// settings, up to 14 items are shown.
				return ret <= 0 ? int.MaxValue : ret;
			}
		}
		#endregion // PreviousLocationsDropDownVisible

		#region SelectedLocationImageVisible

		/// <summary>
		/// Specifies whether the Image is visible on the selected location.
		/// </summary>
		[ Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_SelectedLocationImageVisible") ]
		[ Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		public DefaultableBoolean SelectedLocationImageVisible
		{
			get
			{
				return this.selectedLocationImageVisible;
			}
			set
			{
				if ( value != this.selectedLocationImageVisible )
				{
					this.selectedLocationImageVisible = value;
					this.NotifyPropChange( NavigationBarPropertyIds.SelectedLocationImageVisible );
				}
			}
		}

		/// <summary>
		/// Returns true if the SelectedLocationImageVisible property is non-default.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSelectedLocationImageVisible()
		{
			return this.selectedLocationImageVisible != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the SelectedLocationImageVisible property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSelectedLocationImageVisible()
		{
			this.SelectedLocationImageVisible = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns the computed value of SelectedLocationImageVisible property.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool SelectedLocationImageVisibleResolved
		{
			get
			{
				switch ( this.SelectedLocationImageVisible )
				{
					case DefaultableBoolean.False :
						return false;
					// Default resolves to true here, the opposite of DrawsFocusRect. Only an
					// explicit False hides the image.
					default :
						return true;
				}
			}
		}
		#endregion SelectedLocationImageVisible

		#region RootLocation

		/// <summary>
		/// Returns the root location which is basically a 
		/// collection of navigation elements that contains a text description 
		/// and an image.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedDescription("UltraNavigationBar_P_RootLocation")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraNavigationBarRootLocation RootLocation
		{
			get
			{
				if (this.rootLocation == null)
				{
					this.rootLocation = new UltraNavigationBarRootLocation(this);
					
					this.rootLocation.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return rootLocation;
			}
		}
		#endregion RootLocation
		#region SelectedLocation


		/// <summary>
		/// Returns or seths the selected location.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraNavigationBarLocation SelectedLocation
		{
			get
			{
				return this.SelectedLocations.SelectedLocation;
			}
			set
			{
				this.SetSelectedLocationHelper( value, SelectedLocationChangeKind.Programmatic, true, true );
			}
		}

		internal bool SetSelectedLocationHelper( UltraNavigationBarLocation location, SelectedLocationChangeKind changeKind,
			bool fireEvents, bool notifyPropChange )
		{
			// A null location means the root, so "no selection" is always shown as the root alone.
			if ( null == location )
				location = this.RootLocation;

			if ( location.NavigationBar != this )
				throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_MustBeAssociatedWithThisControl") );

			// Hidden locations cannot be selected. This check runs before the Changing event, so
			// handlers never see such a request.
			if ( ! location.VisibleResolved )
				throw new Exception( Shared.SR.GetString("UltraNavigationBar_Exception_CannotPerformOperationOnHiddenLocation") );


			SelectedLocationsList selLocs = this.SelectedLocations;

			// Reselecting the current location succeeds without firing events.
			if ( selLocs.SelectedLocation == location )
				return true;

			bool cancel = false;
			UltraNavigationBarEventManager mgr = fireEvents ? this.EventManager : null;

			if ( null != mgr )
			{
				SelectedLocationChangingEventArgs args = new SelectedLocationChangingEventArgs( 
					location, changeKind );

				mgr.FireEvent( UltraNavigationBarEventIds.SelectedLocationChanging, args );
				cancel = args.Cancel;
			}

			if ( cancel )
				return false;


			// The path is updated only after the Changing event was not cancelled. The Changed
			// event then sees the new path.
			selLocs.SelectedLocation = location;
			
			if ( null != mgr )
			{
				SelectedLocationChangedEventArgs args = new SelectedLocationChangedEventArgs( location );
				mgr.FireEvent( UltraNavigationBarEventIds.SelectedLocationChanged, args );
			}

			if ( notifyPropChange )
				this.NotifyPropChange( NavigationBarPropertyIds.SelectedLocation );

			// When the selected location changes, we need to verify the elements
			// since the number of elements displayed might have changed.
			//
			this.UIElement.VerifyChildElements( );

			return true;
		}

		internal SelectedLocationsList SelectedLocations
		{
			get
			{
				if ( null == this.selectedLocations )
					this.selectedLocations = new SelectedLocationsList( this );

				return this.selectedLocations;
			}
		}

		internal Image SelectedLocationImage
		{
			get
			{
				Image image = null;

				UltraNavigationBarLocation selLoc = this.SelectedLocation;
			
				// First check the application styling's SelectedItemImage property.
				//
				NavigationBarAppearanceManager appMgr = this.AppearanceManager;
				AppearanceData tmpAppearance = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.Image;
				appMgr.ResolveSelectedLocationImageForAppStyling( ref tmpAppearance, ref requestedProps, true, false );
				image = tmpAppearance.Image as Image;

				// If we don't get the image from application styling specified selected
				// location image, then resolve the normal state location appearance and
				// see if that has an image specified.
				//
				if ( null == image )
				{
					requestedProps = AppearancePropFlags.Image;
					appMgr.ResolveLocationAppearance( selLoc, LocationElementKind.TextButton, ref tmpAppearance, ref requestedProps, 
						LocationUIState.Normal );

					image = tmpAppearance.Image as Image;
				}

				// Then check if application styling specifies an image in 
				// UltraNavigationBar.Location.Normal state.
				//
				if ( null == image )
				{
					requestedProps = AppearancePropFlags.Image;
					appMgr.ResolveSelectedLocationImageForAppStyling( ref tmpAppearance, ref requestedProps, false, true );

					image = tmpAppearance.Image as Image;
				}
			
				if ( null == image )
					image = this.ImageManager.GetBitmap( ImageName.Folder );

				return image;
			}
		}
		#endregion SelectedLocation

		#endregion Properties

		#region Methods

		#region EventManager

		/// <summary>
		/// Returns the object that manages the events of this navigation bar.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraNavigationBarEventManager EventManager
		{
			get
			{
				if ( null == this.eventManager )
					this.eventManager = new UltraNavigationBarEventManager(this);
			
				return this.eventManager;
			}
		}

		#endregion EventManager

		#region UIElement

		/// <summary>
		/// Returns the main UI element of the navigation bar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UltraNavigationBarUIElement UIElement
		{
			get
			{
				return this.ControlUIElement as UltraNavigationBarUIElement;
			}
		}

		#endregion // UIElement

		#region ImageManager

		internal NavigationBarImageManager ImageManager
		{
			get
			{
				if ( null == this.imageManager )
					this.imageManager = new NavigationBarImageManager( );

				return this.imageManager;
			}
		}

		#endregion // ImageManager

		#region Metrics

		internal NavigationBarMetrics Metrics
		{
			get
			{
				if ( null == this.metrics )
					this.metrics = new NavigationBarMetrics( this );

				return this.metrics;
			}
		}

		#endregion // Metrics

		#region AppearanceManager

		internal NavigationBarAppearanceManager AppearanceManager
		{
			get
			{
				if ( null == this.appearanceManager )
					this.appearanceManager = new NavigationBarAppearanceManager( this );

				return this.appearanceManager;
			}
		}

		#endregion // AppearanceManager

		#region ISubObjectOwner implementation Code

		/// <summary>
		/// Method called for notification that a property of one of the sub objects has changed.
		/// </summary>
		/// <param name="propChange">Object providing information about the change.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			NavigationBarPropertyIds propId = NavigationBarPropertyIds.Undefined;

			// Each later match overwrites propId, so if one source matched several checks, the
			// last one listed would win. Sources that match none leave Undefined and raise no
			// notification.
			propId = this.appearanceHolder != null && this.appearanceHolder[UltraNavigationBar.APPEARANCE_INDEX] != null &&
				propChange.Source == this.appearanceHolder[UltraNavigationBar.APPEARANCE_INDEX].RootAppearance ?
				NavigationBarPropertyIds.Appearance : propId;

			propId = this.appearanceHolder != null && this.appearanceHolder[UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX] != null &&
				propChange.Source == this.appearanceHolder[UltraNavigationBar.HOTTRACKAPPEARANCE_INDEX].RootAppearance ?
				NavigationBarPropertyIds.HotTrackAppearance : propId;

			propId = this.appearanceHolder != null && this.appearanceHolder[UltraNavigationBar.EDITMODEAPPEARANCE_INDEX] != null &&
				propChange.Source == this.appearanceHolder[UltraNavigationBar.EDITMODEAPPEARANCE_INDEX].RootAppearance ?
				NavigationBarPropertyIds.EditModeAppearance : propId;

			propId = this.locationSettings != null && propChange.Source == this.locationSettings ?
				NavigationBarPropertyIds.LocationSettings : propId;

			propId = this.actionButtonSettings != null && propChange.Source == this.actionButtonSettings ?
				NavigationBarPropertyIds.ActionButtonSettings : propId;

			propId = this.previousLocationsSettings != null && propChange.Source == this.previousLocationsSettings ?
				NavigationBarPropertyIds.PreviousLocationsSettings : propId;

			propId = this.actionButtons != null && propChange.Source == this.actionButtons ?
				NavigationBarPropertyIds.ActionButtons : propId;			

			propId = this.previousLocations != null && propChange.Source == this.previousLocations ?
				NavigationBarPropertyIds.PreviousLocations : propId;


			propId = this.rootLocation != null && propChange.Source == this.rootLocation ?
				NavigationBarPropertyIds.RootLocation : propId;

			if ( NavigationBarPropertyIds.Undefined != propId )
				this.NotifyPropChange( propId, propChange );
		}

		/// <summary>
		/// Overridden. Processes the property change and raises the PropertyChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(e.ChangeInfo);
			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// Called when the specified property has been changed on one of the sub objects
		/// so the control can take any appropriate action.
		/// </summary>
		internal void OnPropertyChanged( PropChangeInfo propChange )
		{
			// No invalidation work is done while updating or initializing. EndUpdate and EndInit
			// instead dirty all metrics at once.
			if ( this.IsUpdating || this.IsInitializing )
				return;
			
			NavigationBarMetrics metrics = this.Metrics;

			// Find the trigger.
			//
			PropChangeInfo trigger = propChange.FindTrigger( null );

			Enum triggerPropId = null == trigger ? NavigationBarPropertyIds.Undefined : trigger.PropId;
			// Reduces the trigger's id to a NavigationBarPropertyIds value, or 0 when the trigger
			// comes from another enum. A font trigger therefore shows up only through
			// triggerPropId.
			NavigationBarPropertyIds propId = (NavigationBarPropertyIds)( 
				null != trigger && trigger.PropId is NavigationBarPropertyIds ? (int)(NavigationBarPropertyIds)trigger.PropId : 0 );

			bool itemAdded = trigger.Source is NavigationBarLocationsCollection 
				&& propId == NavigationBarPropertyIds.ItemAdded;
			bool itemRemoved = trigger.Source is NavigationBarLocationsCollection 
				&& propId == NavigationBarPropertyIds.ItemRemoved;
			bool cleared = trigger.Source is NavigationBarLocationsCollection 
				&& propId == NavigationBarPropertyIds.CollectionCleared;

			// Only adds, removes and clears in a locations collection bump the version that
			// SelectedLocationsList uses to re-check ownership.
			bool locationsCollChanged = itemAdded || itemRemoved || cleared;

			// Increment the version if a child location has been added or removed.
			//
			if ( locationsCollChanged )
				this.versionManager.BumpLocationsCollectionVersion();	

			bool actionButtonColnChanged =	( trigger.Source is NavigationBarActionButtonsCollection 
				&& propId == NavigationBarPropertyIds.ItemAdded )
				||  ( trigger.Source is NavigationBarActionButtonsCollection 
				&& propId == NavigationBarPropertyIds.ItemRemoved )
				|| ( trigger.Source is NavigationBarActionButtonsCollection 
				&& propId == NavigationBarPropertyIds.CollectionCleared );

			if ( actionButtonColnChanged )
				metrics.DirtyNavigationPathFullyVisible( );


			// A change in LocationSettings can alter text and button sizes, so all metrics are
			// dirtied and the text-size version moves on.
			if ( null != propChange && propChange.Source == locationSettings )
			{
				// Reset dirty flags and the cached stuff.
				//
				metrics.DirtyAll( );
				this.versionManager.BumpLocationTextSizeVersion();
			}

			if ( propId == NavigationBarPropertyIds.SelectedLocation )
				metrics.DirtyNavigationPathFullyVisible( );

			// Set the stored actual text width and height to null since the image size
			// or the font might have changed. Both of which effect the ActualWidth 
			// and the ActualHeight.
			//
			if ( propId == NavigationBarPropertyIds.ImageSize 
				|| triggerPropId is FontDataPropIds )
			{
				metrics.DirtyNavigationPathFullyVisible();

				// If our Font Changed, we need to manually call OnFontChanged.
				//
				if( triggerPropId is FontDataPropIds )
					this.OnFontChanged();

				// If a location text changes and AutoSize is true, then we need to adjust the
				// height.
				//
				this.VerifyAutoHeight( );
			}

			// If current element active appearance changes, refresh the locations drop
			// down list if it's displayed so it can show the element with an active
			// appearance. Only refresh the drop down list control if it's currently 
			// dropped down. Otherwise there is no point in re-painting it.
			// 
			if ( propId == NavigationBarPropertyIds.ActiveLocation && null != this.ExpandedLocation )
			{
				UltraLocationsDropDownListControl lddc = this.LocationsDropDownListControl;
				if ( null != lddc )
					lddc.UIElement.DirtyChildElements( true );
			}

			// A change of active location alone repaints only the affected elements, which
			// SetActiveLocationHelper already dirties. Every other change re-lays out the whole
			// control.
			if ( propId != NavigationBarPropertyIds.ActiveLocation )
			{
				UltraNavigationBarUIElement uiElement = this.UIElement;
				if ( null != uiElement )
					uiElement.DirtyChildElements( true );
			}
		}

		#endregion ISubObjectOwner implementation Code

		#region Dispose

		/// <summary>
		/// Overridden. IDisposable implementation.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Cleanup any subobject references.
				//
				this.DisposeAppearances( );

				// Each sub-object is disposed and unhooked from the change handler. The field is
				// then cleared so that later access builds a fresh object.
				if ( null != this.rootLocation )
				{
					this.rootLocation.Dispose();
					this.rootLocation.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.rootLocation = null;
				}

				if ( null != this.actionButtons )
				{
					this.actionButtons.Dispose( );
					this.actionButtons.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.actionButtons = null;
				}

				if ( null != this.locationSettings )
				{
					this.locationSettings.Dispose();
					this.locationSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.locationSettings = null;
				}

				if ( null != this.actionButtonSettings )
				{
					this.actionButtonSettings.Dispose( );
					this.actionButtonSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.actionButtonSettings = null;
				}

				if ( null != this.previousLocations )
				{
					this.previousLocations.Dispose( );
					this.previousLocations.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.previousLocations = null;
				}

				if ( null != this.previousLocationsSettings )
				{
					this.previousLocationsSettings.Dispose( );
					this.previousLocationsSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.previousLocationsSettings = null;
				}

				if ( null != this.imageManager )
				{
					( (IDisposable)this.imageManager ).Dispose( );
				}

				if ( null != this.editorOwner )
				{
					this.editorOwner.Dispose( );
					this.editorOwner = null;
				}

				if ( null != this.locationsDropDownListControl )
				{
					this.locationsDropDownListControl.Dispose( );
					this.locationsDropDownListControl = null;
				}

				if ( null != this.locationExpansionManager )
				{
					this.locationExpansionManager.Dispose( );
					this.locationExpansionManager = null;
				}

				if ( null != this.toolTip )
				{
					// The tooltip is hidden before disposal, so that it does not stay on screen.
					if ( this.toolTip.IsVisible )
						this.toolTip.Hide( );

					this.toolTip.Dispose( );
					this.toolTip = null;
				}
			}
			base.Dispose (disposing);
		}
		#endregion Dispose

		#region FromFullPath

		/// <summary>
		/// Returns a navigation bar location from a full path (Full path to fetch the location for
		/// is specified using the PathSeparator (\\ by default) to separate the locations.
		/// </summary>
		/// <param name="fullPath"></param>
		/// <returns></returns>
		public UltraNavigationBarLocation FromFullPath( string fullPath )
		{
			UltraNavigationBarLocation[] selLocs = null;

			return this.FromFullPath( fullPath, out selLocs );
		}

		internal UltraNavigationBarLocation FromFullPath( string fullPath, out UltraNavigationBarLocation[] selectedLocations )
		{
			List<UltraNavigationBarLocation> alSelectedLocations = new List<UltraNavigationBarLocation>( );

			UltraNavigationBarLocation ret = FromFullPathHelper( fullPath, alSelectedLocations );

			selectedLocations = null != alSelectedLocations && alSelectedLocations.Count > 0 ?
				alSelectedLocations.ToArray( ) : null;

			return ret;
		}

		internal UltraNavigationBarLocation FromFullPathHelper( String fullPath, List<UltraNavigationBarLocation> selectedLocations )
		{
			// Return the root location in case the full path wasn't specified.
			//
			if ( null == fullPath || fullPath.Length <= 0 )
				return this.RootLocation;

			// Split the path into the actual path elements.
			//
			string[] separators = { this.PathSeparator };
			bool isNetworkPath = false;

			// If the network prefix was specified, remove it from the front and
			// add it to the first item in the path after wards.
			//
			if ( fullPath.StartsWith( UltraNavigationBar.NetworkPrefix ) )
			{
				fullPath = fullPath.Substring( UltraNavigationBar.NetworkPrefix.Length );
				isNetworkPath = true;
			}

			// RemoveEmptyEntries makes repeated or trailing separators harmless: "A\\\\B\\" gives
			// ["A", "B"].
			string[] fullPaths = fullPath.Split( separators, StringSplitOptions.RemoveEmptyEntries );

			// If there wasn't any parsed out, return null.
			//
			if ( null == fullPaths || fullPaths.Length <= 0 || null == fullPaths[0] )
				return null;

			// If network path, re-add the prefix to the beginning.
			//
			if ( isNetworkPath && fullPaths.Length > 0 )
				fullPaths[0] = UltraNavigationBar.NetworkPrefix + fullPaths[0];

			// Find the Navigation Bar location that the first part of the path is in.
			// This is the root location.
			//
			UltraNavigationBarLocation startLocation = this.RootLocation.LocationFromText( fullPaths[0], true );

			if ( null == startLocation )
				return null;


			// Pass in the RootLocation and split up the whole string on the first 
			// PathSeparator. Do this recursively
			//
			bool success = false;

			if ( null != startLocation )
				success = this.BuildDescendantLocationPath( startLocation, ref fullPaths, selectedLocations );

			// If there were any errors at this point the return null.
			//
			if ( ! success || null == selectedLocations || selectedLocations.Count <= 0 )
				return null;

			// The last location matched is the target. Intermediate locations fill the
			// selectedLocations list that callers use as the path.
			return selectedLocations[ selectedLocations.Count - 1 ];
		}

		private bool BuildDescendantLocationPath( UltraNavigationBarLocation parent, ref string[] fullPaths, List<UltraNavigationBarLocation> selectedLocations )
		{
			this.BuildDescendantLocationPathHelper( parent, ref fullPaths, selectedLocations );

			// Success means every segment was matched. If any segment is left over, the path is
			// treated as unresolved.
			return fullPaths.Length == 0;
		}

		private void BuildDescendantLocationPathHelper( UltraNavigationBarLocation parent, ref string[] fullPaths, List<UltraNavigationBarLocation> selectedLocations )
		{
			// If the length is 0 that means we parsed the whole path string
			// and if we didn't add it already then we are done.
			//
			if ( 0 != fullPaths.Length )
			{
				// Add the pareint as a selected location.
				//
				selectedLocations.Add( parent );

				// Rebuild the string so we cut off the part we just parsed.
				//
				int newLength = fullPaths.Length - 1;
				string[] temp = new string[newLength];

				if ( temp.Length > 0 )
					System.Array.Copy( fullPaths, 1, temp, 0, newLength );

				fullPaths = temp;
			}

			// If we have reached the end of the path then exit.
			//
			if ( fullPaths.Length == 0 )
				return;

			// Make sure that the parent had child locations at all.
			// If no child locations exist then return fullPathFound as
			// false since there are locations left in the path still.
			//
			NavigationBarLocationsCollection childLocations = parent.HasLocations ? parent.Locations : null;

			// A parent without child locations leaves the remaining segments unconsumed, which
			// makes the overall result a failure.
			if ( null != childLocations )
			{
				bool foundFirstMatch = false;
				int count = childLocations.Count;

				// If the first part in the path is in any one of the 
				// locations at this level, then recurse down the children
				// of that parent using the rest of the path.
				//
				for ( int i = 0; i < count; i++ )
				{
					UltraNavigationBarLocation child = childLocations[i];

					// TextEquals decides the match for each segment; the first match takes the
					// rest of the path, and scanning stops there.
					if ( child.TextEquals( fullPaths[0] ) )
					{
						foundFirstMatch = true;
						this.BuildDescendantLocationPathHelper( child, ref fullPaths, selectedLocations );
						break;
					}
				}
			}
		}

		#endregion FromFullPath

		#region NavigateTo
		
		/// <summary>
		/// Sets the selected location and also makes sure that the selected location
		/// is visible in the navigation bar.
		/// </summary>
		/// <param name="path">The full path of the location.</param>
		/// <returns>True of the location was found, false otherwise.</returns>
		public bool NavigateTo( string path, bool fireEvent )
		{
			return this.NavigateToHelper( ref path, fireEvent, false );
		}

		/// <summary>
		/// Sets the selected location and also makes sure that the selected location
		/// is visible in the navigation bar.
		/// </summary>
		/// <param name="path">The full path of the location.</param>
		/// <returns>True of the location was found, false otherwise.</returns>
		public bool NavigateTo( string path, bool fireEvent, bool displayErrorMessage )
		{
			// The copy keeps the caller's argument out of the ref parameter. Since strings are
			// immutable, a changed path reaches only this local.
			string pathCopy = path;
			bool ret = this.NavigateToHelper( ref pathCopy, fireEvent, displayErrorMessage );
			return ret;
		}

		/// <summary>
		/// The path goes by reference so that a handler of NavigationPathParseError can hand back a
		/// changed path through the event arguments.
		/// </summary>
		internal bool NavigateToHelper( ref string path, bool fireNavigationPathParseErrorEvent, bool displayErrorMessage )
		{
			UltraNavigationBarLocation location = this.FromFullPath( path );

			// A path that does not resolve fires the parse-error event only when asked to, and
			// always returns false. A resolved path returns whatever the selection returns, which
			// is false if a handler cancels.
			if ( null == location ) {
				if ( fireNavigationPathParseErrorEvent ) {
					NavigationPathParseErrorEventArgs parseEventArgs = new NavigationPathParseErrorEventArgs( path );
					parseEventArgs.DisplayErrorMessage = displayErrorMessage;
					this.EventManager.FireNavigationPathParseErrorEvent( parseEventArgs );
					path = parseEventArgs.Path;
				}
			} else {
				return this.SetSelectedLocationHelper( location, SelectedLocationChangeKind.PathParsed, true, true );
			}

			return false;
		}		

		#endregion NavigateTo
		
		#region GetSelectedLocations

		/// <summary>
		/// Returns all selected locations.
		/// </summary>
		/// <returns></returns>
		public UltraNavigationBarLocation[] GetSelectedLocations( )
		{
			return this.SelectedLocations.ToArray( );
		}

		#endregion GetSelectedLocations

		#region CreateComponentRole

		/// <summary>
		/// Overriden. Creates the component role for the component.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraNavigationBarRole( this );
		}

		#endregion CreateComponentRole

		#region OnSizeChanged/OnFontChanged

		/// <summary>
		/// Overridden. Raises the SizeChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged( System.EventArgs e )
		{
			base.OnSizeChanged( e );

			this.Metrics.DirtyNavigationPathFullyVisible( );
		}

		/// <summary>
		/// Overridden. Raises the FontChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged( System.EventArgs e )
		{
			base.OnFontChanged( e );

			this.OnFontChanged( );
		}

		/// <summary>
		/// Overridden. See OnParentFontChanged.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentFontChanged( System.EventArgs e )
		{
			base.OnParentFontChanged( e );

			// If we're falling through to our parent, then we need to dirty our metrics.
			//
			this.OnFontChanged( );
		}

		private void OnFontChanged( )
		{
			// Set the font in the drop down list control to be the same as control's font.
			//
			if ( null != this.locationsDropDownListControl )
				this.locationsDropDownListControl.Font = this.Font;

			this.Metrics.DirtyAll( );
			this.versionManager.BumpLocationTextSizeVersion();

			// If the font changes and AutoSize is true, then we need to adjust the
			// height.
			//
			this.VerifyAutoHeight( );
		}

		#endregion OnSizeChanged/OnFontChanged

		#region SetBoundsCore
		
		// Adjusts the height as necessary if AutoSize is set to true. Basically if the 
		// height specified has changed, then we want to adjust the height according to 
		// this control's settings.
		//
		/// <summary>
		/// This member overrides Control.SetBoundsCore.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			// Before the handle exists, the requested height is kept as given. Afterwards, any
			// size change under AutoSize is replaced by the computed height.
			if ( this.Created && this.autoSize && ( BoundsSpecified.Size == ( specified & BoundsSpecified.Size ) ) )
				height = this.CalculateAutoSizeHeight( );

			base.SetBoundsCore( x, y, width, height, specified );
		}

		#endregion // SetBoundsCore
		
		#region OnLocationElementClick

		internal void OnLocationElementClick( UltraNavigationBarLocation location, LocationElementKind elementKind, UIElement element )
		{
			switch ( elementKind )
			{
				case LocationElementKind.TextButton:
					// Clicking the root's text button while the root is already selected starts
					// path editing instead of selecting again.
					if ( location.IsRootLocation && location == this.SelectedLocation )
						this.EditorOwner.BeginEdit( location );
					else
						this.SetSelectedLocationHelper( location, SelectedLocationChangeKind.TextButtonClicked, true, true );

					break;

				case LocationElementKind.DropDownButton:
				{
					LocationDropDownButtonUIElement ddButtonElem = element as LocationDropDownButtonUIElement;
					LocationUIElement locElem = null != ddButtonElem ? ddButtonElem.LocationElement : null;
				
					if ( null != locElem )
						this.ExpansionManager.ExpandLocation( location, locElem.DropDownLocation );
				
					break;
				}
				
				// Selecting from the list collapses it after the selection, whether or not a
				// handler cancelled the selection.
				case LocationElementKind.ListItem:
					this.SetSelectedLocationHelper( location, SelectedLocationChangeKind.ChildLocationSelected, true, true );
					this.ExpansionManager.Collapse( );
					break;
			}
		}

		#endregion OnLocationElementClick

		#region OnPreviousLocationsDropDownButtonClick

		internal void OnPreviousLocationsDropDownButtonClick( )
		{
			this.EditorOwner.BeginEdit( this.SelectedLocation, true );
		}

		#endregion OnPreviousLocationsDropDownButtonClick

		#region OnActionButtonClick

		internal void OnActionButtonClick( UltraNavigationBarActionButton actionButton )
		{
			if ( null != actionButton )
			{
				ActionButtonEventArgs args = new ActionButtonEventArgs( actionButton );
				this.EventManager.FireEvent( UltraNavigationBarEventIds.ActionButtonClicked, args );
			}
		}

		#endregion OnActionButtonClick

		#region OnEditModeClickAreaClick

		internal void OnEditModeClickAreaClick( )
		{
			this.EditorOwner.BeginEdit( this.SelectedLocation );
		}

		#endregion OnEditModeClickAreaClick

		#region ResolveActionButtonAppearance

		/// <summary>
		/// Resolves the action button appearance not associated with any in-particular
		/// action button and with action button in normal state.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveActionButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveActionButtonAppearance( null, ref appearance, ref requestedProps, NavigationBarButtonUIState.Normal );
		}

		/// <summary>
		/// Resolves the action button appearance for the specified action button (null for
		/// the general appearance) and with the action button's current state.
		/// </summary>
		/// <param name="button"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveActionButtonAppearance( UltraNavigationBarActionButton button, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			NavigationBarButtonUIState state = button == null ? NavigationBarButtonUIState.Normal : button.State;

			this.ResolveActionButtonAppearance( button, ref appearance, ref requestedProps, state );
		}

		/// <summary>
		/// Called to resolve the action button appearance for the specified action button
		/// (null for the general appearance) and with the state passed into this method call.
		/// </summary>
		/// <param name="button"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="state"></param>
		public void ResolveActionButtonAppearance( UltraNavigationBarActionButton button, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, NavigationBarButtonUIState state )
		{
			this.AppearanceManager.ResolveActionButtonAppearance( button, ref appearance, 
				ref requestedProps, state, true );
		}

		#endregion ResolveActionButtonAppearance

		#region ResolveLocationAppearance

		/// <summary>
		/// Resolves the appearance without a location context and in normal state.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveLocationAppearance( LocationElementKind element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveLocationAppearance( null, element, ref appearance, ref requestedProps, LocationUIState.Normal );
		}

		/// <summary>
		/// Resolves the appearance for the specified location's element in that locations
		/// current state.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="element"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveLocationAppearance( UltraNavigationBarLocation location, LocationElementKind element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			LocationUIState state = location == null ? LocationUIState.Normal : location.State;

			this.ResolveLocationAppearance( location, element, ref appearance, ref requestedProps, state );
		}

		/// <summary>
		/// Resolves the appearance for the specificed location's element in the specified
		/// state.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="element"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="state"></param>
		public void ResolveLocationAppearance( UltraNavigationBarLocation location, LocationElementKind element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, LocationUIState state )
		{
			this.AppearanceManager.ResolveLocationAppearance( location, element, ref appearance, ref requestedProps, state, true );
		}

		#endregion ResolveLocationAppearance

		#region ResolvePreviousLocationsDropDownButtonAppearance

		/// <summary>
		/// Resolves the appearance for the NavigationBar's Previous Locations DropDown Button
		/// element,  using the specified 
		/// UltraNavigationBarNavigationBarButtonState.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="buttonState"></param>
		public void ResolvePreviousLocationsDropDownButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, NavigationBarButtonUIState buttonState )
		{
			this.AppearanceManager.ResolvePreviousLocationsDropDownButtonAppearance( ref appearance, ref requestedProps, buttonState, this.State );
		}

		/// <summary>
		/// Resolves the appearance for the NavigationBar's Previous Locations DropDown Button
		/// element,  using the specified 
		/// UltraNavigationBarNavigationBarButtonState and UltraNavigationBarState.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="buttonState"></param>
		/// <param name="controlState"></param>
		public void ResolvePreviousLocationsDropDownButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, NavigationBarButtonUIState buttonState, ControlUIState controlState )
		{
			this.AppearanceManager.ResolvePreviousLocationsDropDownButtonAppearance( ref appearance, ref requestedProps, buttonState, controlState );
		}

		#endregion ResolvePreviousLocationsDropDownButtonAppearance

		#region ResolvePreviousLocationsDropDownListAppearance

		/// <summary>
		/// Resolves the appearance for the 'Previous Locations DropDown List' element.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolvePreviousLocationsDropDownListAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.AppearanceManager.ResolvePreviousLocationsDropDownListAppearance( ref appearance, ref requestedProps );
		}

		#endregion ResolvePreviousLocationsDropDownListAppearance
		
		#region ResolveLocationsDropDownListAppearance

		/// <summary>
		/// Resolves the appearance for the LocationsDropDownList
		/// </summary>
		/// <param name="parentLocation"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveLocationsDropDownListAppearance( UltraNavigationBarLocation parentLocation, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.AppearanceManager.ResolveLocationsDropDownListAppearance( parentLocation, ref appearance, ref requestedProps );
		}

		#endregion ResolveLocationsDropDownListAppearance

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance in the state of this control (normal, edit mode and/or hot tracked).
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.AppearanceManager.ResolveControlAppearance( ref appearance, ref requestedProps, this.State );
		}

		/// <summary>
		/// Resolves the appearance for the speified state.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="state"></param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ControlUIState state )
		{
			this.AppearanceManager.ResolveControlAppearance( ref appearance, ref requestedProps, state );
		}

		#endregion ResolveAppearance

		#region PerformAction

		/// <summary>
		/// Performs the specified action code.
		/// </summary>
		/// <param name="actionCode">A constant defined in UltraWinNavigationBar. What does the action.</param>
		/// <returns>If the NavigationBar can't perform the action, false. Otherwise true.</returns>
		internal bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			return this.PerformAction( (UltraNavigationBarAction)actionCode, shiftKeyDown, ctlKeyDown );
		}

		/// <summary>
		/// Performs the specified action code.
		/// </summary>
		/// <param name="actionCode">A constant defined in UltraWinNavigationBar. What does the action.</param>
		/// <returns>If the NavigationBar can't perform the action, false. Otherwise true.</returns>
		public bool PerformAction( UltraNavigationBarAction actionCode )
		{
			return this.PerformAction( actionCode, false, false );
		}

		/// <summary>
		/// Performs the specified action code.
		/// </summary>
		/// <param name="actionCode">A constant defined in UltraWinNavigationBar. What does the action.</param>
		/// <returns>If the NavigationBar can't perform the action, false. Otherwise true.</returns>
		public bool PerformAction( UltraNavigationBarAction actionCode, bool shift, bool control )
		{
			return this.KeyActionManager.PerformAction( actionCode, shift, control );
		}

		#endregion PerformAction

		#region IsInputKey

		/// <summary>
		/// Overriden. determines whether a key is a regular input key that the control should process or a key that should be processed 
		/// by the container.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys keyData)
		{
			if (this.KeyActionManager.IsInputKey(keyData))
				return true;

			return base.IsInputKey(keyData);
		}
		
		/// <summary>
		/// Overridden. determines whether a character is a regular input character that the control should process.
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		protected override bool IsInputChar(char charCode)
		{
			// Don't allow alt+char combinations so the parent form can get keyboard windows messages
			// to process alt+'underlined letter' combination to activate that item.
			if ( ( Control.ModifierKeys & Keys.Alt ) == Keys.Alt )
				return false;

			return true;
		}
		#endregion IsInputKey

		#region OnKey* event entry points

		internal void InternalOnKeyDown(KeyEventArgs eventArgs)
		{
			this.OnKeyDown(eventArgs);
		}

		internal void InternalOnKeyPress(KeyPressEventArgs eventArgs)
		{
			this.OnKeyPress(eventArgs);
		}

		internal void InternalOnKeyUp( KeyEventArgs eventArgs )
		{
			this.OnKeyUp( eventArgs );
		}

		#endregion OnKey* event entry points

		#region OnKeyPress

		/// <summary>
		/// Overriden. Raises the KeyPress event and allows you to handle key presses when the control has the focus.
		/// </summary>
		/// <param name="eventArgs">Contains the event data.</param>
		protected override void OnKeyPress(KeyPressEventArgs eventArgs)
		{
			base.OnKeyPress(eventArgs);

			if ( eventArgs.Handled )
				return;

			// If we are not in edit mode and a location is expanded, then search the 
			// dropped down list of child locations for the typed text.
			//
			// Make sure the control is not disposed in the OnKey* events.
			//
			if ( ! this.IsInEditMode && null != this.ExpandedLocation && ! this.IsDisposed )
			{
				if ( this.KeyActionManager.ProcessKeyboardSearch( eventArgs.KeyChar ) )
					eventArgs.Handled = true;
			}
		}
		#endregion  OnKeyPress

		#region DisplayPreviousLocationsDropDownButtonToolTip

		internal void DisplayPreviousLocationsDropDownButtonToolTip( Point screenLocation )
		{
			ToolTipDisplayingEventArgs args = new ToolTipDisplayingEventArgs( this.PreviousLocationsSettings.DropDownButtonToolTipText, screenLocation );

			this.EventManager.FireEvent( UltraNavigationBarEventIds.PreviousLocationsDropDownButtonToolTipDisplaying, args );

			// A cancelled event shows nothing. A handler may also move the tooltip, through
			// ScreenLocation.
			string text = args.Cancel ? string.Empty : args.ToolTipText;
			screenLocation = args.ScreenLocation;

			// An empty text shows no tooltip.
			if ( text.Length > 0 )
				this.DisplayToolTip( text, screenLocation );
		}

		#endregion DisplayPreviousLocationsDropDownButtonToolTip

		#region ProcessMouseWheel

		/// <summary>
		/// Overriden. Raises the MouseWheel event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );

			// The wheel scrolls the drop-down list only while a location is expanded.
			if ( this.ExpansionManager.IsExpanded( ) )
				this.LocationsDropDownListControl.OnMouseWheelHelper( e, this.Focused );
		}

		#endregion ProcessMouseWheel
		
		#region RefreshPreviousLocationsDropDownButton

		// Dirties the previous locations dropdown button and it's descendants without
		// causing a re-position which is what 'DirtyChildElements' called with true, causes.
		// 
		internal void RefreshPreviousLocationsDropDownButton( )
		{
			UIElement previousLocButtonElem = this.UIElement.GetDescendant( typeof( PreviousLocationsDropDownButtonUIElement ) );
			if ( null != previousLocButtonElem )
			{
				previousLocButtonElem.DirtyChildElements( false );
				previousLocButtonElem.VerifyChildElements( true );
				previousLocButtonElem.Invalidate( true );
			}
		}

		#endregion // RefreshPreviousLocationsDropDownButton

		#region EnterEditMode

		/// <summary>
		/// Puts the selected location in edit mode.
		/// </summary>
		public bool EnterEditMode( )
		{
			if ( this.IsInEditMode )
				return true;

			// Before we attempt to put the selected location into edit mode, 
			// make sure that the control has received the focus.
			//
			bool success = this.Focused || this.Focus( );

			// Now put the selected location into edit mode.
			//
			if ( success )
				success = this.EditorOwner.BeginEdit( this.SelectedLocation );

			return success;
		}
		#endregion // EnterEditMode

		#region ExitEditMode

		/// <summary>
		/// Takes the navigation bar out of EditMode.
		/// </summary>
		/// <param name="applyChanges">Flag indicating whether or not to apply the changes.</param>
		public bool ExitEditMode( bool applyChanges )
		{
			// Outside edit mode, exiting counts as success.
			if ( this.IsInEditMode )
			{
				return this.EditorOwner.EndEdit( false, applyChanges );
			}
			return true;
		}

		#endregion // ExitEditMode

		#region VerifyAutoHeight

		// If a location text changes and AutoSize is true, then we need to adjust the
		// height.
		//
		private void VerifyAutoHeight( )
		{
			if ( this.AutoSize )
			{
				int height = this.CalculateAutoSizeHeight( );

				// Call SetBoundsCore to set the height since the actaul Height property
				// setter will throw an exception since we've set the FixedHeight style
				// bit to true on the control.
				//
				Rectangle bounds = this.Bounds;
				this.SetBoundsCore( bounds.X, bounds.Y, bounds.Width, height, BoundsSpecified.Height );
			}
		}

		#endregion // VerifyAutoHeight
		
		#endregion // Methods

		#region Private/Internal Methods/Properties

		#region AppearancePropertyCount

		private int AppearancePropertyCount
		{
			get
			{
				return UltraNavigationBar.APPEARANCE_PROPERTY_COUNT;
			}
		}

		#endregion AppearancePropertyCount

		#region GetAppearance/SetAppearance/CreateAppearanceHolder/DisposeAppearance

		private AppearanceBase GetAppearance( int index )
		{
			int propertyCount = this.AppearancePropertyCount;

			// An index outside 0 to 2 is ignored rather than thrown. The valid indexes are
			// Appearance 0, HotTrack 1 and EditMode 2.
			if ( index < 0 || index >= propertyCount )
				return null;

			this.CreateAppearanceHolderArray( propertyCount );

			// The holder is created on first read, so reading an appearance property sets one up.
			if ( null == this.appearanceHolder[index] )
			{
				this.appearanceHolder[index] = new AppearanceHolder( );
				this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// Every access rebinds the holder to the Appearances collection, because
			// ResetAppearances can replace that collection.
			this.appearanceHolder[index].Collection = this.Appearances;

			return this.appearanceHolder[index].Appearance;
		}

		private bool SetAppearance( int index, AppearanceBase value )
		{
			int propertyCount = this.AppearancePropertyCount;

			if ( index < 0 || index >= propertyCount )
				return false;

			this.CreateAppearanceHolderArray( propertyCount );

			if ( null == this.appearanceHolder[index] )
			{
				this.appearanceHolder[index] = new AppearanceHolder( );
				this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
			else
			{
				// Turn off the prop change notifications from the previous appearance
				//
				this.appearanceHolder[index].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}
			
			this.appearanceHolder[index].Collection = this.Appearances;

			// Cause a propchange only if the appearance instance is different.
			//
			bool changed = value != this.appearanceHolder[index].Appearance;
			if ( changed )
				this.appearanceHolder[index].Appearance = value;

			// Turn the prop change notifications back on, hooked exactly once.
			//
			this.appearanceHolder[index].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;

			return changed;
		}

		private void CreateAppearanceHolderArray( int propertyCount )
		{
			if ( null == this.appearanceHolder )
				this.appearanceHolder = new AppearanceHolder[propertyCount];
		}

		#region HasAppearance
		private  bool GetHasAppearance( int index )
		{
			int propertyCount = this.AppearancePropertyCount;

			if ( index < 0 || index >= propertyCount )
				return false;

			return null != this.appearanceHolder && null != this.appearanceHolder[index] && this.appearanceHolder[index].HasAppearance;
		}
		#endregion HasAppearance
		#region ShouldSerializeAppearance
		private bool GetShouldSerializeAppearance( int index )
		{
			int propertyCount = this.AppearancePropertyCount;

			if ( index < 0 || index >= propertyCount )
				return false;

			return this.GetHasAppearance( index ) && this.appearanceHolder[index].ShouldSerialize();
		}
		#endregion ShouldSerializeAppearance
		#region ResetAppearance
		private  void ResetAppearance( int index )
		{
			int propertyCount = this.AppearancePropertyCount;

			if ( index < 0 || index >= propertyCount )
				return;

			if ( this.GetHasAppearance( index ) )
			{
				this.appearanceHolder[index].Reset();
			}
		}
		#endregion ResetAppearance

		private void DisposeAppearances( )
		{
			if ( null != this.appearanceHolder )
			{
				int count = this.AppearancePropertyCount;

				for ( int i = 0; i < count; i++ )
				{
					AppearanceHolder holder = this.appearanceHolder[i];

					if ( null != holder )
					{
						holder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

						// Only appearances held in a holder are disposed.
						if ( holder.HasAppearance )
							holder.Appearance.Dispose( );

						this.appearanceHolder[i] = null;
					}
				}
			}
		}

		#endregion GetAppearance/SetAppearance/CreateAppearanceHolder

		#region ControlUIElement

		/// <summary>
		/// Returns the main UI element for the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement 
		{
			get 
			{
				if ( null == this.mainElement )
					this.mainElement = new UltraNavigationBarUIElement(this);

				return this.mainElement;
			}
		}

		#endregion ControlUIElement
		
		#region EndUpdate

		/// <summary>
		/// Overridden. Called when updating has finished
		/// </summary>
		/// <param name="invalidate">True if the control needs to be invalidated</param>
		public override void EndUpdate(bool invalidate)
		{
			// -------------------------------------------------------------------
			// At any time the EndUpdate is called, all of the metrics are 
			// dirtied so they get recalculated.
			// -------------------------------------------------------------------
			this.Metrics.DirtyAll( );

			base.EndUpdate(invalidate);
		}

		#endregion  EndUpdate

		#region ISupportInitialize implementation

		void ISupportInitialize.BeginInit()
		{
			this.isInitializing = true;

			this.OnBeginInit();
		}
		void ISupportInitialize.EndInit()
		{
			// The flag is cleared before OnEndInit, so property changes made there are processed
			// normally.
			this.isInitializing = false;

			this.OnEndInit();

			// At initialize, dirty the metrics so things are recalculated.
			//
			this.Metrics.DirtyAll( );
		}

		/// <summary>
		/// Raises the BeginInit method when the initialization process for the component begins.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>
		/// Raises the EndInit method when the initialization process for the component has completed.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion // ISupportInitialize

		#region IsInitializing

		internal bool IsInitializing
		{
			get
			{
				return this.isInitializing;
			}
		}

		#endregion // IsInitializing
		
		#region ISubObjectOwner implementation

		UltraNavigationBar ISubObjectOwner.Control
		{
			get
			{
				return this;
			}
		}

		void ISubObjectOwner.DirtyLocationTextButtonMetrics( )
		{
			this.Metrics.DirtyNavigationPathFullyVisible( );
		}

		#endregion // ISubObjectOwner implementation

		#region Event Entry Points

		#region Control Events

		/// <summary>
		/// Overridden. Raises the MouseEnterElement event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnterElement(UIElementEventArgs e)
		{
			if( this.EventManager.CanFireEvent( UltraNavigationBarEventIds.MouseEnterElement ) )
				base.OnMouseEnterElement(e);
		}
		
		/// <summary>
		/// Overridden. Raises the MouseLeaveElement event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeaveElement(UIElementEventArgs e)
		{
			if( this.EventManager.CanFireEvent( UltraNavigationBarEventIds.MouseLeaveElement ) )
				base.OnMouseLeaveElement(e);
		}
		#endregion

		#region ActionButtonClicked

		/// <summary>
		/// Raises the ActionButtonClicked event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when an action button is clicked.</remarks>
		protected internal virtual void OnActionButtonClicked(ActionButtonEventArgs e)
		{
			ActionButtonClickedHandler handler = (ActionButtonClickedHandler)this.Events[UltraNavigationBarEventManager.EVENT_ACTIONBUTTONCLICKED];

			if (handler != null)
				handler(this, e);
		}
		#endregion // ActionButtonClicked

		#region EnteringEditMode

		/// <summary>
		/// Raises the EnteringEditMode event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the user begins edit on a location and is about to enter edit mode.</remarks>
		protected internal virtual void OnEnteringEditMode(CancelableEditModeEventArgs e)
		{
			EnteringEditModeHandler handler = (EnteringEditModeHandler)this.Events[UltraNavigationBarEventManager.EVENT_ENTERINGEDITMODE];

			if (handler != null)
				handler(this, e);
		}
		#endregion // EnteringEditMode

		#region EnteredEditMode

		/// <summary>
		/// Raises the EnteredEditMode event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the user has begun edit on a location and has entered edit mode.</remarks>
		protected internal virtual void OnEnteredEditMode(EditModeEventArgs e)
		{
			EnteredEditModeHandler handler = (EnteredEditModeHandler)this.Events[UltraNavigationBarEventManager.EVENT_ENTEREDEDITMODE];

			if (handler != null)
				handler(this, e);
		}
		#endregion // EnteredEditMode

		#region ExitingEditMode

		/// <summary>
		/// Raises the ExitingEditMode event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the user is finished editing a location and is about to exit edit mode.</remarks>
		protected internal virtual void OnExitingEditMode(ExitingEditModeEventArgs e)
		{
			ExitingEditModeHandler handler = (ExitingEditModeHandler)this.Events[UltraNavigationBarEventManager.EVENT_EXITINGEDITMODE];

			if (handler != null)
				handler(this, e);
		}
		#endregion // ExitingEditMode

		#region ExitedEditMode

		/// <summary>
		/// Raises the ExitedEditMode event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the user has completed editing a location and has exited edit mode.</remarks>
		protected internal virtual void OnExitedEditMode(EditModeEventArgs e)
		{
			ExitedEditModeHandler handler = (ExitedEditModeHandler)this.Events[UltraNavigationBarEventManager.EVENT_EXITEDEDITMODE];

			if (handler != null)
				handler(this, e);
		}
		#endregion // ExitedEditMode

		#region InitializeLocations

		/// <summary>
		/// Raises the InitializeLocations event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// This event is used to programmatically add child locations
		/// to a location.<br>
		/// Fired when the sender is expanded and it needs to load its child elements.
		/// It is also called when somethign is querying for the child elements
		/// count.</br>
		/// </remarks>
		protected internal virtual void OnInitializeLocations(InitializeLocationsEventArgs e)
		{
			InitializeLocationsHandler handler = (InitializeLocationsHandler)this.Events[UltraNavigationBarEventManager.EVENT_INITIALIZELOCATIONS];

			if (handler != null)
				handler(this, e);
		}
		#endregion // InitializeLocations

		#region ActiveLocationChanging

		/// <summary>
		/// Raises the ActiveLocationChanging event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired before the active location has been changed.</remarks>
		protected internal virtual void OnActiveLocationChanging(ActiveLocationChangingEventArgs e)
		{
			ActiveLocationChangingHandler handler = (ActiveLocationChangingHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGING];

			if (handler != null)
				handler(this, e);
		}
		#endregion // ActiveLocationChanging

		#region ActiveLocationChanged

		/// <summary>
		/// Raises the ActiveLocationChanged event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Location with the active location appearance was changed.</remarks>
		protected internal virtual void OnActiveLocationChanged(ActiveLocationChangedEventArgs e)
		{
			ActiveLocationChangedHandler handler = (ActiveLocationChangedHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONACTIVELOCATIONCHANGED];

			if (handler != null)
				handler(this, e);
		}
		#endregion // ActiveLocationChanged
	
		#region LocationExpanding

		/// <summary>
		/// Raises the LocationExpanding event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when a location is about to be expanded.</remarks>
		protected internal virtual void OnLocationExpanding(LocationExpandingEventArgs e)
		{
			LocationExpandingHandler handler = (LocationExpandingHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDING];

			if (handler != null)
				handler(this, e);
		}
		#endregion // LocationExpanding
	
		#region LocationExpanded

		/// <summary>
		/// Raises the LocationExpanded event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired after a location has been expanded.</remarks>
		protected internal virtual void OnLocationExpanded(LocationExpandedEventArgs e)
		{
			LocationExpandedHandler handler = (LocationExpandedHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONEXPANDED];

			if (handler != null)
				handler(this, e);
		}
		#endregion // LocationExpanded
	
		#region SelectedLocationChanging

		/// <summary>
		/// Raises the SelectedLocationChanging event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired before the selected location is changed.</remarks>
		protected internal virtual void OnSelectedLocationChanging(SelectedLocationChangingEventArgs e)
		{
			SelectedLocationChangingHandler handler = (SelectedLocationChangingHandler)this.Events[UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGING];

			if (handler != null)
				handler(this, e);
		}
		#endregion // SelectedLocationChanging

		#region SelectedLocationChanged

		/// <summary>
		/// Raises the SelectedLocationChanged event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the selected location has been changed.</remarks>
		protected internal virtual void OnSelectedLocationChanged(SelectedLocationChangedEventArgs e)
		{
			SelectedLocationChangedHandler handler = (SelectedLocationChangedHandler)this.Events[UltraNavigationBarEventManager.EVENT_SELECTEDLOCATIONCHANGED];

			if (handler != null)
				handler(this, e);
		}
		#endregion // SelectedLocationChanged
	
		#region NavigationPathParseError

		/// <summary>
		/// Raises the NavigationPathParseError event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when there is a problem parsing the path string from the FromFullPath or NavigateTo methods.</remarks>
		protected internal virtual void OnNavigationPathParseError(NavigationPathParseErrorEventArgs e)
		{
			NavigationPathParseErrorHandler handler = (NavigationPathParseErrorHandler)this.Events[UltraNavigationBarEventManager.EVENT_NAVIGATIONPATHPARSEERROR];

			if (handler != null)
				handler(this, e);
		}
		#endregion // NavigationPathParseError

		#region LocationCollapsed

		/// <summary>
		/// Raises the LocationCollapsed event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when a location has been collapsed.</remarks>
		protected internal virtual void OnLocationCollapsed(LocationCollapsedEventArgs e)
		{
			LocationCollapsedHandler handler = (LocationCollapsedHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONCOLLAPSED];

			if (handler != null)
				handler(this, e);
		}

		#endregion // LocationCollapsed

		#region LocationToolTipDisplaying

		/// <summary>
		/// Raises the LocationToolTipDisplaying event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when a location is about to display its tool tip.</remarks>
		protected internal virtual void OnLocationToolTipDisplaying(LocationToolTipDisplayingEventArgs e)
		{
			LocationToolTipDisplayingHandler handler = (LocationToolTipDisplayingHandler)this.Events[UltraNavigationBarEventManager.EVENT_LOCATIONTOOLTIPDISPLAYING];

			if (handler != null)
				handler(this, e);
		}

		#endregion // LocationToolTipDisplaying

		#region ActionButtonToolTipDisplaying

		/// <summary>
		/// Raises the ActionButtonToolTipDisplaying event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when an action button is about to display its tool tip.</remarks>
		protected internal virtual void OnActionButtonToolTipDisplaying(ActionButtonToolTipDisplayingEventArgs e)
		{
			ActionButtonToolTipDisplayingHandler handler = (ActionButtonToolTipDisplayingHandler)this.Events[UltraNavigationBarEventManager.EVENT_ACTIONBUTTONTOOLTIPDISPLAYING];

			if (handler != null)
				handler(this, e);
		}

		#endregion // ActionButtonToolTipDisplaying

		#region PreviousLocationsDropDownButtonToolTipDisplaying

		/// <summary>
		/// Raises the PreviousLocationsDropDownButtonToolTipDisplaying event.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>Fired when the Previous Locations drop dow button is about to display its tooltip.</remarks>
		protected internal virtual void OnPreviousLocationsDropDownButtonToolTipDisplaying( ToolTipDisplayingEventArgs e )
		{
			ToolTipDisplayingHandler handler = (ToolTipDisplayingHandler)this.Events[
				UltraNavigationBarEventManager.EVENT_PREVIOUSLOCATIONSDROPDOWNBUTTONTOOLTIPDISPLAYING];

			if ( null != handler )
				handler( this, e );
		}

		#endregion // PreviousLocationsDropDownButtonToolTipDisplaying

		#endregion // Event Entry Points

		#region VistaColorization
		
		/// <summary>
		/// Returns the VistaColorization.
		/// </summary>
		internal VistaColorization VistaColorization
		{
			get
			{
				return this.vistaColorization;
			}
		}

		#endregion // VistaColorization

		#region DefaultColors

		internal VistaColorScheme DefaultColors
		{
			get
			{
				if ( null == this.defaultColorScheme )
					this.defaultColorScheme = new VistaColorScheme( this.VistaColorization );

				return this.defaultColorScheme;
			}
		}

		#endregion // DefaultColors
		
		#region State

		internal ControlUIState State
		{
			get
			{
				// At design time the control always draws in the normal state.
				if ( this.IsDesignMode )
					return ControlUIState.Normal;

				UltraNavigationBarUIElement uiElement = this.UIElement;
				bool isHotTracking = null != uiElement ? uiElement.IsHotTracking : false;

				ControlUIState state = ControlUIState.Normal;

				if ( isHotTracking )
					state |= ControlUIState.HotTracked;

				if ( null != this.editorOwner && this.editorOwner.IsInEditMode )
					state |= ControlUIState.EditMode;

				return state;
			}
		}

		#endregion // State
		
		#region PreviousLocationsDropDownButtonHasInnerRightBorder

		internal bool PreviousLocationsDropDownButtonHasInnerRightBorder
		{
			get
			{
				return this.ActionButtons.VisibleCount > 0;
			}
		}

		#endregion // PreviousLocationsDropDownButtonHasInnerRightBorder

		#region EditorOwner

		internal NavigationBarEditorOwner EditorOwner
		{
			get
			{
				if ( null == this.editorOwner )
					this.editorOwner = new NavigationBarEditorOwner( this );

				return this.editorOwner;
			}
		}

		#endregion EditorOwner
	
		#region IsInEditMode
		
		/// <summary>
		/// Returns true if the navigation bar is in edit mode.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable ( false ) ]
		public bool IsInEditMode
		{
			get
			{
				return null != this.editorOwner && this.editorOwner.IsInEditMode;
			}
		}
		#endregion // IsInEditMode

		#region GetLocationsDropDownListControl

		internal UltraLocationsDropDownListControl GetLocationsDropDownListControl( UltraNavigationBarLocation location )
		{
			// The list control is shared by all locations, and each request re-targets it to the
			// given parent.
			this.LocationsDropDownListControl.SetParentLocation( location );

			return this.LocationsDropDownListControl;
		}

		#endregion // GetLocationsDropDownListControl

		#region LocationsDropDownListControl

		internal UltraLocationsDropDownListControl LocationsDropDownListControl
		{
			get
			{
				if ( null == this.locationsDropDownListControl )
				{
					this.locationsDropDownListControl = new UltraLocationsDropDownListControl( this );
					// The list gets the bar's font when it is created. OnFontChanged keeps it in
					// step after that.
					this.locationsDropDownListControl.Font = this.Font;
				}

				return this.locationsDropDownListControl;
			}
		}

		#endregion // LocationsDropDownListControl

		#region ExpansionManager

		internal LocationExpansionManager ExpansionManager
		{
			get
			{
				if ( null == this.locationExpansionManager )
					this.locationExpansionManager = new LocationExpansionManager( this );

				return this.locationExpansionManager;
			}
		}

		#endregion // ExpansionManager

		#region KeyActionManager

		internal _KeyActionManager KeyActionManager
		{
			get
			{
				if ( null == this.keyActionManager )
					this.keyActionManager = new _KeyActionManager( this );

				return this.keyActionManager;
			}
		}

		#endregion KeyActionManager
		
		#region KeyActionMappings

		/// <summary>
		/// Returns a collection of UltraNavigationBarKeyActionMappings.
		/// The default <see cref="UltraNavigationBarKeyActionMappingsBase.ConsumeUnmappedKeys"/>
		/// property is <see cref="DefaultableBoolean.True"/>. In most cases, this property should
		/// be set to True so keys that drive the native ActionManager functionality do not have
		/// any negative side effects.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraNavigationBarKeyActionMappings KeyActionMappings
		{
			get
			{
				if ( null == this.keyActionMappings )
				{
					this.keyActionMappings = new UltraNavigationBarKeyActionMappings( );
				}

				return this.keyActionMappings;
			}
		}

		#endregion // KeyActionMappings

		#region CurrentState

		/// <summary>
		/// Gets the current state of the NavigationBar control.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraNavigationBarStates CurrentState
		{
			get
			{
				return this.KeyActionManager.CurrentState;
			}
		}

		#endregion CurrentState
		
		#region IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		#endregion IsDesignMode

		#region Editor

		/// <summary>
		/// Returns the underlying editor that's used to display previous locations
		/// in the navigation drop down button.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.EditorOwner.EditorWithCombo;
			}
		}

		#endregion Editor
		
		#region ToolTip
		
		internal ToolTip ToolTip
		{
			get
			{
				if ( null == this.toolTip )
				{
					this.toolTip = new ToolTip( this );
					// Created once and reused by every tooltip.
					this.toolTip.DisplayStyle = ToolTipDisplayStyle.Office2007;
				}

				return this.toolTip;
			}
		}

		#endregion ToolTip
		
		#region DisplayToolTip

		internal void DisplayToolTip( string toolTipText, Point screenLocation )
		{
			ToolTip toolTip = this.ToolTip;

			// Any visible tooltip is hidden before the new one is shown, so only one appears at a
			// time.
			this.HideToolTip( );

			toolTip.ToolTipText = string.Empty;
			toolTip.ToolTipText = toolTipText;
			toolTip.Show( screenLocation );
		}
		#endregion // DisplayToolTip

		#region HideToolTip

		internal void HideToolTip( )
		{
			if ( null != this.toolTip && this.toolTip.IsVisible )
				this.toolTip.Hide( );
		}

		#endregion // HideToolTip

		#endregion Private/Internal Methods/Properties

		#region IUltraLicensedComponent Members

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion

		#region About
		/// <summary>
		/// (for internal use only)
		/// </summary>		
		[DesignOnly(true)]
		[ Infragistics.Shared.MiscLocalizedDescription( "LD_UltraNavigationBar_About" ) ]
		[ Infragistics.Shared.MiscLocalizedCategory( "LC_Design" ) ]		
		[ EditorBrowsable( EditorBrowsableState.Never) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor( typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			get{ return null; }
		}
		#endregion // About

		#region Nested Classes
		
		#region SelectedLocationsList Class

		/// <summary>
		/// Holds the selected path with the root at index 0 and the selected location last.
		/// VerifyList keeps at least the root in the list, so SelectedLocation can always read the
		/// last item.
		/// </summary>
		internal class SelectedLocationsList : List<UltraNavigationBarLocation>
		{
			private UltraNavigationBar navigationBar;
			/// <summary>
			/// Starts at 0, which VersionManager never hands out as a version, so the first
			/// VerifyList call always runs the ownership check.
			/// </summary>
			private int locationsCollectionVersion;
			
			internal SelectedLocationsList( UltraNavigationBar navigationBar )
			{
				this.navigationBar = navigationBar;
			}

			/// <summary>
			/// Clears the list and sets the root location
			/// to the navigation bar's root location.
			/// </summary>
			public new void Clear( )
			{
				// Call the base member directly.
				//
				base.Clear( );

				this.Add( this.navigationBar.RootLocation );
			}

			/// <summary>
			/// Selected locations are hierarchical. The first item is the root
			/// location which index 0 always refeers to.
			/// </summary>
			public new UltraNavigationBarLocation this[int index]
			{
				get
				{
					this.VerifyList( );
					
					return base[index];
				}
			}

			/// <summary>
			/// The selected location is the last item in the list.
			/// </summary>
			public UltraNavigationBarLocation SelectedLocation
			{
				get
				{
					// Verify the list first.
					//
					this.VerifyList( );

					// Return the last 
					return this[ this.Count - 1 ];
				}
				set
				{
					this.VerifyList( );

					// The index is read before any branch changes the list, so every branch below
					// works from the old positions.
					int index = this.IndexOf( value );
					int count = this.Count;

					// A null value or the root resets the list to just the root.
					if ( null == value || value.IsRootLocation )
					{
						this.Clear( );
					}
					else if ( count > 0 && index == ( count - 1 ) )
					{
						return;
					}
					else if ( index >= 0 && index < count - 1 )
					{
						// The new location is already an ancestor in the path, so everything after
						// it is cut off. With [Root, A, B, C] and value B (index 2, count 4),
						// RemoveRange(3, 1) leaves [Root, A, B].
						this.RemoveRange( index + 1, count - ( index + 1 ) );
					}
					else
					{
						// This branch handles a location not already in the path, so the whole
						// path is rebuilt from the root.
						this.Clear( );
						
						// Rebuild the path from the root location down to the 
						// new selected location.
						//
						UltraNavigationBarLocation tmpLoc = value;
						UltraNavigationBarLocation rootLoc = this.navigationBar.RootLocation;
					
						// Walks up from the new location to the root, inserting each one at index
						// 1, just after the root. For a path Root > A > B > C, selecting C inserts
						// C, then B, then A, which leaves the list as [Root, A, B, C].
						for ( ; tmpLoc != rootLoc; tmpLoc = tmpLoc.Parent )
							this.Insert( 1, tmpLoc );
					}
				}
			}

			/// <summary>
			/// Selecting through the full helper fires the selection events. Locations already on
			/// the path are left alone, so activating an ancestor button does not shorten the path.
			/// </summary>
			public void SelectIfNotInPath( UltraNavigationBarLocation location )
			{
				if ( this.IsSelected( location ) )
					return;

				this.navigationBar.SetSelectedLocationHelper( location, SelectedLocationChangeKind.Programmatic, true, true );
			}

			/// <summary>
			/// Returns whether the specified location is selected.
			/// </summary>
			/// <remarks>
			/// Returns whetherthe specified location is selected. THIS <paramref name="location"/>
			/// MUST BE A DECENDANT OF THE ROOT LOCATION AND A VISIBLE DECENDANT LOCATION. Calling
			/// this method with the location that is a member of this list itself however may
			/// result in potentially inconsistent behavior.
			/// </remarks>
			public bool IsSelected( UltraNavigationBarLocation location )
			{
				this.VerifyList( );
				return this.Contains( location );
			}

			/// <summary>
			/// Returns the location that follows the given one in the path, that is, its selected
			/// child. Returns null when the location is not in the path or is the last item.
			/// </summary>
			public UltraNavigationBarLocation GetSelectedLocation( UltraNavigationBarLocation location )
			{
				this.VerifyList( );

				int index = this.IndexOf( location  );

				// If the location is not selected and/or it's the last item in the
				// list then return null.
				//
				if ( index < 0 || index >= this.Count - 1 )
					return null;

				return this[ index + 1 ];
			}

			/// <summary>
			/// Called before every read, so callers never see an empty list or a stale path after
			/// locations were added to or removed from collections.
			/// </summary>
			private void VerifyList( )
			{
				if ( this.Count <= 0 )
					this.Add( this.navigationBar.RootLocation );

				int locationsCollVersion = this.navigationBar.versionManager.LocationsCollectionVersion; 

				// Make sure the selected locations are in this navigation bar and are not 
				// deleted. Otherwise remove them from the list and
				// everything that comes after it. If the list is empty after that, add
				// the root location.
				//
				if ( this.locationsCollectionVersion != locationsCollVersion )
				{
					this.locationsCollectionVersion = locationsCollVersion;
				
					int count = this.Count;
					int index = count - 1;
					// Starts at 1 because index 0 is the root. The scan stops at the first
					// location whose NavigationBar is null or is another bar.
					for ( int i = 1; i < count; i++ )
					{
						UltraNavigationBarLocation loc = base[i];

						if ( ! loc.IsRootLocation )
						{
							UltraNavigationBar nb = loc.NavigationBar;
							if ( null == nb || nb != this.navigationBar )
							{
								index = i - 1;
								break;
							}
						}
					}

					if ( index < count - 1 )
						this.RemoveRange( index + 1, count - ( index + 1 ) );
				}

				// And finally just in case add the root loc if there's none already.
				//
				if ( this.Count <= 0 )
					this.Add( this.navigationBar.RootLocation );
			}
			
			/// <summary>
			/// Walks from the end down to index 1, so the root is never removed and RemoveAt does
			/// not shift the items still to be checked.
			/// </summary>
			internal void VerifyForVisibility( )
			{
				int count = this.Count;
				int i = count - 1;

				for ( ; i > 0; i-- )
				{
					UltraNavigationBarLocation loc = this[i];
					
					if ( ! loc.VisibleResolved )
						this.RemoveAt( i );
				}
			}
		}
		
		#endregion SelectedLocationsList Class

		#region VersionManager

		// Manages the locations collection and location text size versions.
		//
		internal class VersionManager
		{
			/// <summary>
			/// Versions start at Int32.MinValue and never take the value 0 (dirtyNumber), so 0 can
			/// serve as a "never checked" marker.
			/// </summary>
			private int locationsCollectionVersion = Int32.MinValue;
			private int locationTextSizeVersion = Int32.MinValue;
			internal const int dirtyNumber = 0;

			public int LocationsCollectionVersion
			{
				get
				{
					return this.locationsCollectionVersion;
				}
			}

			public void BumpLocationsCollectionVersion( )
			{
				this.locationsCollectionVersion++;
				// Skips 0 on the way up. After -1 the next bump would give 0, so it wraps back to
				// Int32.MinValue instead.
				if ( this.locationsCollectionVersion == dirtyNumber )
					this.locationsCollectionVersion = Int32.MinValue;
			}

			public int LocationTextSizeVersion
			{
				get
				{
					return this.locationTextSizeVersion;
				}
			}

			public void BumpLocationTextSizeVersion( )
			{
				// Same rule as the collection version: 0 is never produced.
				this.locationTextSizeVersion++;
				if ( this.locationTextSizeVersion == dirtyNumber )
					this.locationTextSizeVersion = Int32.MinValue;
			}
		}

		#endregion // VersionManager

		#region _KeyActionManager Class

		internal class _KeyActionManager
		{
			private static readonly int KEYBOARD_LATENCY_THRESHOLD = 500;

			private UltraNavigationBar navigationBar = null;

			private string keyboardSearchString = String.Empty;
			private DateTime lastKeyPressTimeStamp = DateTime.MinValue;
		
			#region Constructor

			internal _KeyActionManager( UltraNavigationBar navigationBar )
			{
				this.navigationBar = navigationBar;
			}

			#endregion Constructor
		
			#region CurrentState

			public UltraNavigationBarStates CurrentState
			{
				get
				{
					UltraNavigationBarStates state = UltraNavigationBarStates.None;

					UltraNavigationBarUIElement navBarElem = this.navigationBar.UIElement;

					if ( null == navBarElem )
						return state;

					UltraNavigationBarLocation activeLocation = this.navigationBar.ActiveLocation;
					UltraNavigationBarLocation expandedLocation = this.navigationBar.ExpandedLocation;
					NavigationBarEditorOwner editorOwner = this.navigationBar.EditorOwner;

					if ( this.navigationBar.IsInEditMode )
					{
						state |= UltraNavigationBarStates.InEditMode;

						string editorText = editorOwner.EditorWithCombo.CurrentEditText;
						if ( null != editorText && editorText.Length > 0 )
							state |= UltraNavigationBarStates.EditorHasText;
					}

					if ( null != activeLocation )
						state |= UltraNavigationBarStates.LocationActive;

					if ( null != expandedLocation )
						state |= UltraNavigationBarStates.LocationExpanded;

					if ( editorOwner.EditorWithCombo.IsDroppedDown )
					{
						state |= UltraNavigationBarStates.PreviousLocationsDropDownVisible;
						
						if ( null != editorOwner.ValueList.SelectedItem )
							state |= UltraNavigationBarStates.PreviousLocationsDropDownHasSelectedItem;
					}
					
					if ( null != activeLocation )
					{
						if ( null != expandedLocation )
						{
							System.Collections.Generic.List<UltraNavigationBarLocation> visibleLocations =
								expandedLocation.Locations.VisibleMembers.VisibleMembersForDropDownList;

							// Both flags can be set at once when the list has a single item.
							bool isFirstItem = visibleLocations.Count > 0 && activeLocation == visibleLocations[0];
							bool isLastItem = visibleLocations.Count > 0 && activeLocation == visibleLocations[visibleLocations.Count - 1];

							if ( isFirstItem )
								state |= UltraNavigationBarStates.FirstLocationListItemActive;

							if ( isLastItem )
								state |= UltraNavigationBarStates.LastLocationListItemActive;
						}
						else
						{
							if ( activeLocation.IsRootLocation )
								state |= UltraNavigationBarStates.FirstLocationButtonActive;

							// The last button is the selected location. The first is the root.
							if ( activeLocation == this.navigationBar.SelectedLocation )
								state |= UltraNavigationBarStates.LastLocationButtonActive;
						}
					}

					if ( null != activeLocation && activeLocation.HasDropDownButton )
						state |= UltraNavigationBarStates.ActiveLocationHasDropDownButton;

					if ( null != navBarElem && navBarElem.IsHotTracking )
						state |= UltraNavigationBarStates.HotTracking;

					return state;
				}
			}
			#endregion CurrentState

			#region NavigationBarHasFocus

			/// <summary>
			/// Determines whether the main navigation list has the focus.
			/// </summary>
			public bool NavigationBarHasFocus
			{
				get
				{
					return this.navigationBar.Focused && null == this.navigationBar.ExpandedLocation;
				}
			}
			#endregion NavigationBarHasFocus

			#region ListControlHasFocus

			/// <summary>
			/// Determines whether the locations drop down list has the focus.
			/// </summary>
			public bool ListControlHasFocus
			{
				get
				{
					return this.navigationBar.Focused && null != this.navigationBar.ExpandedLocation;
				}
			}
			#endregion ListControlHasFocus

			#region PerformKeyAction

			internal bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
			{
				return this.PerformAction( (UltraNavigationBarAction)actionCode, shiftKeyDown, ctlKeyDown );
			}

			#endregion PerformKeyAction

			#region PerformAction

			/// <summary>
			/// Performs the specified action code.
			/// </summary>
			/// <param name="actionCode">A constant defined in UltraNavigationBarEmbeddableHotActions. What does the action.</param>
			/// <returns>If the NavigationBar can't perform the action, false. Otherwise true.</returns>
			public bool PerformAction( UltraNavigationBarAction actionCode )
			{
				return this.PerformAction( actionCode, false, false );
			}

			/// <summary>
			/// Performs the specified action code.
			/// </summary>
			/// <param name="actionCode">A constant defined in UltraNavigationBarEmbeddableHotActions. What does the action.</param>
			/// <returns>If the NavigationBar can't perform the action, false. Otherwise true.</returns>
			public bool PerformAction( UltraNavigationBarAction actionCode, bool shift, bool control )
			{
				bool retValue = true;
				UltraNavigationBarLocation activeLocation = this.navigationBar.ActiveLocation;
				UltraNavigationBarLocation expandedLocation = this.navigationBar.ExpandedLocation;
				UltraLocationsDropDownListControl ddControl = expandedLocation != null ? this.navigationBar.LocationsDropDownListControl : null;
				UltraNavigationBarUIElement navBarElem = this.navigationBar.UIElement;
				NavigationBarEditorOwner editorOwner = this.navigationBar.EditorOwner;

				switch ( actionCode )
				{
					case UltraNavigationBarAction.ActivateFirstLocation:
					case UltraNavigationBarAction.ActivateLastLocation:
					case UltraNavigationBarAction.ActivateNextLocation:
					case UltraNavigationBarAction.ActivatePreviousLocation:
					case UltraNavigationBarAction.PageUp:
					case UltraNavigationBarAction.PageDown:
					{
						bool activateFirst = actionCode == UltraNavigationBarAction.ActivateFirstLocation;
						bool activateLast = actionCode == UltraNavigationBarAction.ActivateLastLocation;
						bool activateNext = actionCode == UltraNavigationBarAction.ActivateNextLocation;
						bool activatePrev = actionCode == UltraNavigationBarAction.ActivatePreviousLocation;
						bool pageUp = actionCode == UltraNavigationBarAction.PageUp;
						bool pageDown = actionCode == UltraNavigationBarAction.PageDown;

						UltraNavigationBarLocation newLoc = null;

						// Page keys come here only with the drop-down list open, and the list
						// control picks the new location.
						if ( pageUp || pageDown )
						{
							newLoc = activeLocation;

							ddControl.Scroll( ref newLoc, pageUp ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement );
						}
						else
						{
							int index = -1;
							int indexOfActive = -1;

							if ( null == expandedLocation )
							{
								// Get the list of location UI elements for the main area.
								//
								List<LocationUIElement> list = navBarElem.LocationElements;

								if ( list.Count > 0 )
								{
									if ( activateFirst )
										newLoc = list[0].Location;
									else if ( activateLast )
										newLoc = list[ list.Count - 1 ].Location;
									else if ( null != activeLocation && ( activateNext || activatePrev ) )
									{
										// Index arithmetic is clamped to the list bounds, so
										// moving past either end stays on the first or last
										// button. With 4 buttons and the active one at index 3,
										// "next" gives index 4, which is clamped back to 3.
										indexOfActive = list.IndexOf( activeLocation.UIElement );
										index = activateNext ? indexOfActive + 1 : indexOfActive - 1;
										index = Math.Max( index, 0 );
										index = Math.Min( index, list.Count - 1 );
										newLoc = list[index].Location;
									}
								}
							}
							else
							{
								// Use the stuff up above to make the code alittle more robust so
								// that if there is nothing in that list it doesn't get messed up.
								//
								if ( ddControl != null && expandedLocation != null )
								{
									// Get the list of child locations that will be displayed in the 
									// locations dropdown list.
									//
									List<UltraNavigationBarLocation> visibleLocations =
										expandedLocation.Locations.VisibleMembers.VisibleMembersForDropDownList;

									if ( visibleLocations.Count > 0 )
									{
										if ( activateFirst )
											newLoc = visibleLocations[0];
										else if ( activateLast )
											newLoc = visibleLocations[ visibleLocations.Count - 1 ];
										else if ( null != activeLocation )
										{
											index = visibleLocations.IndexOf( activeLocation );

											index = activateNext ? index + 1 : index - 1;
											index = Math.Max( index, 0 );
											index = Math.Min( index, visibleLocations.Count - 1 );
											newLoc = visibleLocations[index];
										}
									}
								}
							}
						}

						if ( null != newLoc )
						{
							// With a list open, the move is made as a list item, so the selected
							// path does not change while browsing the list.
							this.navigationBar.SetActiveLocationHelper( newLoc, true, true, expandedLocation != null ?
								LocationElementKind.ListItem : LocationElementKind.TextButton, true );

							if ( null != expandedLocation && null != ddControl )
								ddControl.BringIntoView( newLoc );

							// Call update on either the container 1) NavigationBar (if expanded location 
							// is null) or 2) dd list control (if expanded location is not null) in case 
							// activating the next or previous location scrolls.
							// 
							UltraControlBase updateTarget = null;
							if ( null != expandedLocation && null != ddControl )
								updateTarget = ddControl;
							else
								updateTarget = this.navigationBar;

							// Repaints right away in case the move scrolled the bar or the list.
							updateTarget.Update( );
						}
						break;
					}

					case UltraNavigationBarAction.ExpandActiveLocation:
					{
						// Get the ui element for the active location and expand it dropping down
						// its child locations.
						//
						if ( null != activeLocation )
							this.navigationBar.ExpansionManager.ExpandLocation( activeLocation );
						break;
					}

					case UltraNavigationBarAction.SelectActiveLocation:
					{
						if ( null != activeLocation )
							this.navigationBar.SetSelectedLocationHelper( activeLocation, SelectedLocationChangeKind.ChildLocationSelected, true, true );
						break;
					}

					case UltraNavigationBarAction.OpenPreviousLocationsDropDownList:
					{
						// Begin edit mode and drop down the previous locations list.
						//
						bool success = editorOwner.BeginEdit( this.navigationBar.SelectedLocation, true );

						if ( success )
							editorOwner.DropDown( true );

						break;
					}

					case UltraNavigationBarAction.CloseLocationsDropDownList:
					{
						if ( null != expandedLocation )
							this.navigationBar.ExpansionManager.Collapse();
						break;
					}

					case UltraNavigationBarAction.ClosePreviousLocationsDropDownList:
					{
						EditorWithCombo editor = this.navigationBar.EditorOwner.EditorWithCombo;
						// Closes the list only while editing with the list open.
						if ( editor.IsInEditMode && editor.IsDroppedDown )
						{
							editorOwner.DropDown( false );
						}
						break;
					}

					case UltraNavigationBarAction.EnterEditMode:
					case UltraNavigationBarAction.ExitEditModeCommit:
					case UltraNavigationBarAction.ExitEditModeCancel:
					{
						// Enter edit mode or exit edit mode.
						//
						bool enterEditMode = actionCode == UltraNavigationBarAction.EnterEditMode;
						bool commit = actionCode == UltraNavigationBarAction.ExitEditModeCommit;
						EditorWithCombo editor = this.navigationBar.EditorOwner.EditorWithCombo;
						
						if ( enterEditMode )
							editorOwner.BeginEdit( this.navigationBar.SelectedLocation );
						else
							editorOwner.EndEdit( false, commit );

						break;
					}
				}
				
				return retValue;
			}
			#endregion PerformAction

			#region IsInputKey

			internal bool IsInputKey( Keys keyData )
			{
				// A key counts as input only when a mapping exists for it in the current state, so
				// unmapped keys such as Tab still reach the form.
				return this.navigationBar.KeyActionMappings.IsKeyMapped( keyData, (long)(this.CurrentState ) );
			}

			#endregion IsInputKey
		
			#region ProcessKeyboardSearch

			/// <summary>
			/// If the user strikes a key while the navigation bar has focus, this method will perform a
			/// search for the first location that has a displaytext property with a matching first character
			/// </summary>
			/// <param name="newCharacter"></param>
			/// <returns></returns>
			public bool ProcessKeyboardSearch( char newCharacter )
			{
				bool isNewSearch = true;
				DateTime keyPressTimeStamp = DateTime.Now;

				TimeSpan ts = keyPressTimeStamp.Subtract( this.lastKeyPressTimeStamp );
				// Keys typed within 500 ms extend the search string. After a longer pause the
				// search starts over with the new key.
				if ( (int)ts.TotalMilliseconds > KEYBOARD_LATENCY_THRESHOLD )
				{
					// Keyboard latency threshold has been exceeded.
					this.keyboardSearchString = String.Empty;
				}
				else
				{
					// We are still within the same keyboard latency threshold.
					isNewSearch = false;
				}

				this.lastKeyPressTimeStamp = keyPressTimeStamp;

				UltraNavigationBarLocation expandedLocation = this.navigationBar.ExpandedLocation;
				// The active location is used as the search start only while a list is expanded.
				UltraNavigationBarLocation activeLocation = null == expandedLocation ? null : this.navigationBar.ActiveLocation;

				if ( ! this.navigationBar.IsInEditMode )
				{
					this.keyboardSearchString += newCharacter.ToString();

					// Performance optimization. If the accumulated string is the same as the
					// active location display text and this is not a search then we don't have
					// to recalculate the location because there are no changes.
					//
					if ( ! isNewSearch && null != activeLocation 
						&& this.DoesStringMatch( activeLocation, this.keyboardSearchString ) )
						return false;

					UltraNavigationBarLocation location = this.ChildLocationFromString( expandedLocation, activeLocation, this.keyboardSearchString );

					if ( null != location )
					{
						this.navigationBar.SetActiveLocationHelper( location, true, true, LocationElementKind.ListItem );

						// Make sure the element is visible.
						//				
						if ( expandedLocation != null )
							this.navigationBar.LocationsDropDownListControl.BringIntoView( location );
					}

					return null != location;
				}
				return false;
			}

			private UltraNavigationBarLocation ChildLocationFromString( UltraNavigationBarLocation parentLocation, UltraNavigationBarLocation activeLocation, string text )
			{
				if ( null == text || text.Length <= 0 )
					return null;

				List<UltraNavigationBarLocation> visibleLocations =
					null != parentLocation && parentLocation.HasLocations ? 
					parentLocation.Locations.VisibleMembers.VisibleMembersForDropDownList : null;

				if ( null == visibleLocations )
					return null;

				int index = null != activeLocation ? visibleLocations.IndexOf( activeLocation ) : -1;
				
				// Start the search from the next location
				//
				index += 1;

				// If index is out of bounds then wrap around back to the beginning.
				//
				if ( index >= visibleLocations.Count )
					index = 0;
				
				// A second pass from 0 is needed only when the first pass started past 0. With 5
				// items, active item 3 and no match in items 4 and 5, items 1 through 5 are
				// searched again from the top.
				bool continueSearch = index > 0;

				UltraNavigationBarLocation match = this.LocationFromString( visibleLocations, index, text );

				// If match is still null then
				// maybe there was an item before the active one that matched the search string.
				//
				if ( null == match && continueSearch )
					match = this.LocationFromString( visibleLocations, 0, text );
							
				return match;
			}

			private UltraNavigationBarLocation LocationFromString( List<UltraNavigationBarLocation> locations, int startIndex, string text )
			{
				if ( null == text || text.Length <= 0 )
					return null;
				
				for ( int i = startIndex; i < locations.Count; i++ )
				{
					UltraNavigationBarLocation currLoc = locations[i];
					if ( this.DoesStringMatch( currLoc, text ) )
						return currLoc;
				}
				
				return null;
			}
			private bool DoesStringMatch( UltraNavigationBarLocation location, string text )
			{
				StringComparison comparison = StringComparison.CurrentCultureIgnoreCase;
				string displayText = location.DisplayTextResolved;
				
				// Locations with empty display text never match.
				if ( null == displayText || displayText.Length <= 0 )
					return false;

				// This is a prefix match, ignoring case in the current culture, over the shorter
				// of the two lengths. "doc" matches "Documents". A typed string longer than the
				// display text matches when the display text is its prefix.
				int minLength = Math.Min( displayText.Length, text.Length );

				return string.Compare( displayText, 0, text, 0, minLength, comparison ) == 0;
			}

			#endregion ProcessKeyboardSearch
		}
		#endregion _KeyActionManager Class

		#region NavigationBarAccessibleObject Class

		/// <summary>
		/// Makes the N.Bar accessibility aware.
		/// </summary>
		internal class NavigationBarAccessibleObject : UltraControlAccessibleObject
		{
			private UltraNavigationBar navigationBar;
			private AccessibleObject focusedItem;

			public NavigationBarAccessibleObject( UltraNavigationBar navigationBar )
				: base( navigationBar )
			{
				this.navigationBar = navigationBar;
			}

			public override AccessibleObject GetChild( int index )
			{
				List<UIElement> automationElems = this.navigationBar.UIElement != null ? 
					this.navigationBar.UIElement.AccessibleElements : null;

				// An index outside the accessible element list returns null rather than throwing.
				return null != automationElems && index >= 0 && index < automationElems.Count ? 
					automationElems[ index ].AccessibilityInstance : null;
			}

			public override int GetChildCount( )
			{
				List<UIElement> automationElems = this.navigationBar.UIElement != null ? 
					this.navigationBar.UIElement.AccessibleElements : null;

				return null != automationElems ? automationElems.Count : 0;
			}

			public override AccessibleObject GetFocused( )
			{

				LocationUIElement activeAutomationElem = 
					null != navigationBar.ActiveLocation ? navigationBar.ActiveLocation.UIElement : null;
				if ( null != activeAutomationElem )
				{
					LocationButtonUIElementBase btnUIElem = activeAutomationElem.GetDescendant( 
						typeof( LocationTextButtonUIElement ) ) as LocationTextButtonUIElement;
					btnUIElem = null != btnUIElem ? btnUIElem : 
						activeAutomationElem.GetDescendant( typeof( LocationDropDownButtonUIElement ) )
						as LocationDropDownButtonUIElement;

					if ( null != btnUIElem )
						return btnUIElem.AccessibilityInstance;
				}

				// When no location button is active, focus is reported as the editor while
				// editing, otherwise as the last item given to SetFocused, and only while the bar
				// has focus.
				EmbeddableUIElementBase embeddableElem = navigationBar.IsInEditMode ? 
					navigationBar.Editor.ElementBeingEdited : null;

				if ( null == embeddableElem )
					return navigationBar.Focused ? this.focusedItem : null;

				return embeddableElem.AccessibilityInstanceResolved;
			}

			internal void SetFocused( AccessibleObject focusedItem )
			{
				this.focusedItem = focusedItem;
			}

			public override AccessibleObject GetSelected( )
			{
				return this.GetFocused( );
			}

			public override AccessibleObject HitTest( int x, int y )
			{
				// Child controls such as the drop-down list are checked before the bar's own
				// elements.
				AccessibleObject child = base.GetChildControlAccessibleObject( x, y );

				if ( null != child )
					return child;

				AccessibleObject ret = base.HitTest( x, y );

				if ( ret != this )
					return ret;

				// Just in case its ever changed
				UltraNavigationBar nb = this.Owner as UltraNavigationBar;
				if ( null == nb )
					return null;

				UIElement navBarElement = nb.UIElement;
				if ( null == navBarElement )
					return null;

				return navBarElement.HitTest( x, y );
			}

			public override string Name
			{
				get
				{
					// Return the AccessibleName property, if available.
					//
					string s = base.Name;
					// An explicit AccessibleName wins. The control's Name is the fallback.
					if ( null != s && s.Length > 0 )
						return s;

					// Otherwise return the name of the navigation bar.
					//
					return this.navigationBar.Name;
				}
				set
				{
					// Set the AccessibleName property.
					//
					base.Name = value;
				}
			}

			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				int childCount = this.GetChildCount( );

				// Without accessible children, navigation returns null.
				if ( 0 == childCount )
					return null;

				switch ( navdir )
				{
					case AccessibleNavigation.FirstChild:
						return this.GetChild( 0 );
					case AccessibleNavigation.LastChild:
						return this.GetChild( childCount - 1 );
				}

				return base.Navigate( navdir );
			}

			public override AccessibleRole Role
			{
				get
				{
					return this.navigationBar.AccessibleRole == AccessibleRole.Default ? AccessibleRole.Default : base.Role;
				}
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					if ( !this.navigationBar.Enabled )
					{
						state |= AccessibleStates.Unavailable;
					}
					else if ( this.navigationBar.Visible )
					{
						state |= AccessibleStates.Focusable;

						if ( this.navigationBar.Focused )
							state |= AccessibleStates.Focused;
					}
					else
					{
						state |= AccessibleStates.Invisible;
					}

					// Empty bounds are reported as offscreen, in addition to any other state.
					if ( this.Bounds.IsEmpty )
					{
						state |= AccessibleStates.Offscreen;
					}

					return state;
				}
			}

            public override string Description
            {
                get
                {
                    string baseText = Shared.SR.GetString("NavigationBarAccessibleObject_DisplayName");
                    string result = String.Format("{0} ({1})", baseText, this.Name);
                    return result;
                }
            }
        }

		#endregion // NavigationBarAccessibleObject Class

		#endregion // Nested Classes

        #region UltraControlAccessibility

        internal UltraNavigationBar.NavigationBarAccessibleObject NavigationBarAccessibilityObject
        {
            get { return this.AccessibilityObject as UltraNavigationBar.NavigationBarAccessibleObject; }
        }

        internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
        {
            // Notifications require a live handle. Focus events are sent only while the bar or its
            // drop-down list has focus, so screen readers do not move to an inactive control.
            if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
                return;

            // The drop-down list counts as part of the bar for focus.
            bool containsFocus = this.ContainsFocus || ( null != locationsDropDownListControl && locationsDropDownListControl.Focused );
            if ( ( accEvent == AccessibleEvents.Focus ) && ( containsFocus == false ) )
                return;

            this.AccessibilityNotifyClients( accEvent, childID );
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new NavigationBarAccessibleObject(this);
        }

        #endregion // UltraControlAccessibility
    }
	#endregion // UltraNavigationBar
}
