/*
 * Carries a toolbars manager's settings through .NET runtime serialization: writing is handed
 * entirely to the manager's SerializationHelper, while reading happens in the private
 * deserialization constructor, which copies each named entry of the SerializationInfo into a
 * matching internal field. The two constructors make two different kinds of instance. One built by
 * the internal constructor holds only the manager and is used to save it. One built by the
 * formatter holds the restored values but no manager, so serializing it again writes nothing. The
 * fields are internal, so code elsewhere in the assembly can read the restored values after
 * deserialization.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.Remoting;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;

    /// <summary>
    /// Being Serializable and implementing ISerializable means a formatter calls GetObjectData when
    /// writing and the private constructor taking SerializationInfo and StreamingContext when
    /// reading, instead of copying fields itself. The class is sealed, so no subclass has to take
    /// part in either step.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced), Serializable]
    public sealed class UltraToolbarsStreamer : ISerializable
    {
        /// <summary>
        /// Object-valued settings such as appearance holders, collections and settings objects
        /// start as null and stay null unless the stream holds an entry for them.
        /// </summary>
        internal Infragistics.Win.AppearanceHolder appearanceHolder;
        internal Infragistics.Win.AppearancesCollection appearances;
        internal Infragistics.Win.DefaultableBoolean alwaysShowMenusExpanded;
        /// <summary>
        /// Field initializers run before the body of either constructor, so a setting with no entry
        /// in the stream keeps this starting value. For example, autoGenerateKeyTips stays true if
        /// "AutoGenerateKeyTips" is absent.
        /// </summary>
        internal bool autoGenerateKeyTips = true;
        internal Infragistics.Win.AppearanceHolder dockAreaAppearanceHolder;
        internal Infragistics.Win.AppearanceHolder dockAreaVerticalAppearanceHolder;
        internal int floatingToolbarFadeDelay;
        internal Infragistics.Win.UltraWinToolbars.FormDisplayStyle formDisplayStyle;
        internal Infragistics.Win.AppearanceHolder horizontalToolbarGrabHandleAppearanceHolder;
        internal int horizontalToolbarGrabHandleWidth;
        /// <summary>
        /// Color.Empty is the starting value here, so a stream without "ImageTransparentColor"
        /// leaves this field as Color.Empty.
        /// </summary>
        internal Color imageTransparentColor = Color.Empty;
        internal bool lockToolbars;
        internal bool mdiMergeable = true;
        internal Infragistics.Win.UltraWinToolbars.MenuAnimationStyle menuAnimationStyle;
        internal Infragistics.Win.UltraWinToolbars.MenuSettings menuSettings;
        internal Infragistics.Win.UltraWinToolbars.MergedToolsCollection mergedTools;
        internal Infragistics.Win.UltraWinToolbars.OptionSetsCollection optionSets;
        private bool office2007UICompatibility = true;
        internal Infragistics.Win.UltraWinToolbars.Ribbon ribbon;
        internal Infragistics.Win.DefaultableBoolean rightAlignedMenus;
        /// <summary>
        /// Starts as RuntimeCustomizationOptions.All, and keeps that value when the stream has no
        /// "RuntimeCustomizationOptions" entry.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions runtimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.All;
        internal bool showFontNamesInFont = true;
        /// <summary>
        /// 0x1388 is 5000 in decimal, and it stays the value when the stream has no
        /// "ShowFullMenusDelay" entry.
        /// </summary>
        internal int showFullMenusDelay = 0x1388;
        internal Infragistics.Win.DefaultableBoolean showMenuShadows;
        internal bool showQuickCustomizeButton = true;
        internal bool showShortcutsInToolTips;
        internal bool showToolTips = true;
        internal Infragistics.Win.UltraWinToolbars.ToolbarStyle style;
        internal Infragistics.Win.UltraWinToolbars.ToolbarsCollection toolbars;
        internal Infragistics.Win.AppearanceHolder verticalToolbarGrabHandleAppearanceHolder;
        internal int verticalToolbarGrabHandleHeight;
        internal Infragistics.Win.UltraWinToolbars.RootToolsCollection tools;
        /// <summary>
        /// Set only by the internal constructor. The deserialization constructor never assigns it,
        /// so it is null on every instance the formatter creates, and GetObjectData relies on that
        /// null check.
        /// </summary>
        private UltraToolbarsManager toolbarsManager;
        internal bool useLargeImagesOnMenu;
        internal bool useLargeImagesOnToolbar;
        internal Infragistics.Win.UltraWinToolbars.ToolbarSettings toolbarSettings;
        internal Infragistics.Win.ToolTipDisplayStyle toolTipDisplayStyle;
        internal Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas transitionAreas;
        internal Infragistics.Win.UltraWinToolbars.MiniToolbar miniToolbar;
        internal Infragistics.Win.UltraWinToolbars.NavigationToolbar navigationToolbar;
        internal Infragistics.Win.DefaultableBoolean touchEnabled;
        internal Infragistics.Win.UltraWinToolbars.ToolSortingPrecedence toolSortingPrecedence;
        internal Infragistics.Win.UltraWinToolbars.ToolNotificationBadgeSettings notificationBadgeSettings;
        internal Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior multiMonitorDropDownBehavior;

        /// <summary>
        /// Builds the saving form of the streamer. All other fields keep their initializer values,
        /// because GetObjectData reads none of them and asks the manager for the data instead.
        /// </summary>
        internal UltraToolbarsStreamer(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;
        }

        /// <summary>
        /// Walks every entry in the stream in the order the SerializationInfo enumerates them and
        /// switches on the entry name. A name with no matching case is skipped without error. If a
        /// name appears twice, the later entry overwrites the earlier one, because each case simply
        /// assigns its field.
        /// </summary>
        private UltraToolbarsStreamer(SerializationInfo info, StreamingContext context)
        {
            // Enumerating the entries, rather than fetching each name directly, means absent names
            // cost nothing and never throw, and the field keeps its initializer value.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "Appearance":
                        // For object-typed settings the fallback argument passed to
                        // DeserializeProperty is null. For value-typed settings, as in later
                        // cases, it is the field's current value.
                        this.appearanceHolder = (Infragistics.Win.AppearanceHolder) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
                        break;
                    case "Appearances":
                        this.appearances = (Infragistics.Win.AppearancesCollection) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearancesCollection), null);
                        break;
                    // A plain bool entry under this name is turned into a DefaultableBoolean: true
                    // gives DefaultableBoolean.True and false gives DefaultableBoolean.False, so
                    // this path never produces DefaultableBoolean.Default. The fallback passed
                    // here is false.
                    case "AlwaysShowFullMenus":
                        this.alwaysShowMenusExpanded = !((bool) Utils.DeserializeProperty(entry, typeof(bool), false)) ? Infragistics.Win.DefaultableBoolean.False : Infragistics.Win.DefaultableBoolean.True;
                        break;
                    // Writes the same field as the "AlwaysShowFullMenus" case, so when both
                    // entries are present, whichever comes later in the enumeration wins. For
                    // example, AlwaysShowFullMenus = true followed by AlwaysShowMenusExpanded =
                    // Default leaves Default. The fallback argument is the field's current value,
                    // which the earlier case may already have set.
                    case "AlwaysShowMenusExpanded":
                        this.alwaysShowMenusExpanded = (Infragistics.Win.DefaultableBoolean) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.DefaultableBoolean), this.alwaysShowMenusExpanded);
                        break;
                    case "DockAreaAppearance":
                        this.dockAreaAppearanceHolder = (Infragistics.Win.AppearanceHolder) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
                        break;
                    case "DockAreaVerticalAppearance":
                        this.dockAreaVerticalAppearanceHolder = (Infragistics.Win.AppearanceHolder) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
                        break;
                    case "FloatingToolbarFadeDelay":
                        // Integer settings pass their current value as the fallback, so for an
                        // absent entry the value matches the field's start.
                        // FloatingToolbarFadeDelay starts at 0, while ShowFullMenusDelay starts at
                        // 5000.
                        this.floatingToolbarFadeDelay = (int) Utils.DeserializeProperty(entry, typeof(int), this.floatingToolbarFadeDelay);
                        break;
                    case "FormDisplayStyle":
                        this.formDisplayStyle = (Infragistics.Win.UltraWinToolbars.FormDisplayStyle) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.FormDisplayStyle), this.formDisplayStyle);
                        break;
                    case "HorizontalToolbarGrabHandleAppearance":
                        this.horizontalToolbarGrabHandleAppearanceHolder = (Infragistics.Win.AppearanceHolder) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
                        break;
                    case "HorizontalToolbarGrabHandleWidth":
                        this.horizontalToolbarGrabHandleWidth = (int) Utils.DeserializeProperty(entry, typeof(int), this.horizontalToolbarGrabHandleWidth);
                        break;
                    case "ImageTransparentColor":
                        // The cast to Color unboxes the returned object, so the value
                        // DeserializeProperty returns for this entry must be a Color for the cast
                        // to succeed.
                        this.imageTransparentColor = (Color) Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor);
                        break;
                    case "LockToolbars":
                        this.lockToolbars = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.lockToolbars);
                        break;
                    case "MdiMergeable":
                        // mdiMergeable starts as true, so the true it holds after this line may
                        // come either from the stream or from the initializer.
                        this.mdiMergeable = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.mdiMergeable);
                        break;
                    case "MenuAnimationStyle":
                        this.menuAnimationStyle = (Infragistics.Win.UltraWinToolbars.MenuAnimationStyle) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.MenuAnimationStyle), this.menuAnimationStyle);
                        break;
                    case "MenuSettings":
                        this.menuSettings = (Infragistics.Win.UltraWinToolbars.MenuSettings) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.MenuSettings), null);
                        break;
                    case "MergedTools":
                        this.mergedTools = (Infragistics.Win.UltraWinToolbars.MergedToolsCollection) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.MergedToolsCollection), null);
                        break;
                    case "OptionSets":
                        this.optionSets = (Infragistics.Win.UltraWinToolbars.OptionSetsCollection) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.OptionSetsCollection), null);
                        break;
                    case "Ribbon":
                        this.ribbon = (Infragistics.Win.UltraWinToolbars.Ribbon) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.Ribbon), null);
                        break;
                    case "RightAlignedMenus":
                        this.rightAlignedMenus = (Infragistics.Win.DefaultableBoolean) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.DefaultableBoolean), this.rightAlignedMenus);
                        break;
                    case "RuntimeCustomizationOptions":
                        // Enum-typed settings are cast straight from the returned object, so the
                        // stored value must unbox to this enum type.
                        this.runtimeCustomizationOptions = (Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions), this.runtimeCustomizationOptions);
                        break;
                    case "ShowFontNamesInFont":
                        this.showFontNamesInFont = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.showFontNamesInFont);
                        break;
                    case "ShowFullMenusDelay":
                        this.showFullMenusDelay = (int) Utils.DeserializeProperty(entry, typeof(int), this.showFullMenusDelay);
                        break;
                    case "ShowMenuShadows":
                        this.showMenuShadows = (Infragistics.Win.DefaultableBoolean) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.DefaultableBoolean), this.showMenuShadows);
                        break;
                    case "ShowQuickCustomizeButton":
                        this.showQuickCustomizeButton = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.showQuickCustomizeButton);
                        break;
                    case "ShowShortcutsInToolTips":
                        this.showShortcutsInToolTips = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.showShortcutsInToolTips);
                        break;
                    case "ShowToolTips":
                        this.showToolTips = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.showToolTips);
                        break;
                    case "Style":
                        this.style = (Infragistics.Win.UltraWinToolbars.ToolbarStyle) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolbarStyle), this.style);
                        break;
                    case "Toolbars":
                        this.toolbars = (Infragistics.Win.UltraWinToolbars.ToolbarsCollection) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolbarsCollection), null);
                        break;
                    case "ToolbarSettings":
                        this.toolbarSettings = (Infragistics.Win.UltraWinToolbars.ToolbarSettings) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolbarSettings), null);
                        break;
                    case "Tools":
                        this.tools = (Infragistics.Win.UltraWinToolbars.RootToolsCollection) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.RootToolsCollection), null);
                        break;
                    case "TouchEnabled":
                        this.touchEnabled = (Infragistics.Win.DefaultableBoolean) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.DefaultableBoolean), this.touchEnabled);
                        break;
                    case "UseLargeImagesOnMenu":
                        this.useLargeImagesOnMenu = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnMenu);
                        break;
                    case "UseLargeImagesOnToolbar":
                        this.useLargeImagesOnToolbar = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.useLargeImagesOnToolbar);
                        break;
                    case "VerticalToolbarGrabHandleAppearance":
                        this.verticalToolbarGrabHandleAppearanceHolder = (Infragistics.Win.AppearanceHolder) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.AppearanceHolder), null);
                        break;
                    case "VerticalToolbarGrabHandleHeight":
                        this.verticalToolbarGrabHandleHeight = (int) Utils.DeserializeProperty(entry, typeof(int), this.verticalToolbarGrabHandleHeight);
                        break;
                    case "ToolTipDisplayStyle":
                        this.toolTipDisplayStyle = (Infragistics.Win.ToolTipDisplayStyle) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.ToolTipDisplayStyle), this.toolTipDisplayStyle);
                        break;
                    case "TransitionAreas":
                        this.transitionAreas = (Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas), this.transitionAreas);
                        break;
                    case "AutoGenerateKeyTips":
                        this.autoGenerateKeyTips = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.autoGenerateKeyTips);
                        break;
                    case "Office2007UICompatibility":
                        // Unlike the others, this field is private, so only code inside this class
                        // can reach the value restored here.
                        this.office2007UICompatibility = (bool) Utils.DeserializeProperty(entry, typeof(bool), this.office2007UICompatibility);
                        break;
                    case "MiniToolbar":
                        // The fallback passed here is the field's current value rather than a
                        // literal null. At this point that value is null unless an earlier
                        // "MiniToolbar" entry in the same stream already set it.
                        this.miniToolbar = (Infragistics.Win.UltraWinToolbars.MiniToolbar) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.MiniToolbar), this.miniToolbar);
                        break;
                    case "NavigationToolbar":
                        this.navigationToolbar = (Infragistics.Win.UltraWinToolbars.NavigationToolbar) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.NavigationToolbar), this.navigationToolbar);
                        break;
                    case "ToolSortingPrecedence":
                        this.toolSortingPrecedence = (Infragistics.Win.UltraWinToolbars.ToolSortingPrecedence) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolSortingPrecedence), this.toolSortingPrecedence);
                        break;
                    case "NotificationBadgeSettings":
                        // Like MiniToolbar and NavigationToolbar, this object setting passes the
                        // field's current value as the fallback instead of null.
                        this.notificationBadgeSettings = (Infragistics.Win.UltraWinToolbars.ToolNotificationBadgeSettings) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.ToolNotificationBadgeSettings), this.notificationBadgeSettings);
                        break;
                    case "MultiMonitorDropDownBehavior":
                        this.multiMonitorDropDownBehavior = (Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior) Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior), this.multiMonitorDropDownBehavior);
                        break;
                }
            }
        }

        /// <summary>
        /// The LinkDemand requires any caller linking directly to this method to hold the
        /// SerializationFormatter permission. It is checked when the call is bound, not on each
        /// call.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the saving form of the streamer has a manager. A streamer built by
            // deserialization has a null manager and so adds nothing to the SerializationInfo.
            if (this.toolbarsManager != null)
            {
                // The manager writes all the entries. For a value to survive a round trip, the
                // name the manager writes must match one of the case labels in the deserialization
                // constructor; any other name is skipped on read.
                this.toolbarsManager.SerializationHelper(info, context);
            }
        }
    }
}
