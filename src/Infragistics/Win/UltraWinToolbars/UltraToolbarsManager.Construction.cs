/*
 * Declares the per-type and per-instance state of the toolbars manager and routes toolbar events
 * to their raisers. The state covers static hook objects, default image sizes, a fixed set of tool
 * type Guids, event keys and instance defaults. The static constructor builds the shared
 * ToolProvider and subscribes to system display and preference changes. Each instance validates
 * its license, calls Initialize and subscribes to theme and color scheme notifications. FireEvent
 * is the entry point: it filters tool events by owning manager, forwards merged MDI child events,
 * counts the event as in progress through EventManager, and dispatches to an On* method. Each On*
 * method looks up its delegate in Events by a private key object and invokes it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Text;
using Microsoft.Win32;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.Notifications;
using Infragistics.Win.UltraWinToolbars.Design;


namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsManager

    public partial class UltraToolbarsManager : 
        UltraComponentControlManagerBase,
        IUltraLicensedComponent, ISupportInitialize, 
		IToolsCollectionOwner,
		IExtenderProvider,
		System.Windows.Forms.IMessageFilter,
		IImageListProvider,
        IPopupItemProvider,
		IToolbarsManager,
        ICodeDomSerializableEX,
        ICodeDomSerializable,
        IValidatorClient,
        IPersistComponentSettings,
        IHandleUserPreferenceChanged,
		INotificationBadgeSettingsOwner
    {
		#region Member Variables

		#region BasicWindows32Hooking

		// Static members

		private static object HookSyncObject = new object();

		/// <summary>
		/// Static, so one hook delegate and one hook manager are shared by every instance in the
		/// AppDomain rather than held per manager.
		/// </summary>
		private static MouseHookEventHandler mouseHookDelegate = null;
		private static MouseHookManager mouseHookManager = null;
		/// <summary>
		/// A single Font object shared by all instances, so no one instance may dispose it without
		/// breaking the others.
		/// </summary>
		private static Font FloatingCaptionFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
		/// <summary>
		/// Starts null, and the static constructor does not fill it.
		/// </summary>
		private static System.Collections.Hashtable toolTypes = null;
		/// <summary>
		/// Assigned exactly once, in the static constructor, before any instance is created.
		/// </summary>
		private static ToolProvider toolProvider = null;



		/// <summary>
		/// One static instance shared by the whole type, so mutating its properties would be seen
		/// wherever it is read, across all managers.
		/// </summary>
		private static TransitionSettings defaultTransitionSettings = new TransitionSettings(TransitionType.Default, 200);

		// Instance members

		private int holdToolbarTargetPositionInDockRow = -1;

        /// <summary>
        /// Static and not initialized, so it is false until something assigns it; the value is
        /// shared by every instance.
        /// </summary>
        private static bool UltraToolbarsManagerWindowsHooking_Enabled;

        /// <summary>
        /// Per-instance handle that starts as IntPtr.Zero.
        /// </summary>
        private IntPtr hookHandle = IntPtr.Zero;


        #endregion // BasicWindows32Hooking

        #region Static Defaults

		/// <summary>
		/// The instance fields imageSizeLarge, imageSizeSmall, imageSizeTouchLarge and
		/// imageSizeTouchSmall start from these values; the touch small size is not square (36
		/// wide, 22 high).
		/// </summary>
		internal static readonly Size DefaultImageSizeSmall = new Size(16, 16);
		internal static readonly Size DefaultImageSizeLarge = new Size(32, 32);
		internal static readonly Size DefaultImageSizeTouchSmall = new Size(36, 22);
		internal static readonly Size DefaultImageSizeTouchLarge = new Size(36, 36);

		/// <summary>
		/// Evaluated once during type initialization and readonly, so the value is fixed for the
		/// rest of the process even if the UI culture changes later.
		/// </summary>
		internal static readonly string DOCK_AREA_NAME_SUFFIX = SR.GetString("DockAreaNameSuffix");

		/// <summary>
		/// The sixteen ids share every digit but the last byte, running E0 through EF, so any new
		/// id added to this set must not reuse one of those values.
		/// </summary>
		internal static readonly Guid BUTTON_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE0");
		internal static readonly Guid COMBOBOX_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE1");
		internal static readonly Guid CONTROLCONTAINER_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE2");
		internal static readonly Guid FONTLIST_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE3");
		internal static readonly Guid LABEL_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE4");
		internal static readonly Guid LIST_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE5");
		internal static readonly Guid MDIWINDOWLIST_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE6");
		internal static readonly Guid POPUPCOLORLIST_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE7");
		internal static readonly Guid POPUPCONTROLCONTAINER_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE8");
		internal static readonly Guid POPUPMENU_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BE9");
		internal static readonly Guid STATEBUTTON_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BEA");
		internal static readonly Guid TEXTBOX_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BEB");
		internal static readonly Guid TASKPANE_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BEC");
		internal static readonly Guid PROGRESSBAR_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BED");
		internal static readonly Guid MASKEDEDIT_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BEE");
		internal static readonly Guid POPUPGALLERY_TOOLID = new Guid("32843785-FD01-498B-A4D6-3CFBA0E02BEF");

        #endregion // Static Defaults

        #region Event Keys

		/// <summary>
		/// Each key is a distinct object used only for its reference identity as an index into
		/// Events; giving two events the same key would merge their handler lists.
		/// </summary>
		private static readonly object EVENT_AFTERCOMPONENTRESET = new object();
		private static readonly object EVENT_AFTERCUSTOMIZEDIALOGCLOSED = new object();
		private static readonly object EVENT_AFTERTOOLACTIVATE = new object();
		private static readonly object EVENT_AFTERTOOLCLOSEUP = new object();
		private static readonly object EVENT_AFTERTOOLDROPDOWN = new object();
		private static readonly object EVENT_AFTERTOOLDEACTIVATE = new object();
		private static readonly object EVENT_AFTERTOOLBARRESET = new object();
		private static readonly object EVENT_BEFORECOMPONENTRESET = new object();
		private static readonly object EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG = new object();
		private static readonly object EVENT_BEFOREDISPLAYMOREITEMSDIALOG = new object();
		private static readonly object EVENT_BEFORETOOLACTIVATE = new object();
		private static readonly object EVENT_BEFORETOOLBARLISTDROPDOWN = new object();
		private static readonly object EVENT_BEFORETOOLBARRESET = new object();
		private static readonly object EVENT_BEFORETOOLDROPDOWN = new object();
		private static readonly object EVENT_TEARAWAYTOOLBARCREATED = new object();
		private static readonly object EVENT_TOOLBARMODIFIED = new object();
		private static readonly object EVENT_TOOLCLICK = new object();
		private static readonly object EVENT_TOOLDOUBLECLICK = new object();
		private static readonly object EVENT_TOOLKEYDOWN = new object();
		private static readonly object EVENT_TOOLKEYPRESS = new object();
		private static readonly object EVENT_TOOLKEYUP = new object();
		private static readonly object EVENT_TOOLVALUECHANGED = new object();
		private static readonly object EVENT_BEFORETASKPANETOOLSELECTED = new object();
		private static readonly object EVENT_AFTERTASKPANETOOLSELECTED = new object();
		private static readonly object EVENT_TASKPANETOOLRESIZE = new object();
		private static readonly object EVENT_BEFORETOOLDRAGBEGIN = new object();
		private static readonly object EVENT_AFTERTOOLDRAGEND = new object();
		private static readonly object EVENT_BEFORESHORTCUTKEYPROCESSED = new object();
		private static readonly object EVENT_BEFORETOOLENTEREDITMODE = new object();
		private static readonly object EVENT_AFTERTOOLENTEREDITMODE = new object();
		private static readonly object EVENT_BEFORETOOLEXITEDITMODE = new object();
		private static readonly object EVENT_AFTERTOOLEXITEDITMODE = new object();
		private static readonly object EVENT_TOOLEDITERROR = new object();
		private static readonly object EVENT_BEFORERIBBONTABSELECTED = new object();
		private static readonly object EVENT_AFTERRIBBONTABSELECTED = new object();
		private static readonly object EVENT_GALLERYTOOLACTIVEITEMCHANGE = new object();
		private static readonly object EVENT_GALLERYTOOLFILTERCHANGE = new object();
		private static readonly object EVENT_GALLERYTOOLITEMCLICK = new object();
		private static readonly object EVENT_AFTERFILEMENUCLOSEUP = new object();
		private static readonly object EVENT_AFTERFILEMENUDROPDOWN = new object();
		private static readonly object EVENT_BEFOREFILEMENUDROPDOWN = new object();
		private static readonly object EVENT_FORMACTIVATIONCHANGED = new object();
		private static readonly object EVENT_FORMDISPLAYSTYLECHANGED = new object();
		private static readonly object EVENT_DISPOSED = new object();
		private static readonly object EVENT_QUICKACCESSTOOLBARMODIFIED = new object();
		private static readonly object EVENT_AFTERRIBBONTABCLOSEUP = new object();
		private static readonly object EVENT_AFTERRIBBONTABDROPDOWN = new object();
		private static readonly object EVENT_BEFORERIBBONTABDROPDOWN = new object();
		private static readonly object EVENT_AFTERRIBBONGROUPCLOSEUP = new object();
		private static readonly object EVENT_AFTERRIBBONGROUPDROPDOWN = new object();
		private static readonly object EVENT_BEFORERIBBONGROUPDROPDOWN = new object();
		private static readonly object EVENT_TOOLBARFORMBORDERSTYLECHANGED = new object();
		private static readonly object EVENT_AFTERMINITOOLBARHIDDEN = new object();
		private static readonly object EVENT_AFTERMINITOOLBARSHOWN = new object();
		private static readonly object EVENT_BEFOREMINITOOLBARSHOWN = new object();
		private static readonly object EVENT_AFTERNAVIGATION = new object();
		private static readonly object EVENT_BEFORENAVIGATION = new object();
		private static readonly object EVENT_AFTERAPPLICATIONMENU2010CLOSED = new object();
		private static readonly object EVENT_AFTERAPPLICATIONMENU2010DISPLAYED = new object();
		private static readonly object EVENT_BEFOREAPPLICATIONMENU2010DISPLAYED = new object();
		private static readonly object EVENT_BEFOREAPPLICATIONMENU2010CLOSED = new object();
		private static readonly object EVENT_ACTIVECONTENTTOOLOPENED = new object();
		private static readonly object EVENT_BEFORERIBBONCUSTOMIZATIONDIALOGDISPLAYED = new object();
		private static readonly object EVENT_AFTERRIBBONCUSTOMIZATIONDIALOGCLOSED = new object();
		private static readonly object EVENT_RESTORED = new object();
		private static readonly object EVENT_LOADHELPERCOMPLETE = new object();
		private static readonly object EVENT_AFTERAUTOHIDERIBBONCLOSEUP = new object();
		private static readonly object EVENT_AFTERAUTOHIDERIBBONDROPDOWN = new object();
		private static readonly object EVENT_BEFOREAUTOHIDERIBBONDROPDOWN = new object();

        #endregion // Event Keys

        #region Other Member Variables

        /// <summary>
        /// Static and not assigned here, so it holds default(DateTime) until set elsewhere.
        /// </summary>
        private static DateTime creationTime;

		/// <summary>
		/// Starts as IntPtr.Zero, the null handle.
		/// </summary>
		private IntPtr cachedParentMenu = IntPtr.Zero;
		/// <summary>
		/// Both this array and cachedBitmapStreams are allocated at the same fixed length with
		/// every slot null, so a lookup must handle an empty slot.
		/// </summary>
		private Image[]	cachedBitmaps = new Image[140];

		private Stream[] cachedBitmapStreams = new Stream[140];

		/// <summary>
		/// These option flags all start true, so a new manager begins with each of these behaviors
		/// on until a property setter changes it.
		/// </summary>
		private bool showQuickCustomizeButton = true;
		private bool showToolTips = true;
		private bool hideNonRecentlyUsedItems = true;
		private bool allowToolbarCaptureRelease	= true;
		private bool showFontNamesInFont = true;
		private bool menuAnimationEnabled = true;
		private bool mdiMergeable = true;
		private int showFullMenusDelay = 5000;

		/// <summary>
		/// Size is a struct, so these fields hold their own copies, and changing them leaves the
		/// static default sizes untouched.
		/// </summary>
		private Size imageSizeLarge	= DefaultImageSizeLarge;
		private Size imageSizeSmall	= DefaultImageSizeSmall;

		/// <summary>
		/// Four drag points that start at Point.Empty, which is (0,0), so an unset point cannot be
		/// told from a real origin by value alone.
		/// </summary>
		private Point toolbarCapturePoint = Point.Empty;
        private Point originalCapturePoint = Point.Empty;
        private Point toolbarDragOffset = Point.Empty;
		private Point toolbarLastDragPoint = Point.Empty;

		/// <summary>
		/// Four slots, all null until dock areas are assigned.
		/// </summary>
		private UltraToolbarsDockArea[] dockAreas = new UltraToolbarsDockArea[4];
		
		/// <summary>
		/// Color.Empty, unlike the static Color.Transparent default below, reports IsEmpty as true,
		/// so the two values stay distinguishable.
		/// </summary>
		private Color imageTransparentColor = Color.Empty;

		private static Color defaultImageTransparentColor = Color.Transparent;

		// We need to start out random numbers from a random spot.
		//
		private System.Random randomNumber = new System.Random( DateTime.Now.Millisecond );

		/// <summary>
		/// Tearaway drag state; a drag begins as pending, with an empty threshold rectangle.
		/// </summary>
		private Point tearawayCapturePoint = Point.Empty;
		private Point tearawayDragOffset = Point.Empty;
		private Rectangle tearawayDragThreshholdRect = Rectangle.Empty;
		private bool tearawayDragIsPending = true;

		/// <summary>
		/// Tool drag state, parallel to the tearaway fields: a capture point plus a flag that
		/// starts as pending.
		/// </summary>
		private Point toolCapturePoint = Point.Empty;
		private bool toolDragIsPending = true;

		/// <summary>
		/// Both rectangles start as Rectangle.Empty.
		/// </summary>
		private Rectangle toolResizeLastRect = Rectangle.Empty;
		private Rectangle toolResizeInitialRect = Rectangle.Empty;

		/// <summary>
		/// Starts at -1.
		/// </summary>
		private int cachedToolsVersion = -1;

		private int designerFlags = 1;

		/// <summary>
		/// Every runtime customization option is enabled by default.
		/// </summary>
		private RuntimeCustomizationOptions runtimeCustomizationOptions = RuntimeCustomizationOptions.All;

		// SSP 6/9/04 - UltraCalc
		// Added a way to get at CalcManager.
		//
		private Infragistics.Win.CalcEngine.IUltraCalcManager calcManager;

		/// <summary>
		/// Starts true for each new manager.
		/// </summary>
		private bool waitingToSendToolbarDragStart = true;

        private object tag;

		// SSP 8/23/04
		//
		private String settingsKey = "";

		// 
		private int lastGlassExtensionHeight = -1;


        private IntPtr lastRestoredParentMenu = IntPtr.Zero;
        /// <summary>
        /// A new manager begins in the Standard display style.
        /// </summary>
        private FormDisplayStyle currentFormDisplayStyle = FormDisplayStyle.Standard;

        /// <summary>
        /// These button sizes start as Size.Empty, which is 0 by 0.
        /// </summary>
        private System.Drawing.Size newToolbarButtonSize = Size.Empty;
        private System.Drawing.Size showRibbonButtonSize = Size.Empty;
        private System.Drawing.Size newRibbonGroupButtonSize = Size.Empty;
        private System.Drawing.Size designMiniToolbarButtonSize = Size.Empty;
		private System.Drawing.Size toggleOffice2007UICompatibiltySize = Size.Empty;

        /// <summary>
        /// Starts as ToolbarTransitionAreas.Default.
        /// </summary>
        private ToolbarTransitionAreas transitionAreas = ToolbarTransitionAreas.Default;

        private bool autoGenerateKeyTips = true;

        private bool office2007UICompatibility = true;

		/// <summary>
		/// Starts true for each new manager.
		/// </summary>
		private bool isInitialGlassExtension = true;

		/// <summary>
		/// Both start true.
		/// </summary>
		private bool isEnabled = true;
		private bool isGlassSupported = true;

		private Size imageSizeTouchLarge = DefaultImageSizeTouchLarge;
		private Size imageSizeTouchSmall = DefaultImageSizeTouchSmall;
		/// <summary>
		/// Start as Size.Empty, separate from the configured touch sizes above, which start from
		/// the static touch defaults.
		/// </summary>
		private Size resolvedImageTouchSizeLarge = Size.Empty;
		private Size resolvedImageTouchSizeSmall = Size.Empty;

		/// <summary>
		/// Starts as MultiMonitorDropDownBehavior.Default.
		/// </summary>
		private MultiMonitorDropDownBehavior multiMonitorDropDownBehavior =
			MultiMonitorDropDownBehavior.Default;

		/// <summary>
		/// Starts true for each new manager.
		/// </summary>
		private bool cachedResolvedStyleDirty = true;


		/// <summary>
		/// Nullable, so it has three states: null until a value is assigned, then true or false.
		/// </summary>
		private bool? usePreTouchResolvedStyles;

		#endregion // Other Member Variables

		#endregion // Member Variables

		#region Constructors 
		/// <summary>
		/// Runs once per AppDomain, before the first instance or static member is used. It
		/// subscribes static handlers, so the system event subscriptions keep no manager instance
		/// alive.
		/// </summary>
		static UltraToolbarsManager()
		{
			toolProvider = new ToolProvider();
			SystemEvents.DisplaySettingsChanging += new EventHandler(OnDisplaySettingsChanging);
			SystemEvents.UserPreferenceChanging += new UserPreferenceChangingEventHandler(OnUserPreferenceChanging);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public UltraToolbarsManager() : base()
		{
			// Create a license to keep track of the number of instances
			// that the developer has on the design surface.
			//
			try
			{
				// The 'as' cast leaves license null when the returned license is not an
				// UltraLicense. Only FileNotFoundException is swallowed; any other exception, such
				// as the LicenseException that LicenseManager.Validate throws for an invalid
				// license, propagates out of the constructor.
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraToolbarsManager), this) as UltraLicense;
			}
			catch (FileNotFoundException)
			{
				// It wasn't a licensed control
			}

            // Initialize runs after license validation and before any theme or color scheme
            // handler is attached.
            this.Initialize();

			// These are static events that hold a delegate to this instance, so the instance stays
			// reachable through them until the handlers are removed.
			XPThemes.ThemeChanged += new EventHandler( this.OnThemeChanged );
			// SSP 2/10/05 - NewPDWindows Beta2 Support
			// Handle the ColorScheme change notification.
			//
			Office2007ColorSchemeChangedNotifier.ColorSchemeChanged += new EventHandler( this.OnOffice2007ColorSchemeChanged );
			// The same handler is attached to two sources, so it runs when either one raises its
			// event.
			WindowsVistaColorTable.ColorSchemeChanged += new EventHandler( this.OnOffice2007ColorSchemeChanged );			
		}

        /// <summary>
        /// Constructor.
        /// </summary>
		/// <param name="container">Control so that the component will be added to its container.</param>
		public UltraToolbarsManager(IContainer container): this()
		{
			// By the time this runs, this() has already validated the license and run Initialize.
			// A null container is stored, and the component is then simply not added to anything.
			this.container = container;

			if (this.container != null)
				this.container.Add(this);
		}
		#endregion // Constructors

		#region Events

		//Moe: Due to the nature of the SPECIAL tools and MDI MERGE tools functionality, 
		//for the events of those tools that are derived from the base ToolBase class, the 
		//Tool property in the EventArgs will be ToolbarsManager's master tool instead of the tool
		//that was actually selected. Therefore we will check the MdiMerge and Special properties 
		//first before proceeding to re-fire the event.
		//
		internal void FireEvent(ToolbarEventIds id, EventArgs e)
		{
			// SSP 5/19/03
			// If the customize dialog is up and the user clicks on a tool in the collapsed
			// menu, an exception will get thrown because the tool there has already been 
			// disconnected from the tool manager. So in that case since the customize dialog
			// is up, we will cache the tool manager the DisconnectFromToolbarManager method
			// so that can be used above.
			//
			PopupToolBase quickCustomizeTool = null;
			// Captured before dispatch only for ToolClick, and only while the toolbar with capture
			// has an open quick customize tool; the outer finally then closes that tool's dropdown
			// whether the event was raised, filtered out or threw.
			if ( ToolbarEventIds.ToolClick == id && null != ToolbarWithCapture && null != ToolbarWithCapture.QuickCustomizeTool 
				&& ToolbarWithCapture.QuickCustomizeTool.IsOpen )
				quickCustomizeTool = ToolbarWithCapture.QuickCustomizeTool;


			// Every early return below still passes through the outer finally, so the quick
			// customize close-up and the ToolClick cleanup run even for filtered events.
			try
			{
				// The first matching args type wins. Any other args type sets isToolEventArgs to
				// false and skips all tool-based filtering, so the event goes straight to the
				// EventManager checks.
				ToolBase tool = null;
				bool isToolEventArgs = true;
				if (e is CancelableToolEventArgs)
					tool = ((CancelableToolEventArgs)e).Tool;
				else if (e is ToolEventArgs)
					tool = ((ToolEventArgs)e).Tool;
				else if (e is ToolKeyEventArgs)
					tool = ((ToolKeyEventArgs)e).Tool;
				else if (e is ToolKeyPressEventArgs)
					tool = ((ToolKeyPressEventArgs)e).Tool;
				else
					isToolEventArgs = false;

				// Filtering applies only when the args carry a tool.
				if ( isToolEventArgs )
				{
					// A null tool or a special tool always stops here. A tool with no
					// ToolbarsManager stops here too, except for AfterToolDragEnd, which is still
					// raised after the tool has left its manager.
					if ( null == tool || ( null == tool.ToolbarsManager && ToolbarEventIds.AfterToolDragEnd != id ) || tool.IsSpecialTool )
						return;

					// MDI merge tools never raise events through this path.
					if ( tool.IsMdiMergeTool )
						return;

					// Example: a ToolClick whose tool belongs to child manager C is passed to
					// C.FireEvent only when C is this.ActiveMdiChildManager, and C then applies
					// its own filters. For any other foreign manager the event is dropped.
					// AfterToolDragEnd skips this hand-off and is raised here.
					if ( this != tool.ToolbarsManager && ToolbarEventIds.AfterToolDragEnd != id )
					{
						if ( this.ActiveMdiChildManager == tool.ToolbarsManager )
							tool.ToolbarsManager.FireEvent( id, e );										

						return;
					}
				}

				// EventManager can block the event, for example while events are disabled; a
				// blocked event returns without changing the in-progress count.
				if ( !EventManager.CanFireEvent( id ) )
					return;

				// Ids outside the enum are dropped. A defined id that has no case below still
				// passes this check, still increments and decrements the in-progress count, and
				// raises nothing.
				if ( !Enum.IsDefined( typeof( ToolbarEventIds ), id ) )
					return;

				// The count goes up only after every filter has passed, and the finally pairs each
				// increment with one decrement, so a throwing handler cannot leave the event
				// marked as in progress.
				EventManager.IncrementInProgress( id );
				try
				{
					// Each case casts e with 'as'. If e has a different type than the case
					// expects, the raiser receives null, and the raisers in this document throw
					// ArgumentException on null, so the id and the args type must match.
					switch ( id )
					{
						case ToolbarEventIds.MouseEnterElement:
							// Mouse element events go to the base class raisers rather than a
							// method declared in this document.
							base.OnMouseEnterElement( e as UIElementEventArgs );
							break;
						case ToolbarEventIds.MouseLeaveElement:
							base.OnMouseLeaveElement( e as UIElementEventArgs );
							break;
						case ToolbarEventIds.AfterComponentReset:
							// Cases whose raiser takes a plain EventArgs pass e through uncast, so
							// any non-null args object is accepted.
							this.OnAfterComponentReset( e );
							break;
                        case ToolbarEventIds.AfterCustomizeDialogClosed:
                            this.OnAfterCustomizeDialogClosed(e);
                            break;
						case ToolbarEventIds.AfterToolActivate:
							this.OnAfterToolActivate( e as ToolEventArgs );
							break;
						case ToolbarEventIds.AfterToolCloseup:
							this.OnAfterToolCloseup( e as ToolDropdownEventArgs );
							break;
						case ToolbarEventIds.AfterToolDeactivate:
							this.OnAfterToolDeactivate( e as ToolEventArgs );
							break;
						case ToolbarEventIds.AfterToolbarReset:
							this.OnAfterToolbarReset( e as ToolbarEventArgs );
							break;
						case ToolbarEventIds.BeforeComponentReset:
							this.OnBeforeComponentReset( e as CancelEventArgs );
							break;
						case ToolbarEventIds.BeforeDisplayCustomizeDialog:
							this.OnBeforeDisplayCustomizeDialog( e as BeforeDisplayCustomizeDialogEventArgs );
							break;
						case ToolbarEventIds.BeforeDisplayMoreItemsDialog:
							this.OnBeforeDisplayMoreItemsDialog( e as CancelableToolEventArgs );
							break;
						case ToolbarEventIds.BeforeToolActivate:
							this.OnBeforeToolActivate( e as CancelableToolEventArgs );
							break;
						case ToolbarEventIds.BeforeToolbarListDropdown:
							this.OnBeforeToolbarListDropdown( e as BeforeToolbarListDropdownEventArgs );
							break;
						case ToolbarEventIds.BeforeToolbarReset:
							this.OnBeforeToolbarReset( e as CancelableToolbarEventArgs );
							break;
						case ToolbarEventIds.BeforeToolDropdown:
							this.OnBeforeToolDropdown( e as BeforeToolDropdownEventArgs );
							break;
						case ToolbarEventIds.AfterToolDropdown:
							this.OnAfterToolDropdown( e as ToolDropdownEventArgs );
							break;
						case ToolbarEventIds.ToolbarModified:
							this.OnToolbarModified( e as ToolbarModifiedEventArgs );
							break;
						case ToolbarEventIds.ToolClick:
							this.OnToolClick( e as ToolClickEventArgs );
							break;
						case ToolbarEventIds.ToolDoubleClick:
							this.OnToolDoubleClick( e as ToolEventArgs );
							break;
						case ToolbarEventIds.ToolKeyDown:
							this.OnToolKeyDown( e as ToolKeyEventArgs );
							break;
						case ToolbarEventIds.ToolKeyPress:
							this.OnToolKeyPress( e as ToolKeyPressEventArgs );
							break;
						case ToolbarEventIds.ToolKeyUp:
							this.OnToolKeyUp( e as ToolKeyEventArgs );
							break;
						case ToolbarEventIds.ToolValueChanged:
							this.OnToolValueChanged( e as ToolEventArgs );
							break;
						case ToolbarEventIds.TearawayToolbarCreated:
							this.OnTearawayToolbarCreated( e as TearawayToolbarCreatedEventArgs );
							break;
						case ToolbarEventIds.BeforeTaskPaneToolSelected:
							this.OnBeforeTaskPaneToolSelected( e as BeforeTaskPaneToolSelectedEventArgs );
							break;
						case ToolbarEventIds.AfterTaskPaneToolSelected:
							this.OnAfterTaskPaneToolSelected( e as TaskPaneToolbarEventArgs );
							break;
						case ToolbarEventIds.TaskPaneToolResize:
							this.OnTaskPaneToolResize( e as TaskPaneToolResizeEventArgs );
							break;
						case ToolbarEventIds.BeforeToolDragBegin:
							this.OnBeforeToolDragBegin( e as CancelableToolEventArgs );
							break;
						case ToolbarEventIds.AfterToolDragEnd:
							this.OnAfterToolDragEnd( e as AfterToolDragEventArgs );
							break;
						// AS 3/23/05
						// Needed to support the new BeforeShortcutKeyProcessed event.
						//
						case ToolbarEventIds.BeforeShortcutKeyProcessed:
							// Follows the same pattern as the other cases: e is cast to
							// BeforeShortcutKeyProcessedEventArgs and handed to its raiser.
							this.OnBeforeShortcutKeyProcessed(e as BeforeShortcutKeyProcessedEventArgs);
							break;
						case ToolbarEventIds.BeforeToolEnterEditMode:
							this.OnBeforeToolEnterEditMode( e as BeforeToolEnterEditModeEventArgs );
							break;
						case ToolbarEventIds.AfterToolEnterEditMode:
							this.OnAfterToolEnterEditMode( e as AfterToolEnterEditModeEventArgs );
							break;
						case ToolbarEventIds.BeforeToolExitEditMode:
							this.OnBeforeToolExitEditMode( e as BeforeToolExitEditModeEventArgs );
							break;
						case ToolbarEventIds.AfterToolExitEditMode:
							this.OnAfterToolExitEditMode( e as AfterToolExitEditModeEventArgs );
							break;
						case ToolbarEventIds.ToolEditError:
							this.OnToolEditError( e as ToolEditErrorEventArgs );
							break;
                        case ToolbarEventIds.BeforeRibbonTabSelected:
                            this.OnBeforeRibbonTabSelected(e as BeforeRibbonTabSelectedEventArgs);
							break;

						case ToolbarEventIds.AfterRibbonTabSelected:
							this.OnAfterRibbonTabSelected(e as RibbonTabEventArgs);
							break;
                        case ToolbarEventIds.GalleryToolActiveItemChange:
                            this.OnGalleryToolActiveItemChange(e as GalleryToolItemEventArgs);
                            break;
                        case ToolbarEventIds.GalleryToolFilterChange:
                            this.OnGalleryToolFilterChange(e as GalleryToolFilterChangeEventArgs);
                            break;
                        case ToolbarEventIds.GalleryToolItemClick:
                            this.OnGalleryToolItemClick(e as GalleryToolItemEventArgs);
							break;
						case ToolbarEventIds.AfterApplicationMenuCloseUp:
							// The application menu raisers take plain EventArgs, but they raise
							// the events stored under the FILEMENU keys.
							this.OnAfterApplicationMenuCloseUp( e );
							break;
						case ToolbarEventIds.AfterApplicationMenuDropDown:
							this.OnAfterApplicationMenuDropDown( e );
							break;
						case ToolbarEventIds.BeforeApplicationMenuDropDown:
							this.OnBeforeApplicationMenuDropDown( e as CancelEventArgs );
							break;
						case ToolbarEventIds.QuickAccessToolbarModified:
							this.OnQuickAccessToolbarModified( e as QuickAccessToolbarModifiedEventArgs );
							break;
						case ToolbarEventIds.BeforeRibbonTabDropDown:
							this.OnBeforeRibbonTabDropDown(e as BeforeRibbonTabDropDownEventArgs);
							break;
						case ToolbarEventIds.AfterRibbonTabDropDown:
							this.OnAfterRibbonTabDropDown(e as RibbonTabEventArgs);
							break;
						case ToolbarEventIds.AfterRibbonTabCloseUp:
							this.OnAfterRibbonTabCloseUp(e as RibbonTabEventArgs);
							break;
						case ToolbarEventIds.BeforeRibbonGroupDropDown:
							this.OnBeforeRibbonGroupDropDown(e as BeforeRibbonGroupDropDownEventArgs);
							break;
						case ToolbarEventIds.AfterRibbonGroupDropDown:
							this.OnAfterRibbonGroupDropDown(e as RibbonGroupEventArgs);
							break;
						case ToolbarEventIds.AfterRibbonGroupCloseUp:
							this.OnAfterRibbonGroupCloseUp(e as RibbonGroupEventArgs);
							break;
						case ToolbarEventIds.AfterMiniToolbarHidden:
							this.OnAfterMiniToolbarHidden( e as AfterMiniToolbarHiddenEventArgs );
							break;
						case ToolbarEventIds.AfterMiniToolbarShown:
							this.OnAfterMiniToolbarShown( e as AfterMiniToolbarShownEventArgs );
							break;
						case ToolbarEventIds.BeforeMiniToolbarShown:
							this.OnBeforeMiniToolbarShown( e as BeforeMiniToolbarShownEventArgs );
							break;
						case ToolbarEventIds.AfterNavigation:
							this.OnAfterNavigation( e as AfterNavigationEventArgs );
							break;
						case ToolbarEventIds.BeforeNavigation:
							this.OnBeforeNavigation( e as BeforeNavigationEventArgs );
							break;
                        case ToolbarEventIds.BeforeApplicationMenu2010Displayed:
                            this.OnBeforeApplicationMenu2010Displayed( e as BeforeApplicationMenu2010DisplayedEventArgs );
                            break;
                        case ToolbarEventIds.AfterApplicationMenu2010Displayed:
                            this.OnAfterApplicationMenu2010Displayed( e );
                            break;
                        case ToolbarEventIds.AfterApplicationMenu2010Closed:
                            this.OnAfterApplicationMenu2010Closed( e );
                            break;
                        case ToolbarEventIds.BeforeApplicationMenu2010Closed:
                            this.OnBeforeApplicationMenu2010Closed( e as BeforeApplicationMenu2010ClosedEventArgs );
                            break;
                        case ToolbarEventIds.BeforeRibbonCustomizationDialogDisplayed:
                            this.OnBeforeRibbonCustomizationDialogDisplayed( e as BeforeRibbonCustomizationDialogDisplayedEventArgs );
                            break;
                        case ToolbarEventIds.AfterRibbonCustomizationDialogClosed:
                            this.OnAfterRibbonCustomizationDialogClosed( e as AfterRibbonCustomizationDialogClosedEventArgs );
                            break;
                        case ToolbarEventIds.Restored:
                            this.OnRestored( e );
                            break;
                        case ToolbarEventIds.LoadHelperComplete:
                            this.OnLoadHelperComplete( e );
                            break;
                        case ToolbarEventIds.BeforeAutoHideRibbonDropDown:
                            this.OnBeforeAutoHideRibbonDropDown( e as CancelEventArgs );
                            break;
                        case ToolbarEventIds.AfterAutoHideRibbonDropDown:
                            this.OnAfterAutoHideRibbonDropDown( e );
                            break;
                        case ToolbarEventIds.AfterAutoHideRibbonCloseUp:
                            this.OnAfterAutoHideRibbonCloseUp( e );
                            break;
					}
				}
				finally { EventManager.DecrementInProgress( id ); }
			}
			finally
			{
				// SSP 5/19/03
				//
				if ( null != quickCustomizeTool && !quickCustomizeTool.Disposed && null != quickCustomizeTool.MenuAgent )
				{
					// This will take care of undoing DisconnectFromToolbarManager done in the
					// MenuAgent.CloseDropDown method.
					//
					quickCustomizeTool.MenuAgent.CloseDropDown( false );
				}									

				// SSP 3/14/03 - UWT4
				//
				if ( ToolbarEventIds.ToolClick == id )
				{
					// Runs after every ToolClick that reaches FireEvent, including filtered ones
					// and ones whose handler threw. It clears ribbon item focus, leaves hotkey
					// mode and, if open, closes the ribbon tab popup.
					this.ClearRibbonItemWithFocus();

					this.ExitHotkeyMode();
			

					// The ribbon may be null, so it is checked before its popup state is read.
					if ( null != this.ribbon && this.ribbon.IsTabPopupOpen )
						this.ribbon.TabMenuAgent.CloseDropDown( false );
				}				
			}
		}

        /// <summary>
        /// Raises AfterAutoHideRibbonCloseUp event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterAutoHideRibbonCloseUp( EventArgs e )
        {
            // A null argument raises ArgumentException rather than ArgumentNullException.
            if ( e == null )
                throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

            // Events is an EventHandlerList, whose indexer returns null when no handler was added
            // under this key. Copying the delegate into a local before the null check means a
            // handler removed in between cannot cause a null call.
            EventHandler eh = (EventHandler)this.Events[EVENT_AFTERAUTOHIDERIBBONCLOSEUP];
            if ( eh != null )
                eh( this, e );
        }

        /// <summary>
        /// Raises AfterAutoHideRibbonDropDown event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterAutoHideRibbonDropDown( EventArgs e )
        {
            // Same null check and lookup as the close-up raiser above, but under the dropdown key.
            if ( e == null )
                throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

            EventHandler eh = (EventHandler)this.Events[EVENT_AFTERAUTOHIDERIBBONDROPDOWN];
            if ( eh != null )
                eh( this, e );
        }

        #region OnAfterComponentReset
        /// <summary>
        /// Raises the <see cref="AfterComponentReset"/> event. 
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data. This should not/cannot be null. </param>
        protected virtual void OnAfterComponentReset(EventArgs e)
        {
            // The args object is passed unchanged to every subscriber; nothing is read from it
            // here.
            if (e == null)	
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler handler = (EventHandler)this.Events[EVENT_AFTERCOMPONENTRESET];
            if (handler != null)
                handler(this, e);
        }
        #endregion //OnAfterComponentReset

        #region OnAfterCustomizeDialogClosed
        /// <summary>
        /// Raises the <see cref="AfterCustomizeDialogClosed"/> event. 
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data. This should not/cannot be null. </param>
        protected virtual void OnAfterCustomizeDialogClosed(EventArgs e)
        {
            // Raised with the sender set to this manager, not to the dialog.
            if (e == null)	
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            EventHandler handler = (EventHandler)this.Events[EVENT_AFTERCUSTOMIZEDIALOGCLOSED];
            if (handler != null)
                handler(this, e);
        }
        #endregion //OnAfterCustomizeDialogClosed

        #region OnAfterApplicationMenuCloseUp

        /// <summary>
        /// Raises the <see cref="AfterApplicationMenuCloseUp"/> event. 
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data. This should not/cannot be null. </param>
        protected virtual void OnAfterApplicationMenuCloseUp( EventArgs e )
        {
            if ( e == null )
                throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

            // Raises the event stored under EVENT_AFTERFILEMENUCLOSEUP; anything that adds or
            // removes AfterApplicationMenuCloseUp handlers must use this same key, or the handlers
            // never run.
            EventHandler eh = (EventHandler)this.Events[EVENT_AFTERFILEMENUCLOSEUP];
            if ( eh != null )
                eh( this, e );
        }

        #endregion //OnAfterApplicationMenuCloseUp

        #region OnAfterApplicationMenuDropDown

        /// <summary>
        /// Raises the <see cref="AfterApplicationMenuDropDown"/> event. 
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> containing the event data. This should not/cannot be null. </param>
        protected virtual void OnAfterApplicationMenuDropDown( EventArgs e )
		{
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

			// Looks up EVENT_AFTERFILEMENUDROPDOWN, the key paired with the
			// AfterApplicationMenuDropDown event.
			EventHandler eh = (EventHandler)this.Events[EVENT_AFTERFILEMENUDROPDOWN];
			if ( eh != null )
				eh( this, e );
		}

		#endregion //OnAfterApplicationMenuDropDown	

		#region OnAfterMiniToolbarHidden
		/// <summary>
		/// Raises the <see cref="AfterMiniToolbarHidden"/> event.
		/// </summary>
		/// <param name="e">MiniToolbar hidden event data</param>
		protected virtual void OnAfterMiniToolbarHidden(AfterMiniToolbarHiddenEventArgs e)
		{
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

			// The cast requires that every delegate stored under this key be an
			// AfterMiniToolbarHiddenEventHandler; a delegate of another type there would make it
			// throw InvalidCastException.
			AfterMiniToolbarHiddenEventHandler eh = (AfterMiniToolbarHiddenEventHandler)this.Events[EVENT_AFTERMINITOOLBARHIDDEN];
			if ( eh != null )
				eh( this, e );
		}
		#endregion OnAfterMiniToolbarHidden

		#region OnAfterMiniToolbarShown
		/// <summary>
		/// Raises the <see cref="AfterMiniToolbarShown"/> event.
		/// </summary>
		/// <param name="e">MiniToolbar show event data</param>
		protected virtual void OnAfterMiniToolbarShown(AfterMiniToolbarShownEventArgs e)
		{
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

			// Same pattern, with the delegate type fixed to AfterMiniToolbarShownEventHandler for
			// this key.
			AfterMiniToolbarShownEventHandler eh = (AfterMiniToolbarShownEventHandler)this.Events[EVENT_AFTERMINITOOLBARSHOWN];
			if ( eh != null )
				eh( this, e );
		}
		#endregion OnAfterMiniToolbarShown

		#region OnAfterNavigation
		/// <summary>
		/// Raises the <see cref="AfterNavigation"/> event.
		/// </summary>
		/// <param name="e">Navigation event args</param>
		protected virtual void OnAfterNavigation( AfterNavigationEventArgs e )
		{
			if ( e == null )
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_95" ) );

			// Typed lookup under EVENT_AFTERNAVIGATION; with no subscribers the indexer yields
			// null and nothing is raised, though a null e has already thrown above.
			AfterNavigationEventHandler eh = (AfterNavigationEventHandler)this.Events[EVENT_AFTERNAVIGATION];
			if ( eh != null )
				eh( this, e );
		}
		#endregion OnAfterNavigation

		#endregion // Events
    }
    #endregion // UltraToolbarsManager
}
