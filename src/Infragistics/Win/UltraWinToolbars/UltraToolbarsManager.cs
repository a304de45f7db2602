/*
 * Holds the toolbars manager's state fields and its XML persistence path. The public LoadFromXml
 * and SaveAsXml overloads take either a stream or a file name and funnel into private helpers.
 * Each helper builds a SoapFormatter with simple assembly naming, clears the per-thread
 * UsingBinaryFormat flag, and hands off to LoadHelper or SaveHelper. The component-settings
 * helpers move data between those routines and the Settings.XmlData string through rewound memory
 * streams. A static MouseHook event shares one hook manager across all subscribers, and
 * GetActiveControl walks nested containers down to the innermost focused control.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;

namespace Infragistics.Win.UltraWinToolbars
{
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
        /// <summary>
        /// Backing store for the SaveSettingsFormat property below. The property only reads and
        /// writes this field and does no other work.
        /// </summary>
        private SaveSettingsFormat saveSettingsFormat;
        private System.Windows.Forms.FormWindowState cachedFormWindowState;
        private System.Windows.Forms.FormWindowState cachedMdiChildWindowState;
        private int floatingCaptionFontTextHeight;
        private Infragistics.Shared.UltraLicense license;
        /// <summary>
        /// Untyped Hashtable, so keys and values are plain objects and callers must cast whatever
        /// they read back.
        /// </summary>
        private System.Collections.Hashtable contextMenuUltras;
        private bool contextMenuShiftF10KeyPending;
        private bool initializing;
        private bool hookedIntoComponentChangeService;
        private bool lockToolbars;
        private bool showShortcutsInToolTips;
        private bool useLargeImagesOnMenu;
        private bool useLargeImagesOnToolbar;
        private bool customizing;
        private bool showingFloatingWindows;
        private DefaultableBoolean alwaysShowMenusExpanded;
        private bool immediateToolTipDisplayMode;
        private bool messageFilterActive;
        private bool altKeyPending;
        private bool editorWantedLastKeyDown;
        private bool inOnActivationChanged;
        private bool hideToolbars;
        private bool processingSysCommand;
        private bool lastHideToolbarsSetting;
        private bool hasBeenMergedAtLeastOnce;
        private bool formEventsAlreadyHooked;
        private bool loading;
        private bool dockAreaToolbarsInitialized;
        private bool leftButtonDownOnMenuItem;
        private System.Windows.Forms.Timer floatingToolbarFadeTimer;
        private DefaultableBoolean showMenuShadows;
        private int floatingToolbarFadeDelay;
        private int settingsSequence;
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
        private bool toolbarDragTypeFourWay;
        private bool toolbarDragTypePending;
        private bool toolbarDragStartDragEventFired;
        private FloatingToolbarWindowBase floatingWindowBeingDragged;
        private OptionSetsCollection optionSets;
        private System.Windows.Forms.Control dockWithinContainer;
        private System.Collections.Generic.List<FloatingToolbarWindowBase> floatingWindows;
        private System.Collections.Generic.List<PopupControlBase> popupControls;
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
        private TearawayToolBase tearawayBeingDragged;
        private SystemMenuTool systemMenu;
        private System.Drawing.Image systemMenuImage;
        private Stream systemMenuImageStream;
        private UltraToolbarBase holdToolbarWithCapture;
        private DropdownCloseupManager dropdownCloseupManager;
        private Infragistics.Win.UltraWinToolbars.Design.IToolbarCustomizer customizeDialog;
        private System.Windows.Forms.Cursor customizeToolCopyCursor;
        private System.Windows.Forms.Cursor customizeToolMoveCursor;
        private System.Windows.Forms.Cursor customizeToolNoDropCursor;
        private System.Windows.Forms.Cursor customizeToolResizeCursorEW;
        private System.Windows.Forms.Cursor customizeToolResizeCursorNS;
        private ToolBase toolBeingDragged;
        private ToolDragPointInfo toolDragPointInfo;
        private ToolBase toolBeingResized;
        private ToolResizeEdges toolResizeInitialEdge;
        private bool customizeDialogHasCapture;
        private System.Collections.Generic.List<ToolBase> cachedTools;
        private bool designerHostTransactionCloseHooked;
        private System.Drawing.Font menuFont;
        private UserPreferenceChangedTracker userPreferenceChangedTracker;
        private System.Windows.Forms.Form onParentChangedForm;
        private bool containerSetOnAncestorForm;
        private bool designModeBeginInitCalled;
        private bool hasInheritedToolbars;
        private bool hasInheritedTools;
        private bool hasInheritedOptionSets;
        private bool formLoadProcessingDone;
        private System.Drawing.Image menuExpandButton2003;
        private DefaultableBoolean rightAlignedMenus;
        private bool isUnhidingTearawayDropdown;
        private System.Windows.Forms.Form hookedActiveMdiChild;
        private System.Windows.Forms.Form activeOwnedForm;
        private bool isInMdiChildActivate;
        /// <summary>
        /// Control style that this class exposes as a constant, set to OptimizedDoubleBuffer.
        /// </summary>
        internal const System.Windows.Forms.ControlStyles DoubleBufferControlStyle = System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer;
        private bool isCustomizerToolbarManager;
        private Infragistics.Win.UltraWinToolbars.Design.QuickToolCustomizer quickToolCustomizer;
        private bool inOnDragToolBegin;
        private System.Drawing.Drawing2D.Blend gradientBlend;
        private System.Drawing.Drawing2D.Blend checkColumnGradientBlend;
        internal const int DesignerFlagInPlaceDesigner = 1;
        private bool saveSettings;
        private UltraToolbarsManagerApplicationSettings settings;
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
        private bool isToolExitingEditMode;
        private bool isDisposed;
        private int verticalToolbarGrabHandleHeight;
        private int horizontalToolbarGrabHandleWidth;
        private AppearanceHolder verticalToolbarGrabHandleAppearanceHolder;
        private AppearanceHolder horizontalToolbarGrabHandleAppearanceHolder;
        private int loadVersion;
        private Ribbon ribbon;
        /// <summary>
        /// Held as a WeakReference, so this field alone does not keep the referenced control alive;
        /// readers must check Target for null before using it.
        /// </summary>
        private WeakReference activeControlBeforeEditMode;
        private int lastNCHitTestCode;
        private System.Drawing.Region topLeftCornerRegionCache;
        private System.Drawing.Point topLeftCornerLocationCache;
        private ToolTipDisplayStyle toolTipDisplayStyle;
        /// <summary>
        /// Also a WeakReference, so the form it points to can be collected while this field still
        /// exists.
        /// </summary>
        private WeakReference formDisplayStyleForm;
        private Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager;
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
        internal const bool DefaultAutoGenerateKeyTips = true;
        internal const bool DefaultOffice2007UICompatibility = true;
        private bool isDisposing;
        private bool forceStandardDisplayStyle;
        private bool hideKeyTipsOnF10KeyUp;
        private MiniToolbar miniToolbar;
        private MiniToolbarDesigner miniToolbarDesigner;
        private bool haveExtendedGlass;
        private FormDisplayStyle initialFormDisplayStyle;
        private MdiParentMainMenuBar mdiParentMainMenuBar;
        private bool isInResize;
        private Type dockWithinContainerBaseType;
        private bool deserializedObjectsNeedToBeHookedUp;
        private ToolBase toolEnteringEditMode;
        private bool activatingFormInReparent;
        private NavigationToolbar navigationToolbar;
        private Infragistics.Win.UltraWinToolbars.Design.IToolbarCustomizer customizeDialogBeingExited;
        /// <summary>
        /// Keyed by form, so each form appears at most once; adding a form that is already present
        /// throws.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Windows.Forms.Form, object> maximizedMdiChildren;
        private bool hotkeyModeExitPendinForLeftClick;
        private bool isInHotkeyMode;
        /// <summary>
        /// Static and nullable, so one value is shared by every manager in the process, and null
        /// means nothing has been stored yet.
        /// </summary>
        private static bool? menuAccessKeysUnderlinedCache;
        private bool remainInHotkeyModeOnAltKeyUp;
        private bool delayedRefreshGlassRequired;
        private ToolBase toolForcedToDrawAsActive;
        private KeyDownInfo currentKeyDownInfo;
        /// <summary>
        /// ThreadStatic, so each thread sees its own copy, starting at null on any thread that has
        /// not assigned it.
        /// </summary>
        [ThreadStatic]
        private static DeadKeyInfo previousDeadKeyInfo;
        private bool isInitializingDockAreasAfterBecommingInactiveMdiChild;
        private bool preventSettingRoundedFormRegion;
        private System.Windows.Forms.FormWindowState captionSystemMenuCachedWindowState;
        private bool isActiveMdiChildManagerChanging;
        private bool onManagerAddedAfterLoadCallPending;
        private BackStageMenuMetrics backStageMenuMetrics;
        private BackStageNavigationMenuMetrics backStageNavigationMenuMetrics;
        /// <summary>
        /// Internal, so other classes in the assembly can read or replace this stream directly.
        /// </summary>
        internal MemoryStream restorePointStream;
        private bool forceControlNameToExtraSharedProps;
        private bool ribbonCustomizationInProgress;
        private bool hasBeenRibbonCustomized;
        private FormGlowManager glowManager;
        private System.Windows.Forms.ImageList imageListTouchLarge;
        private System.Windows.Forms.ImageList imageListTouchSmall;
        private DefaultableBoolean touchEnabled;
        private DefaultableBoolean cachedTouchProviderTouchEnabled;
        private DefaultableBoolean gesturesEnabled;
        private ToolSortingPrecedence toolSortingPrecedence;
        private ToolNotificationBadgeSettings notificationBadgeSettings;
        /// <summary>
        /// ThreadStatic backing field for UsingBinaryFormat, so a load or save on one thread does
        /// not change the flag seen by another thread.
        /// </summary>
        [ThreadStatic]
        private static bool usingBinaryFormat;
        /// <summary>
        /// Registry path kept as a constant; the doubled backslashes are C# escapes for single
        /// separators.
        /// </summary>
        internal const string REG_KEY = "Software\\Infragistics\\UltraWinToolbars";
        /// <summary>
        /// Groups every back-color, gradient and hatch flag, so one mask can test or copy all
        /// background appearance properties at once.
        /// </summary>
        internal const AppearancePropFlags BackgroundProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackColorAlpha | AppearancePropFlags.BackColorDisabled | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackColorDisabled2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientAlignment;
        internal const AppearancePropFlags ImageBackgroundProps = AppearancePropFlags.AllImageBackgroundProps;
        internal const int ImageShadowSpace = 2;
        internal const int DefaultFloatingToolBarPadding = 0;
        internal const int FloatingToolbarBorderWidthOuter = 2;
        internal const int FloatingToolbarBorderWidthInner = 1;
        private bool updatingFormRegion;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private Infragistics.Shared.SubObjectPropChangeEventHandler childToolbarPropChangeHandler;
        private NativeWindowMethods.HookProc hookCallBack;

        /// <summary>
        /// Restores layout from the XML string kept in Settings.XmlData and reports whether that
        /// worked. It returns false when the string is null or empty, and also when LoadFromXml
        /// throws. The exception is swallowed, so the caller only learns of a failure through the
        /// return value.
        /// </summary>
        private bool LoadComponentSettingsFromXmlHelper()
        {
            bool loaded = false;
            string xmlData = Settings.XmlData;
            // Checking null before Length avoids a NullReferenceException when no settings have
            // ever been saved.
            if (xmlData != null && xmlData.Length != 0)
            {
                // Copies the string into a memory stream because LoadFromXml reads from a stream
                // rather than from a string.
                using (MemoryStream stream = new MemoryStream())
                {
                    // The StreamWriter uses its default encoding. Flush must run before the rewind
                    // so the buffered characters actually reach the stream.
                    StreamWriter writer = new StreamWriter(stream);
                    writer.Write(xmlData);
                    writer.Flush();
                    // Without this rewind the deserializer would start at the end of the freshly
                    // written data and read nothing.
                    stream.Position = 0L;
                    // The loaded flag is set only after LoadFromXml returns normally, so any
                    // exception leaves it false.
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

        /// <summary>
        /// Public entry point for loading from a caller-owned stream. The stream is not closed
        /// here, so the caller still owns it.
        /// </summary>
        public void LoadFromXml(Stream stream)
        {
            LoadFromXmlHelper(stream);
        }

        /// <summary>
        /// Opens the file read-only. FileMode.Open throws if the file does not exist, and the using
        /// block closes the file even when loading throws.
        /// </summary>
        public void LoadFromXml(string filename)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                LoadFromXmlHelper(fileStream);
            }
        }

        /// <summary>
        /// Shared by both LoadFromXml overloads. It sets up SOAP deserialization and passes the
        /// stream on to LoadHelper.
        /// </summary>
        private void LoadFromXmlHelper(Stream stream)
        {
            SoapFormatter soapFormatter = new SoapFormatter();
            // Simple assembly format names assemblies by simple name rather than full strong name,
            // which relaxes assembly version matching when types are resolved.
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            // Cleared before LoadHelper runs, so code on this thread reading UsingBinaryFormat
            // during the load sees the XML path.
            UsingBinaryFormat = false;
            LoadHelper(stream, formatter);
        }

        /// <summary>
        /// Serializes the manager as XML, always including customizations, and stores the text in
        /// Settings.XmlData before calling Settings.Save. Reading restarts at position zero, so the
        /// caller should pass an empty stream, or earlier bytes end up in the saved string.
        /// </summary>
        private void SaveComponentSettingsAsXmlHelper(MemoryStream ms)
        {
            SaveAsXml(ms, true);
            // Rewinds after SaveAsXml so the reader starts from the beginning of what was just
            // written.
            ms.Position = 0L;
            StreamReader reader = new StreamReader(ms);
            // The reader is not disposed here, so the memory stream stays open for the caller.
            Settings.XmlData = reader.ReadToEnd();
            Settings.Save();
        }

        /// <summary>
        /// Public entry point for saving to a caller-owned stream. The saveCustomizations value is
        /// passed through to the serializer's streaming context.
        /// </summary>
        public void SaveAsXml(Stream stream, bool saveCustomizations)
        {
            SaveAsXmlHelper(stream, saveCustomizations);
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, so an earlier save at the
        /// same path is overwritten.
        /// </summary>
        public void SaveAsXml(string filename, bool saveCustomizations)
        {
            using (FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                SaveAsXmlHelper(fileStream, saveCustomizations);
            }
        }

        /// <summary>
        /// Shared by both SaveAsXml overloads. It sets up SOAP serialization and passes the stream
        /// on to SaveHelper.
        /// </summary>
        private void SaveAsXmlHelper(Stream stream, bool saveCustomizations)
        {
            // Cleared first, so code on this thread reading UsingBinaryFormat during the save sees
            // the XML path.
            UsingBinaryFormat = false;
            // The boxed saveCustomizations value becomes the StreamingContext's Context object,
            // with the state marked as Persistence. Serialization callbacks can read it from there
            // to decide what to write. The load side builds its formatter with the default context
            // instead.
            SoapFormatter soapFormatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence, saveCustomizations));
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            SaveHelper(stream, formatter);
        }

        /// <summary>
        /// Plain storage with no validation and no side effects. The DefaultValue attribute marks
        /// Binary as the default, which designers and property grids use.
        /// </summary>
        [System.ComponentModel.DefaultValue(Infragistics.Win.SaveSettingsFormat.Binary)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_P_SaveSettingsFormat")]
        [Infragistics.Shared.LocalizedCategory("LC_Serialization")]
        public SaveSettingsFormat SaveSettingsFormat
        {
            get { return saveSettingsFormat; }
            set { saveSettingsFormat = value; }
        }

        /// <summary>
        /// The getter is internal, but only this class can set the flag. Both XML helpers set it to
        /// false before they serialize or deserialize.
        /// </summary>
        internal static bool UsingBinaryFormat
        {
            get { return usingBinaryFormat; }
            private set { usingBinaryFormat = value; }
        }

        /// <summary>
        /// Static event, so subscriptions are shared by all instances. Both accessors lock on the
        /// same type object, so adding and removing handlers are serialized against each other.
        /// </summary>
        internal static event MouseHookEventHandler MouseHook
        {
            add
            {
                lock (typeof(DropDownManager))
                {
                    // The null check and the += give the same result, because combining a handler
                    // with a null delegate yields that handler.
                    if (mouseHookDelegate == null)
                        mouseHookDelegate = value;
                    else
                        mouseHookDelegate += value;

                    // The hook manager is created on the first subscription and then reused. It is
                    // not set back to null when released, so later subscriptions use the same
                    // instance again.
                    if (mouseHookManager == null)
                        mouseHookManager = new MouseHookManager();

                    // SetHook runs on every add, not only the first one.
                    mouseHookManager.SetHook();
                }
            }
            remove
            {
                lock (typeof(DropDownManager))
                {
                    // Removing a handler that was never added leaves the delegate unchanged.
                    if (mouseHookDelegate != null)
                        mouseHookDelegate -= value;

                    // The hook is released only when the last handler is gone and the combined
                    // delegate becomes null. While any handler is still subscribed, the hook stays
                    // in place.
                    if (mouseHookDelegate == null && mouseHookManager != null)
                        mouseHookManager.ReleaseHook();
                }
            }
        }

        /// <summary>
        /// Returns the innermost active control of a form, or null when the form is null. For
        /// example, if a form's ActiveControl is a UserControl whose ActiveControl is a TextBox,
        /// the walk goes from form to UserControl to TextBox and stops there, because TextBox is
        /// not an IContainerControl.
        /// </summary>
        internal static System.Windows.Forms.Control GetActiveControl(System.Windows.Forms.Form form)
        {
            if (form == null)
                return null;

            System.Windows.Forms.Control current = form;
            // The loop keeps descending while the current control is a container. It stops early
            // when a container reports no active control, and in that case the container itself is
            // returned.
            while (current is System.Windows.Forms.IContainerControl)
            {
                System.Windows.Forms.Control next = ((System.Windows.Forms.IContainerControl)current).ActiveControl;
                if (next == null)
                    break;
                current = next;
            }
            // If the form has no active control, the form itself is returned rather than null.
            return current;
        }
    }
}
