using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;

namespace Infragistics.Win.UltraWinToolbars
{
    [System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Infragistics.Shared.ProductLicense("UltraToolbarsManager")]
    [System.Drawing.ToolboxBitmap(typeof(UltraToolbarsManager), "ToolboxBitmaps.CLR2.UltraToolbarsManager.png")]
    [System.ComponentModel.ToolboxItemFilter("System.Windows.Forms", System.ComponentModel.ToolboxItemFilterType.Allow)]
    [System.ComponentModel.Designer("Infragistics.Win.UltraWinToolbars.Design.UltraToolbarsManagerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [System.ComponentModel.DefaultProperty("DockWithinContainer")]
    [System.ComponentModel.DefaultEvent("ToolClick")]
    [System.ComponentModel.ProvideProperty("ContextMenuUltra", typeof(System.ComponentModel.Component))]
    [System.ComponentModel.PropertyTab(typeof(Infragistics.Win.UltraWinToolbars.Design.SelectedObjectPropertyTab), System.ComponentModel.PropertyTabScope.Component)]
    [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager")]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("Infragistics.Win.UltraWinToolbars.UltraToolbarsManagerCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
        Infragistics.Shared.IUltraLicensedComponent,
        System.ComponentModel.ISupportInitialize,
        IToolsCollectionOwner,
        System.ComponentModel.IExtenderProvider,
        System.Windows.Forms.IMessageFilter,
        IImageListProvider,
        IPopupItemProvider,
        IToolbarsManager,
        Infragistics.Shared.Serialization.ICodeDomSerializableEX,
        Infragistics.Shared.Serialization.ICodeDomSerializable,
        IValidatorClient,
        System.Configuration.IPersistComponentSettings,
        IHandleUserPreferenceChanged,
        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        private SaveSettingsFormat saveSettingsFormat;
        private System.Windows.Forms.FormWindowState cachedFormWindowState;
        private System.Windows.Forms.FormWindowState cachedMdiChildWindowState;
        private IntPtr cachedParentMenu;
        private static MouseHookEventHandler mouseHookDelegate;
        private static MouseHookManager mouseHookManager;
        internal static System.Drawing.Font FloatingCaptionFont;
        private int floatingCaptionFontTextHeight;
        private Infragistics.Shared.UltraLicense license;
        private System.Drawing.Image[] cachedBitmaps;
        private Stream[] cachedBitmapStreams;
        private System.Collections.Hashtable contextMenuUltras;
        private bool contextMenuShiftF10KeyPending;
        private bool initializing;
        private bool hookedIntoComponentChangeService;
        private bool lockToolbars;
        private bool showQuickCustomizeButton;
        private bool showShortcutsInToolTips;
        private bool showToolTips;
        private bool useLargeImagesOnMenu;
        private bool useLargeImagesOnToolbar;
        private bool customizing;
        private bool showingFloatingWindows;
        private bool hideNonRecentlyUsedItems;
        private bool allowToolbarCaptureRelease;
        private DefaultableBoolean alwaysShowMenusExpanded;
        private bool immediateToolTipDisplayMode;
        private bool showFontNamesInFont;
        private bool messageFilterActive;
        private bool altKeyPending;
        private bool menuAnimationEnabled;
        private bool editorWantedLastKeyDown;
        private bool inOnActivationChanged;
        private bool hideToolbars;
        private bool processingSysCommand;
        private bool lastHideToolbarsSetting;
        private bool mdiMergeable;
        private bool hasBeenMergedAtLeastOnce;
        private bool formEventsAlreadyHooked;
        private bool loading;
        private bool dockAreaToolbarsInitialized;
        private bool leftButtonDownOnMenuItem;
        private System.Windows.Forms.Timer floatingToolbarFadeTimer;
        private DefaultableBoolean showMenuShadows;
        private int floatingToolbarFadeDelay;
        private int showFullMenusDelay;
        private int settingsSequence;
        private System.Drawing.Size imageSizeLarge;
        private System.Drawing.Size imageSizeSmall;
        private System.ComponentModel.IContainer container;
        private AppearanceHolder appearanceHolder;
        private AppearancesCollection appearances;
        private AppearanceHolder dockAreaAppearanceHolder;
        private AppearanceHolder dockAreaVerticalAppearanceHolder;
        private EditorOwner editorOwner;
        private ToolbarsEventManager eventManager;
        private RootToolsCollection tools;
        private MergedToolsCollection mergedTools;
        private ToolbarsCollection toolbars;
        private ToolBase toolBeingEdited;
        private UltraToolbar toolbarBeingDragged;
        private object toolOwnerWithCapture;
        private FormDisplayStyle formDisplayStyle;
        private System.Drawing.Point toolbarCapturePoint;
        private System.Drawing.Point originalCapturePoint;
        private System.Drawing.Point toolbarDragOffset;
        private System.Drawing.Point toolbarLastDragPoint;
        private bool toolbarDragTypeFourWay;
        private bool toolbarDragTypePending;
        private bool toolbarDragStartDragEventFired;
        private FloatingToolbarWindowBase floatingWindowBeingDragged;
        private OptionSetsCollection optionSets;
        private System.Windows.Forms.Control dockWithinContainer;
        private System.Collections.Generic.List<FloatingToolbarWindowBase> floatingWindows;
        private System.Collections.Generic.List<PopupControlBase> popupControls;
        private UltraToolbarsDockArea[] dockAreas;
        private MenuSettings menuSettings;
        private ToolbarSettings toolbarSettings;
        private ToolbarStyle style;
        private ToolbarStyle cachedResolvedStyle;
        private ToolBase activeTool;
        private ToolBase toolBeingCustomized;
        private MenuItemBase menuItemBeingCustomized;
        private ToolbarListMenuAgent toolbarListMenuAgent;
        private EditorWithText textEditor;
        private EditorWithCombo editorWithCombo;
        private FontNameEditor fontEditor;
        private System.Windows.Forms.ImageList imageListSmall;
        private System.Windows.Forms.ImageList imageListLarge;
        private MenuAnimationStyle menuAnimationStyle;
        private System.Drawing.Color imageTransparentColor;
        private PopupManager popupManager;
        private PopupMenuMetrics metrics;
        private UltraToolbarsManager mdiParentManager;
        private UltraToolbarsManager activeMdiChildManager;
        private UltraToolbarsManager newMdiChildInitializing;
        private object mdiClientSubClasser;
        private object formSubClasser;
        private bool regionSet;
        private bool isApplicationActive;
        private object mdiParentSubClasser;
        private bool setRedrawPending;
        internal ToolTip toolTip;
        private System.Windows.Forms.Timer toolTipDisplayModeDelayTimer;
        private System.Windows.Forms.Form nonManagedActiveMdiChildForm;
        private Random randomNumber;
        private TearawayToolBase tearawayBeingDragged;
        private SystemMenuTool systemMenu;
        private System.Drawing.Image systemMenuImage;
        private Stream systemMenuImageStream;
        private System.Drawing.Point tearawayCapturePoint;
        private System.Drawing.Point tearawayDragOffset;
        private System.Drawing.Rectangle tearawayDragThreshholdRect;
        private bool tearawayDragIsPending;
        private UltraToolbarBase holdToolbarWithCapture;
        private DropdownCloseupManager dropdownCloseupManager;
        private Infragistics.Win.UltraWinToolbars.Design.IToolbarCustomizer customizeDialog;
        private System.Windows.Forms.Cursor customizeToolCopyCursor;
        private System.Windows.Forms.Cursor customizeToolMoveCursor;
        private System.Windows.Forms.Cursor customizeToolNoDropCursor;
        private System.Windows.Forms.Cursor customizeToolResizeCursorEW;
        private System.Windows.Forms.Cursor customizeToolResizeCursorNS;
        private ToolBase toolBeingDragged;
        private System.Drawing.Point toolCapturePoint;
        private bool toolDragIsPending;
        private ToolDragPointInfo toolDragPointInfo;
        private ToolBase toolBeingResized;
        private System.Drawing.Rectangle toolResizeLastRect;
        private System.Drawing.Rectangle toolResizeInitialRect;
        private ToolResizeEdges toolResizeInitialEdge;
        private bool customizeDialogHasCapture;
        private System.Collections.Generic.List<ToolBase> cachedTools;
        private int cachedToolsVersion;
        private bool designerHostTransactionCloseHooked;
        private System.Drawing.Font menuFont;
        private UserPreferenceChangedTracker userPreferenceChangedTracker;
        private System.Windows.Forms.Form onParentChangedForm;
        private int holdToolbarTargetPositionInDockRow;
        private bool containerSetOnAncestorForm;
        private bool designModeBeginInitCalled;
        private bool hasInheritedToolbars;
        private bool hasInheritedTools;
        private bool hasInheritedOptionSets;
        private bool formLoadProcessingDone;
        private System.Drawing.Image menuExpandButton2003;
        private DefaultableBoolean rightAlignedMenus;
        private static System.Collections.Hashtable toolTypes;
        private static ToolProvider toolProvider;
        private bool isUnhidingTearawayDropdown;
        private System.Windows.Forms.Form hookedActiveMdiChild;
        private System.Windows.Forms.Form activeOwnedForm;
        private bool isInMdiChildActivate;
        internal const System.Windows.Forms.ControlStyles DoubleBufferControlStyle = System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer;
        private bool isCustomizerToolbarManager;
        private Infragistics.Win.UltraWinToolbars.Design.QuickToolCustomizer quickToolCustomizer;
        private bool inOnDragToolBegin;
        private System.Drawing.Drawing2D.Blend gradientBlend;
        private System.Drawing.Drawing2D.Blend checkColumnGradientBlend;
        internal const int DesignerFlagInPlaceDesigner = 1;
        private int designerFlags;
        private RuntimeCustomizationOptions runtimeCustomizationOptions;
        private bool waitingToSendToolbarDragStart;
        private bool saveSettings;
        private string settingsKey;
        private UltraToolbarsManagerApplicationSettings settings;
        private int lastGlassExtensionHeight;
        private System.Collections.Hashtable toolbarPagerControlsList;
        private bool isInOnDragToolbarMove;
        private UltraTaskPaneToolbar lastActiveTaskPane;
        private bool isInDirtyChildElements;
        private bool isMergingMdiChild;
        private System.Windows.Forms.ContainerControl hookedContainerControl;
        private System.Windows.Forms.Form hookedMdiParent;
        private System.Windows.Forms.UserControl hookedUserControl;
        private System.Windows.Forms.Form hookedEndInitForm;
        private WmPaintEvents mdiParentInvalidateFlags;
        private object editorOriginalValue;
        private bool isForceExitRequested;
        private bool isInBeforeExitEditMode;
        private bool isShowingMessageBox;
        private IntPtr lastRestoredParentMenu;
        private bool isToolExitingEditMode;
        private bool isDisposed;
        private int verticalToolbarGrabHandleHeight;
        private int horizontalToolbarGrabHandleWidth;
        private AppearanceHolder verticalToolbarGrabHandleAppearanceHolder;
        private AppearanceHolder horizontalToolbarGrabHandleAppearanceHolder;
        private int loadVersion;
        private Ribbon ribbon;
        private WeakReference activeControlBeforeEditMode;
        private int lastNCHitTestCode;
        private System.Drawing.Region topLeftCornerRegionCache;
        private System.Drawing.Point topLeftCornerLocationCache;
        private ToolTipDisplayStyle toolTipDisplayStyle;
        private FormDisplayStyle currentFormDisplayStyle;
        private WeakReference formDisplayStyleForm;
        private Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager;
        private System.Drawing.Size newToolbarButtonSize;
        private System.Drawing.Size showRibbonButtonSize;
        private System.Drawing.Size newRibbonGroupButtonSize;
        private System.Drawing.Size designMiniToolbarButtonSize;
        private System.Drawing.Size toggleOffice2007UICompatibiltySize;
        private int toolMetricsVersion;
        private int toolLayoutVersion;
        private bool lastIsFormActive;
        private SystemMenuTool captionSystemMenu;
        private System.Drawing.Image captionSystemMenuImage;
        private Stream captionSystemMenuStream;
        private bool forceDrawCaptionAsActive;
        private bool hasMdiParentManagerBeenSet;
        private bool isCaptionSystemMenuDirty;
        private ToolbarFormBorderStyle currentToolbarFormBorderStyle;
        private ToolbarTransitionAreas transitionAreas;
        private static TransitionSettings defaultTransitionSettings;
        internal const bool DefaultAutoGenerateKeyTips = true;
        private bool autoGenerateKeyTips;
        internal const bool DefaultOffice2007UICompatibility = true;
        private bool office2007UICompatibility;
        private bool isDisposing;
        private bool forceStandardDisplayStyle;
        private bool hideKeyTipsOnF10KeyUp;
        private MiniToolbar miniToolbar;
        private MiniToolbarDesigner miniToolbarDesigner;
        private bool haveExtendedGlass;
        private bool isInitialGlassExtension;
        private FormDisplayStyle initialFormDisplayStyle;
        private MdiParentMainMenuBar mdiParentMainMenuBar;
        private bool isInResize;
        private Type dockWithinContainerBaseType;
        private bool deserializedObjectsNeedToBeHookedUp;
        private ToolBase toolEnteringEditMode;
        private bool activatingFormInReparent;
        private bool isEnabled;
        private NavigationToolbar navigationToolbar;
        private bool isGlassSupported;
        private Infragistics.Win.UltraWinToolbars.Design.IToolbarCustomizer customizeDialogBeingExited;
        private System.Collections.Generic.Dictionary<System.Windows.Forms.Form, object> maximizedMdiChildren;
        private bool hotkeyModeExitPendinForLeftClick;
        private bool isInHotkeyMode;
        private static bool? menuAccessKeysUnderlinedCache;
        private bool remainInHotkeyModeOnAltKeyUp;
        private bool delayedRefreshGlassRequired;
        private ToolBase toolForcedToDrawAsActive;
        private KeyDownInfo currentKeyDownInfo;
        [ThreadStatic]
        private static DeadKeyInfo previousDeadKeyInfo;
        private bool isInitializingDockAreasAfterBecommingInactiveMdiChild;
        private bool preventSettingRoundedFormRegion;
        private System.Windows.Forms.FormWindowState captionSystemMenuCachedWindowState;
        private bool isActiveMdiChildManagerChanging;
        private bool onManagerAddedAfterLoadCallPending;
        private BackStageMenuMetrics backStageMenuMetrics;
        private BackStageNavigationMenuMetrics backStageNavigationMenuMetrics;
        internal MemoryStream restorePointStream;
        private bool forceControlNameToExtraSharedProps;
        private bool ribbonCustomizationInProgress;
        private bool hasBeenRibbonCustomized;
        private FormGlowManager glowManager;
        private static readonly System.Drawing.Size DefaultImageSizeSmall;
        private static readonly System.Drawing.Size DefaultImageSizeLarge;
        private static readonly System.Drawing.Size DefaultImageSizeTouchSmall;
        private static readonly System.Drawing.Size DefaultImageSizeTouchLarge;
        private System.Windows.Forms.ImageList imageListTouchLarge;
        private System.Windows.Forms.ImageList imageListTouchSmall;
        private System.Drawing.Size imageSizeTouchLarge;
        private System.Drawing.Size imageSizeTouchSmall;
        private System.Drawing.Size resolvedImageTouchSizeLarge;
        private System.Drawing.Size resolvedImageTouchSizeSmall;
        private DefaultableBoolean touchEnabled;
        private DefaultableBoolean cachedTouchProviderTouchEnabled;
        private DefaultableBoolean gesturesEnabled;
        private ToolSortingPrecedence toolSortingPrecedence;
        private ToolNotificationBadgeSettings notificationBadgeSettings;
        private MultiMonitorDropDownBehavior multiMonitorDropDownBehavior;
        [ThreadStatic]
        private static bool usingBinaryFormat;
        private bool cachedResolvedStyleDirty;
        internal static readonly string DOCK_AREA_NAME_SUFFIX;
        internal const string REG_KEY = "Software\\Infragistics\\UltraWinToolbars";
        internal static readonly Guid BUTTON_TOOLID;
        internal static readonly Guid COMBOBOX_TOOLID;
        internal static readonly Guid CONTROLCONTAINER_TOOLID;
        internal static readonly Guid FONTLIST_TOOLID;
        internal static readonly Guid LABEL_TOOLID;
        internal static readonly Guid LIST_TOOLID;
        internal static readonly Guid MDIWINDOWLIST_TOOLID;
        internal static readonly Guid POPUPCOLORLIST_TOOLID;
        internal static readonly Guid POPUPCONTROLCONTAINER_TOOLID;
        internal static readonly Guid POPUPMENU_TOOLID;
        internal static readonly Guid STATEBUTTON_TOOLID;
        internal static readonly Guid TEXTBOX_TOOLID;
        internal static readonly Guid TASKPANE_TOOLID;
        internal static readonly Guid PROGRESSBAR_TOOLID;
        internal static readonly Guid MASKEDEDIT_TOOLID;
        internal static readonly Guid POPUPGALLERY_TOOLID;
        internal static readonly System.Drawing.Color defaultImageTransparentColor;
        internal const AppearancePropFlags BackgroundProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackColorAlpha | AppearancePropFlags.BackColorDisabled | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackColorDisabled2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientAlignment;
        internal const AppearancePropFlags ImageBackgroundProps = AppearancePropFlags.AllImageBackgroundProps;
        internal const int ImageShadowSpace = 2;
        private static readonly object EVENT_AFTERCOMPONENTRESET;
        private static readonly object EVENT_AFTERCUSTOMIZEDIALOGCLOSED;
        private static readonly object EVENT_AFTERTOOLACTIVATE;
        private static readonly object EVENT_AFTERTOOLCLOSEUP;
        private static readonly object EVENT_AFTERTOOLDROPDOWN;
        private static readonly object EVENT_AFTERTOOLDEACTIVATE;
        private static readonly object EVENT_AFTERTOOLBARRESET;
        private static readonly object EVENT_BEFORECOMPONENTRESET;
        private static readonly object EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG;
        private static readonly object EVENT_BEFOREDISPLAYMOREITEMSDIALOG;
        private static readonly object EVENT_BEFORETOOLACTIVATE;
        private static readonly object EVENT_BEFORETOOLBARLISTDROPDOWN;
        private static readonly object EVENT_BEFORETOOLBARRESET;
        private static readonly object EVENT_BEFORETOOLDROPDOWN;
        private static readonly object EVENT_TEARAWAYTOOLBARCREATED;
        private static readonly object EVENT_TOOLBARMODIFIED;
        private static readonly object EVENT_TOOLCLICK;
        private static readonly object EVENT_TOOLDOUBLECLICK;
        private static readonly object EVENT_TOOLKEYDOWN;
        private static readonly object EVENT_TOOLKEYPRESS;
        private static readonly object EVENT_TOOLKEYUP;
        private static readonly object EVENT_TOOLVALUECHANGED;
        private static readonly object EVENT_BEFORETASKPANETOOLSELECTED;
        private static readonly object EVENT_AFTERTASKPANETOOLSELECTED;
        private static readonly object EVENT_TASKPANETOOLRESIZE;
        private static readonly object EVENT_BEFORETOOLDRAGBEGIN;
        private static readonly object EVENT_AFTERTOOLDRAGEND;
        private static readonly object EVENT_BEFORESHORTCUTKEYPROCESSED;
        private static readonly object EVENT_BEFORETOOLENTEREDITMODE;
        private static readonly object EVENT_AFTERTOOLENTEREDITMODE;
        private static readonly object EVENT_BEFORETOOLEXITEDITMODE;
        private static readonly object EVENT_AFTERTOOLEXITEDITMODE;
        private static readonly object EVENT_TOOLEDITERROR;
        private static readonly object EVENT_BEFORERIBBONTABSELECTED;
        private static readonly object EVENT_AFTERRIBBONTABSELECTED;
        private static readonly object EVENT_GALLERYTOOLACTIVEITEMCHANGE;
        private static readonly object EVENT_GALLERYTOOLFILTERCHANGE;
        private static readonly object EVENT_GALLERYTOOLITEMCLICK;
        private static readonly object EVENT_AFTERFILEMENUCLOSEUP;
        private static readonly object EVENT_AFTERFILEMENUDROPDOWN;
        private static readonly object EVENT_BEFOREFILEMENUDROPDOWN;
        private static readonly object EVENT_FORMACTIVATIONCHANGED;
        private static readonly object EVENT_FORMDISPLAYSTYLECHANGED;
        private static readonly object EVENT_DISPOSED;
        private static readonly object EVENT_QUICKACCESSTOOLBARMODIFIED;
        private static readonly object EVENT_AFTERRIBBONTABCLOSEUP;
        private static readonly object EVENT_AFTERRIBBONTABDROPDOWN;
        private static readonly object EVENT_BEFORERIBBONTABDROPDOWN;
        private static readonly object EVENT_AFTERRIBBONGROUPCLOSEUP;
        private static readonly object EVENT_AFTERRIBBONGROUPDROPDOWN;
        private static readonly object EVENT_BEFORERIBBONGROUPDROPDOWN;
        private static readonly object EVENT_TOOLBARFORMBORDERSTYLECHANGED;
        private static readonly object EVENT_AFTERMINITOOLBARHIDDEN;
        private static readonly object EVENT_AFTERMINITOOLBARSHOWN;
        private static readonly object EVENT_BEFOREMINITOOLBARSHOWN;
        private static readonly object EVENT_AFTERNAVIGATION;
        private static readonly object EVENT_BEFORENAVIGATION;
        private static readonly object EVENT_AFTERAPPLICATIONMENU2010CLOSED;
        private static readonly object EVENT_AFTERAPPLICATIONMENU2010DISPLAYED;
        private static readonly object EVENT_BEFOREAPPLICATIONMENU2010DISPLAYED;
        private static readonly object EVENT_BEFOREAPPLICATIONMENU2010CLOSED;
        private static readonly object EVENT_ACTIVECONTENTTOOLOPENED;
        private static readonly object EVENT_BEFORERIBBONCUSTOMIZATIONDIALOGDISPLAYED;
        private static readonly object EVENT_AFTERRIBBONCUSTOMIZATIONDIALOGCLOSED;
        private static readonly object EVENT_RESTORED;
        private static readonly object EVENT_LOADHELPERCOMPLETE;
        private static readonly object EVENT_AFTERAUTOHIDERIBBONCLOSEUP;
        private static readonly object EVENT_AFTERAUTOHIDERIBBONDROPDOWN;
        private static readonly object EVENT_BEFOREAUTOHIDERIBBONDROPDOWN;
        internal const int DefaultFloatingToolBarPadding = 0;
        internal const int FloatingToolbarBorderWidthOuter = 2;
        internal const int FloatingToolbarBorderWidthInner = 1;
        private bool updatingFormRegion;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private Infragistics.Shared.SubObjectPropChangeEventHandler childToolbarPropChangeHandler;
        private NativeWindowMethods.HookProc hookCallBack;
        private IntPtr hookHandle;
        private static readonly object HookSyncObject;

        private bool LoadComponentSettingsFromXmlHelper()
        {
            bool loaded = false;
            string xmlData = Settings.XmlData;
            if (xmlData != null && xmlData.Length != 0)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(xmlData);
                    writer.Flush();
                    stream.Position = 0L;
                    try
                    {
                        LoadFromXml(stream);
                        loaded = true;
                    }
                    catch
                    {
                    }
                }
            }
            return loaded;
        }

        public void LoadFromXml(Stream stream)
        {
            LoadFromXmlHelper(stream);
        }

        public void LoadFromXml(string filename)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                LoadFromXmlHelper(fileStream);
            }
        }

        private void LoadFromXmlHelper(Stream stream)
        {
            SoapFormatter soapFormatter = new SoapFormatter();
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            UsingBinaryFormat = false;
            LoadHelper(stream, formatter);
        }

        private void SaveComponentSettingsAsXmlHelper(MemoryStream ms)
        {
            SaveAsXml(ms, true);
            ms.Position = 0L;
            StreamReader reader = new StreamReader(ms);
            Settings.XmlData = reader.ReadToEnd();
            Settings.Save();
        }

        public void SaveAsXml(Stream stream, bool saveCustomizations)
        {
            SaveAsXmlHelper(stream, saveCustomizations);
        }

        public void SaveAsXml(string filename, bool saveCustomizations)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                SaveAsXmlHelper(fileStream, saveCustomizations);
            }
        }

        private void SaveAsXmlHelper(Stream stream, bool saveCustomizations)
        {
            UsingBinaryFormat = false;
            SoapFormatter soapFormatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence, saveCustomizations));
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            SaveHelper(stream, formatter);
        }

        [System.ComponentModel.DefaultValue(Infragistics.Win.SaveSettingsFormat.Binary)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_P_SaveSettingsFormat")]
        [Infragistics.Shared.LocalizedCategory("LC_Serialization")]
        public SaveSettingsFormat SaveSettingsFormat
        {
            get { return saveSettingsFormat; }
            set { saveSettingsFormat = value; }
        }

        internal static bool UsingBinaryFormat
        {
            get { return usingBinaryFormat; }
            private set { usingBinaryFormat = value; }
        }

        internal static event MouseHookEventHandler MouseHook
        {
            add
            {
                lock (typeof(DropDownManager))
                {
                    if (mouseHookDelegate == null)
                        mouseHookDelegate = value;
                    else
                        mouseHookDelegate += value;

                    if (mouseHookManager == null)
                        mouseHookManager = new MouseHookManager();

                    mouseHookManager.SetHook();
                }
            }
            remove
            {
                lock (typeof(DropDownManager))
                {
                    if (mouseHookDelegate != null)
                        mouseHookDelegate -= value;

                    if (mouseHookDelegate == null && mouseHookManager != null)
                        mouseHookManager.ReleaseHook();
                }
            }
        }

        internal static System.Windows.Forms.Control GetActiveControl(System.Windows.Forms.Form form)
        {
            if (form == null)
                return null;

            System.Windows.Forms.Control current = form;
            while (current is System.Windows.Forms.IContainerControl)
            {
                System.Windows.Forms.Control next = ((System.Windows.Forms.IContainerControl)current).ActiveControl;
                if (next == null)
                    break;
                current = next;
            }
            return current;
        }
    }
}
