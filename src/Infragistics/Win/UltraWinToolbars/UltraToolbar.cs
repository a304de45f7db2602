using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbar Class

    /// <summary>
    /// Defines the properties and methods for a toolbar.
    /// </summary>
    [TypeConverter( typeof( UltraToolbar.ToolbarConverter ) )]
    [Serializable]
    public class UltraToolbar : UltraToolbarBase, IToolsCollectionOwner, IKeyTipProvider, IKeyTipContainer
    {
        #region Static and Const Variables

        private const bool DefaultIsStockToolbar = true;
        private const string DefaultKeyTip = null;

		// Windows system command values used by the mdi window buttons
		private const int SystemCommandClose = 0xF060;
		private const int SystemCommandMinimize = 0xF020;
		private const int SystemCommandRestore = 0xF120;

        #endregion //Static and Const Variables
        #region Member Variables

		private string text = string.Empty;

		private int dockedColumn = -1;
		private int dockedRow  = -1;

		private bool bumpedToolsOnly;

		// JJD 8/22/02
		// These are transitory member used to do an indirect swap when a toolbar is moved.
		// They are serialized so they must default to -1.
		private int dockedColumnSnapShot = -1;
		private int dockedRowSnapShot = -1;
		private int targetPositionInDockedRowSnapShot = -1;

		private int dockedColumnMergedSnapShot = -1;
		private int dockedRowMergedSnapShot = -1;
		private int targetPositionInDockedRowMergedSnapShot = -1;

		// We need to handle a targetPosition so that tools can be dragged to
		// a specific location.
		//
		private int targetPositionInDockedRow;

		// AS 01/08/2004
		private bool isMainMenuBar;

		private Point floatingLocation = Point.Empty;
		private Size floatingSize = Size.Empty;

		private bool visible = true;

		private bool isStockToolbar = DefaultIsStockToolbar;

		private bool showInToolbarList = true;

		private DockedPosition positionWhenLastDocked = DockedPosition.Floating;
		private int dockedColumnWhenLastDocked = -1;
		private int dockedRowWhenLastDocked = -1;


		// AS 12/16/04 - 
		// Added support for mdi toolbar merging.
		// Used to distinguish toolbar types, especially when dealing with merging.
		//
		private ToolbarType toolbarType;

		// temporary references to merged toolbars/tools
		private UltraToolbarBase[] rootToolbars;
		private UltraToolbarBase mainRootToolbar;
		// these two are mutally exclusive (they should not be set at the same time)
		private ToolBase tearawayToolOwner;
		private UltraTaskPaneToolbar taskPaneToolbar;
		//

		private ToolbarSettings toolbarSettings;
		private ToolbarSettingsResolved toolbarSettingsResolved;	// non-serializable
		private DockedPosition dockedPosition;
		private bool isHiddenByMdiMerge;
		private bool isMdiMergeToolbar;
		private UltraToolbar underlyingToolbar;

		// Need to keep the close button tool afterwards so that we can update the
		// state of the window.
		//
		// AS 5/10/05 MDI Support
		// Create tools to represent the system menu controls
		private SystemActionTool closeWindowTool;
		private SystemActionTool restoreWindowTool;
		private SystemActionTool minimizeWindowTool;

		// Used by XP Styles
		private string keyTip;

		// MD 7/10/07 - 7.3 Performance
		// Renamed to avoid hiding a member on a base type
		private bool returnToRelativeLocation;
		private ArrayList relativeHiddenToolbars;
        
        #endregion // Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of a <see cref="UltraToolbar"/> object.
        /// </summary>
		public UltraToolbar (string key ) : base()
		{
			base.Key = key;
		}

		// AS 9/1/06 NA 2006 Vol 3 - ToolbarsManager Policies
		// For the 2007 ribbon we need toolbars that arent stock
		// 
        internal UltraToolbar(string key, bool isStockToolbar) : base()
        {
			base.Key = key;
            this.isStockToolbar = isStockToolbar;
        }

		/// <summary>
		/// Tearaway toolbars start floating and hidden. Their owning tool decides when they show.
		/// </summary>
		internal UltraToolbar( string key, ToolBase tearawayToolOwner, ToolbarType toolbarType ) : base()
		{
			base.Key = key;
			this.tearawayToolOwner = tearawayToolOwner;
			this.dockedPosition = DockedPosition.Floating;
			this.visible = false;
			this.toolbarType = toolbarType;
		}

		/// <summary>
		/// A bumped-tools popup. It has no key, its tools are read-only, and its manager comes from
		/// rootToolbars[0].
		/// </summary>
		internal UltraToolbar( UltraToolbarBase mainRootToolbar, UltraToolbarBase[] rootToolbars ) : base()
		{
			this.mainRootToolbar = mainRootToolbar;
			this.rootToolbars = rootToolbars;
			this.dockedPosition = DockedPosition.Floating;
			this.bumpedToolsOnly = true;
			this.toolbarType = ToolbarType.Popup;
		}

		internal UltraToolbar( UltraTaskPaneToolbar taskPaneToolbar ) : base()
		{
			this.taskPaneToolbar = taskPaneToolbar;
			this.toolbarType = ToolbarType.TaskPaneHeader;
		}

        /// <summary>
        /// Initializes an new instance of an UltraToolbar object during serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UltraToolbar( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
			// Entries are read by name, so order does not matter and unknown names are ignored.
			// Fields keep their initialiser defaults when their entry is absent.
			SerializationInfoEnumerator e = info.GetEnumerator();
            
			while ( e.MoveNext() )
            {
                SerializationEntry entry = e.Current;
                switch (entry.Name)
                {
					#region cases hidden by MDI merge
					case "Settings":
						this.toolbarSettings = (ToolbarSettings) Utils.DeserializeProperty( entry, typeof(ToolbarSettings), null );
                        break;
                    case "DockedColumn":
						this.dockedColumn = (int) Utils.DeserializeProperty( entry, typeof(int), this.dockedColumn );
                        break;
                    case "DockedPosition":
						this.dockedPosition = (DockedPosition) Utils.DeserializeProperty( entry, typeof(DockedPosition), this.dockedPosition );
                        break;
					case "DockedColumnWhenLastDocked":
						this.dockedColumnWhenLastDocked = (int) Utils.DeserializeProperty( entry, typeof(int), this.dockedColumnWhenLastDocked );
						break;
					case "DockedRow":
						this.dockedRow = (int) Utils.DeserializeProperty( entry, typeof(int), this.dockedRow );
                        break;
					case "DockedRowWhenLastDocked":
						this.dockedRowWhenLastDocked = (int) Utils.DeserializeProperty( entry, typeof(int), this.dockedRowWhenLastDocked );
						break;
					case "FloatingLocation":
						this.floatingLocation = (Point) Utils.DeserializeProperty( entry, typeof(Point), this.floatingLocation );
                        break;
					case "FloatingSize":
						this.floatingSize = (Size) Utils.DeserializeProperty( entry, typeof(Size), this.floatingSize );
                        break;
					case "IsMainMenuBar":
						this.isMainMenuBar = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.isMainMenuBar );
						break;
					case "IsMdiMergeToolbar":
						this.isMdiMergeToolbar = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isMdiMergeToolbar);
						break;
					case "IsStockToolbar":
						this.isStockToolbar = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.isStockToolbar );
						break;
					case "PositionWhenLastDocked":
						this.positionWhenLastDocked = (DockedPosition) Utils.DeserializeProperty( entry, typeof(DockedPosition), this.positionWhenLastDocked );
						break;
					case "ShowInToolbarList":
						this.showInToolbarList = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.showInToolbarList );
						break;
					case "TargetPositionInDockedRow":
						this.targetPositionInDockedRow = (int) Utils.DeserializeProperty( entry, typeof(int), this.targetPositionInDockedRow );
						break;
					case "TearawayToolOwner":
						this.tearawayToolOwner = (ToolBase) Utils.DeserializeProperty( entry, typeof(ToolBase), null );
						break;
					case "ToolbarType":
						this.toolbarType = (ToolbarType)Utils.DeserializeProperty(entry, typeof(ToolbarType), this.toolbarType);
						break;
					case "Visible":
						this.visible = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.visible );
						break;
					case "Text":
                        this.text = (string) Utils.DeserializeProperty( entry, typeof(string), this.text );
                        break;
					#endregion //cases hidden by MDI merge

					#region Cases not hidden by MDI merge
					case "KeyTip":
                        this.keyTip = (string) Utils.DeserializeProperty( entry, typeof(string), this.keyTip );
                        break;
					case "ReturnToRelativeLocation":
						this.returnToRelativeLocation = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.returnToRelativeLocation );
						break;
					case "RelativeHiddenToolbars":
						this.relativeHiddenToolbars = (ArrayList)Utils.DeserializeProperty(entry, typeof(ArrayList), this.relativeHiddenToolbars);
						break;
					#endregion //Cases not hidden by MDI merge
				} 
			}
        }

        #endregion //Constructors

		#region GetObjectData

        /// <summary>
        /// Invoked by the runtime serialization engine indicating that the members of this class should
        /// be serialized.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
			// Each value is written only when it differs from its default, so the defaults here
			// must match the field initialisers read back by the constructor.
			base.GetObjectData( info, context );

			#region HIDDEN BY MERGE

			// only serialize out the settings obj if needed.
			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.toolbarSettings );

			if (ShouldSerializeDockedColumn())
				Utils.SerializeProperty( info, "DockedColumn", this.dockedColumn );

			if ( ShouldSerializeDockedPosition() )
				Utils.SerializeProperty( info, "DockedPosition", this.dockedPosition );

            if ( ShouldSerializeDockedRow() )
                Utils.SerializeProperty( info, "DockedRow", this.dockedRow );

            if ( ShouldSerializeFloatingLocation() )
                Utils.SerializeProperty( info, "FloatingLocation", this.floatingLocation );

            if ( ShouldSerializeFloatingSize() )
                Utils.SerializeProperty( info, "FloatingSize", this.floatingSize );

            if ( ShouldSerializeIsMainMenuBar() )
				Utils.SerializeProperty( info, "IsMainMenuBar", this.isMainMenuBar );

			if ( this.isMdiMergeToolbar )
				Utils.SerializeProperty(info, "IsMdiMergeToolbar", this.isMdiMergeToolbar);

			if ( !this.isStockToolbar )
				Utils.SerializeProperty( info, "IsStockToolbar", this.isStockToolbar );

			// The last docked row and column are written only together with a docked last
			// position, matching what RestoreLastDockedPosition uses.
			if ( this.positionWhenLastDocked != DockedPosition.Floating )
			{
				Utils.SerializeProperty( info, "PositionWhenLastDocked", this.positionWhenLastDocked );
				Utils.SerializeProperty( info, "DockedRowWhenLastDocked", this.dockedRowWhenLastDocked );
				Utils.SerializeProperty( info, "DockedColumnWhenLastDocked", this.dockedColumnWhenLastDocked );
			}

			if ( ShouldSerializeShowInToolbarList() )
				Utils.SerializeProperty( info, "ShowInToolbarList", this.showInToolbarList );

			if ( null != this.tearawayToolOwner )
				Utils.SerializeProperty( info, "TearawayToolOwner", this.tearawayToolOwner );

			if ( this.ToolbarType != ToolbarType.Normal )
				Utils.SerializeProperty( info, "ToolbarType", this.ToolbarType );

            if (this.targetPositionInDockedRow != 0)
                Utils.SerializeProperty( info, "TargetPositionInDockedRow", this.targetPositionInDockedRow );

			if ( ShouldSerializeVisible() )
				Utils.SerializeProperty( info, "Visible", this.visible );

			// We should serialize these properties after the cases above
			// so that they don't get serialized if they should be hidden
			// by MDI merging.
			//
			if ( this.ShouldSerializeText() )	
				Utils.SerializeProperty( info, "Text", this.text );
			#endregion //HIDDEN BY MERGE

			// KeyTip, relative info and ReturnToRelativeLocation are written whatever the merge
			// state.
			if ( null != this.keyTip )
				Utils.SerializeProperty( info, "KeyTip", this.keyTip );

			if ( null != this.relativeHiddenToolbars )
				Utils.SerializeProperty( info, "RelativeHiddenToolbars", this.relativeHiddenToolbars );

			if ( this.returnToRelativeLocation )
				Utils.SerializeProperty( info, "ReturnToRelativeLocation", this.returnToRelativeLocation );
		}
		#endregion //GetObjectData

		#region Base class overrides

		#region AccessibilityParent

        // SSP 5/25/05 - NAS 5.2 Extender Provider Support
        //
        internal override AccessibleObject AccessibleParent
        {
            get
            {
                UltraToolbarsDockArea dockArea = this.DockArea;

                return null != dockArea ? dockArea.AccessibilityObject : null;
            }
        }

		#endregion //AccessibilityParent

        #region AccessibilityNotifyClientsInternal

        // SSP 5/25/05 - NAS 5.2 Extender Provider Support
        //
        internal override void AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents accEvent, int childID)
        {
            if (null != this.DockArea)
                this.DockArea.AccessibilityNotifyClientsInternal(accEvent, childID);
        }

        #endregion // AccessibilityNotifyClientsInternal

        #region AllowCustomizeResolved
        internal override bool AllowCustomizeResolved
        {
            get
            {
                return this.SettingsResolved.AllowCustomizeResolved;
            }
        }
        #endregion //AllowCustomizeResolved

        #region AreTransitionsEnabled
        internal override bool AreTransitionsEnabled
        {
            get
            {
                if ( this.ToolbarsManager != null )
                    return ToolbarTransitionAreas.ToolbarTools == (this.ToolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.ToolbarTools);

                return false;
            }
        }
        #endregion //AreTransitionsEnabled

        #region BorderStyleDockedResolved

        internal override UIElementBorderStyle BorderStyleDockedResolved
        {
            get { return this.SettingsResolved.BorderStyleDockedResolved; }
        }
        #endregion //BorderStyleDockedResolved

        #region BumpedToolsOnly

        internal override bool BumpedToolsOnly { get { return this.bumpedToolsOnly; } }

        #endregion // BumpedToolsOnly

        #region CanBeModified
        internal override bool CanBeModified
        {
            get
            {
				if ( this.Inherited && null != this.ToolbarsManager )
					return ! this.ToolbarsManager.IsDesignMode;

                return true;
            }
        }
        #endregion //CanBeModified

        #region CaptionPlacementResolved

        internal override TextPlacement CaptionPlacementResolved
        {
            get { return SettingsResolved.CaptionPlacementResolved; }
        }
        #endregion //CaptionPlacementResolved

        #region CreateQuickCustomizeTool
        internal override QuickCustomizeToolBase CreateQuickCustomizeTool()
        {
            return new QuickCustomizeTool( this );
        }
        #endregion //CreateQuickCustomizeTool
        
        #region DockedAppearance
        internal override AppearanceBase DockedAppearance
        {
			get
			{
				if ( this.Settings.HasDockedAppearance == false )
					return null;

				return this.Settings.DockedAppearance;
			}
        }
        #endregion //DockedAppearance

        #region DockedColumnInternal
        internal override int DockedColumnInternal { get { return this.DockedColumn; } }

        #endregion //DockedColumnInternal

        #region DockedRowInternal
        internal override int DockedRowInternal { get { return this.DockedRow; } }

        #endregion //DockedRowInternal

        #region FillEntireRowResolved
        internal override bool FillEntireRowResolved
        {
            get { return this.SettingsResolved.FillEntireRowResolved; }
        }
        #endregion //FillEntireRowResolved

        #region FloatingAppearance
        internal override AppearanceBase FloatingAppearance
        {
			get
			{
				if ( this.Settings.HasFloatingAppearance == false )
					return null;

				return this.Settings.FloatingAppearance;
			}
        }
        #endregion //FloatingAppearance

        #region IsBumpedToolsToolbar

        internal override bool IsBumpedToolsToolbar { get { return null != rootToolbars; } }

        #endregion //IsBumpedToolsToolbar    

        #region IsFloatingStyle
        internal override bool IsFloating
        {
            get { return this.dockedPosition == DockedPosition.Floating; }
        }
		#endregion //IsFloatingStyle

		#region IsMainMenuBarInternal

		internal override bool IsMainMenuBarInternal
		{
			get 
			{ 
				return this.isMainMenuBar;
			}
		}
		#endregion IsMainMenuBarInternal

		#region IsVisible

		protected override bool IsVisible 
		{
			get 
			{ 
				return this.Visible;
			}
		}

		#endregion // IsVisible

		#region MainRootToolbar

        // AS 1/11/05 - v2.0 MDI
        internal override UltraToolbarBase MainRootToolbar { get { return this.mainRootToolbar; } }

		#endregion //MainRootToolbar				

		#region Navigate
		internal override AccessibleObject Navigate(AccessibleNavigation navdir)
		{
            UltraToolbarsDockArea dockArea = this.DockArea;

            if (null != dockArea)
                return dockArea.NavigateToolbar(this, navdir);

            return null;
		}
		#endregion //Navigate

		#region PaddingTopResolved
		internal override int PaddingTopResolved
		{
			get { return SettingsResolved.PaddingTopResolved; }
		}
		#endregion //PaddingTopResolved

		#region PaddingBottomResolved
		internal override int PaddingBottomResolved
		{
			get { return SettingsResolved.PaddingBottomResolved; }
		}
		#endregion //PaddingBottomResolved

		#region PaddingLeftResolved
		internal override int PaddingLeftResolved
		{
			get { return SettingsResolved.PaddingLeftResolved; }
		}
		#endregion //PaddingLeftResolved

		#region PaddingRightResolved
		internal override int PaddingRightResolved
		{
			get { return SettingsResolved.PaddingRightResolved; }
		}
		#endregion //PaddingRightResolved

        #region RefreshDockAreaContents
        internal override void RefreshDockAreaContents()
        {
			if ( this.DockedPosition == DockedPosition.Floating )
			{
				// This assumes a ToolbarsManager is present.
				FloatingToolbarWindowBase floatingWindow = this.ToolbarsManager.GetFloatingWindow( this );
				if ( null != floatingWindow )
					floatingWindow.DirtyChildElements();
			}
			else
			{
				UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea( this );	
                // AS 11/25/02
                // Do not call Refresh because that will cause a synchonous repaint
                if (null != dockArea)
                    dockArea.DirtyChildElements();
			}
        }
		#endregion //RefreshDockAreaContents

		#region Module I/O Methods

		#region ResolveDefaultAppearance

        internal override void ResolveDefaultAppearance( ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps )
        {
			// In high contrast theme, we draw a border around normal toolbars (other
			// than the menu bar) for the styles below.
			//
			if ( this.ToolbarType == ToolbarType.Normal 
				&& this.IsMainMenuBar == false
				&& Utilities.IsHighContrast )
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if ( toolbarsManager != null )
				{
					ToolbarStyle toolbarStyle = toolbarsManager.StyleResolved;
					if ( toolbarStyle == ToolbarStyle.WindowsVista ||
						 toolbarStyle == ToolbarStyle.Office2010 ||
						 toolbarStyle == ToolbarStyle.ScenicRibbon)
					{
						// The border colour is filled in only if requested and not set already.
						// The flag is then removed so the base resolution does not replace it.
						if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
						{

							appearance.BorderColor = SystemColors.ControlDark;
							requestedProps &= ~AppearancePropFlags.BorderColor;							
						}
					}
				}
			}

			base.ResolveDefaultAppearance (ref appearance, ref requestedProps);
        }
        #endregion //ResolveDefaultAppearance
	
		#endregion //Module I/O Methods

		#region RootToolbars

		internal override UltraToolbarBase[] RootToolbars
		{
			get { return this.rootToolbars; }
		}
		#endregion //RootToolbars

		#region SaveDockedPosition

		internal override void SaveDockedPosition()
		{
			// A floating toolbar keeps the previous docked record, so its last docked place
			// survives floating.
			if (this.dockedPosition != DockedPosition.Floating)
			{
				this.positionWhenLastDocked = this.DockedPosition;
				this.dockedRowWhenLastDocked = this.dockedRow;
				this.dockedColumnWhenLastDocked = this.dockedColumn;
			}
		}
		#endregion // SaveDockedPosition

		#region SettingsInternal
		/// <summary>
        ///  For internal use only -- used to get/set appearance. This is to get around name resolution problems with the Settings member vs. settngs Appearance property of the ToolbarSetting type.
        /// </summary>
        internal override ToolbarSettingsBase SettingsInternal
        {
            get { return this.Settings; }
        }
		#endregion //SettingsInternal

		#region ShouldSerialize

        /// <summary>
        /// Indicates if the any of the properties of the toolbar are serialize worthy.
        /// </summary>
        /// <returns>Returns 'true' if the object is dirty and needs to be serialized, false otherwise.</returns>
        public override bool ShouldSerialize()
		{
			if ( base.ShouldSerialize()
					|| ShouldSerializeDockedColumn()
					|| ShouldSerializeDockedPosition()
					|| ShouldSerializeDockedRow()
					|| ShouldSerializeFloatingLocation()
					|| ShouldSerializeFloatingSize()
					|| ShouldSerializeIsMainMenuBar()
					|| ! this.IsStockToolbar
					|| null != this.KeyTip
					|| ShouldSerializeSettings()
					|| ShouldSerializeShowInToolbarList()
					|| ShouldSerializeText()
					|| ShouldSerializeVisible() )
            {
                return true;
            }

			return false;
		}
        #endregion //ShouldSerialize

		#region ShowAddRemoveButtonsInQuickCustomize
		internal override bool ShowAddRemoveButtonsInQuickCustomize 
		{
			get { return true; }
		}
		#endregion //ShowAddRemoveButtonsInQuickCustomize	

        #region ShowToolTipsResolved
        internal override bool ShowToolTipsResolved
        {
            get { return this.SettingsResolved.ShowToolTipsResolved; }
        }
        #endregion //ShowToolTipsResolved

        #region SortToolsByIndex
        internal override bool SortToolsByIndex { get { return false; } }

        #endregion //SortToolsByIndex

        #region ToolDisplayStyleResolved
        internal override ToolDisplayStyle ToolDisplayStyleResolved
        {
            get { return this.SettingsResolved.ToolDisplayStyleResolved; }
        }
        #endregion //ToolDisplayStyleResolved

        #region ToolOrientationResolved
        internal override ToolOrientation ToolOrientationResolved
        {
            get { return this.SettingsResolved.ToolOrientationResolved; }
        }
        #endregion //ToolOrientationResolved

        #region ToolSpacingResolved
        internal override int ToolSpacingResolved
        {
            get { return this.SettingsResolved.ToolSpacingResolved; }
        }
        #endregion //ToolSpacingResolved

        #region ToString
        /// <summary>
        /// String representation of the toolbar object.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            string key = this.Key;
            if (null != key && key.Length > 0)
            {
                str.Append("[");
                str.Append(this.Key);
                str.Append("] - ");
            }
            
            str.Append(this.Text);

			if ( this.IsMainMenuBar )
				str.Append(" (main menu)");

            return str.ToString();
        }
        #endregion // ToString

        #region UnderlyingToolbar
        /// <summary>
        /// Indicates the underlying toolbar to use when doing MDI merging.
        /// </summary>
        [ Browsable( false )]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public override UltraToolbar UnderlyingToolbar { get { return this.underlyingToolbar; } }
        #endregion // UnderlyingToolbar
		
		#region UseLargeImagesResolved
		internal override bool UseLargeImagesResolved
		{
			get { return this.SettingsResolved.UseLargeImagesResolved; }
		}
		#endregion //UseLargeImagesResolved

		#endregion

		#region GetNotificationSettingsOwnerParent
		protected override INotificationBadgeSettingsOwner GetNotificationSettingsOwnerParent()
		{
			if ( this.IsBumpedToolsToolbar )
				return this.MainRootToolbar;

			return base.GetNotificationSettingsOwnerParent();
		}
		#endregion //GetNotificationSettingsOwnerParent	

		#region GetAutomationProvider
		protected override FragmentUIAProviderStub GetAutomationProvider()
		{
			// A toolbar hidden by mdi merging is represented by the toolbar of the mdi parent.
			if ( this.IsHiddenByMdiMerge && null != this.ToolbarsManager.MdiParentManagerInternal )
			{
				UltraToolbar parentToolbar;

				if ( this.IsMainMenuBarInternal )
					parentToolbar = this.ToolbarsManager.MdiParentManagerInternal.MainMenuBar;
				else
					parentToolbar = this.ToolbarsManager.MdiParentManagerInternal.Toolbars[this.Key];

				if ( null != parentToolbar )
				{
					UIElement element = parentToolbar.UIElement;

					if ( null != element )
						return this.CreateUIAutomationStub( element );
				}
			}

			return base.GetAutomationProvider();
		}
		#endregion //GetAutomationProvider

		#region Interface Implementations

		#region IToolsCollectionOwner Members

        bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
        {
            // Tools of tearaway and bumped-tools toolbars are read-only because they mirror
            // another owner's tools.
            return this.tearawayToolOwner != null || null != this.rootToolbars;
        }
        void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
			if ( null != this.ToolbarsManager )
			{
				ControlContainerTool controlContainer = tool.UnderlyingTool as ControlContainerTool;

				// A control container tool not yet bound to a control is bound to this toolbar's
				// dock area, when there is one.
				if ( null != controlContainer && controlContainer.ToolWithContainedControl == null )
				{
					UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea(this);

					if ( null != dockArea )
						tool.SetToolWithContainedControl( true, dockArea );
				}
			}

            this.OnToolAddedToCollection(tool, toolsCollection);
        }

        #endregion //IToolsCollectionOwner Members

		#region IKeyTipProvider Members

		bool IKeyTipProvider.Activate()
		{
			// if the ribbon has focus, move the focus to the client area
			//
			if ( null != this.ToolbarsManager && 
				this.ToolbarsManager.HasRibbon && 
				this.ToolbarsManager.Ribbon.VisibleResolved )
				this.ToolbarsManager.Ribbon.SetItemWithFocus(null);

			return true;
		}

		ContentAlignment IKeyTipProvider.Alignment
		{
			get { return ContentAlignment.TopLeft; }
		}

		string IKeyTipProvider.AutoGeneratePrefix
		{
			get{ return null; }
		}

		string IKeyTipProvider.Caption
		{
			get{ return this.Text; }
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get { return true; }
		}

		bool IKeyTipProvider.Equals(IKeyTipProvider provider)
		{
			return object.ReferenceEquals(this, provider);
		}

		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			return this;
		}

		bool IKeyTipProvider.IsEnabled
		{
			get { return true; }
		}

		bool IKeyTipProvider.IsVisible
		{
			get { return this.VisibleResolved; }
		}

		string IKeyTipProvider.KeyTipValue
		{
			get { return this.KeyTip; }
		}

		Point IKeyTipProvider.Location
		{
			get 
			{ 
				// Without a UI element the location is Point.Empty. Otherwise the element's
				// top-left corner is converted to screen coordinates.
				UIElement element = this.UIElement;
				if ( null == element )
					return Point.Empty;

				Control c = element.Control;
				Rectangle rect = element.Rect;

				Point p = rect.Location;
				return c.PointToScreen(p);
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get { return Infragistics.Win.Utilities.GetFirstMnemonicChar(((IKeyTipProvider)this).Caption); }
		}

		Control IKeyTipProvider.OwningControl
		{
			get 
			{ 
				UIElement element = this.UIElement;
				if ( null != element )
					return element.Control;

				return null;
			}
		}

		#endregion

		#region IKeyTipContainer Members

		void IKeyTipContainer.Deactivate()
		{
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{			
			List<IKeyTipProvider> list = new List<IKeyTipProvider>();

			foreach( ToolBase tool in this.Tools )
			{
				// Providers follow tool order. The quick customize tool comes last, and only when
				// tools were bumped off the toolbar.
				list.AddRange(tool.GetKeyTipProviders());
			}

			if ( this.ToolsHaveBeenBumped )
				list.Add( this.QuickCustomizeTool );

			return list.ToArray();
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get { return false; }
		}

		#endregion

		#endregion //Interface Implementations

		#region ToolbarConverter

		/// <summary>
		/// The TypeConverter class for converting an object's properties to and from InstanceDescriptors.
		/// </summary>
		public class ToolbarConverter : System.ComponentModel.ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert an object of the given type to an InstanceDescriptor.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
			/// <param name="destinationType">A Type that represents the type to which you want to convert.</param>
			/// <returns>True if this object can perform the conversion.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the specified value object to an InstanceDescriptor.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
			/// <param name="culture">A CultureInfo object that specifies the culture to represent the number.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the number to.</param>
			/// <returns>An InstanceDescriptor representing the converted value.</returns>
			/// <exception cref="ArgumentNullException">destinationType is a null reference (Nothing in Visual Basic). </exception>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					// The designer rebuilds the toolbar from its key alone through the public
					// (string) constructor. The other properties are serialized separately.
					ConstructorInfo conInfo = value.GetType().GetConstructor(new System.Type[]{typeof(string)});
					UltraToolbar toolbar = (UltraToolbar)value;

					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
								conInfo, 
								new object[]{toolbar.Key}, 
								false
								);
				}

				return base.ConvertTo (context, culture, value, destinationType);
			}
		}
		#endregion //ToolbarConverter

		#region Other Virtual Overridden Methods

		#region OnBeforeRemovedFromDockArea

        private void OnBeforeRemovedFromDockArea()
		{
			// Floating toolbars have no neighbours in a dock area, so no relative info is
			// recorded.
			if ( this.DockedPosition == DockedPosition.Floating )
				return;

			// Keep track of preceding toolbars
			if ( null != this.ToolbarsManager )
			{
                // Each visible toolbar on the same side and this toolbar each record where the
                // other lies. Either one can later come back beside the other.
                foreach (UltraToolbar toolbar in this.ToolbarsManager.Toolbars)
                {
					if ( toolbar != this && 
						toolbar.DockedPosition == this.DockedPosition && 
						toolbar.VisibleResolved )
					{
						// The location is computed from this toolbar's row and column, relative to
						// the other toolbar's position.
						toolbar.AddRelativeHiddenToolbarInfo(new RelativeHiddenToolbarInfo(this, GetReltiveHiddenToolbarLocation(toolbar.dockedRow, toolbar.dockedColumn)));

						this.AddRelativeHiddenToolbarInfo(new RelativeHiddenToolbarInfo(toolbar, toolbar.GetReltiveHiddenToolbarLocation(this.dockedRow, this.dockedColumn)));

						// Once any neighbour is recorded, re-adding this toolbar asks the dock
						// area to restore it relative to those neighbours.
						this.returnToRelativeLocation = true;
					}
				}
			}					
			else
			{
				// If this toolbar does not have an associated toolsmanager use the dock area that owns this toolbar.
				UltraToolbarsDockArea dockArea = this.DockArea;

				// We need to do the processing on the dockarea's toolbar collection
				// since that is where they are preserved.
				//
				if ( null == dockArea )
					return;

				// Without a manager the dock area's own rows are walked. The toolbar list is kept
				// there, and every toolbar in every row counts, whatever its visibility.
				for ( int r = 0; r < dockArea.DockRows.Count; r++ )
				{
					DockRow dockRow = dockArea.DockRows[r];

					foreach ( UltraToolbarBase toolbarBase in dockRow.Toolbars )
					{
						UltraToolbar toolbar = toolbarBase as UltraToolbar;

						if ( null != toolbar && this != toolbar )
						{
							toolbar.AddRelativeHiddenToolbarInfo(new RelativeHiddenToolbarInfo(this, GetReltiveHiddenToolbarLocation(toolbar.dockedRow, toolbar.dockedColumn)));

							this.AddRelativeHiddenToolbarInfo(new RelativeHiddenToolbarInfo(toolbar, toolbar.GetReltiveHiddenToolbarLocation(this.dockedRow, this.dockedColumn)));

							this.returnToRelativeLocation = true;
						}
					}
				}
			}
		}

		#endregion //OnBeforeRemovedFromDockArea

		#endregion //Other Virtual Overriden Methods

		#region Other Stuff

        #region Documentation

        #region DockedColumn

        /// <summary>
        /// Gets or sets the column in the docked row where the object is displayed on.
        /// </summary>
        /// <remarks>
        /// <para class="body"><seealso cref="UltraToolbar.DockedRow"/> and DockedColumn properties.</para>
        /// </remarks>
        #endregion //DockedColumn
        [LocalizedDescription("LD_UltraToolbar_P_DockedColumn")]
		[LocalizedCategory("LC_Data")]
        public int DockedColumn
        {
            get { return this.dockedColumn; }
            set
            {
                if ( value != this.dockedColumn )
                {
                    this.VerifyCanBeModified();

                    this.dockedColumn = value;
					// MD 7/10/07 - 7.3 Performance
                    returnToRelativeLocation = false;

                    // Without a manager only the field changes. Layout is updated once the toolbar
                    // is added.
                    if (this.ToolbarsManager != null)
                        this.Reposition(this.DockedPosition, this.DockedRow, this.DockedColumn);

					this.NotifyPropChange( PropertyIds.DockedColumn );
                }
            }
        }

        /// <summary>
        /// Indicates whether the DockedColumn property should be persisted.
        /// </summary>
        /// <returns>Returns whether the DockedColumn property should be persisted.</returns>
        protected internal bool ShouldSerializeDockedColumn()
        {
            return -1 != this.dockedColumn;
        }

        #region ResetDockedColumn

        /// <summary>
        /// Resets the DockedColumn property to its default value.
        /// </summary>
        /// <returns>This method resets the DockedColumn property to a value of -1.</returns>
        #endregion //ResetDockedColumn
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDockedColumn()
		{
			this.DockedColumn = -1; 
		}

		#region DockedPosition

        /// <summary>
        /// Gets or sets the way an object is docked. 
        /// </summary>
		/// <remarks>
		/// <p class="body">Indicates if a undockable object is Docked or Floating</p>
		/// </remarks>
		#endregion //DockedPosition
		[LocalizedDescription("LD_UltraToolbar_P_DockedPosition")]
		[LocalizedCategory("LC_Appearance")]
        public DockedPosition DockedPosition
        {
            get { return this.dockedPosition; }
            set
            {
                if ( value != this.dockedPosition)
                {
                    this.VerifyCanBeModified();

                    // Open submenus are closed before the toolbar moves.
                    if ( this.ToolbarsManager != null )
                        this.CloseOpenSubmenuTools( null );

					// MD 7/10/07 - 7.3 Performance
					returnToRelativeLocation = false;

                    this.SetDockedPosition( value );
                }
            }
        }

        /// <summary>
        /// Indicates whether the DockedPosition property should be persisted.
        /// </summary>
        /// <returns>Returns whether the DockedPosition property should be persisted.</returns>
        protected internal bool ShouldSerializeDockedPosition()
        {
			return this.dockedPosition != DockedPosition.Top;
		}

        #region ResetDockedPosition

        /// <summary>
        /// Resets the DockedPosition property to its default value.
        /// </summary>
        /// <returns>This method resets the DockedPosition property to a value of DockedPosition.Top.</returns>
        #endregion //ResetDockedPosition
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDockedPosition()
		{
			this.DockedPosition = DockedPosition.Top;
		}

        #region DockedRow

        /// <summary>
        /// Gets or sets the row in a docking area where the object is displayed on.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <seealso cref="UltraToolbar.DockedColumn"/> property.</para>
        /// </remarks>
        #endregion //DockedRow
        [LocalizedDescription("LD_UltraToolbar_P_DockedRow")]
		[LocalizedCategory("LC_Data")]
        public int DockedRow
        {
            get { return this.dockedRow; }
            set
            {
                // AS - 12/4/01 New Columnar UltraToolbars
                if ( value != this.dockedRow )
                {
                    this.VerifyCanBeModified();

                    this.dockedRow = value; 	
					// MD 7/10/07 - 7.3 Performance
					returnToRelativeLocation = false;

                    if (this.ToolbarsManager != null)
                        this.Reposition(this.DockedPosition, this.DockedRow, this.DockedColumn);

					this.NotifyPropChange( PropertyIds.DockedRow );
				}
			}
		}

        /// <summary>
        /// Indicates whether the DockedRow property should be persisted.
        /// </summary>
        /// <returns>Returns whether the DockedRow property should be persisted.</returns>
        protected internal bool ShouldSerializeDockedRow()
        {
            return -1 != this.dockedRow;
        }

        #region ResetDockedRow

        /// <summary>
        /// Resets the DockedRow property to its default value.
        /// </summary>
        /// <returns>This method resets the DockedRow property to a value of -1.</returns>
        #endregion //ResetDockedRow
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDockedRow()
		{
			this.DockedRow = -1; 
		}

        #region FloatingLocation

        /// <summary>
        /// Gets or sets the initial display position of an object.
        /// </summary>
		/// <remarks>
		/// <p class="body">
        /// Indicates the place on the topmost left hand corner of an object when using <see cref="UltraToolbar.DockedPosition">Floating</see> style.
		/// </p>
		/// <p class="note">
		/// <b>Note: </b>After the initial display of an object, this property no longer
		/// determines its position.
		/// </p>
		/// </remarks>
		#endregion //FloatingLocation
		[LocalizedDescription("LD_UltraToolbar_P_FloatingLocation")]
		[LocalizedCategory("LC_Appearance")]
		public Point FloatingLocation
        {
            get { return this.floatingLocation; }
            set
            {
                if ( value != this.floatingLocation )
                {
                    this.VerifyCanBeModified();

                    this.floatingLocation = value;

					this.NotifyPropChange( PropertyIds.FloatingLocation );
				}
			}
		}

        /// <summary>
        /// Indicates whether the FloatingLocation property should be persisted.
        /// </summary>
        /// <returns>Returns whether the FloatingLocation property should be persisted.</returns>
        protected internal bool ShouldSerializeFloatingLocation()
		{
			return this.floatingLocation.X != 0 || this.floatingLocation.Y != 0;
		}

        #region ResetFloatingLocation

        /// <summary>
        /// Resets the FloatingLocation property to its default value.
        /// </summary>
        /// <returns>This method resets the FloatingLocation property to an empty Point structure.</returns>
        #endregion //ResetFloatingLocation
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetFloatingLocation()
		{
			this.VerifyCanBeModified();

			this.FloatingLocation = Point.Empty;
		}

        #region FloatingSize

        /// <summary>
        /// Gets or sets the size of an object.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Indicates the size of the menu when the DockedPosition is set to Floating or when
        /// it has more menu items than can be fit in the current size.
        /// </p>
		/// <p class="body">
        /// When the DockedPosition property is set to Floating, this property determines the size of the menu.
        /// When set to a DockedPosition other than Floating, this property indicates the last size of the menu
        /// when it was floating.  Changing this property when not floating has no immediate effect but will be used
        /// when the menu does become floating.
		/// </p>
		/// </remarks>
		#endregion //FloatingSize
		[LocalizedDescription("LD_UltraToolbar_P_FloatingSize")]
		[LocalizedCategory("LC_Appearance")]
		public Size FloatingSize
        {
            get { return this.floatingSize; }
            set
            {
                if ( value != this.floatingSize )
                {
                    this.VerifyCanBeModified();

					this.InternalSetFloatingSize( value );

					this.NotifyPropChange( PropertyIds.FloatingSize );
				}
			}
		}

        /// <summary>
        /// Indicates whether the FloatingSize property should be persisted.
        /// </summary>
        /// <returns>Returns whether the FloatingSize property should be persisted.</returns>
        protected internal bool ShouldSerializeFloatingSize()
		{
			return this.floatingSize.Width != 0 || this.floatingSize.Height != 0;
		}

        #region ResetFloatingSize

        /// <summary>
        /// Resets the FloatingSize property to its default value.
        /// </summary>
        /// <returns>This method resets the FloatingSize property to an empty Size structure.</returns>
        #endregion //ResetFloatingSize
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetFloatingSize()
		{
			this.VerifyCanBeModified();

			this.FloatingSize = Size.Empty;
		}

        #region Index

        /// <summary>
        /// Gets the zero based index of this toolbar in the collection
        /// </summary>
		/// <remarks>
		/// <p class="body">
        /// This is useful if you would like to loop thru all the objects contained in the 
        /// collection. Returns -1 if the toolbar has no toolbars manager.
		/// </p>
		/// </remarks>
		#endregion //Index
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[MergableProperty(false)]
		public int Index
        {
			// Returns -1 when no manager owns the toolbar.
			get { return null != this.ToolbarsManager ? this.ToolbarsManager.Toolbars.IndexOf( this ) : -1; }
		}

        #region IsMainMenuBar

        /// <summary>
        /// Gets or sets whether the toolbar should be treated as the main menu.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Indicates if the toolbar should display and function like a main menu bar.
        /// </para>
        /// </remarks>
        #endregion //IsMainMenuBar
		[LocalizedDescription("LD_UltraToolbar_P_IsMainMenuBar")]
		[LocalizedCategory("LC_Appearance")]		
		public bool IsMainMenuBar
		{
            get { return this.isMainMenuBar; }
			set
			{
				// This check comes before the value comparison, so assigning even the current
				// value throws once a merged manager is initialised.
				if ( null != this.ToolbarsManager &&
					this.ToolbarsManager.Initialized &&
					this.ToolbarsManager.IsMdiMerged )
				{
					throw new InvalidOperationException( SR.GetString("LE_V2_Exception_52") );
				}

				if ( value != this.isMainMenuBar )
				{
					this.VerifyCanBeModified();

					// A manager has at most one main menu bar. Setting a second one throws and
					// leaves the first in place.
					if ( value && null != this.ToolbarsManager && null != this.ToolbarsManager.MainMenuBar )
						throw new InvalidOperationException( SR.GetString("LE_V2_Exception_53") );

					if ( this is UltraTaskPaneToolbar )
						throw new InvalidOperationException( SR.GetString("LE_V2_Exception_123") );

					this.isMainMenuBar = value;

					// cant hide the main menu bar
					if ( this.IsMainMenuBar )
						this.visible = true;
				
					if ( value && null != this.ToolbarsManager )
						this.Reposition(this.DockedPosition, this.DockedRow, this.DockedColumn);

					this.NotifyPropChange( PropertyIds.IsMainMenuBar );
				}
			}
		}

        /// <summary>
        /// Indicates whether the IsMainMenuBar property should be persisted.
        /// </summary>
        /// <returns>Returns whether the IsMainMenuBar property should be persisted.</returns>
        protected bool ShouldSerializeIsMainMenuBar()
		{
			return this.isMainMenuBar;
		}

        #region ResetIsMainMenuBar

        /// <summary>
        /// Resets the IsMainMenuBar property to its default value.
        /// </summary>
        /// <returns>This method resets the IsMainMenuBar property to a value of false.</returns>
        #endregion //ResetIsMainMenuBar
        [EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetIsMainMenuBar()
		{
			this.IsMainMenuBar = false;
		}

        #region IsStockToolbar

        /// <summary>
        /// Gets or sets if the toolbar is a stock toolbar  
        /// </summary>
        /// <remarks>        
        /// <para class="body">
        /// The IsStockToolbar property determines whether the toolbar is a stock (default) toolbar and
		/// whether or not it can be affected by the UltraToolbarsManager's Insert and Delete methods.  The values 
        /// allowed to be assigned to the property are default value of True and False. Ribbon Groups are stock toolbars.
        /// </para>  
        /// </remarks>
        #endregion //IsStockToolbar
        [DefaultValue( DefaultIsStockToolbar )]
		[LocalizedDescription("LD_ToolBase_P_IsStockToolbar")]
		[LocalizedCategory("LC_Behavior")]
		public bool IsStockToolbar
		{
			get { return this.isStockToolbar; }
			set
			{
				if ( value != this.IsStockToolbar )
				{
					this.VerifyCanBeModified();

					// AS 8/15/06 NA 2006 Vol 3
					if ( this.toolbarType != ToolbarType.Normal )
						throw new Exception( SR.GetString("LE_V2_Exception_126") );

					this.isStockToolbar = value;

					this.NotifyPropChange( PropertyIds.IsStockToolbar );
				}
			}
		}

        #region Key

        /// <summary>
        /// Gets or sets an object that serves as an ID for the toolbar.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The Key property uniquely identifies a toolbar. It can be any string value that
		/// is unique amongst the toolbars in the same UltraToolbarsManager collection.
		/// The key is specified when creating the Toolbar and is immutable once the 
		/// Toolbar has been added to the collection.
		/// </p>
		/// </remarks>
		#endregion //Key
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription("LD_UltraToolbar_P_Key")]
		[LocalizedCategory("LC_Data")]
		[MergableProperty(false)]
		public override string Key
		{
			get{return base.Key;}
			set
			{
				// Outside design mode the key cannot change once a manager owns the toolbar.
				// Unchanged values pass.
				if (!this.Key.Equals(value)
					)
				{
					if ( this.ToolbarsManager != null &&
						! this.ToolbarsManager.IsDesignMode )
					{
						throw new NotSupportedException( SR.GetString("LE_V2_Exception_54") );
					}

					this.VerifyCanBeModified();

					base.Key = value;

					this.NotifyPropChange( PropertyIds.Key );
				}
			}
		}

        /// <summary>
        /// Indicates whether the Key property should be persisted.
        /// </summary>
        /// <returns>Returns whether the Key property should be persisted.</returns>
        public override bool ShouldSerializeKey()
		{
			return false;
		}

        #region ResetKey

        /// <summary>
        /// The Key of a toolbar is not reset; this method does nothing.
        /// </summary>
        #endregion //ResetKey
		public override void ResetKey()
		{
		}

        #region KeyTip

        /// <summary>
        /// Gets or sets the KeyTip of the toolbar.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>KeyTip</b> is used to specify an alphanumeric accelerator for this toolbar. Setting a value to this property enables user to easily
        /// activate the toolbar using keystrokes. You can optional activate the toolbar by pressing the Alt key and then typing the specified KeyTip.
        /// You can use between 1 and 3 keys and only values that use the letters A to Z and numbers 1 to 0 are valid. Also they must be unique in the
        /// hierarchy of the containing component in which the toolbar resides. For toolbars in the <see cref="Ribbon"/>, this value is shown using the
        /// <see cref="RibbonSettings.TabKeyTips"/>. For toolbars within the <see cref="ToolbarsManager"/> itself, the 
        /// KeyTip value is shown above the toolbar itself.
        /// </para>
        /// </remarks>
        #endregion //KeyTip
        [DefaultValue( DefaultKeyTip )]
        [LocalizedDescription("LD_UltraToolbar_P_KeyTip")]
        [LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string KeyTip
        {
            get
            {
                return this.keyTip;
            }
            set
            {
                ToolbarsManagerUtilities.ValidateKeyTip( ref value );

                if (value != this.keyTip)
                {
                    this.VerifyCanBeModified();

                    this.keyTip = value;
                    this.NotifyPropChange( PropertyIds.KeyTip );
                }
            }
        }

		#region ParentCollection

		/// <summary>
		/// Returns the toolbars collection that contains the toolbar
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This is the collection object that contains the toolbar.
		/// </p>
		/// </remarks>
		#endregion //ParentCollection		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
	    [ Browsable( false )]
		public ToolbarsCollection ParentCollection
		{
			get{return (ToolbarsCollection)this.PrimaryCollection;}
		}

        #region Settings

        /// <summary>
        /// Settings that affect the display of the toolbar
        /// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_UltraToolbar_P_Settings")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolbarSettings Settings
		{
			get
			{
				// The settings object is created on first access and subscribed here. Reading
				// Settings is therefore never null, but it allocates.
				if ( null == this.toolbarSettings )
				{
					this.toolbarSettings = new ToolbarSettings(this);
					this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.toolbarSettings;
			}
		}        
        #endregion //Settings
        
		#region ShouldSerializeSettings

		/// <summary>
		/// Determines if the toolbar settings object should be serialized
		/// </summary>
		/// <returns>True if the settings object should be serialized</returns>
		protected internal bool ShouldSerializeSettings()
		{
			// Only settings owned by this toolbar are written. Settings borrowed from a merged
			// child are skipped.
			return ( this.toolbarSettings != null && this.toolbarSettings.Owner == this && this.toolbarSettings.ShouldSerialize() );
		}

		#endregion ShouldSerializeSettings

        #region ResetSettings

		/// <summary>
		/// Resets this object's Appearance property to a defult state (IsDirty=false)
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSettings()
		{
			if ( this.toolbarSettings != null )
				this.toolbarSettings.Reset();
		}
        #endregion //ResetSettings

		#region SettingsResolved

		/// <summary>
		/// Returns the resolved settings object associated with the owning toolbar
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ToolbarSettingsResolved SettingsResolved
		{
			get
			{
				if (this.toolbarSettingsResolved == null)
					this.toolbarSettingsResolved = new ToolbarSettingsResolved(this);

				return this.toolbarSettingsResolved;
			}
		}

		#endregion // SettingsResolved

        #region ShowInToolbarList

        /// <summary>
        /// Gets or sets whether the UltraToolbar should show in the list of toolbars.
        /// </summary>
		/// <remarks>
		/// <p class="body">
        /// Indicates if the toolbar should show in the AvailableToolbars dialog to allows the user to hide or show the toolbar.  Note,
        /// main menubars do not show in this list.
        /// </p>
        /// </remarks>
        #endregion //ShowInToolbarList
        [LocalizedDescription("LD_UltraToolbar_P_ShowInToolbarList")]
		[LocalizedCategory("LC_Appearance")]
        public bool ShowInToolbarList
        {
			get { return this.showInToolbarList; }
			set
			{
				if ( value != this.showInToolbarList )
				{
					this.VerifyCanBeModified();

                    this.showInToolbarList = value;

					this.NotifyPropChange( PropertyIds.ShowInToolbarList );
				}
			}
		}

        /// <summary>
        /// Indicates whether the ShowInToolbarList property should be persisted.
        /// </summary>
        /// <returns>Returns whether the ShowInToolbarList property should be persisted.</returns>
        protected bool ShouldSerializeShowInToolbarList()
        {
            return false == this.showInToolbarList;
        }

        #region ResetShowInToolbarList

        /// <summary>
        /// Resets the ShowInToolbarList property to its default value.
        /// </summary>
        /// <returns>This method resets the ShowInToolbarList property to a value of true.</returns>
        #endregion //ResetShowInToolbarList
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetShowInToolbarList()
        {
			this.ShowInToolbarList = true;
		}

		// AS 12/16/04 - v2.0 - merge mdi toolbars
		#region TearawayToolOwner

		/// <summary>
		/// Indicates if the toolbar is owned by a particular tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If this property returns non-null then the toolbar is owned by a ribbon group/toolbar tool and will not be displayed in the toolbars collection.
		/// </p>
		/// </remarks>
		[Browsable(false)]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ToolBase TearawayToolOwner
		{
			get { return this.tearawayToolOwner; }
		}

		internal override ToolBase TearawayToolOwnerInternal
		{
			get { return this.tearawayToolOwner; }
		}
		#endregion //TearawayToolOwner

		#region Text

        /// <summary>
        /// Gets or sets text associated with a toolbar.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Text</b> is used as the Caption of the toolbar and if defined allows the toolbar to be shown in the AvailableToolbarsDialog.
        /// </para>
        /// </remarks>
        #endregion //Text
        [Localizable( true )]
		[LocalizedDescription("LD_UltraToolbar_P_Text")]
		[LocalizedCategory("LC_Data")]
		public string Text
		{
            get { return this.text; }
			set
			{
                if (this.text != value)
				{
					this.VerifyCanBeModified();

                    this.text = value;

					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}

        /// <summary>
        /// Indicates whether the Text property should be persisted.
        /// </summary>
        /// <returns>Returns whether the Text property should be persisted.</returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected internal bool ShouldSerializeText()
        {
            // Null and empty text count alike as the default.
            return false == ToolbarsManagerUtilities.IsNullOrEmpty(this.text);
        }

        #region ResetText

        /// <summary>
        /// Resets the Text property to its default value.
        /// </summary>
        /// <returns>This method resets the Text property to an emtpy string.</returns>
        #endregion //ResetText
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetText()
        {
            this.Text = string.Empty;
        }

		#region ToolbarsManager

		/// <summary>
		/// Returns the <see cref="UltraToolbarsManager"/>
		/// </summary>
		[Browsable(false)]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public sealed override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// The owner is looked up in order: collection, tearaway tool, bumped-tools root,
				// task pane. The first non-null wins. rootToolbars[0] assumes a non-empty array.
				ToolbarsCollection collection = this.ParentCollection;

				if ( null != collection )
					return collection.ToolbarsManager;
				else if ( null != this.TearawayToolOwner )
					return this.TearawayToolOwner.ToolbarsManager;
				else if ( null != this.rootToolbars )
					return this.rootToolbars[0].ToolbarsManager;
				else if ( null != this.taskPaneToolbar )
					return this.taskPaneToolbar.ToolbarsManager;

				return null;
			}
		}
		#endregion //ToolbarsManager

		// AS 8/31/06 NA 2007 Vol 2 - UIRole Support
		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> for the element.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override UIRole UIRole
		{
			get
			{
				StyleUtils.Role role;

				if (this.IsMainMenuBar)
				{
					if (this.IsVertical)
						role = StyleUtils.Role.MainMenubarVertical;
					else
						role = StyleUtils.Role.MainMenubarHorizontal;
				}
				else if (null != this.OwningTaskPaneToolbar)
					role = StyleUtils.Role.TaskPaneToolbar;
				else if (null != this.rootToolbars)
					role = StyleUtils.Role.QuickCustomizeToolbar;
				else if ( this.IsVertical )
					role = StyleUtils.Role.ToolbarVertical;
				else
					role = StyleUtils.Role.ToolbarHorizontal;

				return StyleUtils.GetRole(this.ToolbarsManager, role);
			}
		}
		#endregion //UIRole

		#region Visible

        /// <summary>
        /// Gets or sets whether the object is visible or hidden.
        /// </summary>
		/// <remarks>
		/// <p class="body">
        /// This property indicates if the user can see the UltraToolbar object on the
        /// form.  Setting this property to true or false makes the toolbar visible or hidden,
		/// respectively.
		/// </p>
		/// </remarks>
		#endregion //Visible
		[LocalizedDescription("LD_UltraToolbar_P_Visible")]
		[LocalizedCategory("LC_Appearance")]
		public bool Visible
		{
            get { return this.visible; }
			set
			{
				// VerifyCanBeModified runs even when the value is unchanged, so an inherited
				// toolbar in design mode throws on any assignment.
				this.VerifyCanBeModified();

				this.InternalSetVisible( value, true );
			}
        }

        /// <summary>
        /// Indicates whether the Visible property should be persisted.
        /// </summary>
        /// <returns>Returns whether the Visible property should be persisted.</returns>
        protected bool ShouldSerializeVisible()
        {
            return false == this.visible;
        }

        #region ResetVisible

        /// <summary>
        /// Resets the Visible property to its default value.
        /// </summary>
        /// <returns>This method resets the Visible property to a value of true.</returns>
        #endregion //ResetVisible
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetVisible()
        {
            this.Visible = true;
        }

		#region VisibleResolvedInternal
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal override bool VisibleResolvedInternal
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				// Without a manager, only the Visible flag counts. Every later check needs a
				// manager.
				if ( null == manager )
					return this.IsVisible;

				if ( this.Inherited && this.DockedPosition == DockedPosition.Floating && manager.IsDesignMode )
					return false;

                // AS 12/27/04 - v2.0 - MDI Toolbar Merging
                if (this.IsHiddenByMdiMerge)
                    return false;

                // AS 2/8/05 - v2.0 - MDI Toolbar Merging
                if (this.IsMdiMergeToolbar && null == this.underlyingToolbar)
                    return false;

				// When the manager enforces Office 2007 rules, plain toolbars are never shown.
				// Task pane toolbars and bumped-tools toolbars are exempt.
				if ( this is UltraTaskPaneToolbar == false && this.IsBumpedToolsToolbar == false && manager.EnforceOffice2007Resolution )
					return false;
 
				if ( null != this.OwningTaskPaneToolbar && false == this.OwningTaskPaneToolbar.VisibleResolved )
					return false;

				// A tearaway toolbar is hidden when its owning tool has nothing behind it, whether
				// an mdi merge tool with no underlying tool or a control container with no
				// control.
				if ( null != this.tearawayToolOwner )
				{
					// If the tool is representing the underlying tool of an mdi-merged
					// tool, we should not show the toolbar.
					//
					if (this.tearawayToolOwner.IsMdiMergeTool && null == this.tearawayToolOwner.UnderlyingTool)
						return false;

					// If the tool is control container and it is no longer attached
					// to a control, we should hide the toolbar.
					if (this.tearawayToolOwner.IsControlContainer && null == this.tearawayToolOwner.Control)
						return false;
				}

				return this.IsVisible;
			}
		}
		#endregion //VisibleResolvedInternal
		#endregion //Documentation

        #region 2007 CTP2

        #region Navigation Menu / Back Forward Buttons

        /// <summary>
        /// ToolBase that has the navigation menu
        /// </summary>
        internal ToolBase TaskPaneToolbarMenu
        {
            get
            {
                if ( null != this.taskPaneToolbar )
                    return this.taskPaneToolbar.NavigationMenuTool;

                return null;
            }
        }

		#endregion //Navigation Menu / Back Forward Buttons

		#region CanBeDragged
		internal override bool CanBeDragged 
		{
			get 
			{
				if (null != this.OwningTaskPaneToolbar)
					return this.OwningTaskPaneToolbar.CanBeDragged;

				if ( this.IsBumpedToolsToolbar )
					return false;

				if ( null == this.ToolbarsManager )
					return false;

				// Checks run from cheapest to most specific. A disabled or absent manager prevents
				// dragging before any dock rules are looked at.
				if ( false == this.ToolbarsManager.Enabled )
					return false;

				// JJD 07/31/05  
				// Floating toolbars can always be dragged
				//
				if (this.DockedPosition == DockedPosition.Floating)
					return true;

				ToolbarSettingsResolved resolvedSettings = this.SettingsResolved;


				// JJD 07/31/05
				// If the FillEntireRowResolved property is false then the toolbar can
				// always be dragged since there will be room on the row to show it.
				//
				// Also, if the FillEntireRowResolved property is True and AllowFloatingResolved
				// is true then the toolbar can always be dragged since it has the capability
				// to float.
				//
				if (!resolvedSettings.FillEntireRowResolved || resolvedSettings.AllowFloatingResolved)
					return true;


				// JJD 07/31/05
				// The dragging logic can only work if the toolbar hasn't filled its entire
				// row and cannot float.
				//

				UltraToolbarsDockArea dockArea = this.DockArea;

				if (null == dockArea)
					return false;

				//	If there's more than one row then the toolbar will always
				//  have room to move to another row.
				if (dockArea.DockRows.Count > 1)
					return true;

				
				//	If there's only one row the toolbar can only be dragged
				//	to another dock area.
				switch (this.DockedPosition)
				{
					case Infragistics.Win.UltraWinToolbars.DockedPosition.Top:
						return resolvedSettings.AllowDockRightResolved || 
							resolvedSettings.AllowDockLeftResolved || 
							resolvedSettings.AllowDockBottomResolved;

					case Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom:
						return resolvedSettings.AllowDockRightResolved || 
							resolvedSettings.AllowDockTopResolved || 
							resolvedSettings.AllowDockLeftResolved;


					case Infragistics.Win.UltraWinToolbars.DockedPosition.Left:
						return resolvedSettings.AllowDockRightResolved || 
							resolvedSettings.AllowDockTopResolved || 
							resolvedSettings.AllowDockBottomResolved;

					case Infragistics.Win.UltraWinToolbars.DockedPosition.Right:
						return resolvedSettings.AllowDockLeftResolved || 
							resolvedSettings.AllowDockTopResolved || 
							resolvedSettings.AllowDockBottomResolved;

					default:
						Debug.Assert(false);
						return false;
				}
			}
		}
		#endregion //CanBeDragged
		#region CloseToolbarTool

		internal ToolbarCloseButtonTool CloseToolbarTool
		{
			get
			{
				if ( null == this.OwningTaskPaneToolbar ||
					false == this.SettingsResolved.AllowHidingResolved )
					return null;

				return this.OwningTaskPaneToolbar.CloseButtonTool;				
			}
		}
		#endregion //CloseToolbarTool

		#region CloseWindowTool

        internal override SystemActionTool CloseWindowTool
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

                if (!this.IsMainMenuBar)
                    return null;

                if (null == toolbarsManager.SystemMenu)
                    return null;

                // The caption area should not show the system menu controls.
                //
                if (toolbarsManager.ShowMdiButtonsInRibbon)
                    return null;

				// The window tools are created once and reused, so their state stays current.
				// OnDispose disposes them.
				if (null == this.closeWindowTool)
					this.closeWindowTool = new SystemActionTool("", this, SystemCommandClose, false, null);

				return this.closeWindowTool;
            }
		}
		#endregion //CloseWindowTool

		#region DockArea

		internal UltraToolbarsDockArea DockArea
		{
			get 
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( null != manager )
				{
					return manager.GetToolbarDockArea(this);
				}

				return null;
			}
		}
		#endregion //DockArea

		#region ExtraTools

		internal override ToolBase[] ExtraTools
		{
			get
			{
				// The counting pass and the filling pass below must test the same conditions.
				// Otherwise the array is too short, which throws, or it ends with null slots.
				int count = 0;

				if ( null != this.CloseToolbarTool )
					count++;

				// Support password toolbar
				if (this.Tools.NewToolPlaceHolder != null)
					count++;

				if ( null != this.OwningTaskPaneToolbar )
				{
					if ( this.OwningTaskPaneToolbar.ShowNavigationMenuInToolbar )
						count++;

					if ( this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
						count++;

					// Next and previous are two tools, so this condition adds 2.
					if ( this.OwningTaskPaneToolbar.ShowNextPreviousButtonInToolbar )
						count += 2;

					if ( this.OwningTaskPaneToolbar.ShowHomeButtonInToolbar )
						count++;
				}

				// Don't show the customize menu tool during design
				if ( this.IsBumpedToolsToolbar 
					&& this.MainRootToolbar is QuickAccessToolbar 
					&& null != this.ToolbarsManager  
					&& !( this.ToolbarsManager.IsDesignMode) )	
					count++;

				// The second pass reuses 'count' as the write index. Its order sets the display
				// order: previous, next, home, label, menu, close, placeholder, then customize
				// menu.
				ToolBase[] tools = new ToolBase[count];
				count = 0;

				if ( null != this.OwningTaskPaneToolbar )
				{
					if ( this.OwningTaskPaneToolbar.ShowNextPreviousButtonInToolbar )
					{
						tools[count++] = this.OwningTaskPaneToolbar.NavigatePreviousTool;
						tools[count++] = this.OwningTaskPaneToolbar.NavigateNextTool;
					}

					if ( this.OwningTaskPaneToolbar.ShowHomeButtonInToolbar )
						tools[count++] = this.OwningTaskPaneToolbar.NavigateHomeTool;
					
					if ( this.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
						tools[count++] = this.OwningTaskPaneToolbar.NavigationLabelTool;

					if ( this.OwningTaskPaneToolbar.ShowNavigationMenuInToolbar )
						tools[count++] = this.TaskPaneToolbarMenu;
				}

				if ( null != this.CloseToolbarTool )
					tools[count++] = this.CloseToolbarTool;


				// Support password toolbar
				if ( this.Tools.NewToolPlaceHolder != null )
					tools[count++] = this.Tools.NewToolPlaceHolder;

				if ( this.IsBumpedToolsToolbar 
					&& this.MainRootToolbar is QuickAccessToolbar
					&& null != this.ToolbarsManager
					&& !( this.ToolbarsManager.IsDesignMode) )
					tools[count++] = ((QuickAccessToolbar)this.MainRootToolbar).GetQatCustomizeMenuTool(this);

				return tools;			
			}
		}

		#endregion //ExtraTools

		#region FloatingSizeWithoutPadding
		internal Size FloatingSizeWithoutPadding
		{
			get 
			{ 
				// We need to include the padding.
				//
				Size size = this.FloatingSize;
				ToolbarSettingsResolved settings = this.SettingsResolved;

				// Padding is taken off the stored floating size. For example, 200x100 with
				// left/right padding 2+2 and top/bottom 1+1 gives 196x98. An empty size gives
				// negative values.
				size.Width -= (settings.PaddingLeftResolved + settings.PaddingRightResolved);
				size.Height -= (settings.PaddingTopResolved + settings.PaddingBottomResolved);

				return size;
			}
		}
		#endregion //FloatingSizeWithoutPadding
		#region GrabHandleWidth
		internal override int GrabHandleWidth
		{
			get
			{
				// This assumes a ToolbarsManager is present.
				if (this.ToolbarsManager.LockToolbars ||
					this.dockedPosition == DockedPosition.Floating ||
					SettingsResolved.GrabHandleStyleResolved == GrabHandleStyle.None)
				{
					return 0;
				}

				// The 3 pixels are added to the manager's resolved grab handle extent. The
				// vertical case uses the height, since the handle lies across the toolbar.
				if (this.IsVertical)
					return 3 + this.ToolbarsManager.GetResolvedVerticalToolbarGrabHandleHeight(this); 
				else
					return 3 + this.ToolbarsManager.GetResolvedHorizontalToolbarGrabHandleWidth(this);
			}
		}
		#endregion //GrabHandleWidth
		#region IsHiddenByMdiMerge
		// AS 12/27/04 - v2.0 - MDI Toolbar Merging
		// This is the flag on the child toolbar indicating that it shouldnt
		// be shown because it is merged.
		//
		internal protected virtual bool IsHiddenByMdiMerge
		{
			get 
			{ 
				// A merge toolbar without a child to represent is always hidden.
				if ( true == this.isMdiMergeToolbar &&
					null == this.underlyingToolbar )
					return true;

				if ( true == this.isHiddenByMdiMerge )
					return true;

				if ( null != this.tearawayToolOwner && this.tearawayToolOwner.IsHiddenByMdiMerge )
					return true;

				// Every toolbar of a manager that has an mdi parent manager counts as hidden by
				// merging, whatever its own flag says.
				if ( null != this.ToolbarsManager &&
					null != this.ToolbarsManager.MdiParentManagerInternal )
					return true;

				return false;
			}
			set
			{
				// Only the explicit flag is stored. The getter can still return true from the
				// other conditions.
				this.isHiddenByMdiMerge = value;
			}
		}
		#endregion //IsHiddenByMdiMerge
		#region IsMdiMergeToolbar

		internal bool IsMdiMergeToolbar
		{
			get{return this.isMdiMergeToolbar;}
			set{this.isMdiMergeToolbar = value;}
		}
		#endregion //IsMdiMergeToolbar

		#region IsTaskPaneToolbar
		internal virtual bool IsTaskPaneToolbar
		{
			get { return false; }
		}
		#endregion //IsTaskPaneToolbar
		#region IsVertical
		internal override bool IsVertical
		{
			get
			{
				return this.DockedPosition == Infragistics.Win.UltraWinToolbars.DockedPosition.Left
					|| this.DockedPosition == Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			}
		}
		#endregion //IsVertical	

		#region MinimizeWindowTool

        internal override SystemActionTool MinimizeWindowTool
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

                if (null == toolbarsManager)
                    return null;

                if (!this.IsMainMenuBar)
                    return null;

                if (null == toolbarsManager.SystemMenu)
                    return null;

                // The caption area should not show the system menu controls.
                //
                if (toolbarsManager.ShowMdiButtonsInRibbon)
                    return null;
                
				// Minimize and restore appear only when an mdi child is active that has a minimize
				// or maximize box.
				if (null == toolbarsManager.ActiveMdiChildForm ||
					( toolbarsManager.ActiveMdiChildForm.MinimizeBox == false &&
					  toolbarsManager.ActiveMdiChildForm.MaximizeBox == false ) )
					return null;

				if (null == this.minimizeWindowTool)
					this.minimizeWindowTool = new SystemActionTool("", this, SystemCommandMinimize, false, null);

				return this.minimizeWindowTool;
            }
		}
		#endregion //MinimizeWindowTool

		#region PositionWhenLastDocked
		internal DockedPosition PositionWhenLastDocked
		{
			get	{ return this.positionWhenLastDocked; }
        }
		#endregion //PositionWhenLastDocked

		#region OwningTaskPaneToolbar

		internal override UltraTaskPaneToolbar OwningTaskPaneToolbar
		{
			get { return this.taskPaneToolbar; }
		}
		#endregion //OwningTaskPaneToolbar

		#region RestoreWindowTool

        internal override SystemActionTool RestoreWindowTool
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

                if (null == toolbarsManager)
                    return null;

                if (!this.IsMainMenuBar)
                    return null;

                if (null == toolbarsManager.SystemMenu)
                    return null;

                // The caption area should not show the system menu controls.
                //
                if (toolbarsManager.ShowMdiButtonsInRibbon)
                    return null;
                
				if (null == toolbarsManager.ActiveMdiChildForm ||
					(toolbarsManager.ActiveMdiChildForm.MinimizeBox == false &&
					toolbarsManager.ActiveMdiChildForm.MaximizeBox == false))
					return null;

				if (null == this.restoreWindowTool)
					this.restoreWindowTool = new SystemActionTool("", this, SystemCommandRestore, false, null);

				return this.restoreWindowTool;
            }
		}
		#endregion //RestoreWindowTool
		#region RestrictToolToToolbarWidth
		internal override bool RestrictToolToToolbarWidth
		{
			get 
			{
				// Only a docked main menu bar keeps its tools within the toolbar's width.
				if (this.IsMainMenuBar)
					return this.DockedPosition != DockedPosition.Floating;

				return false;
			}
		}
		#endregion //RestrictToolToToolbarWidth
		#region ShowFloatingWindowCaption

		internal override bool ShowFloatingWindowCaption
		{
			get { return true; }
		}
		#endregion //ShowFloatingWindowCaption			
		#region ShowSystemMenu

        internal override bool ShowSystemMenu
        {
            get
            {
                // The system menu is shown only for the main menu bar, outside customizing, with
                // an active mdi child, and when the buttons are not in the ribbon.
                if (null == this.ToolbarsManager ||
                    this.ToolbarsManager.Customizing ||
                    false == this.IsMainMenuBar ||
                    this.ToolbarsManager.ShowMdiButtonsInRibbon ||
					// as with the window buttons, there must be an active mdi child
					null == this.ToolbarsManager.ActiveMdiChildForm
					)
                    return false;

                return null != this.ToolbarsManager.SystemMenu;
            }
		}
		#endregion //ShowSystemMenu
		#region SystemMenuToolSize
		internal override Size SystemMenuToolSize
		{
			get
			{
				if ( this.ShowSystemMenu == false )
					return Size.Empty;

				return this.ToolbarsManager.SystemMenu.CalculateLogicalSizeOfToolInstanceHelper();	
			}
		}
		#endregion //SystemMenuToolSize
		#region TargetPositionInDockedRow

		// We need to handle a targetPosition so that tools can be dragged to
		// a specific location.
		//		
		internal override int TargetPositionInDockedRow
		{
			get
			{
				return this.targetPositionInDockedRow;
			}
			set
			{
				this.targetPositionInDockedRow = value;
			}
		}
		#endregion //TargetPositionInDockedRow
		#region ToolbarType

		// AS 12/16/04 - v2.0 - merge mdi toolbars
		// Used to distingush toolbar types, especially when dealing with merging
		//
		internal override ToolbarType ToolbarType
		{
			get { return this.toolbarType; }
		}
		#endregion //ToolbarType
		#region UIElementType
		internal override Type UIElementType
		{
			get
			{
				return typeof( ToolbarUIElement );
			}
		}
		#endregion //UIElementType
		#endregion //2007 CTP2

        #region Reposition

        /// <summary>
        /// Sets the dock position of the object.
        /// </summary>
        /// <param name="newDockPosition">New DockPosition for the object</param>
        /// <param name="newDockedRow">New DockedRow for the object</param>
        /// <remarks>
        /// <para class="body">
        /// This method is used to set the dock position for the object.  Typically
        /// the best way to do this is to set the object's DockedPosition and DockedRow
        /// properties.
        /// </para>
        /// </remarks>
        #endregion //Reposition
        [ SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" ) ]
        public void Reposition( DockedPosition newDockPosition, int newDockedRow )
		{
			this.Reposition( newDockPosition, newDockedRow, false );
		}

        #region Reposition

		/// <summary>
		/// Sets the dock position of the object.
		/// </summary>
		/// <param name="newDockPosition">New DockPosition for the object</param>
		/// <param name="newDockedRow">New DockedRow for the object</param>
		/// <param name="resetUserDragPosition">Determines whether the user drag position be reset.</param>
		/// <remarks>
		/// <para class="body">
		/// This method is used to set the dock position for the object.  Typically
		/// the best way to do this is to set the object's DockedPosition and DockedRow
		/// properties.
        /// </para>
		/// </remarks>
		#endregion //Reposition
		[ SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" ) ]
		public void Reposition( DockedPosition newDockPosition, int newDockedRow, bool resetUserDragPosition )
		{
			this.Reposition( newDockPosition, newDockedRow, -1, resetUserDragPosition );
        }

        #region Reposition

		/// <summary>
		/// Sets the dock position of the object.
		/// </summary>
		/// <param name="newDockPosition">New DockPosition for the object</param>
		/// <param name="newDockedRow">New DockedRow for the object</param>
		/// <param name="newDockedColumn">New DockedColumn for the docked toolbar</param>
		/// <remarks>
		/// <para class="body">
		/// This method is used to set the dock position for the toolbar.  Typically
		/// the best way to do this is to set the toolbar's DockedPosition and DockedRow
		/// properties.
		/// </para>
		/// </remarks>
		#endregion //Reposition
		[ SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" ) ]
		public void Reposition( DockedPosition newDockPosition, int newDockedRow, int newDockedColumn )
		{
			this.Reposition( newDockPosition, newDockedRow, newDockedColumn, false );
        }

        #region Reposition

		/// <summary>
		/// Sets the dock position of the object.
		/// </summary>
		/// <param name="newDockPosition">New DockPosition for the object</param>
		/// <param name="newDockedRow">New DockedRow for the object</param>
		/// <param name="newDockedColumn">New DockedColumn for the docked toolbar</param>
		/// <param name="resetUserDragPosition">Determines whether the user drag position be reset.</param>
		/// <remarks>
		/// <para class="body">
		/// This method is used to set the dock position for the toolbar. Typically
		/// the best way to do this is to set the toolbar's DockedPosition and DockedRow
		/// properties.
		/// </para>
		/// </remarks>
		#endregion //Reposition
		[ SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" ) ]
		public void Reposition( DockedPosition newDockPosition, int newDockedRow, int newDockedColumn, bool resetUserDragPosition )
		{
			this.ToolbarsManager.RepositionToolbar( this, newDockPosition, newDockedRow, newDockedColumn, false, resetUserDragPosition );
        }

        #region Reset

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		#endregion //Reset
		public override void Reset()
		{
            // Each Reset call goes through its property setter, so change notifications and
            // repositioning run as for a user change.
            base.Reset();

            // Now Reset all the properties for the object.
            //
            this.ResetText();
            this.ResetDockedColumn();
            this.ResetDockedPosition();
            this.ResetDockedRow();
            this.ResetFloatingLocation();
            this.ResetFloatingSize();
            this.ResetIsMainMenuBar();
            this.ResetShowInToolbarList();
            this.ResetVisible();
			this.ResetSettings();

			this.KeyTip = null;
			this.IsStockToolbar = DefaultIsStockToolbar;
		}

        #region ResetState

        /// <summary>
		/// Resets the enabled state of all the applicable tools in it.  
		/// </summary>
        /// <remarks>
        /// <b>Note:</b> The only tools that will be affected by this method are tools that are cancelable with the toolbars 
        /// instance. 
        /// </remarks>
        #endregion //ResetState
		// added new method to allow resetting just the state of each tool
		// in the toolbar.
        //
		public void ResetState()
		{
			if ( null!= this.ToolbarsManager)
			{
				CancelableToolbarEventArgs e = new CancelableToolbarEventArgs(this);
				this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeToolbarReset, e);

				// A cancelled BeforeToolbarReset leaves the tools untouched, and AfterToolbarReset
				// is not raised.
				if (e.Cancel)
					return;
			}

			this.Tools.ResetCustomizations();

			// trigger a repaint
            if (null != this.UIElement)
                this.UIElement.Parent.DirtyChildElements();

			if ( null!= this.ToolbarsManager)
				this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterToolbarReset, new ToolbarEventArgs(this));
		}

        #region OnDispose

        /// <summary>
        /// Called when the object has been disposed.
        /// </summary>
        #endregion //OnDispose
        protected override void OnDispose()
		{
            // The underlying toolbar is detached first so its handlers are removed while the
            // manager can still be reached.
            this.InternalSetUnderlyingToolbar(null);

			if (null != this.toolbarSettings)
			{
				this.toolbarSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.toolbarSettings.Dispose();
				this.toolbarSettings = null;
			}

			if ( null != this.closeWindowTool )
			{
				this.closeWindowTool.Dispose();
				this.closeWindowTool = null;
			}

			if (null != this.restoreWindowTool)
			{
				this.restoreWindowTool.Dispose();
				this.restoreWindowTool = null;
			}

			if (null != this.minimizeWindowTool)
			{
				this.minimizeWindowTool.Dispose();
				this.minimizeWindowTool = null;
			}

			// AS 12/19/04 - v2.0 MDI Toolbar Merging
			this.mainRootToolbar = null;
            this.tearawayToolOwner = null;
			// AS 9/1/06 NA 2007 Vol 2
			this.taskPaneToolbar = null;
		
			base.OnDispose();
		}

		#region OnSubObjectPropChanged

		#region Doco

        /// <summary>
        /// Called when one of the objects - that this object references as its sub-objects - fires property changes.
        /// </summary>
        /// <param name="propChange">Describes the property change notification.</param>
        #endregion //Doco
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
            // JJD 11/12/02
            // Do this now based on the fact the we don't have shared settings obj for the bars
            //
            if (propChange.Source == this.toolbarSettings)
            {
                this.NotifyPropChange(PropertyIds.ToolbarSettings, propChange);
                return;
            }

			base.OnSubObjectPropChanged(propChange);
        }
		#endregion //OnSubObjectPropChanged

		#endregion //Other Stuff

		#region Module I/O Methods

		#region CalculateFloatingWindowSize
		internal virtual System.Drawing.Size CalculateFloatingWindowSize()
		{
			// Include the padding in the floating window size
			return this.GetMetrics( this.FloatingSizeWithoutPadding, Size.Empty ).Size;
		}
		#endregion //CalculateFloatingWindowSize 

		#region ClearRelativeHiddenToolbars
		internal void ClearRelativeHiddenToolbars()
		{
			// An empty list is cleared, not discarded. It is still written by GetObjectData.
			if ( null == this.relativeHiddenToolbars )
				return;

			this.relativeHiddenToolbars.Clear();
        }
		#endregion //ClearRelativeHiddenToolbars

		#region Clone

		internal override UltraToolbarBase Clone()
		{
			UltraToolbar toolbar = new UltraToolbar( this.Key );
			toolbar.InitializeFrom( this );

			return toolbar;
		}

		#endregion //Clone

		#region GetRelativeHiddenToolbarInfo
		internal RelativeHiddenToolbarInfo GetRelativeHiddenToolbarInfo( UltraToolbar toolbar )
		{
			if ( null == this.relativeHiddenToolbars )
				return null;

			foreach( RelativeHiddenToolbarInfo info in this.relativeHiddenToolbars )
			{
				if ( info.Toolbar == toolbar )
					return info;
			}

			return null;
		}
		#endregion //GetRelativeHiddenToolbarInfo

		#region GetToolbarPickerRootToolbars

		internal override UltraToolbarBase[] GetToolbarPickerRootToolbars()
		{
			// With the Office2000 style, or when floating, the picker shows only this toolbar.
			// Otherwise it shows the toolbars of its dock row.
			if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 ||
				this.DockedPosition == DockedPosition.Floating)
			{
				return new UltraToolbar[]{this};
			}

			if (null != this.rootToolbars)
				return null;

			if (null != this.OwningTaskPaneToolbar)
				return null;

			UltraToolbarsDockArea dockArea = this.ToolbarsManager.GetToolbarDockArea(this);

			if (null == dockArea)
			{
				Debug.Assert(false);
				return null;
			}

			// A row index outside DockRows throws. The exception is swallowed while a manager
			// exists, and the method returns null.
			try
			{
				DockRow	dockRow	=	dockArea.DockRows[this.DockedRow];

				// JJD 3/14/02
				// I am seeing the Dockrow being null sometimes and I am not
				// sure why but this code will protect against the null case
				//
				return null == dockRow ? null : dockRow.Toolbars.ToArray();
			}
			catch ( Exception )
			{
				// The failure is only passed on once the toolbars manager is gone.
				if ( null == this.ToolbarsManager )
					throw;
			}
			return null;
		}

		#endregion //GetToolbarPickerRootToolbars

		#region GetToolsThatMatchMnemonic

		internal override void GetToolsThatMatchMnemonic(char charCode, List<IProcessMnemonic> toolsForThisMnemonic)
		{
			// Hidden toolbars never match a mnemonic.
			if ( ! this.Visible )
				return;


			base.GetToolsThatMatchMnemonic(charCode, toolsForThisMnemonic);


		}
		#endregion //GetToolsThatMatchMnemonic

		#region HookupTools

		internal override void HookupTools()
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if ( null == toolbarsManager )
				return;

			// initialize the relativeinfo so they are valid at this time and any old references
			// are eliminated
			//
			if ( null != this.relativeHiddenToolbars )
			{
				// The walk goes backwards so RemoveAt does not shift entries still to be visited.
				// Entries whose toolbar no longer resolves against this manager are dropped.
				for( int i = this.relativeHiddenToolbars.Count - 1; i >= 0; i-- )
				{
					RelativeHiddenToolbarInfo relativeHiddenInfo = (RelativeHiddenToolbarInfo)this.relativeHiddenToolbars[i];

					if ( false == relativeHiddenInfo.Initialize( toolbarsManager ) )
						this.relativeHiddenToolbars.RemoveAt( i );
				}
			}

			TearawayToolBase owner = this.tearawayToolOwner as TearawayToolBase;

			// AS 12/19/04 - v2.0 MDI Toolbar Merging
			if ( null != owner )
				owner.ReattachTearawayToolbar( this );

			// Call the base implementation
			//
			base.HookupTools();
		}

		#endregion //HookupTools

		#region Initialize

		internal override void Initialize(object owner)
		{
			base.Initialize( owner );

			// Settings restored by deserialization bypass the getter, so they are subscribed and
			// bound to this owner here.
			if ( null != this.toolbarSettings )
			{
				this.toolbarSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.toolbarSettings.Initialize(this);
			}
		}
		#endregion //Initialize

		#region InitializeFrom

		internal override void InitializeFrom(UltraToolbarBase toolbarBase)
		{
			UltraToolbar toolbar = toolbarBase as UltraToolbar;
			if ( null == toolbar )
				return;

			base.InitializeFrom( toolbar );

			this.text = toolbar.text;
			this.dockedColumn = toolbar.dockedColumn;
			this.dockedPosition = toolbar.dockedPosition;
			this.dockedRow = toolbar.dockedRow;
			this.floatingLocation = toolbar.floatingLocation;
			this.floatingSize = toolbar.floatingSize;
			this.isMainMenuBar = toolbar.isMainMenuBar;
			this.isStockToolbar = toolbar.isStockToolbar;
			// Assigning the key to itself leaves it unchanged. The clone keeps the key it was
			// constructed with.
			this.Key = base.Key;
			this.showInToolbarList = toolbar.showInToolbarList;
			this.visible = toolbar.visible;

			if ( this.IsMainMenuBar == false &&
				toolbar.ToolbarsManager != null && 
				toolbar.ToolbarsManager.MdiParentManagerInternal != null )
				this.dockedColumn += 5000;
		}
		#endregion //InitializeFrom

        #region InternalSetToolbarSettings
        internal void InternalClearSettingsMember()
        {
            this.toolbarSettings = null;
        }
        #endregion //InternalSetToolbarSettings

        #region InternalSetToolbarSettingsResolvedMember

        internal void InternalClearSettingsResolvedMember()
        {
            this.toolbarSettingsResolved = null;
        }
        #endregion //InternalSetToolbarSettingsResolvedMember

        #region InternalSetDockedColumn

        // AS 5/31/04 XmlPersist
        // We cannot call the internal method from the designer. This is now used by the designer
        //
        internal override void InternalSetDockedColumn(int dockedColumn, bool clearSnapShotValues)
        {
            this.dockedColumn = dockedColumn;

            if (clearSnapShotValues)
            {
				// Snapshots are cleared only on request. Otherwise OnCustomizeModeEnd would put
				// back the old position over the one set here.
				this.dockedColumnSnapShot = -1;
				this.targetPositionInDockedRowSnapShot = -1;
            }
        }
        #endregion //InternalSetDockedColumn

        #region InternalSetDockedRow

        // AS 5/31/04 XmlPersist
        // We cannot call the internal method from the designer. This is now used by the designer
        //
        internal override void InternalSetDockedRow(int dockedRow, bool clearSnapShotValues)
        {
            this.dockedRow = dockedRow;

            if (clearSnapShotValues)
            {
                this.dockedRowSnapShot = -1;
                this.dockedColumnSnapShot = -1;
				this.targetPositionInDockedRowSnapShot = -1;
            }
        }
        #endregion //InternalSetDockedRow

        #region InternalSetFloatingLocation

        /// <summary>
        /// Provided for internal use only.
        /// </summary>
        /// <param name="location"></param>
        internal void InternalSetFloatingLocation(Point location)
        {
            this.floatingLocation = location;
        }
        #endregion //InternalSetFloatingLocation

        #region InternalSetFloatingSize

        /// <summary>
		/// Provided for internal use only.
		/// </summary>
		/// <param name="size"></param>
        internal virtual void InternalSetFloatingSize(Size size)
        {
            this.floatingSize = size;
        }
        #endregion //InternalSetFloatingSize

        #region InternalSetToolbarSettings

        internal virtual void InternalSetToolbarSettings(ToolbarSettings settings)
        {
            if (null != this.toolbarSettings)
                this.toolbarSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            // The old object is only unsubscribed, not disposed. The caller owns it.
            this.toolbarSettings = settings;

			// We set the toolbar settings resolved member to null to guarantee that it will be recalculated
			this.toolbarSettingsResolved = null;
        }
        #endregion //InternalSetToolbarSettings

        #region InternalSetUnderlyingToolbar

        // AS 9/1/06 
        // Added an internal method so unwiredelements can be called
        // directly.
        // 
		internal void InternalSetUnderlyingToolbar(UltraToolbar underlyingToolbar)
        {
            // Added internal helper method so we don't have to call the virtual methods
            // unless something is actually changing.
            //
            if (this.underlyingToolbar == underlyingToolbar)
                return;

            // The old toolbar's handlers must be removed while 'underlyingToolbar' still refers to
            // it. The new one is hooked only after the field is set.
            this.OnBeforeSetUnderlyingToolbar();
			this.underlyingToolbar = underlyingToolbar;
			this.OnAfterSetUnderlyingToolbar();
        }
        #endregion //InternalSetUnderlyingToolbar

        #region InternalSetVisible
        internal void InternalSetVisible(bool newVisibleValue, bool bypassDockUpdateForMergedToolbars)
		{
			if ( newVisibleValue != this.visible )
			{
				// Once the manager is initialised, the main menu bar's visibility can no longer
				// change in either direction.
				if (null != this.ToolbarsManager &&
					this.ToolbarsManager.Initialized &&
					this.IsMainMenuBar)
					throw new InvalidOperationException(SR.GetString("LE_V2_Exception_55"));


				// This must be read before 'visible' changes. OnBeforeRemovedFromDockArea below
				// runs only if the toolbar was visible under the old value.
				bool currentVisibleResolved = this.VisibleResolved;
				this.visible = newVisibleValue;

				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (null != toolbarsManager && this.ToolbarsManager.Initialized)
				{
					// The dock area is skipped only when all three hold: the caller asked to
					// bypass, this is an mdi merge toolbar, and it is hidden by the merge.
					if ( bypassDockUpdateForMergedToolbars == false ||
						this.IsMdiMergeToolbar == false || this.IsHiddenByMdiMerge == false)
					{
						if ( this.VisibleResolved )
							toolbarsManager.AddToolbarToDockArea( this, this.returnToRelativeLocation );
						else
						{
							// OnBeforeRemovedFromDockArea relies on the visible state to be true
							// (which it was up until removing it from the toolbarcollections)
							if ( currentVisibleResolved )
								this.OnBeforeRemovedFromDockArea();

							toolbarsManager.RemoveToolbarFromDockArea( this );
						}
					}

                    // Fire the toolbar modified event when the toolbar is being shown and hidden.
                    if (!this.IsHiddenByMdiMerge)
                    {
						ToolbarModifiedEventArgs tme;

						if (this.visible)
							tme = new ToolbarModifiedEventArgs(this, ToolbarChangeType.Opened);
						else
							tme = new ToolbarModifiedEventArgs(this, ToolbarChangeType.Closed);

                        this.ToolbarsManager.FireEvent(ToolbarEventIds.ToolbarModified, tme);
                    }
				}

				this.NotifyPropChange( PropertyIds.Visible );
			}
		}
		#endregion //InternalSetVisible

        #region MergeWithChildToolbar

        // AS 9/1/06 NA 2007 vol2
        // The rules for children being merged into parents is now in the
        // toolbarsmanager since it applies to toolbars yes but also
		// mdi-merged groups.
        //
		internal virtual void MergeWithChildToolbar(UltraToolbar childToolbar)
		{
            // AS 12/24/04 - v2.0 - MDI Toolbar Merging
            if (this.IsMdiMergeToolbar)
            {
                // A merge toolbar displays with the child's settings object itself.
                // ShouldSerializeSettings then skips it, because its Owner is the child.
                this.InternalSetToolbarSettings(childToolbar.Settings);
            }

            // AS 5/25/05 v2.0 - MDI Toolbar Merging
            this.InternalSetUnderlyingToolbar(childToolbar);
		}
		#endregion //MergeWithChildToolbar

        #region OnAfterMdiMergeDisconnect

        internal virtual void OnAfterMdiMergeDisconnect()
        {
        }

		#endregion //OnAfterMdiMergeDisconnect

		#region OnAfterSetUnderlyingToolbar

        internal virtual void OnAfterSetUnderlyingToolbar()
        {
            if (null != this.underlyingToolbar)
            {
                // A merge toolbar takes on the child's visibility, with the dock update bypassed
                // when it is hidden by the merge.
                if (this.IsMdiMergeToolbar)
                    this.InternalSetVisible(this.underlyingToolbar.Visible, true);

                // Two handlers are attached: the manager's and this toolbar's.
                // OnBeforeSetUnderlyingToolbar removes both, so the two must stay paired.
                this.underlyingToolbar.SubObjectPropChanged += this.ToolbarsManager.ChildToolbarPropChangeHandler;
                this.underlyingToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnUnderlyingToolbarPropChanged );
            }
            else
            {
                // We also need to set the isHiddenByMdiMerge so the IsHidden... will
                // know that this was specifically hidden by merging.
                //
                if (this.isMdiMergeToolbar)
                {
                    // This sets the flag that IsHiddenByMdiMerge reads, so the toolbar is known to
                    // be hidden by merging and not by the user.
                    this.isHiddenByMdiMerge = true;

                    this.ToolbarsManager.DestroyFloatingWindowForToolbar(this);
                    this.ToolbarsManager.DestroyPagerControlForToolbar(this);

                    // Only a docked toolbar is in a dock area. Floating ones were handled by
                    // destroying the floating window above.
                    if (this.DockedPosition != DockedPosition.Floating)
                        this.ToolbarsManager.RemoveToolbarFromDockArea(this);

                	// The settings were shared with the child through MergeWithChildToolbar.
                	// Dropping the reference makes Settings create a fresh object on next access.
                	this.InternalClearSettingsMember();
                    this.InternalClearSettingsResolvedMember();
                }
            }
        }
		#endregion //OnAfterSetUnderlyingToolbar

        #region OnBeforeMdiMerge

		internal virtual void OnBeforeMdiMerge()
		{
			if ( this.IsMdiMergeToolbar )
			{
				// -1 means no snapshot was taken, so the current value stays. The snapshots are
				// taken by OnBeforeMdiMergeDisconnect.
				if ( this.dockedRowMergedSnapShot != -1 )
					this.dockedRow = this.dockedRowMergedSnapShot;

				if ( this.dockedColumnMergedSnapShot != -1 )
					this.dockedColumn = this.dockedColumnMergedSnapShot;

				if ( this.targetPositionInDockedRowMergedSnapShot != -1 )
					this.targetPositionInDockedRow = this.targetPositionInDockedRowMergedSnapShot;
			}
		}
		#endregion //OnBeforeMdiMerge
        
        #region OnBeforeMdiMergeDisconnect

        internal virtual void OnBeforeMdiMergeDisconnect()
		{
			if ( this.IsMdiMergeToolbar )
			{
				// The merged position is stored so the next OnBeforeMdiMerge can put the toolbar
				// back where it was while merged.
				this.dockedColumnMergedSnapShot = this.dockedColumn;
				this.dockedRowMergedSnapShot = this.dockedRow;
				this.targetPositionInDockedRowMergedSnapShot = this.targetPositionInDockedRow;
			}
		}
		#endregion //OnBeforeMdiMergeDisconnect
		
		#region OnBeforeSetUnderlyingToolbar
		internal virtual void OnBeforeSetUnderlyingToolbar()
		{
			if ( null != this.underlyingToolbar )
			{
				this.underlyingToolbar.SubObjectPropChanged -= this.ToolbarsManager.ChildToolbarPropChangeHandler;
				this.underlyingToolbar.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnUnderlyingToolbarPropChanged );
				// Settings is compared here, which creates a settings object if none exists. The
				// member is cleared only when it is the child's own object, so the child's
				// settings are never disposed with this toolbar.
				if ( this.Settings == this.underlyingToolbar.Settings )
                    this.InternalClearSettingsMember();
			}
		}
		#endregion //OnBeforeSetUnderlyingToolbar	

        #region OnBeforeToolRemovedFromCollection

        internal override void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
        {
        }

        #endregion // OnBeforeToolRemovedFromCollection

        #region OnCustomizeModeBegin
        internal override void OnCustomizeModeBegin()
        {
            // We memorize the toolbar state in member vars here so we can restore
            // them in OnCustomizeModeEnd below.
            //
			this.dockedColumnSnapShot   = this.dockedColumn;
			this.dockedRowSnapShot      = this.dockedRow;
			this.targetPositionInDockedRowSnapShot = this.targetPositionInDockedRow;
		}
		#endregion //OnCustomizeModeBegin
        
        #region OnCustomizeModeEnd
        internal override void OnCustomizeModeEnd()
        {
			// move them back
			if ( this.dockedRowSnapShot != -1 )
				this.dockedRow = this.dockedRowSnapShot;

			if ( this.dockedColumnSnapShot != -1 )
				this.dockedColumn = this.dockedColumnSnapShot;

			if ( this.targetPositionInDockedRowSnapShot != -1 )
				this.targetPositionInDockedRow = this.targetPositionInDockedRowSnapShot;

			// The snapshots are cleared so a later end without a begin leaves the position alone.
			this.dockedRowSnapShot      = -1;
			this.dockedColumnSnapShot   = -1;
			this.targetPositionInDockedRowSnapShot = -1;
        }
		#endregion //OnCustomizeModeEnd
        
        #region OnResizeBegin
        internal override void OnResizeBegin()
        {
        }
        #endregion //OnResizeBegin
        
        #region OnResizeEnd
        internal override void OnResizeEnd()
        {
        }
        #endregion //OnResizeEnd
        
		#region OnToolAddedToCollection

        internal override void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
        {
        }
		#endregion //OnToolAddedToCollection			

		#region OnUnderlyingToolbarPropChanged

        internal virtual void OnUnderlyingToolbarPropChanged( PropChangeInfo propChangeInfo )
		{
			// Child changes are mirrored only after the manager is initialised. Earlier values
			// come through MergeWithChildToolbar.
			if ( null == this.ToolbarsManager || !this.ToolbarsManager.Initialized )
				return;

			if (!(propChangeInfo.Source is UltraToolbar))
				return;

			UltraToolbar childToolbar = propChangeInfo.Source as UltraToolbar;

			switch ( (PropertyIds)propChangeInfo.PropId )
			{
				case PropertyIds.Text:
					this.Text = childToolbar.Text;
					break;

				case PropertyIds.Visible:
					// Visibility is mirrored without bypassing the dock update.
					this.InternalSetVisible( childToolbar.Visible, false );
					break;

				case PropertyIds.DockedColumn:
					this.DockedColumn = childToolbar.DockedColumn;
					break;

				case PropertyIds.DockedRow:
					this.DockedRow = childToolbar.DockedRow;
					break;

				case PropertyIds.FloatingLocation:
                    this.InternalSetFloatingLocation(childToolbar.FloatingLocation);
					break;

				case PropertyIds.FloatingSize:
                    this.InternalSetFloatingSize(childToolbar.FloatingSize);
					break;

				case PropertyIds.DockedPosition:
					this.DockedPosition = childToolbar.DockedPosition;
					break;

				case PropertyIds.ShowInToolbarList:
					this.ShowInToolbarList = childToolbar.ShowInToolbarList;
					break;
			}
		}
		#endregion //OnUnderlyingToolbarPropChanged

		#region RemoveRelativeHiddenToolbarInfo
		internal void RemoveRelativeHiddenToolbarInfo( UltraToolbar toolbar )
		{
			if ( null == this.relativeHiddenToolbars )
				return;

			// Only the first entry for the toolbar is removed. Each pairing call in
			// OnBeforeRemovedFromDockArea adds one entry per neighbour.
			for ( int i = 0; i < this.relativeHiddenToolbars.Count; ++i )
			{
				RelativeHiddenToolbarInfo infoForThisToolbar = (RelativeHiddenToolbarInfo)this.relativeHiddenToolbars[i];
				if ( infoForThisToolbar.Toolbar == toolbar )
				{
					this.relativeHiddenToolbars.RemoveAt(i);
					return;
				}
			}
		}
		#endregion //RemoveRelativeHiddenToolbarInfo

		#region RemoveRelativeHiddenToolbarReferencesFromOtherToolbars
		internal void RemoveRelativeHiddenToolbarReferencesFromOtherToolbars( ToolbarsCollection toolbars )
		{
			foreach( UltraToolbar toolbar in toolbars )
			{
				if ( this != toolbar )
					toolbar.RemoveRelativeHiddenToolbarInfo( this );
			}
		}
		#endregion //RemoveRelativeHiddenToolbarReferencesFromOtherToolbars

		#region ResetToolDockedSettings

		// Added a method to clear the internal flags on the tools that
		// track bumping as well as the springwidth.
		//
		internal void ResetToolDockedSettings()
		{
			// The toolbar's bumped flag is cleared first, then each tool's bumped flag and spring
			// width.
			this.InternalClearBumpedFlag();

			for ( int i = 0; i < this.Tools.Count; i++ )
			{
				ToolBase tool = this.Tools[i];

				tool.BumpedFromToolbar = false;
				tool.SpringWidth = 0;
			}
		}

		// Clears the same flags; unless the last docked position is kept, the toolbar no longer returns to it.
		internal void ResetToolDockedSettings( bool keepLastDockedPosition )
		{
			this.ResetToolDockedSettings();

			if ( !keepLastDockedPosition )
				this.positionWhenLastDocked = DockedPosition.Floating;
		}

		#endregion //ResetToolDockedSettings
		
		#region RestoreLastDockedPosition
		internal bool RestoreLastDockedPosition()
		{
			// Floating is the "never docked" marker, so nothing is restored then. The saved row
			// and column are used only together with a docked position.
			if ( this.positionWhenLastDocked != DockedPosition.Floating )
			{
				this.Reposition( this.positionWhenLastDocked, this.dockedRowWhenLastDocked, this.dockedColumnWhenLastDocked );
				return true;
			}

			return false;
        }
		#endregion //RestoreLastDockedPosition

		#region SetNewDockedPosition

		internal bool SetNewDockedPosition()
		{
			// Check for a top dock area
			UltraToolbarsDockArea area = null;

			// Dock areas are tried in a fixed order, Top, Left, Right, Bottom, and only where
			// docking is allowed. If none is valid, the position is left as it is.
			if ( this.SettingsResolved.AllowDockTopResolved )
				area = this.ToolbarsManager.GetValidDockArea( DockedPosition.Top );

			// Check for a left dock area
			//
			if( null == area && this.SettingsResolved.AllowDockLeftResolved )
				area = this.ToolbarsManager.GetValidDockArea( DockedPosition.Left );

			// Check for a right dock area
			//
			if ( null == area && this.SettingsResolved.AllowDockRightResolved )
				area = this.ToolbarsManager.GetValidDockArea( DockedPosition.Right );

			// Check for a bottom dock area
			//
			if ( null == area && this.SettingsResolved.AllowDockBottomResolved )
				area = this.ToolbarsManager.GetValidDockArea( DockedPosition.Bottom );

			if ( null == area )
				return false;

			DockRow dockRow = new DockRow( area );
			
			// Add the row.
			//
            int count = area.DockRows.Count;
			area.DockRows.Add( dockRow );

			// The row count taken before the Add is the index of the appended row. With 2 existing
			// rows, the new row is 2.
			int newRow = count;

			this.Reposition( area.DockedPosition, newRow, 0 );
			return true;
		}
		#endregion //SetNewDockedPosition
        
		#region SetDockedPosition
		internal void SetDockedPosition( DockedPosition newDockedPosition )
		{
			this.SetDockedPosition( newDockedPosition, false );
		}

		internal override void SetDockedPosition( DockedPosition newDockedPosition, bool calledFromDockAreaAddToolbar )
		{
			// This is read before the field changes, so the property change is raised only for a
			// real change.
			bool statusChanged = !( newDockedPosition == this.dockedPosition );

			// Undefined enum values are rejected before anything is removed from a dock area.
			if ( !Enum.IsDefined( typeof(DockedPosition), newDockedPosition ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE_V2_Exception_56") );

			if ( calledFromDockAreaAddToolbar )
			{
				// When called from the dock area's own add, only the field is set. Going through
				// the manager again would add the toolbar twice.
				this.dockedPosition = newDockedPosition;

			}
			else
			{
				// remove the dock to the toolbar from the manager before
				// setting the new docking position
				//
				if ( null != this.ToolbarsManager )
					this.ToolbarsManager.RemoveToolbarFromDockArea( this );

				this.dockedPosition = newDockedPosition ;

				if ( null != this.ToolbarsManager )
					this.ToolbarsManager.AddToolbarToDockArea( this );
			}
			
			if ( statusChanged )
				this.NotifyPropChange( PropertyIds.DockedPosition );
		}
		#endregion //SetDockedPosition			

		#region AddRelativeHiddenToolbarInfo
		private void AddRelativeHiddenToolbarInfo( RelativeHiddenToolbarInfo relativeInfo )
		{
			if ( null == this.relativeHiddenToolbars )
				this.relativeHiddenToolbars = new ArrayList();

			this.relativeHiddenToolbars.Add( relativeInfo );
		}
		#endregion //AddRelativeHiddenToolbarInfo

		#region GetReltiveHiddenToolbarLocation
		/// <summary>
		/// The result compares this toolbar's row and column with the given ones. For example, this
		/// at row 1 against row 2 gives MoreOutside. Row 2 against row 2 with column 0 &lt; 3 gives
		/// SameRowWithLowerColumn. Equal columns give HigherColumn. Row 3 against row 2 gives
		/// MoreInside.
		/// </summary>
		private RelativeHiddenToolbarLocation GetReltiveHiddenToolbarLocation( int fromToolbarDockedRow, int fromToolbarDockedColumn )
		{
			RelativeHiddenToolbarLocation retValue;

			if ( this.dockedRow < fromToolbarDockedRow )
				retValue = RelativeHiddenToolbarLocation.HiddenToolbarIsMoreOutside;
			else if ( this.dockedRow == fromToolbarDockedRow )
			{
				if ( this.dockedColumn < fromToolbarDockedColumn )
					retValue = RelativeHiddenToolbarLocation.HiddenToolbarIsOnSameRowWithLowerColumn;
				else
					retValue = RelativeHiddenToolbarLocation.HiddenToolbarIsOnSameRowWithHigherColumn;
			}
			else
				retValue = RelativeHiddenToolbarLocation.HiddenToolbarIsMoreInside;

			return retValue;
		}
		#endregion //GetReltiveHiddenToolbarLocation

		#endregion //Module I/O Methods

    }
		
	#endregion // UltraToolbar Class
}
