/*
 * Implements a list view control that lays out items, groups and sub-item columns in icon, list,
 * details, tile and thumbnail views. Public properties create their settings objects and
 * collections on first access and hook them to one shared SubObjectPropChangeHandler. A change
 * inside any of them is mapped by OnSubObjectPropChanged to the owning property id and passed to
 * NotifyPropChange. OnPropertyChanged then marks only the affected caches stale (visible
 * collections, metrics, version numbers, scroll state), and once the control has painted it
 * re-verifies its UI elements. Keyboard, mouse wheel, mouse and gesture input become actions
 * through PerformAction, the ISelectionManager members and the selection, scroll, lasso and editor
 * managers. Layouts are saved and loaded through an UltraListViewStreamer with a SOAP or binary
 * formatter, and Dispose unhooks and releases the owned sub-objects it tracks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Notifications;
using Infragistics.Win.Touch;
namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// The designer, code serializer and license attributes are resolved at design time or by
    /// LicenseManager. LicenseManager.Validate in the constructor relies on the LicenseProvider
    /// attribute to find the provider it checks against.
    /// </summary>
    [DefaultProperty("View")]
    [ToolboxBitmap(typeof(UltraListView), "ToolboxBitmaps.CLR2.UltraListView.png")]
    [DefaultEvent("ItemActivated")]
    [Designer("Infragistics.Win.UltraWinListView.Design.UltraListViewDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [DesignerSerializer("Infragistics.Win.UltraWinListView.ListViewCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ProductLicense("UltraListView")]
    public class UltraListView : UltraControlBase, IUltraLicensedComponent, ISupportInitialize, IListViewDesignInfo, ISelectionManager, IValidatorClient, IGestureConsumer, INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Presents the control to accessibility clients as one flat list. In details view the
        /// visible column headers come first, followed by the visible items. In other views only
        /// the items are children. The child ids that OnPropertyChanged passes with Focus events
        /// use this same numbering.
        /// </summary>
        protected class ListViewAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            /// <summary>
            /// Owning control; the same instance is also handed to the base accessible object.
            /// </summary>
            private UltraListView listView;

            /// <summary>
            /// Number of leading children that are column headers. GetVisibleColumnHeaderCount
            /// returns 0 outside details view, so in every other view item children start at index
            /// 0.
            /// </summary>
            private int ColumnHeaderCount
            {
                get
                {
                    return this.ListView.GetVisibleColumnHeaderCount();
                }
            }

            public UltraListView ListView
            {
                get
                {
                    return this.listView;
                }
            }

            /// <summary>
            /// A role the developer assigned through the control's AccessibleRole is kept. Only the
            /// Default value is replaced by List.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    if (this.listView.AccessibleRole != AccessibleRole.Default)
                    {
                        return base.Role;
                    }
                    return AccessibleRole.List;
                }
            }

            /// <summary>
            /// Builds the flags from nothing on each read. A disabled control reports Unavailable.
            /// An enabled, visible control reports Focusable, plus Focused when it or one of its
            /// child controls holds focus. An enabled, hidden control reports Invisible.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates accessibleStates = AccessibleStates.None;
                    if (!this.listView.Enabled)
                    {
                        accessibleStates |= AccessibleStates.Unavailable;
                    }
                    else if (this.listView.Visible)
                    {
                        accessibleStates |= AccessibleStates.Focusable;
                        if (this.listView.ContainsFocus)
                        {
                            accessibleStates |= AccessibleStates.Focused;
                        }
                    }
                    else
                    {
                        accessibleStates |= AccessibleStates.Invisible;
                    }
                    // Empty bounds add Offscreen on top of whichever flags the branches above
                    // chose.
                    Rectangle bounds = this.Bounds;
                    if (bounds.IsEmpty)
                    {
                        accessibleStates |= AccessibleStates.Offscreen;
                    }
                    return accessibleStates;
                }
            }

            public ListViewAccessibleObject(UltraListView listView) : base(listView)
            {
                this.listView = listView;
            }

            /// <summary>
            /// Maps a flat index onto headers, then items. Example: details view with 3 visible
            /// columns and 10 visible items; index 2 is the third header, index 3 becomes item 0,
            /// index 12 is item 9, and 13 is out of range and returns null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                // A negative or too large index returns null instead of throwing, as accessibility
                // clients expect.
                if (index < 0 || index >= this.GetChildCount())
                {
                    return null;
                }
                int columnHeaderCount = this.ColumnHeaderCount;
                if (index < columnHeaderCount)
                {
                    UltraListViewColumnBase ultraListViewColumnBase = this.ListView.VisibleColumns[index];
                    return ultraListViewColumnBase.AccessibilityObject;
                }
                // Moves the index past the header children so it can index VisibleItems directly.
                index -= columnHeaderCount;
                int count = this.ListView.VisibleItems.Count;
                if (index < count)
                {
                    UltraListViewItem ultraListViewItem = this.ListView.VisibleItems[index];
                    return ultraListViewItem.AccessibilityObject;
                }
                return null;
            }

            /// <summary>
            /// Reading VisibleItems or VisibleColumns can rebuild a collection that was marked
            /// dirty, so this count always reflects the current layout.
            /// </summary>
            public override int GetChildCount()
            {
                return this.ColumnHeaderCount + this.ListView.VisibleItems.Count;
            }

            /// <summary>
            /// While the control itself lacks focus, the search is passed to the base class helper
            /// for hosted child controls. Otherwise the active item decides which of its parts is
            /// focused, and without an active item the list itself is reported.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if (!this.ListView.Focused)
                {
                    return this.GetFocusedChildControl();
                }
                if (this.ListView.ActiveItem != null)
                {
                    return this.ListView.ActiveItem.AccessibilityObject.GetFocused();
                }
                return this;
            }

            /// <summary>
            /// Reports only the active item, not the selected items collection, so with multiple
            /// selection one object is returned. The result is null when no item is active.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                if (this.ListView.ActiveItem != null)
                {
                    return this.listView.ActiveItem.AccessibilityObject;
                }
                return null;
            }

            /// <summary>
            /// Child controls hosted on the list view are checked before UI elements. The root UI
            /// element's hit test is used only when it exists; before it is created the result is
            /// null.
            /// </summary>
            public override AccessibleObject HitTest(int x, int y)
            {
                AccessibleObject childControlAccessibleObject = this.GetChildControlAccessibleObject(x, y);
                if (childControlAccessibleObject != null)
                {
                    return childControlAccessibleObject;
                }
                if (this.listView.UIElement == null)
                {
                    return null;
                }
                return this.listView.UIElement.HitTest(x, y);
            }
        }

        /// <summary>
        /// Defers scrolling a clicked item into view. ActivateItem activates the item without
        /// scrolling and then calls Start. The scroll happens only after the system double-click
        /// time plus 100 ms, and a MouseDoubleClick on the control cancels it, so the item under
        /// the first click does not move before the second click arrives.
        /// </summary>
        private class BringItemIntoViewTimer
        {
            /// <summary>
            /// Set to null by Dispose; timer_Tick checks for null before using it.
            /// </summary>
            private UltraListView listView;

            /// <summary>
            /// Item waiting to be scrolled into view. Null when nothing is pending, and also after
            /// every tick or Stop.
            /// </summary>
            private UltraListViewItem activeItem;

            /// <summary>
            /// Created on the first Start with a non-null item and reused after that.
            /// </summary>
            private Timer timer;

            /// <summary>
            /// Only the double-click handler can be hooked here. The Tick handler is attached in
            /// Start, when the timer is created.
            /// </summary>
            public BringItemIntoViewTimer(UltraListView listView)
            {
                this.listView = listView;
                this.HookEvents(true);
            }

            private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
            {
                this.Stop();
            }

            /// <summary>
            /// Runs once per Start, because every path ends in Stop. The scroll happens only if the
            /// control still exists, is not being disposed and has focus. The pending item must
            /// also still belong to this control and still be its active item.
            /// </summary>
            private void timer_Tick(object sender, EventArgs e)
            {
                if (this.listView == null || this.listView.IsDisposingOrDisposed || !this.listView.Focused)
                {
                    this.Stop();
                    return;
                }
                if (this.activeItem != null)
                {
                    UltraListViewItem ultraListViewItem = (this.listView.IsDisposingOrDisposed ? null : this.listView.ActiveItem);
                    UltraListViewItem ultraListViewItem2 = ultraListViewItem;
                    // Skips the scroll when the item was removed from this control, or when the
                    // user activated a different item during the delay.
                    if (this.activeItem.Control == this.listView && this.activeItem == ultraListViewItem2)
                    {
                        this.activeItem.BringIntoView();
                    }
                    this.activeItem = null;
                }
                this.Stop();
            }

            /// <summary>
            /// Unhooking also removes the Tick handler when a timer exists. Hooking attaches only
            /// the double-click handler, because the timer may not exist yet.
            /// </summary>
            private void HookEvents(bool hook)
            {
                if (hook)
                {
                    this.listView.MouseDoubleClick += listView_MouseDoubleClick;
                    return;
                }
                this.listView.MouseDoubleClick -= listView_MouseDoubleClick;
                if (this.timer != null)
                {
                    this.timer.Tick -= timer_Tick;
                }
            }

            /// <summary>
            /// Detaches the handlers first, then stops and disposes the timer and drops both
            /// references.
            /// </summary>
            public void Dispose()
            {
                this.HookEvents(false);
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Dispose();
                }
                this.timer = null;
                this.listView = null;
            }

            /// <summary>
            /// Null items are ignored and leave any pending scroll untouched. Stopping and
            /// restarting resets the countdown, so repeated activations within the delay scroll
            /// only the last item. Example: with a 500 ms double-click time the interval is 600 ms,
            /// and a second click 400 ms after the first restarts the full 600 ms.
            /// </summary>
            public void Start(UltraListViewItem activeItem)
            {
                if (activeItem == null)
                {
                    return;
                }
                if (this.timer == null)
                {
                    this.timer = Utilities.CreateTimer();
                    this.timer.Interval = SystemInformation.DoubleClickTime + 100;
                    this.timer.Tick += timer_Tick;
                }
                this.timer.Stop();
                this.timer.Start();
                this.activeItem = activeItem;
            }

            /// <summary>
            /// Cancels the pending scroll. It also works before any timer exists, because only the
            /// null check touches the timer.
            /// </summary>
            public void Stop()
            {
                if (this.timer != null)
                {
                    this.timer.Stop();
                }
                this.activeItem = null;
            }
        }

        /// <summary>
        /// Backing field for ActiveItem. In this class it is written only by SetActiveItem, which
        /// fires ItemActivating and ItemActivated around the change.
        /// </summary>
        private UltraListViewItem activeItem;

        /// <summary>
        /// Created on demand by the Appearance accessors and bound to the Appearances collection.
        /// OnSubObjectPropChanged maps changes from its root appearance to PropertyIds.Appearance.
        /// </summary>
        private AppearanceHolder appearanceHolder;

        /// <summary>
        /// Shared appearance collection. The appearance holders and ScrollBarLook are bound to it
        /// when they are created.
        /// </summary>
        private AppearancesCollection appearances;

        /// <summary>
        /// Value set by the developer. BorderStyleResolved combines it with the application style,
        /// and Default means not set here.
        /// </summary>
        private UIElementBorderStyle borderStyle;

        /// <summary>
        /// Holder for GroupAppearance, created and bound like appearanceHolder. Its root appearance
        /// maps to PropertyIds.GroupAppearance.
        /// </summary>
        private AppearanceHolder groupAppearanceHolder;

        private UltraListViewGroupsCollection groups;

        private UltraListViewItemsCollection items;

        private UltraListViewItemSettings itemSettings;

        private UltraListViewMainColumn mainColumn;

        private UltraListViewSubItemColumnsCollection subItemColumns;

        /// <summary>
        /// Default for View, used by ShouldSerializeView and ResetView. The view field below starts
        /// with the same value.
        /// </summary>
        internal static readonly UltraListViewStyle defaultView = UltraListViewStyle.Icons;

        /// <summary>
        /// Static readonly fields are initialized when the type is first used, before any instance
        /// field initializer runs. Reading defaultShowGroups here is therefore valid even though it
        /// is declared further down.
        /// </summary>
        private bool showGroups = defaultShowGroups;

        private UltraListViewStyle view = UltraListViewStyle.Icons;

        private UltraListViewDetailsSettings viewSettingsDetails;

        private UltraListViewListSettings viewSettingsList;

        private UltraListViewIconsSettings viewSettingsIcons;

        private UltraListViewTilesSettings viewSettingsTiles;

        private UltraListViewThumbnailsSettings viewSettingsThumbnails;

        internal static readonly bool defaultShowGroups = true;

        /// <summary>
        /// Size that DefaultSize reports to Windows Forms for a new control.
        /// </summary>
        internal static readonly Size defaultSize = new Size(121, 97);

        /// <summary>
        /// Color.Empty means no value was set. ShouldSerializeImageTransparentColor tests for it,
        /// and ImageTransparentColorResolved then falls back to defaultImageTransparentColor.
        /// </summary>
        private Color imageTransparentColor = Color.Empty;

        /// <summary>
        /// Cached so that each subscription and unsubscription in this class uses the same delegate
        /// instance.
        /// </summary>
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

        /// <summary>
        /// Root UI element, created on first access to ControlUIElement and disposed in Dispose.
        /// </summary>
        private UltraListViewUIElement mainElement;

        /// <summary>
        /// Version counters that cached collections and metrics compare against. OnPropertyChanged
        /// bumps single counters, and DirtyEverything calls DirtyAll. While
        /// SuspendCollectionUpdates is true, OnPropertyChanged is in the middle of invalidating.
        /// </summary>
        internal UltraListViewVersionNumberManager versionNumberManager = new UltraListViewVersionNumberManager();

        /// <summary>
        /// Whether typed characters activate items by prefix. ProcessKeyboardSearch checks it for
        /// each character.
        /// </summary>
        private bool autoKeyboardSearch = defaultAutoKeyboardSearch;

        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit. OnPropertyChanged then dirties
        /// everything instead of analysing each change.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Characters typed in the current search burst. OnKeyboardTimerTick clears it.
        /// </summary>
        private string keyboardSearchString = string.Empty;

        /// <summary>
        /// Weak reference to the container set through EditorControlContainer. A weak reference
        /// does not keep that control reachable once nothing else holds it.
        /// </summary>
        private WeakReference editorControlForm;

        private EmbeddableEditorBase defaultEditor;

        /// <summary>
        /// Visible groups, items and columns. Each is created on first read and rebuilt only when
        /// its IsDirty flag was set.
        /// </summary>
        private VisibleGroupsCollection visibleGroupsCollection;

        private VisibleItemsCollection visibleItemsCollection;

        private VisibleColumnsCollection visibleColumnsCollection;

        /// <summary>
        /// Resolved item settings object, created on first access and reused.
        /// </summary>
        private ItemSettingsResolved itemSettingsResolved;

        /// <summary>
        /// Metrics caches for the control, for items and for groups. OnPropertyChanged and
        /// DirtyEverything invalidate them rather than replace them.
        /// </summary>
        private ControlMetrics metrics;

        private ItemMetrics itemMetrics;

        private GroupMetrics groupMetrics;

        /// <summary>
        /// Default images loaded once per slot: slot 1 for Icons view, slot 2 for Tiles and
        /// Thumbnails, slot 0 for the other views. Both arrays are released in Dispose.
        /// </summary>
        private Image[] defaultImages;

        /// <summary>
        /// Streams the default images were read from. They stay open because an Image created from
        /// a stream needs that stream for the image's whole lifetime.
        /// </summary>
        private Stream[] defaultImageStreams;

        private Image defaultImage;

        /// <summary>
        /// Scrollbar small-change settings. A change marks ScrollManager dirty in
        /// OnPropertyChanged, and the default is defaultScrollbarChange.
        /// </summary>
        private int scrollbarSmallChangeVertical = defaultScrollbarChange;

        private int scrollbarSmallChangeHorizontal = defaultScrollbarChange;

        private UltraListViewScrollManager scrollManager;

        /// <summary>
        /// Created with the control and a true flag on first access, and verified again on every
        /// read of SelectedItems.
        /// </summary>
        private UltraListViewSelectedItemsCollection selectedItems;

        private UltraListViewSelectionManager selectionManager;

        /// <summary>
        /// Created on first access to CheckedItems. DirtyCheckedItems flags it for rebuilding when
        /// a check state changes.
        /// </summary>
        private UltraListViewCheckedItemsCollection checkedItems;

        /// <summary>
        /// Optional filter. When set, ISelectionManager.GetSelectionStrategy asks it for the
        /// strategy of every item that is neither a column nor the lasso manager.
        /// </summary>
        private ISelectionStrategyFilter itemSelectionStrategyFilter;

        /// <summary>
        /// False until the first OnPaint. Until then OnPropertyChanged does not re-verify UI
        /// elements, which keeps setup before display cheap.
        /// </summary>
        private bool hasPainted;

        internal static readonly Color defaultImageTransparentColor = Color.Transparent;

        /// <summary>
        /// Key-to-action table that IsInputKey queries together with CurrentState.
        /// </summary>
        private UltraListViewKeyActionMappings keyActionMappings;

        private UltraListViewEventManager eventManager;

        /// <summary>
        /// True only while LoadHelper runs; exposed through IsDeserializing.
        /// </summary>
        private bool isDeserializing;

        private UltraListViewEmbeddableEditorManager embeddableEditorManager;

        internal static readonly bool defaultAutoKeyboardSearch = true;

        /// <summary>
        /// Milliseconds between the first key of a keyboard search and the clearing of the search
        /// string.
        /// </summary>
        internal static readonly int keyboardSearchInterval = 500;

        private UltraListViewTooltipManager toolTipManager;

        /// <summary>
        /// Default for both scrollbar small-change properties.
        /// </summary>
        internal static readonly int defaultScrollbarChange = 0;

        private UltraListViewColumnDragManager columnDragManager;

        /// <summary>
        /// Exists only while a keyboard search burst is in progress. ProcessKeyboardSearch creates
        /// it, and OnKeyboardTimerTick disposes it and sets it to null.
        /// </summary>
        private Timer keyboardSearchTimer;

        /// <summary>
        /// License from LicenseManager.Validate. It stays null when validation threw
        /// FileNotFoundException.
        /// </summary>
        private UltraLicense license;

        private UltraListViewScrollBarLook scrollBarLook;

        /// <summary>
        /// Created on first access to GroupHeaderMargins. A change to any margin is reported as
        /// PropertyIds.GroupHeaderMargins.
        /// </summary>
        private Margins groupHeaderMargins;

        private DefaultableBoolean groupHeadersVisible;

        /// <summary>
        /// True while Dispose(bool) runs its body; read by IsDisposingOrDisposed.
        /// </summary>
        private bool isDisposing;

        /// <summary>
        /// Created on first access to LassoSelectionManager. Code that only needs to ask whether a
        /// lasso is active reads the field so that nothing is allocated.
        /// </summary>
        private LassoSelectionManager lassoSelectionManager;

        /// <summary>
        /// Flag with no validation that outside code may set. This class only stores it.
        /// </summary>
        private bool forceShowLassoSelectionRectangle;

        /// <summary>
        /// Static, so one value is shared by every list view in the application domain. At most one
        /// item across all instances counts as hot-tracked at any time.
        /// </summary>
        private static UltraListViewItem lastHotTrackingItem = null;

        /// <summary>
        /// Created on first use by ActivateItem and disposed with the control.
        /// </summary>
        private BringItemIntoViewTimer bringActiveItemIntoViewTimer;

        /// <summary>
        /// Wheel delta left over from earlier events that did not add up to a whole scroll unit. It
        /// is cleared when the wheel direction changes and in OnLeave.
        /// </summary>
        private int mouseWheelBuffer;

        /// <summary>
        /// Flag stored for the touch-related code of this control.
        /// </summary>
        private bool ignoreTouchMode;

        /// <summary>
        /// Developer setting for gestures; GesturesEnabledResolved turns Default into the global
        /// setting.
        /// </summary>
        private DefaultableBoolean gesturesEnabled;

        /// <summary>
        /// Badge settings for the control and for groups. They are hooked to the change handler
        /// when created, assigned or deserialized.
        /// </summary>
        private Infragistics.Win.Notifications.NotificationBadgeSettings notificationBadgeSettings;

        private Infragistics.Win.Notifications.NotificationBadgeSettings groupNotificationBadgeSettings;

        /// <summary>
        /// Proxy created on first access to GroupNotificationSettingsProxy and disposed with the
        /// control.
        /// </summary>
        private GroupsNotificationBadgeSettingsProxy groupNotificationSettingsProxy;

        /// <summary>
        /// Loads a layout written by SaveAsXml. The caller keeps ownership of the stream, and it is
        /// not closed here.
        /// </summary>
        public void LoadFromXml(Stream stream)
        {
            this.LoadFromXmlHelper(stream);
        }

        /// <summary>
        /// FileMode.Open throws when the file does not exist. The finally block closes the file
        /// even when loading throws.
        /// </summary>
        public void LoadFromXml(string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                this.LoadFromXmlHelper(fileStream);
            }
            finally
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// The SOAP formatter uses simple assembly names, so type references are read without
        /// version information. LoadHelper installs the binder that maps them to types.
        /// </summary>
        private void LoadFromXmlHelper(Stream stream)
        {
            SoapFormatter soapFormatter = new SoapFormatter();
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = soapFormatter;
            this.LoadHelper(stream, formatter);
        }

        /// <summary>
        /// Writes the current layout as SOAP XML to a stream the caller owns; the stream is left
        /// open.
        /// </summary>
        public void SaveAsXml(Stream stream)
        {
            this.SaveAsXmlHelper(stream);
        }

        /// <summary>
        /// FileMode.Create replaces an existing file. The file is closed even if serialization
        /// fails.
        /// </summary>
        public void SaveAsXml(string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            try
            {
                this.SaveAsXmlHelper(fileStream);
            }
            finally
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// Serializes a streamer snapshot of this control instead of the control itself. The
        /// Persistence streaming context tells the serialized objects that the data is being saved
        /// to storage.
        /// </summary>
        private void SaveAsXmlHelper(Stream stream)
        {
            UltraListViewStreamer obj = new UltraListViewStreamer(this);
            SoapFormatter soapFormatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence));
            soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            try
            {
                soapFormatter.Serialize(stream, obj);
            }
            catch (Exception ex)
            {
                // Any serialization failure is rethrown as an ApplicationException with a
                // localized message, and the original error is kept as InnerException.
                throw new ApplicationException(SR.GetString("LE_V2_Exception_43"), ex);
            }
        }

        /// <summary>
        /// Each event stores its handlers in the component's Events list under a key from
        /// UltraListViewEventManager. The matching On… method near the end of the class reads the
        /// same key, so adding, removing and raising must all use the same constant. ItemActivating
        /// is raised by SetActiveItem before the change, and a handler that sets Cancel keeps the
        /// current item unless the change is forced.
        /// </summary>
        [LocalizedDescription("UltraListView_E_ItemActivating")]
        public event ItemActivatingEventHandler ItemActivating
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMACTIVATING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMACTIVATING, value);
            }
        }

        /// <summary>
        /// Raised by SetActiveItem after the new item is stored and, if requested, scrolled into
        /// view, and before ActiveItem's property change notification.
        /// </summary>
        [LocalizedDescription("UltraListView_E_ItemActivated")]
        public event ItemActivatedEventHandler ItemActivated
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMACTIVATED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMACTIVATED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemCheckStateChanging")]
        public event ItemCheckStateChangingEventHandler ItemCheckStateChanging
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGING, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemCheckStateChanged")]
        public event ItemCheckStateChangedEventHandler ItemCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGED, value);
            }
        }

        /// <summary>
        /// Raised from OnDoubleClick only when the mouse is over an item.
        /// </summary>
        [LocalizedDescription("UltraListView_E_ItemDoubleClick")]
        public event ItemDoubleClickEventHandler ItemDoubleClick
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMDOUBLECLICK, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMDOUBLECLICK, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemSelectionChanging")]
        public event ItemSelectionChangingEventHandler ItemSelectionChanging
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGING, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemSelectionChanged")]
        public event ItemSelectionChangedEventHandler ItemSelectionChanged
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemEnteringEditMode")]
        public event ItemEnteringEditModeEventHandler ItemEnteringEditMode
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMENTERINGEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMENTERINGEDITMODE, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemEnteredEditMode")]
        public event ItemEnteredEditModeEventHandler ItemEnteredEditMode
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMENTEREDEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMENTEREDEDITMODE, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemExitingEditMode")]
        public event ItemExitingEditModeEventHandler ItemExitingEditMode
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMEXITINGEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMEXITINGEDITMODE, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ItemExitedEditMode")]
        public event ItemExitedEditModeEventHandler ItemExitedEditMode
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_ITEMEXITEDEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_ITEMEXITEDEDITMODE, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ToolTipDisplaying")]
        public event ToolTipDisplayingEventHandler ToolTipDisplaying
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_TOOLTIPDISPLAYING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_TOOLTIPDISPLAYING, value);
            }
        }

        /// <summary>
        /// Raised by the View setter after NotifyPropChange, so caches are already marked stale
        /// when handlers run.
        /// </summary>
        [LocalizedDescription("UltraListView_E_ViewChanged")]
        public event EventHandler ViewChanged
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_VIEWCHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_VIEWCHANGED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnMoving")]
        public event ColumnMovingEventHandler ColumnMoving
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNMOVING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNMOVING, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnMoved")]
        public event ColumnMovedEventHandler ColumnMoved
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNMOVED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNMOVED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnResizing")]
        public event ColumnResizingEventHandler ColumnResizing
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNRESIZING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNRESIZING, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnResized")]
        public event ColumnResizedEventHandler ColumnResized
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNRESIZED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNRESIZED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnSorting")]
        public event ColumnSortingEventHandler ColumnSorting
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNSORTING, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNSORTING, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnSorted")]
        public event ColumnSortedEventHandler ColumnSorted
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_COLUMNSORTED, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_COLUMNSORTED, value);
            }
        }

        [LocalizedDescription("UltraListView_E_ColumnSorted")]
        public event EditErrorEventHandler EditError
        {
            add
            {
                this.Events.AddHandler(UltraListViewEventManager.EVENT_EDITERROR, value);
            }
            remove
            {
                this.Events.RemoveHandler(UltraListViewEventManager.EVENT_EDITERROR, value);
            }
        }

        /// <summary>
        /// Validates the license first. A FileNotFoundException from validation is caught and
        /// leaves the license null. The styles that follow make all painting happen in the paint
        /// message and repaint on resize, switch optimized double buffering off, and keep standard
        /// click and double-click handling, so OnDoubleClick is raised. They also allow transparent
        /// back colors.
        /// </summary>
        public UltraListView()
        {
            try
            {
                this.license = (LicenseManager.Validate(typeof(UltraListView), this) as UltraLicense);
            }
            catch (FileNotFoundException)
            {
            }
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            this.SetStyle(ControlStyles.StandardClick, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The setter goes through SetActiveItem with scrolling and property notification turned
        /// on. A cancelled ItemActivating or a disabled item leaves the old value in place and
        /// throws nothing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraListViewItem ActiveItem
        {
            get
            {
                return this.activeItem;
            }
            set
            {
                this.SetActiveItem(value, true, true);
            }
        }

        /// <summary>
        /// Goes through the setter, so ItemActivating handlers are asked and can refuse clearing
        /// the active item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveItem()
        {
            this.ActiveItem = null;
        }

        /// <summary>
        /// Non-forced form: a cancel from ItemActivating is respected.
        /// </summary>
        private bool SetActiveItem(UltraListViewItem item, bool bringIntoView, bool notifyPropChange)
        {
            return this.SetActiveItem(item, bringIntoView, notifyPropChange, false);
        }

        /// <summary>
        /// Returns false only when ItemActivating was cancelled and force is false. A disabled
        /// target, or the item that is already active, returns true with no change and no events.
        /// The steps run in a fixed order: ItemActivating, dirtying the state of the old and new
        /// items, storing, optional scroll, ItemActivated, then the property change.
        /// </summary>
        private bool SetActiveItem(UltraListViewItem item, bool bringIntoView, bool notifyPropChange, bool force)
        {
            // Disabled items cannot become active. Returning true here means the caller sees no
            // failure even though nothing changed.
            if (item != null && !this.ItemSettingsResolved.IsEnabled(item))
            {
                return true;
            }
            UltraListViewItem ultraListViewItem = this.activeItem;
            if (item != ultraListViewItem)
            {
                ItemActivatingEventArgs itemActivatingEventArgs = new ItemActivatingEventArgs(item);
                this.EventManager.FireEvent(UltraListViewEventIds.ItemActivating, itemActivatingEventArgs);
                // The non-short-circuit OR lets force override a cancel from the handler.
                // OnPropertyChanged uses this to clear an active item that became disabled.
                if (!itemActivatingEventArgs.Cancel | force)
                {
                    // Both the old and the new item are passed. OnItemStateChange skips null
                    // entries, which covers having no previous item or clearing to null.
                    this.OnItemStateChange(new UltraListViewItem[2]
                    {
                        this.activeItem,
                        item
                    }, ItemStates.Active);
                    this.activeItem = item;
                    // The field has already been updated, so BringIntoView runs on the new item.
                    // Clearing to null never scrolls.
                    if (bringIntoView && this.activeItem != null)
                    {
                        this.activeItem.BringIntoView();
                    }
                    ItemActivatedEventArgs itemActivatedEventArgs = new ItemActivatedEventArgs(item);
                    this.EventManager.FireEvent(UltraListViewEventIds.ItemActivated, itemActivatedEventArgs);
                    // Callers that report the change themselves pass false to avoid a second
                    // notification.
                    if (notifyPropChange)
                    {
                        this.NotifyPropChange(PropertyIds.ActiveItem);
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        [LocalizedDescription("UltraListView_P_AutoKeyboardSearch")]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoKeyboardSearch
        {
            get
            {
                return this.autoKeyboardSearch;
            }
            set
            {
                if (this.autoKeyboardSearch != value)
                {
                    this.autoKeyboardSearch = value;
                    this.NotifyPropChange(PropertyIds.AutoKeyboardSearch);
                }
            }
        }

        /// <summary>
        /// Serialized only when it differs from defaultAutoKeyboardSearch.
        /// </summary>
        protected bool ShouldSerializeAutoKeyboardSearch()
        {
            return this.autoKeyboardSearch != defaultAutoKeyboardSearch;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoKeyboardSearch()
        {
            this.autoKeyboardSearch = defaultAutoKeyboardSearch;
        }

        /// <summary>
        /// Runs for each typed character that no handler or editor consumed, and only while an
        /// active item exists that is not being edited. The character is added to the search
        /// string. If nothing matches the whole string, the single character is tried on its own,
        /// which makes pressing the same letter again step through the items that start with it.
        /// </summary>
        private void ProcessKeyboardSearch(char newCharacter)
        {
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && !activeItem.IsInEditMode && this.AutoKeyboardSearch)
            {
                // The search string grows until the timer clears it.
                this.keyboardSearchString += newCharacter.ToString();
                UltraListViewItem ultraListViewItem = this.ItemFromString(activeItem, this.keyboardSearchString);
                if (ultraListViewItem == null)
                {
                    // Example: items Bar, Baz and Box, with Bar active and 'b' pressed twice
                    // quickly. "bb" matches nothing, so "b" alone is searched from the item after
                    // Bar and finds Baz.
                    ultraListViewItem = this.ItemFromString(activeItem, newCharacter.ToString());
                }
                if (ultraListViewItem != null)
                {
                    this.ActiveItem = ultraListViewItem;
                    // ActiveItem's setter may have been cancelled or the item may be disabled.
                    // Selecting only when the item really became active keeps selection and
                    // activation consistent.
                    if (ultraListViewItem == ActiveItem && SelectionManager.CanSelectItem(ultraListViewItem))
                    {
                        // Selects the found item and clears the previous selection.
                        SelectionManager.SelectItem(ultraListViewItem, true, true);
                    }
                }
                // The timer is created only for the first key of a burst and is not restarted by
                // later keys. The string is therefore cleared 500 ms after the first key, not 500
                // ms after the last one.
                if (this.keyboardSearchTimer == null)
                {
                    this.keyboardSearchTimer = Utilities.CreateTimer();
                    this.keyboardSearchTimer.Interval = UltraListView.keyboardSearchInterval;
                    this.keyboardSearchTimer.Tick += OnKeyboardTimerTick;
                    this.keyboardSearchTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Case-insensitive prefix search over visible, enabled items. It starts just after
        /// startItem, wraps to the top and stops just before startItem. Null or empty input returns
        /// null. A search string longer than one character first tests the start item itself, so
        /// typing more letters of the active item's text keeps it active.
        /// </summary>
        private UltraListViewItem ItemFromString(UltraListViewItem startItem, string value)
        {
            if (startItem == null || value == null || value.Length == 0)
            {
                return null;
            }
            // This check uses keyboardSearchString. In the calls made by ProcessKeyboardSearch
            // that string equals value whenever value is longer than one character.
            if (value.Length > 1 && startItem.Text.ToLower().StartsWith(this.keyboardSearchString.ToLower()))
            {
                return startItem;
            }
            VisibleItemsCollection visibleItems = this.VisibleItems;
            int count = visibleItems.Count;
            // First pass: from the item after the start item to the last visible item.
            int num = startItem.VisibleIndex + 1;
            int num2 = count - 1;
            bool flag = false;
            while (true)
            {
                for (int i = num; i <= num2; i++)
                {
                    UltraListViewItem ultraListViewItem = visibleItems[i];
                    // Disabled items are skipped because they cannot be activated.
                    if (!this.ItemSettingsResolved.IsEnabled(ultraListViewItem))
                    {
                        continue;
                    }
                    string text = ultraListViewItem.Text;
                    // A text shorter than the search string cannot match. It produces an empty
                    // prefix, which the length test below rejects.
                    string str = ((text.Length >= value.Length) ? text.Substring(0, value.Length) : string.Empty);
                    if (str.Length != 0 && value.ToLower().Equals(str.ToLower()))
                    {
                        return ultraListViewItem;
                    }
                }
                // The second pass covers index 0 up to the item before the start item, and then
                // the loop ends. Example: 5 visible items with the start item at index 2 search
                // indices 3 and 4, then 0 and 1. Index 2 is never tested in the loop.
                if (flag)
                {
                    break;
                }
                flag = true;
                num = 0;
                num2 = startItem.VisibleIndex - 1;
            }
            return null;
        }

        /// <summary>
        /// Ends the burst. The timer is stopped, unhooked and disposed and the string is cleared,
        /// so the next key starts a new search and creates a new timer.
        /// </summary>
        private void OnKeyboardTimerTick(object sender, EventArgs e)
        {
            this.keyboardSearchTimer.Enabled = false;
            this.keyboardSearchTimer.Tick -= OnKeyboardTimerTick;
            this.keyboardSearchTimer.Dispose();
            this.keyboardSearchTimer = null;
            this.keyboardSearchString = string.Empty;
        }

        /// <summary>
        /// Reading creates the holder if needed, hooks it to the change handler and binds it to
        /// Appearances. Reading the property therefore allocates even when no appearance is ever
        /// set; use HasAppearance to test without allocating.
        /// </summary>
        [LocalizedDescription("UltraListView_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (this.appearanceHolder.Collection == null)
                {
                    this.appearanceHolder.Collection = Appearances;
                }
                return this.appearanceHolder.Appearance;
            }
            set
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (this.appearanceHolder.Collection == null)
                {
                    this.appearanceHolder.Collection = Appearances;
                }
                if (this.appearanceHolder.Collection == null)
                {
                    this.appearanceHolder.Collection = Appearances;
                }
                // Notifies only when a different appearance is assigned.
                if (value != this.appearanceHolder.Appearance)
                {
                    this.appearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Tells whether an appearance exists without creating the holder.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                if (this.appearanceHolder != null)
                {
                    return this.appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        /// <summary>
        /// Serialized only when a holder exists and reports something worth saving.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            if (this.HasAppearance)
            {
                return this.appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets and notifies only when there is an appearance to reset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.Appearance);
            }
        }

        /// <summary>
        /// Created on first access and hooked, so changes to shared appearances reach
        /// OnSubObjectPropChanged.
        /// </summary>
        [LocalizedDescription("UltraListView_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances
        {
            get
            {
                if (this.appearances == null)
                {
                    this.appearances = new AppearancesCollection(null);
                    this.appearances.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.appearances;
            }
        }

        /// <summary>
        /// An empty or never created collection is not serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            if (this.appearances != null)
            {
                return this.appearances.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Unhooks and drops the collection. The next read of Appearances creates a new, empty one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetAppearances()
        {
            if (this.appearances != null)
            {
                this.appearances.SubObjectPropChanged -= SubObjectPropChangeHandler;
                this.appearances = null;
            }
        }

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("UltraListView_P_BorderStyle")]
        public UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            // Notifies only on an actual change. BorderStyleResolved reads the value on demand.
            set
            {
                if (value != this.borderStyle)
                {
                    this.borderStyle = value;
                    this.NotifyPropChange(PropertyIds.BorderStyle);
                }
            }
        }

        /// <summary>
        /// Default means not set and is not serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBorderStyle()
        {
            return this.borderStyle != UIElementBorderStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyle()
        {
            this.BorderStyle = UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Resolution order comes from the application style role. The style's value is used first
        /// when UseStyleBefore is set, then the control's BorderStyle when UseControlInfo is set,
        /// then the style's value again when UseStyleAfter is set. The first value that is not
        /// Default wins, and Inset is the fallback. Without an UltraListViewRole the order comes
        /// from ResolutionOrder.ControlOnly and the style value is Default.
        /// </summary>
        internal UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                UltraListViewRole ultraListViewRole = (base.ComponentRole as UltraListViewRole);
                ResolutionOrderInfo resolutionOrderInfo = (ultraListViewRole?.GetResolutionOrderInfo() ?? new ResolutionOrderInfo(ResolutionOrder.ControlOnly));
                UIRole uIRole = ((ultraListViewRole != null) ? ultraListViewRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewControlArea)) : null);
                UIElementBorderStyle uIElementBorderStyle = ((uIRole != null) ? uIRole.BorderStyle : UIElementBorderStyle.Default);
                UIElementBorderStyle borderStyle = this.BorderStyle;
                UIElementBorderStyle uIElementBorderStyle2 = UIElementBorderStyle.Default;
                // Example: the control sets a border style, the style role defines another and
                // UseStyleBefore is true; the role's value is returned.
                if (resolutionOrderInfo.UseStyleBefore)
                {
                    uIElementBorderStyle2 = uIElementBorderStyle;
                }
                if (uIElementBorderStyle2 == UIElementBorderStyle.Default && resolutionOrderInfo.UseControlInfo)
                {
                    uIElementBorderStyle2 = borderStyle;
                }
                if (uIElementBorderStyle2 == UIElementBorderStyle.Default && resolutionOrderInfo.UseStyleAfter)
                {
                    uIElementBorderStyle2 = uIElementBorderStyle;
                }
                if (uIElementBorderStyle2 == UIElementBorderStyle.Default)
                {
                    return UIElementBorderStyle.Inset;
                }
                return uIElementBorderStyle2;
            }
        }

        /// <summary>
        /// Verified on each read, so after DirtyCheckedItems the next access rebuilds the
        /// collection before returning it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraListViewCheckedItemsCollection CheckedItems
        {
            get
            {
                if (this.checkedItems == null)
                {
                    this.checkedItems = new UltraListViewCheckedItemsCollection(this);
                    this.checkedItems.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                this.checkedItems.VerifyCollection();
                return this.checkedItems;
            }
        }

        /// <summary>
        /// Does nothing when CheckedItems was never read; there is no collection to mark.
        /// </summary>
        internal void DirtyCheckedItems()
        {
            if (this.checkedItems != null)
            {
                this.checkedItems.IsDirty = true;
            }
        }

        /// <summary>
        /// Works like Appearance: the holder is created, hooked and bound to Appearances on first
        /// access. Changes are reported as PropertyIds.GroupAppearance, and a font change also
        /// dirties the group metrics in OnPropertyChanged.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("UltraListView_P_GroupAppearance")]
        public AppearanceBase GroupAppearance
        {
            get
            {
                if (this.groupAppearanceHolder == null)
                {
                    this.groupAppearanceHolder = new AppearanceHolder();
                    this.groupAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (this.groupAppearanceHolder.Collection == null)
                {
                    this.groupAppearanceHolder.Collection = Appearances;
                }
                return this.groupAppearanceHolder.Appearance;
            }
            set
            {
                if (this.groupAppearanceHolder == null)
                {
                    this.groupAppearanceHolder = new AppearanceHolder();
                    this.groupAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (this.groupAppearanceHolder.Collection == null)
                {
                    this.groupAppearanceHolder.Collection = Appearances;
                }
                if (this.groupAppearanceHolder.Collection == null)
                {
                    this.groupAppearanceHolder.Collection = Appearances;
                }
                if (value != this.groupAppearanceHolder.Appearance)
                {
                    this.groupAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.GroupAppearance);
                }
            }
        }

        /// <summary>
        /// Tells whether a group appearance exists without allocating the holder.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGroupAppearance
        {
            get
            {
                if (this.groupAppearanceHolder != null)
                {
                    return this.groupAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeGroupAppearance()
        {
            if (this.HasGroupAppearance)
            {
                return this.groupAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets and notifies only when a group appearance exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupAppearance()
        {
            if (this.HasGroupAppearance)
            {
                this.groupAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.GroupAppearance);
            }
        }

        /// <summary>
        /// Created and hooked on first read. A change to any margin reaches OnPropertyChanged as
        /// GroupHeaderMargins, which dirties the group metrics and the container size.
        /// </summary>
        [LocalizedDescription("UltraListView_P_GroupHeaderMargins")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins GroupHeaderMargins
        {
            get
            {
                if (this.groupHeaderMargins == null)
                {
                    this.groupHeaderMargins = new Margins(-1, -1, -1, -1, false);
                    this.groupHeaderMargins.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.groupHeaderMargins;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeGroupHeaderMargins()
        {
            if (this.groupHeaderMargins != null)
            {
                return this.groupHeaderMargins.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the existing object in place; nothing happens when it was never created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupHeaderMargins()
        {
            if (this.groupHeaderMargins != null)
            {
                this.groupHeaderMargins.Reset();
            }
        }

        /// <summary>
        /// A change dirties the group metrics and the container size in OnPropertyChanged. Default
        /// means not set here.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("UltraListView_P_GroupHeadersVisible")]
        public DefaultableBoolean GroupHeadersVisible
        {
            get
            {
                return this.groupHeadersVisible;
            }
            set
            {
                if (value != this.groupHeadersVisible)
                {
                    this.groupHeadersVisible = value;
                    this.NotifyPropChange(PropertyIds.GroupHeadersVisible);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeGroupHeadersVisible()
        {
            return this.groupHeadersVisible != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroupHeadersVisible()
        {
            this.GroupHeadersVisible = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Created with this control as owner and hooked. Adding, removing or clearing groups
        /// dirties the visible item and group collections.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("UltraListView_P_Groups")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraListViewGroupsCollection Groups
        {
            get
            {
                if (this.groups == null)
                {
                    this.groups = new UltraListViewGroupsCollection(this);
                    this.groups.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.groups;
            }
        }

        /// <summary>
        /// Serialized only when at least one group exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeGroups()
        {
            if (this.groups != null)
            {
                return this.groups.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Clears the existing collection rather than replacing it, so references held elsewhere
        /// stay valid.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGroups()
        {
            if (this.groups != null)
            {
                this.groups.Clear();
            }
        }

        /// <summary>
        /// Created on first access. It is not hooked to the change handler, so changing a mapping
        /// triggers no invalidation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraListViewKeyActionMappings KeyActionMappings
        {
            get
            {
                if (this.keyActionMappings == null)
                {
                    this.keyActionMappings = new UltraListViewKeyActionMappings();
                }
                return this.keyActionMappings;
            }
        }

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("UltraListView_P_ImageTransparentColor")]
        public Color ImageTransparentColor
        {
            get
            {
                return this.imageTransparentColor;
            }
            // Notifies only on change. OnPropertyChanged then clears the role's cached property
            // values, so the resolved color is looked up again.
            set
            {
                if (value != this.imageTransparentColor)
                {
                    this.imageTransparentColor = value;
                    this.NotifyPropChange(PropertyIds.ImageTransparentColor);
                }
            }
        }

        /// <summary>
        /// Empty means unset and is not serialized.
        /// </summary>
        protected internal bool ShouldSerializeImageTransparentColor()
        {
            return !this.imageTransparentColor.IsEmpty;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageTransparentColor()
        {
            this.ImageTransparentColor = Color.Empty;
        }

        /// <summary>
        /// A Color returned by the application style role for this custom property takes
        /// precedence. Otherwise the control's own color is used, or defaultImageTransparentColor
        /// when that is Empty. Example: no style value and an unset property resolve to
        /// Color.Transparent.
        /// </summary>
        internal Color ImageTransparentColorResolved
        {
            get
            {
                Color imageTransparentColor = this.ImageTransparentColor;
                UltraListViewRole ultraListViewRole = base.ComponentRole as UltraListViewRole;
                object propertyValue = ultraListViewRole.GetPropertyValue(UltraListViewApplicationStylingCustomProperty.ImageTransparentColor, imageTransparentColor);
                if (propertyValue is Color)
                {
                    return (Color)propertyValue;
                }
                Color color = ((!imageTransparentColor.IsEmpty) ? imageTransparentColor : UltraListView.defaultImageTransparentColor);
                return color;
            }
        }

        /// <summary>
        /// Created with this control as owner and hooked. Item additions, removals, clears and
        /// visibility or group changes are tracked through it in OnPropertyChanged.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("UltraListView_P_Items")]
        public UltraListViewItemsCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new UltraListViewItemsCollection(this);
                    this.items.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.items;
            }
        }

        /// <summary>
        /// Serialized only when the control holds items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeItems()
        {
            if (this.items != null)
            {
                return this.items.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Clears the existing collection in place.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetItems()
        {
            if (this.items != null)
            {
                this.items.Clear();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISelectionStrategyFilter ItemSelectionStrategyFilter
        {
            get
            {
                return this.itemSelectionStrategyFilter;
            }
            // Notifies only when a different filter is assigned. The filter is consulted on each
            // call to ISelectionManager.GetSelectionStrategy.
            set
            {
                if (value != itemSelectionStrategyFilter)
                {
                    this.itemSelectionStrategyFilter = value;
                    this.NotifyPropChange(PropertyIds.ItemSelectionStrategyFilter);
                }
            }
        }

        /// <summary>
        /// Created on first access with this control as owner and hooked. A change reaches
        /// OnPropertyChanged as PropertyIds.ItemSettings.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("UltraListView_P_ItemSettings")]
        public UltraListViewItemSettings ItemSettings
        {
            get
            {
                if (this.itemSettings == null)
                {
                    this.itemSettings = new UltraListViewItemSettings(this);
                    this.itemSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.itemSettings;
            }
        }

        /// <summary>
        /// Serialized only when the settings object exists and reports a non-default state.
        /// </summary>
        internal bool ShouldSerializeItemSettings()
        {
            if (this.itemSettings != null)
            {
                return this.itemSettings.ShouldSerialize();
            }
            return false;
        }

        internal void ResetItemSettings()
        {
            if (this.itemSettings != null)
            {
                this.itemSettings.Reset();
            }
        }

        /// <summary>
        /// Computed by ItemSettingsResolved on every read; nothing is cached here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ItemSizeResolved
        {
            get
            {
                return this.ItemSettingsResolved.GetItemSize(true);
            }
        }

        /// <summary>
        /// Created on first access with this control as its control and hooked. SortColumn checks
        /// it before any sub-item column.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("UltraListView_P_MainColumn")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraListViewMainColumn MainColumn
        {
            get
            {
                if (this.mainColumn == null)
                {
                    this.mainColumn = new UltraListViewMainColumn(null, this);
                    this.mainColumn.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.mainColumn;
            }
        }

        /// <summary>
        /// Serialized only when the main column exists and reports a non-default state.
        /// </summary>
        internal bool ShouldSerializeMainColumn()
        {
            if (this.mainColumn != null)
            {
                return this.mainColumn.ShouldSerialize();
            }
            return false;
        }

        internal void ResetMainColumn()
        {
            if (this.mainColumn != null)
            {
                this.mainColumn.Reset();
            }
        }

        [LocalizedDescription("UltraListView_P_ScrollbarSmallChangeVertical")]
        [LocalizedCategory("LC_Appearance")]
        public int ScrollbarSmallChangeVertical
        {
            get
            {
                return this.scrollbarSmallChangeVertical;
            }
            // Notifies only on change. OnPropertyChanged then marks ScrollManager dirty so the
            // scrollbars pick up the new step.
            set
            {
                if (value != this.scrollbarSmallChangeVertical)
                {
                    this.scrollbarSmallChangeVertical = value;
                    this.NotifyPropChange(PropertyIds.ScrollbarSmallChangeVertical);
                }
            }
        }

        /// <summary>
        /// Serialized only when the value differs from defaultScrollbarChange.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeScrollbarSmallChangeVertical()
        {
            return this.scrollbarSmallChangeVertical != defaultScrollbarChange;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollbarSmallChangeVertical()
        {
            this.ScrollbarSmallChangeVertical = defaultScrollbarChange;
        }

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("UltraListView_P_ScrollbarSmallChangeHorizontal")]
        public int ScrollbarSmallChangeHorizontal
        {
            get
            {
                return this.scrollbarSmallChangeHorizontal;
            }
            // Handled the same way as the vertical setting; a change marks ScrollManager dirty.
            set
            {
                if (value != this.scrollbarSmallChangeHorizontal)
                {
                    this.scrollbarSmallChangeHorizontal = value;
                    this.NotifyPropChange(PropertyIds.ScrollbarSmallChangeHorizontal);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeScrollbarSmallChangeHorizontal()
        {
            return this.scrollbarSmallChangeHorizontal != defaultScrollbarChange;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollbarSmallChangeHorizontal()
        {
            this.ScrollbarSmallChangeHorizontal = defaultScrollbarChange;
        }

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("UltraListView_P_ScrollBarLook")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraListViewScrollBarLook ScrollBarLook
        {
            // Recreated when missing or disposed. The new look is pushed into both scrollbar infos
            // of the scroll manager, which is created if needed, so existing scrollbars use it at
            // once. It is then hooked and given the Appearances collection.
            get
            {
                if (this.scrollBarLook == null || this.scrollBarLook.Disposed)
                {
                    this.scrollBarLook = new UltraListViewScrollBarLook(this.Appearances);
                    ScrollBarInfo vScrollBarInfo = this.ScrollManager.VScrollBarInfo;
                    ScrollBarInfo hScrollBarInfo = this.ScrollManager.HScrollBarInfo;
                    if (vScrollBarInfo != null)
                    {
                        vScrollBarInfo.ScrollBarLook = this.scrollBarLook;
                    }
                    if (hScrollBarInfo != null)
                    {
                        hScrollBarInfo.ScrollBarLook = this.scrollBarLook;
                    }
                    this.scrollBarLook.SubObjectPropChanged += SubObjectPropChangeHandler;
                    this.scrollBarLook.InitializeAppearances(this.Appearances);
                }
                return this.scrollBarLook;
            }
        }

        /// <summary>
        /// Serialized only when the look exists and reports a non-default state.
        /// </summary>
        protected bool ShouldSerializeScrollBarLook()
        {
            if (this.scrollBarLook != null)
            {
                return this.scrollBarLook.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the existing look in place; nothing happens when it was never created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarLook()
        {
            if (this.scrollBarLook != null)
            {
                this.scrollBarLook.Reset();
            }
        }

        /// <summary>
        /// Verified on every read. OnPropertyChanged marks it dirty when items are added, removed,
        /// cleared or moved to another group.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraListViewSelectedItemsCollection SelectedItems
        {
            get
            {
                if (this.selectedItems == null)
                {
                    this.selectedItems = new UltraListViewSelectedItemsCollection(this, true);
                    this.selectedItems.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                this.selectedItems.VerifyCollection();
                return this.selectedItems;
            }
        }

        [LocalizedDescription("UltraListView_P_ShowGroups")]
        [LocalizedCategory("LC_Appearance")]
        public bool ShowGroups
        {
            get
            {
                return this.showGroups;
            }
            // Notifies only on change. OnPropertyChanged answers ShowGroups with DirtyEverything,
            // because grouping changes the whole layout.
            set
            {
                if (value != this.showGroups)
                {
                    this.showGroups = value;
                    this.NotifyPropChange(PropertyIds.ShowGroups);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeShowGroups()
        {
            return this.showGroups != defaultShowGroups;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowGroups()
        {
            this.ShowGroups = defaultShowGroups;
        }

        /// <summary>
        /// Groups are never shown in list view or when no groups exist, whatever ShowGroups says.
        /// Example: ShowGroups true in Details view with 0 groups resolves to false. Reading Groups
        /// creates the collection if needed.
        /// </summary>
        internal bool ShowGroupsResolved
        {
            get
            {
                if (this.View == UltraListViewStyle.List)
                {
                    return false;
                }
                if (this.Groups.Count == 0)
                {
                    return false;
                }
                return this.ShowGroups;
            }
        }

        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("UltraListView_P_SubItemColumns")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraListViewSubItemColumnsCollection SubItemColumns
        {
            // Created with this control as owner and hooked. Adding, removing or clearing columns
            // dirties the visible columns and the sub-item version number.
            get
            {
                if (this.subItemColumns == null)
                {
                    this.subItemColumns = new UltraListViewSubItemColumnsCollection(this);
                    this.subItemColumns.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.subItemColumns;
            }
        }

        /// <summary>
        /// Serialized when the collection has a tag to save, even if it holds no columns, or
        /// otherwise when it holds at least one column.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSubItemColumns()
        {
            if (this.subItemColumns == null)
            {
                return false;
            }
            if (!this.subItemColumns.ShouldSerializeTag())
            {
                return this.subItemColumns.Count > 0;
            }
            return true;
        }

        /// <summary>
        /// Clears the existing collection in place.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSubItemColumns()
        {
            if (this.subItemColumns != null)
            {
                this.subItemColumns.Clear();
            }
        }

        [LocalizedDescription("UltraListView_P_View")]
        [LocalizedCategory("LC_Behavior")]
        public UltraListViewStyle View
        {
            get
            {
                return this.view;
            }
            // Notifies first and then raises ViewChanged, so handlers of that event find caches
            // already marked stale. Setting the current view does nothing.
            set
            {
                if (value != this.View)
                {
                    this.view = value;
                    this.NotifyPropChange(PropertyIds.View);
                    this.EventManager.FireEvent(UltraListViewEventIds.ViewChanged, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Compared with defaultView, the view a new control starts with.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeView()
        {
            return this.View != defaultView;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetView()
        {
            this.View = defaultView;
        }

        /// <summary>
        /// True for Icons, Thumbnails and Tiles; List and Details are not iconic.
        /// </summary>
        internal bool IsViewIconic
        {
            get
            {
                if (this.view != UltraListViewStyle.Icons && this.view != UltraListViewStyle.Thumbnails)
                {
                    return this.view == UltraListViewStyle.Tiles;
                }
                return true;
            }
        }

        /// <summary>
        /// Each view has its own settings object, created on first access with this control as
        /// owner and hooked to the change handler. Any change from a view settings object dirties
        /// VisibleItems in OnPropertyChanged. Only the object for the current view is returned by
        /// ViewSettings.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("UltraListView_P_ViewSettingsDetails")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraListViewDetailsSettings ViewSettingsDetails
        {
            get
            {
                if (this.viewSettingsDetails == null)
                {
                    this.viewSettingsDetails = new UltraListViewDetailsSettings(this);
                    this.viewSettingsDetails.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.viewSettingsDetails;
            }
        }

        /// <summary>
        /// The internal ShouldSerialize and Reset pairs for view settings act only when the object
        /// exists; Reset works on the existing object in place.
        /// </summary>
        internal bool ShouldSerializeViewSettingsDetails()
        {
            if (this.viewSettingsDetails != null)
            {
                return this.viewSettingsDetails.ShouldSerialize();
            }
            return false;
        }

        internal void ResetViewSettingsDetails()
        {
            if (this.viewSettingsDetails != null)
            {
                this.viewSettingsDetails.Reset();
            }
        }

        /// <summary>
        /// Settings for list view. Its MultiColumn value also decides whether CurrentState allows
        /// horizontal item navigation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("UltraListView_P_ViewSettingsList")]
        public UltraListViewListSettings ViewSettingsList
        {
            get
            {
                if (this.viewSettingsList == null)
                {
                    this.viewSettingsList = new UltraListViewListSettings(this);
                    this.viewSettingsList.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.viewSettingsList;
            }
        }

        internal bool ShouldSerializeViewSettingsList()
        {
            if (this.viewSettingsList != null)
            {
                return this.viewSettingsList.ShouldSerialize();
            }
            return false;
        }

        internal void ResetViewSettingsList()
        {
            if (this.viewSettingsList != null)
            {
                this.viewSettingsList.Reset();
            }
        }

        /// <summary>
        /// Settings for icons view, which ViewSettings also returns for views that have no settings
        /// case of their own.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("UltraListView_P_ViewSettingsIcons")]
        [LocalizedCategory("LC_Data")]
        public UltraListViewIconsSettings ViewSettingsIcons
        {
            get
            {
                if (this.viewSettingsIcons == null)
                {
                    this.viewSettingsIcons = new UltraListViewIconsSettings(this);
                    this.viewSettingsIcons.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.viewSettingsIcons;
            }
        }

        internal bool ShouldSerializeViewSettingsIcons()
        {
            if (this.viewSettingsIcons != null)
            {
                return this.viewSettingsIcons.ShouldSerialize();
            }
            return false;
        }

        internal void ResetViewSettingsIcons()
        {
            if (this.viewSettingsIcons != null)
            {
                this.viewSettingsIcons.Reset();
            }
        }

        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("UltraListView_P_ViewSettingsTiles")]
        public UltraListViewTilesSettings ViewSettingsTiles
        {
            get
            {
                if (this.viewSettingsTiles == null)
                {
                    this.viewSettingsTiles = new UltraListViewTilesSettings(this);
                    this.viewSettingsTiles.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.viewSettingsTiles;
            }
        }

        internal bool ShouldSerializeViewSettingsTiles()
        {
            if (this.viewSettingsTiles != null)
            {
                return this.viewSettingsTiles.ShouldSerialize();
            }
            return false;
        }

        internal void ResetViewSettingsTiles()
        {
            if (this.viewSettingsTiles != null)
            {
                this.viewSettingsTiles.Reset();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("UltraListView_P_ViewSettingsThumbnails")]
        [LocalizedCategory("LC_Data")]
        public UltraListViewThumbnailsSettings ViewSettingsThumbnails
        {
            get
            {
                if (this.viewSettingsThumbnails == null)
                {
                    this.viewSettingsThumbnails = new UltraListViewThumbnailsSettings(this);
                    this.viewSettingsThumbnails.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.viewSettingsThumbnails;
            }
        }

        internal bool ShouldSerializeViewSettingsThumbnails()
        {
            if (this.viewSettingsThumbnails != null)
            {
                return this.viewSettingsThumbnails.ShouldSerialize();
            }
            return false;
        }

        internal void ResetViewSettingsThumbnails()
        {
            if (this.viewSettingsThumbnails != null)
            {
                this.viewSettingsThumbnails.Reset();
            }
        }

        /// <summary>
        /// Client area including the column header band, minus any visible scrollbars; see
        /// GetClientArea.
        /// </summary>
        [LocalizedDescription("UltraListView_P_DisplayRectangle")]
        [LocalizedCategory("LC_Data")]
        public override Rectangle DisplayRectangle
        {
            get
            {
                return GetClientArea(true);
            }
        }

        /// <summary>
        /// The size Windows Forms gives a new instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override Size DefaultSize
        {
            get
            {
                return defaultSize;
            }
        }

        /// <summary>
        /// Builds the state flags that KeyActionMappings tests when deciding which keys are handled
        /// and what they do. Reading it touches item settings, metrics and the current view
        /// settings, and may create them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraListViewStates CurrentState
        {
            get
            {
                UltraListViewStates ultraListViewStates = UltraListViewStates.None;
                UltraListViewItem activeItem = this.ActiveItem;
                if (activeItem != null)
                {
                    ultraListViewStates |= UltraListViewStates.ItemActive;
                    if (activeItem.IsInEditMode)
                    {
                        ultraListViewStates |= UltraListViewStates.ItemInEditMode;
                    }
                }
                if (HasCheckboxesVisibleResolved)
                {
                    ultraListViewStates |= UltraListViewStates.HasCheckboxes;
                }
                if (this.ItemSettingsResolved.SelectionType != SelectionType.None)
                {
                    ultraListViewStates |= UltraListViewStates.SupportsSelection;
                }
                if (this.ItemSettingsResolved.SelectionType == SelectionType.Extended)
                {
                    ultraListViewStates |= UltraListViewStates.SupportsExtendedSelection;
                }
                if (this.Metrics.NeedsScrollbarHorizontal)
                {
                    ultraListViewStates |= UltraListViewStates.NeedsHorizontalScrollbar;
                }
                if (this.Metrics.NeedsScrollbarVertical)
                {
                    ultraListViewStates |= UltraListViewStates.NeedsVerticalScrollbar;
                }
                // Left and right navigation between items makes sense only where items sit side by
                // side: in iconic views and in multi-column list view.
                if (this.IsViewIconic || (this.View == UltraListViewStyle.List && this.ViewSettingsList.MultiColumn))
                {
                    ultraListViewStates |= UltraListViewStates.SupportsHorizontalItemNavigation;
                }
                // Reads the field instead of the property, so asking for the state never creates a
                // lasso manager.
                if (this.lassoSelectionManager != null && this.lassoSelectionManager.IsActive)
                {
                    ultraListViewStates |= UltraListViewStates.LassoSelectionInProgress;
                }
                return ultraListViewStates;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraListViewEventManager EventManager
        {
            get
            {
                // Created on first access. SetActiveItem, the View setter and OnDoubleClick fire
                // events through it.
                if (this.eventManager == null)
                {
                    this.eventManager = new UltraListViewEventManager(this);
                }
                return this.eventManager;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ForceShowLassoSelectionRectangle
        {
            get
            {
                return this.forceShowLassoSelectionRectangle;
            }
            set
            {
                this.forceShowLassoSelectionRectangle = value;
            }
        }

        /// <summary>
        /// Returns the cached delegate, creating it the first time.
        /// </summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (this.subObjectPropChangeHandler == null)
                {
                    this.subObjectPropChangeHandler = OnSubObjectPropChanged;
                }
                return this.subObjectPropChangeHandler;
            }
        }

        internal bool IsDesignMode
        {
            get
            {
                return base.DesignMode;
            }
        }

        /// <summary>
        /// Created on first access. Dispose releases it.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.mainElement == null)
                {
                    this.mainElement = new UltraListViewUIElement(this);
                }
                return this.mainElement;
            }
        }

        /// <summary>
        /// Returns the container set explicitly while it is still alive. Otherwise it climbs from
        /// Parent to the top-most ancestor, which requires the control to have a parent.
        /// </summary>
        internal Control EditorControlContainer
        {
            get
            {
                if (this.editorControlForm != null && this.editorControlForm.IsAlive)
                {
                    return this.editorControlForm.Target as Control;
                }
                Control control = Parent;
                while (control.Parent != null)
                {
                    control = control.Parent;
                }
                return control;
            }
            set
            {
                // Assigning null removes the explicit container so that the ancestor search is
                // used again.
                this.editorControlForm = ((value != null) ? new WeakReference(value) : null);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraListViewUIElement UIElement
        {
            get
            {
                return this.ControlUIElement as UltraListViewUIElement;
            }
        }

        /// <summary>
        /// Selects the settings object for the current view and creates it if needed. Icons and any
        /// view without its own case use ViewSettingsIcons.
        /// </summary>
        internal UltraListViewSettingsBase ViewSettings
        {
            get
            {
                switch (this.view)
                {
                    case UltraListViewStyle.Thumbnails:
                        return this.ViewSettingsThumbnails;
                    case UltraListViewStyle.List:
                        return this.ViewSettingsList;
                    case UltraListViewStyle.Details:
                        return this.ViewSettingsDetails;
                    case UltraListViewStyle.Tiles:
                        return this.ViewSettingsTiles;
                    default:
                        return this.ViewSettingsIcons;
                }
            }
        }

        /// <summary>
        /// Created on first read and rebuilt only when marked dirty. Code that sets IsDirty gets a
        /// fresh collection on its next read through this property.
        /// </summary>
        internal VisibleGroupsCollection VisibleGroups
        {
            get
            {
                if (this.visibleGroupsCollection == null)
                {
                    this.visibleGroupsCollection = new VisibleGroupsCollection(this);
                }
                if (this.visibleGroupsCollection.IsDirty)
                {
                    this.visibleGroupsCollection.VerifyCollection();
                }
                return this.visibleGroupsCollection;
            }
        }

        /// <summary>
        /// Visible items in display order. Keyboard search, PerformAction and the accessibility
        /// object all index into it, and marking it dirty rebuilds it on the next read.
        /// </summary>
        internal VisibleItemsCollection VisibleItems
        {
            get
            {
                if (this.visibleItemsCollection == null)
                {
                    this.visibleItemsCollection = new VisibleItemsCollection(this);
                }
                if (this.visibleItemsCollection.IsDirty)
                {
                    this.visibleItemsCollection.VerifyCollection();
                }
                return this.visibleItemsCollection;
            }
        }

        /// <summary>
        /// Visible columns for the current view. GetVisibleColumnHeaderCount and
        /// RepositionColumnInDetailsView depend on its order.
        /// </summary>
        internal VisibleColumnsCollection VisibleColumns
        {
            get
            {
                if (this.visibleColumnsCollection == null)
                {
                    this.visibleColumnsCollection = new VisibleColumnsCollection(this);
                }
                if (this.visibleColumnsCollection.IsDirty)
                {
                    this.visibleColumnsCollection.VerifyCollection();
                }
                return this.visibleColumnsCollection;
            }
        }

        /// <summary>
        /// Created once and reused. Its results may change whenever ItemSettings changes.
        /// </summary>
        internal ItemSettingsResolved ItemSettingsResolved
        {
            get
            {
                if (this.itemSettingsResolved == null)
                {
                    this.itemSettingsResolved = new ItemSettingsResolved(this);
                }
                return this.itemSettingsResolved;
            }
        }

        internal ItemMetrics ItemMetrics
        {
            get
            {
                if (this.itemMetrics == null)
                {
                    this.itemMetrics = new ItemMetrics(this);
                }
                return this.itemMetrics;
            }
        }

        internal GroupMetrics GroupMetrics
        {
            get
            {
                if (this.groupMetrics == null)
                {
                    this.groupMetrics = new GroupMetrics(this);
                }
                return this.groupMetrics;
            }
        }

        internal ControlMetrics Metrics
        {
            get
            {
                if (this.metrics == null)
                {
                    this.metrics = new ControlMetrics(this);
                }
                return this.metrics;
            }
        }

        /// <summary>
        /// An explicitly cached defaultImage wins. Otherwise an embedded icon is chosen by view and
        /// loaded once into its slot. Example: switching from Icons to Details returns slot 0 and
        /// leaves slot 1 loaded for later.
        /// </summary>
        internal Image DefaultImage
        {
            get
            {
                if (this.defaultImage != null)
                {
                    return this.defaultImage;
                }
                if (this.defaultImages == null)
                {
                    this.defaultImages = new Image[3];
                }
                if (this.defaultImageStreams == null)
                {
                    this.defaultImageStreams = new Stream[3];
                }
                switch (this.View)
                {
                    case UltraListViewStyle.Icons:
                        if (this.defaultImages[1] == null)
                        {
                            Type typeFromHandle = typeof(UltraListView);
                            // The stream is stored instead of closed, because an Image created
                            // from a stream needs that stream for its lifetime. Dispose closes it
                            // after disposing the image.
                            this.defaultImageStreams[1] = typeFromHandle.Module.Assembly.GetManifestResourceStream(typeFromHandle, "Default_32.ICO");
                            this.defaultImages[1] = Image.FromStream(this.defaultImageStreams[1]);
                        }
                        return this.defaultImages[1];
                    case UltraListViewStyle.Tiles:
                    case UltraListViewStyle.Thumbnails:
                        if (this.defaultImages[2] == null)
                        {
                            Type typeFromHandle2 = typeof(UltraListView);
                            this.defaultImageStreams[2] = typeFromHandle2.Module.Assembly.GetManifestResourceStream(typeFromHandle2, "Default_48.ICO");
                            this.defaultImages[2] = Image.FromStream(this.defaultImageStreams[2]);
                        }
                        return this.defaultImages[2];
                    default:
                        if (this.defaultImages[0] == null)
                        {
                            Type typeFromHandle3 = typeof(UltraListView);
                            this.defaultImageStreams[0] = typeFromHandle3.Module.Assembly.GetManifestResourceStream(typeFromHandle3, "Default_16.ICO");
                            this.defaultImages[0] = Image.FromStream(this.defaultImageStreams[0]);
                        }
                        return this.defaultImages[0];
                }
            }
        }

        /// <summary>
        /// Created on first access. Dispose releases both of its scrollbar infos.
        /// </summary>
        internal UltraListViewScrollManager ScrollManager
        {
            get
            {
                if (this.scrollManager == null)
                {
                    this.scrollManager = new UltraListViewScrollManager(this);
                }
                return this.scrollManager;
            }
        }

        /// <summary>
        /// Created on first access. It holds the pivot item, the initial selection and the
        /// selection strategy used by the ISelectionManager members.
        /// </summary>
        internal UltraListViewSelectionManager SelectionManager
        {
            get
            {
                if (this.selectionManager == null)
                {
                    this.selectionManager = new UltraListViewSelectionManager(this);
                }
                return this.selectionManager;
            }
        }

        internal UltraListViewColumnDragManager ColumnDragManager
        {
            get
            {
                if (this.columnDragManager == null)
                {
                    this.columnDragManager = new UltraListViewColumnDragManager(this);
                }
                return this.columnDragManager;
            }
        }

        internal bool IsDeserializing
        {
            get
            {
                return this.isDeserializing;
            }
        }

        internal UltraListViewEmbeddableEditorManager EmbeddableEditorManager
        {
            get
            {
                if (this.embeddableEditorManager == null)
                {
                    this.embeddableEditorManager = new UltraListViewEmbeddableEditorManager(this);
                }
                return this.embeddableEditorManager;
            }
        }

        internal UltraListViewTooltipManager TooltipManager
        {
            get
            {
                if (this.toolTipManager == null)
                {
                    this.toolTipManager = new UltraListViewTooltipManager(this);
                }
                return this.toolTipManager;
            }
        }

        /// <summary>
        /// The main column wins when it is sorted. Otherwise the first sorted sub-item column in
        /// collection order is used, and null means nothing is sorted. Reading it creates
        /// MainColumn and SubItemColumns if needed.
        /// </summary>
        internal UltraListViewColumnBase SortColumn
        {
            get
            {
                if (this.MainColumn.Sorting != Sorting.None)
                {
                    return this.MainColumn;
                }
                UltraListViewSubItemColumnsCollection ultraListViewSubItemColumnsCollection = this.SubItemColumns;
                for (int i = 0; i < ultraListViewSubItemColumnsCollection.Count; i++)
                {
                    UltraListViewSubItemColumn ultraListViewSubItemColumn = ultraListViewSubItemColumnsCollection[i];
                    if (ultraListViewSubItemColumn.Sorting != Sorting.None)
                    {
                        return ultraListViewSubItemColumn;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// When the hot item changes, the control that owns the new item is told to dirty the
        /// hot-tracking state of both the new and the old item. If the new value is null, the old
        /// item's control is used instead. The static field is updated in every case.
        /// </summary>
        internal static UltraListViewItem LastHotTrackingItem
        {
            get
            {
                return UltraListView.lastHotTrackingItem;
            }
            set
            {
                if (value != UltraListView.lastHotTrackingItem)
                {
                    UltraListView ultraListView = ((value != null) ? value.Control : ((UltraListView.lastHotTrackingItem == null) ? null : UltraListView.lastHotTrackingItem.Control));
                    UltraListView ultraListView2 = ultraListView;
                    if (ultraListView2 != null)
                    {
                        UltraListViewItem[] items = new UltraListViewItem[2]
                        {
                            value,
                            UltraListView.lastHotTrackingItem
                        };
                        ultraListView2.OnItemStateChange(items, ItemStates.HotTracking);
                    }
                }
                UltraListView.lastHotTrackingItem = value;
            }
        }

        /// <summary>
        /// Created on first access. Code that only needs to check for an active lasso reads the
        /// field.
        /// </summary>
        internal LassoSelectionManager LassoSelectionManager
        {
            get
            {
                if (this.lassoSelectionManager == null)
                {
                    this.lassoSelectionManager = new LassoSelectionManager(this);
                }
                return this.lassoSelectionManager;
            }
        }

        /// <summary>
        /// False when no lasso manager was ever created, without creating one.
        /// </summary>
        internal bool HasLassoSelectionRect
        {
            get
            {
                if (this.lassoSelectionManager != null)
                {
                    return this.lassoSelectionManager.IsActive;
                }
                return false;
            }
        }

        /// <summary>
        /// False when ItemSettings was never created, because then no lasso mode can be set.
        /// </summary>
        internal bool LassoSelectEnabled
        {
            get
            {
                if (this.itemSettings == null)
                {
                    return false;
                }
                return this.itemSettings.LassoSelectMode != LassoSelectMode.None;
            }
        }

        /// <summary>
        /// Created on first use by ActivateItem.
        /// </summary>
        private BringItemIntoViewTimer BringActiveItemIntoViewTimer
        {
            get
            {
                if (this.bringActiveItemIntoViewTimer == null)
                {
                    this.bringActiveItemIntoViewTimer = new BringItemIntoViewTimer(this);
                }
                return this.bringActiveItemIntoViewTimer;
            }
        }

        internal bool IgnoreTouchMode
        {
            get
            {
                return this.ignoreTouchMode;
            }
            set
            {
                this.ignoreTouchMode = value;
            }
        }

        /// <summary>
        /// Only list-style settings (UltraListViewListSettingsBase) carry a CheckBoxStyle. For
        /// other view settings checkboxes count as not visible.
        /// </summary>
        internal bool HasCheckboxesVisibleResolved
        {
            get
            {
                if (!(this.ViewSettings is UltraListViewListSettingsBase ultraListViewListSettingsBase))
                {
                    return false;
                }
                return ultraListViewListSettingsBase.CheckBoxStyle != CheckBoxStyle.None;
            }
        }

        /// <summary>
        /// These overrides only hide the base properties from the designer, the property grid and
        /// IntelliSense; their behaviour is the base class's.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Maps a change from an owned sub-object to the id of the property that owns it, by
        /// comparing the source with each field. The first match wins. A change from any other
        /// source keeps its own id if that id is a PropertyIds value, and is dropped otherwise. The
        /// original change is passed on as the trigger, so OnPropertyChanged can still look into
        /// the full chain.
        /// </summary>
        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            PropertyIds propertyIds = PropertyIds.Unused;
            // Compared with the root appearance, because the holder reports changes coming from
            // the appearance it holds.
            if (this.appearanceHolder != null && propChange.Source == this.appearanceHolder.RootAppearance)
            {
                propertyIds = PropertyIds.Appearance;
            }
            else if (propChange.Source is AppearanceBase && this.HasGroupAppearance && propChange.Source == this.groupAppearanceHolder.RootAppearance)
            {
                propertyIds = PropertyIds.GroupAppearance;
            }
            else if (propChange.Source == this.items)
            {
                propertyIds = PropertyIds.Items;
            }
            else if (propChange.Source == this.groups)
            {
                propertyIds = PropertyIds.Groups;
            }
            else if (propChange.Source == this.subItemColumns)
            {
                propertyIds = PropertyIds.SubItemColumns;
            }
            else if (propChange.Source == this.itemSettings)
            {
                propertyIds = PropertyIds.ItemSettings;
            }
            else if (propChange.Source == this.viewSettingsDetails)
            {
                propertyIds = PropertyIds.ViewSettingsDetails;
            }
            else if (propChange.Source == this.viewSettingsIcons)
            {
                propertyIds = PropertyIds.ViewSettingsIcons;
            }
            else if (propChange.Source == this.viewSettingsList)
            {
                propertyIds = PropertyIds.ViewSettingsList;
            }
            else if (propChange.Source == this.ViewSettingsTiles)
            {
                propertyIds = PropertyIds.ViewSettingsTiles;
            }
            else if (propChange.Source == this.viewSettingsThumbnails)
            {
                propertyIds = PropertyIds.ViewSettingsThumbnails;
            }
            else if (propChange.Source == this.mainColumn)
            {
                propertyIds = PropertyIds.MainColumn;
            }
            else if (propChange.Source == this.scrollBarLook)
            {
                propertyIds = PropertyIds.ScrollBarLook;
            }
            else if (this.groupHeaderMargins != null && propChange.Source == this.groupHeaderMargins)
            {
                propertyIds = PropertyIds.GroupHeaderMargins;
            }
            else if (this.HasNotificationBadgeSettings && propChange.Source == this.notificationBadgeSettings)
            {
                propertyIds = PropertyIds.NotificationBadgeSettings;
            }
            else if (this.HasGroupNotificationBadgeSettings && propChange.Source == this.groupNotificationBadgeSettings)
            {
                propertyIds = PropertyIds.GroupNotificationBadgeSettings;
            }
            else if (propChange.PropId is PropertyIds)
            {
                propertyIds = (PropertyIds)propChange.PropId;
            }
            // Unused means no mapping was found; nothing is raised.
            if (propertyIds != PropertyIds.Unused)
            {
                this.NotifyPropChange(propertyIds, propChange);
            }
        }

        /// <summary>
        /// Internal invalidation runs before base.OnPropertyChanged raises the public event, so
        /// handlers already find caches marked stale.
        /// </summary>
        protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.ChangeInfo);
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Central cache invalidation. Nothing happens while base.IsUpdating is true; EndUpdate
        /// later calls DirtyEverything. During initialization everything is dirtied, without
        /// analysing the change. Otherwise the change chain is examined with FindTrigger,
        /// FindSource and FindPropId, and only the affected caches are marked. flag records whether
        /// UI elements must be re-verified at the end.
        /// </summary>
        internal void OnPropertyChanged(PropChangeInfo propChange)
        {
            if (base.IsUpdating)
            {
                return;
            }
            if (this.Initializing)
            {
                // Nothing is dirtied during initialization until the root element exists; EndInit
                // calls DirtyEverything in any case.
                if (this.mainElement != null)
                {
                    this.mainElement.DirtyChildElements(base.IsHandleCreated);
                    this.DirtyEverything();
                }
                return;
            }
            bool flag = false;
            try
            {
                // Kept true for the whole analysis and reset in finally, even when a step throws.
                this.versionNumberManager.SuspendCollectionUpdates = true;
                // The item that changed is taken from the trigger when its source is an item, and
                // otherwise found as a source anywhere in the chain. flag2 records that the change
                // belongs to one item.
                PropChangeInfo propChangeInfo = propChange.FindTrigger(null);
                UltraListViewItem ultraListViewItem = ((propChangeInfo == null || !(propChangeInfo.Source is UltraListViewItem)) ? (propChange.FindSource(typeof(UltraListViewItem)) as UltraListViewItem) : (propChangeInfo.Source as UltraListViewItem));
                bool flag2 = ultraListViewItem != null;
                // A sub-item value change in Details view counts as not item-specific. The
                // per-item Value handling below (item versions and re-sort) and the group check
                // near the end are then skipped.
                if (propChangeInfo.Source is UltraListViewSubItem && propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.Value && View == UltraListViewStyle.Details)
                {
                    flag2 = false;
                }
                // Changes to the item collection. Additions, removals, clears and group moves
                // invalidate the selection and the group-item version. A visibility change affects
                // only visible collections. Example: hiding one item dirties VisibleItems,
                // VisibleGroups and its group's visible items, but not SelectedItems.
                if (propChange.FindTrigger(this.items) != null)
                {
                    bool flag3 = propChange.FindPropId(PropertyIds.ItemAdded) != null;
                    bool flag4 = propChange.FindPropId(PropertyIds.ItemRemoved) != null;
                    bool flag5 = propChange.FindPropId(PropertyIds.ItemsCollectionCleared) != null;
                    bool flag6 = propChange.FindPropId(PropertyIds.Visible) != null;
                    bool flag7 = propChange.FindPropId(PropertyIds.Group) != null;
                    if (flag3 | flag4 | flag5 | flag6 | flag7)
                    {
                        if (flag3 | flag4 | flag5 | flag7)
                        {
                            if (this.selectedItems != null)
                            {
                                this.selectedItems.IsDirty = true;
                            }
                            this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.GroupItemsCollectionVersion);
                        }
                        this.VisibleItems.IsDirty = true;
                        // Removing, clearing or hiding items can leave a group with nothing to
                        // show, so the visible groups are rebuilt.
                        if (flag6 | flag4 | flag5)
                        {
                            this.VisibleGroups.IsDirty = true;
                        }
                        if (flag6 && ultraListViewItem != null && ultraListViewItem.Group != null)
                        {
                            ultraListViewItem.Group.VisibleItems.IsDirty = true;
                        }
                        // The largest item width can change with the item set, so the cached
                        // widths are rebuilt.
                        this.ItemMetrics.DirtyLargestItemWidthList();
                        flag = true;
                    }
                }
                // Group structure or visibility changes rebuild both visible collections. Header
                // visibility or margin changes on a group only affect group metrics and the
                // container size.
                if (propChange.FindTrigger(this.groups) != null)
                {
                    bool flag8 = propChange.FindPropId(PropertyIds.GroupRemoved) != null;
                    bool flag9 = propChange.FindPropId(PropertyIds.GroupsCollectionCleared) != null;
                    bool flag10 = propChange.FindPropId(PropertyIds.Visible) != null;
                    bool flag11 = propChange.FindPropId(PropertyIds.Group) != null;
                    if (flag8 || flag9 || flag10 || flag11)
                    {
                        this.VisibleItems.IsDirty = true;
                        this.VisibleGroups.IsDirty = true;
                        flag = true;
                    }
                    bool flag12 = propChange.FindPropId(PropertyIds.HeaderVisible) != null;
                    bool flag13 = propChange.FindPropId(PropertyIds.HeaderMargins) != null;
                    if (flag12 || flag13)
                    {
                        this.GroupMetrics.DirtyCache();
                        this.Metrics.DirtyContainerSize();
                    }
                }
                // Control-level group header settings affect every group header, so the group
                // metrics and the total container size are rebuilt.
                if (propChange.FindPropId(PropertyIds.GroupHeaderMargins) != null || propChange.FindPropId(PropertyIds.GroupHeadersVisible) != null)
                {
                    this.GroupMetrics.DirtyCache();
                    this.Metrics.DirtyContainerSize();
                    flag = true;
                }
                // Any change from either column source marks the element tree for re-verification,
                // even if none of the listed ids is present.
                if (propChange.FindTrigger(this.subItemColumns) != null || propChange.FindTrigger(this.mainColumn) != null)
                {
                    bool flag14 = propChange.FindPropId(PropertyIds.SubItemColumnAdded) != null;
                    bool flag15 = propChange.FindPropId(PropertyIds.SubItemColumnRemoved) != null;
                    bool flag16 = propChange.FindPropId(PropertyIds.SubItemColumnsCollectionCleared) != null;
                    bool flag17 = propChange.FindPropId(PropertyIds.VisibleInDetailsView) != null || propChange.FindPropId(PropertyIds.VisibleInTilesView) != null;
                    bool flag18 = propChange.FindPropId(PropertyIds.VisiblePositionInDetailsView) != null || propChange.FindPropId(PropertyIds.VisiblePositionInTilesView) != null;
                    if (flag14 || flag15 || flag16 || flag17 || flag18)
                    {
                        // Adding, removing, clearing or showing and hiding columns changes the
                        // total width. A pure reorder (visible position) keeps it and only
                        // rebuilds VisibleColumns.
                        if (flag14 || flag15 || flag16 || flag17)
                        {
                            this.Metrics.DirtyContainerSize();
                        }
                        this.VisibleColumns.IsDirty = true;
                        // Structural column changes bump the sub-items version and, if a tooltip
                        // manager exists, rebuild its column list. Creating a tooltip manager is
                        // avoided here.
                        if (flag14 || flag15 || flag16)
                        {
                            this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.SubItemsCollectionVersion);
                            if (this.toolTipManager != null)
                            {
                                this.TooltipManager.VisibleColumns.IsDirty = true;
                            }
                        }
                    }
                    flag = true;
                }
                // SubItemsVisibleByDefault matters only in Tiles view and
                // SubItemColumnsVisibleByDefault only in Details view. A change in another view
                // needs no work now, because switching views dirties everything.
                if ((propChange.FindPropId(PropertyIds.SubItemsVisibleByDefault) != null && View == UltraListViewStyle.Tiles) || (propChange.FindPropId(PropertyIds.SubItemColumnsVisibleByDefault) != null && View == UltraListViewStyle.Details))
                {
                    this.VisibleColumns.IsDirty = true;
                    if (propChange.FindPropId(PropertyIds.SubItemColumnsVisibleByDefault) != null)
                    {
                        this.Metrics.DirtyContainerSize();
                    }
                    flag = true;
                }
                // flag19 collects changes that alter how text or items are measured.
                bool flag19 = false;
                if (propChange.FindPropId(PropertyIds.MaxLines) != null || propChange.FindPropId(PropertyIds.ItemSize) != null || propChange.FindPropId(PropertyIds.Spacing) != null || propChange.FindPropId(PropertyIds.TextAreaAlignment) != null || propChange.FindPropId(PropertyIds.MultiColumn) != null || propChange.FindPropId(PropertyIds.Editor) != null || propChange.FindPropId(PropertyIds.EditorControl) != null || propChange.FindPropId(PropertyIds.EditorComponent) != null || (!flag2 && propChange.FindPropId(AppearancePropIds.FontData) != null))
                {
                    flag19 = true;
                }
                // A font change anywhere in the chain forces remeasurement, item-specific or not.
                if (propChange.FindPropId(AppearancePropIds.FontData) != null)
                {
                    flag19 = true;
                }
                if (propChange.FindPropId(PropertyIds.NullText) != null)
                {
                    flag19 = true;
                }
                // Remeasurement invalidates the container size, the largest-width list, the item
                // text size version and the item metrics cache.
                if (flag19)
                {
                    this.Metrics.DirtyContainerSize();
                    this.ItemMetrics.DirtyLargestItemWidthList();
                    this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.ItemTextSizeVersion);
                    this.ItemMetrics.DirtyCache();
                    flag = true;
                }
                else if (flag2 && propChange.FindPropId(PropertyIds.Value) != null)
                {
                    flag19 = true;
                    ultraListViewItem.versionNumbers.DirtyAll();
                    if (this.SortColumn != null)
                    {
                        this.Items.RefreshSort(false);
                    }
                }
                if (flag19)
                {
                    flag = true;
                }
                // CheckedItems is rebuilt on its next read.
                if (propChange.FindPropId(PropertyIds.CheckState) != null)
                {
                    this.DirtyCheckedItems();
                    flag = true;
                }
                // Only a font change in the group appearance alters the header height, so only the
                // group metrics are invalidated.
                if (propChange.FindTrigger(this.groupAppearanceHolder) != null && this.groupAppearanceHolder != null && propChange.FindPropId(AppearancePropIds.FontData) != null)
                {
                    this.GroupMetrics.DirtyCache();
                }
                // In Details view a column width change alters the total width and so the
                // scrollable size.
                if (View == UltraListViewStyle.Details && (propChange.FindSource(typeof(UltraListViewSubItemColumn)) != null || propChange.FindSource(typeof(UltraListViewMainColumn)) != null) && propChange.FindPropId(PropertyIds.Width) != null)
                {
                    this.Metrics.DirtyContainerSize();
                    flag = true;
                }
                if (propChange.FindPropId(PropertyIds.MultiColumn) != null)
                {
                    this.Metrics.DirtyContainerSize();
                    flag = true;
                }
                // In Details view, a header font change or a header image size change alters the
                // header band height.
                if (View == UltraListViewStyle.Details && propChange.FindSource(typeof(UltraListViewDetailsSettings)) != null)
                {
                    bool flag20 = false;
                    if (propChange.FindPropId(PropertyIds.ColumnHeaderAppearance) != null && propChange.FindPropId(AppearancePropIds.FontData) != null)
                    {
                        flag20 = true;
                    }
                    else if (propChange.FindPropId(PropertyIds.ColumnHeaderImageSize) != null)
                    {
                        flag20 = true;
                    }
                    if (flag20)
                    {
                        flag = true;
                        this.Metrics.DirtyColumnHeaderHeight();
                    }
                }
                // A view switch changes every layout, so everything is invalidated. Accessibility
                // clients get a Reorder event for the whole object, which childID -1 stands for.
                if (propChange.PropId is PropertyIds && (PropertyIds)propChange.PropId == PropertyIds.View)
                {
                    this.DirtyEverything();
                    flag = true;
                    this.AccessibilityNotifyClientsInternal(AccessibleEvents.Reorder, -1);
                }
                if (propChange.PropId is PropertyIds && (PropertyIds)propChange.PropId == PropertyIds.ShowGroups)
                {
                    this.DirtyEverything();
                    flag = true;
                }
                // The child id follows ListViewAccessibleObject.GetChild: headers come first.
                // Example: Details view, 3 visible columns and the active item at visible index 4
                // give id 7. Without an active item the id is -1. The Focus event is sent only
                // while the control has focus.
                if (propChange.FindPropId(PropertyIds.ActiveItem) != null)
                {
                    int childId = -1;
                    if (ActiveItem != null)
                    {
                        childId = this.GetVisibleColumnHeaderCount() + this.VisibleItems.IndexOf(ActiveItem);
                    }
                    this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, childId);
                }
                // With groups shown, moving an item to another group changes which group lists it.
                if (this.ShowGroupsResolved && flag2 && propChange.FindPropId(PropertyIds.Group) != null)
                {
                    this.VisibleItems.IsDirty = true;
                    this.VisibleGroups.IsDirty = true;
                }
                // An active item that has become disabled is cleared with force, so ItemActivating
                // cannot keep it, and without scrolling.
                if (propChange.FindPropId(PropertyIds.Enabled) != null)
                {
                    UltraListViewItem ultraListViewItem2 = this.ActiveItem;
                    if (ultraListViewItem2 != null && !this.ItemSettingsResolved.IsEnabled(ultraListViewItem2))
                    {
                        this.SetActiveItem(null, false, true, true);
                    }
                }
                // A sort change reorders items, which accessibility clients learn through a
                // Reorder event.
                if (propChange.FindPropId(PropertyIds.Sorting) != null || propChange.FindPropId(PropertyIds.SortComparer) != null)
                {
                    flag = true;
                    this.AccessibilityNotifyClientsInternal(AccessibleEvents.Reorder, -1);
                }
                // Tooltip column lists are rebuilt only when a tooltip manager already exists.
                if (propChange.FindPropId(PropertyIds.VisibleInToolTip) != null || propChange.FindPropId(PropertyIds.VisiblePositionInToolTip) != null || propChange.FindPropId(PropertyIds.SubItemsVisibleInToolTipByDefault) != null)
                {
                    if (this.toolTipManager != null)
                    {
                        this.TooltipManager.VisibleColumns.IsDirty = true;
                    }
                }
                // A change in any view settings object can affect which items are shown, so
                // VisibleItems is rebuilt.
                if (propChange.FindSource(typeof(UltraListViewDetailsSettings)) != null || propChange.FindSource(typeof(UltraListViewIconsSettings)) != null || propChange.FindSource(typeof(UltraListViewTilesSettings)) != null || propChange.FindSource(typeof(UltraListViewThumbnailsSettings)) != null || propChange.FindSource(typeof(UltraListViewListSettings)) != null)
                {
                    flag = true;
                    this.VisibleItems.IsDirty = true;
                }
                // Appearance and group changes need only a repaint, unless an earlier step already
                // asked for re-verification.
                if (!flag)
                {
                    if (propChange.FindSource(typeof(Infragistics.Win.Appearance)) != null || propChange.FindPropId(PropertyIds.Appearance) != null || propChange.FindPropId(PropertyIds.GroupAppearance) != null)
                    {
                        flag = true;
                    }
                    else if (propChange.FindSource(typeof(UltraListViewGroup)) != null)
                    {
                        flag = true;
                    }
                }
                // Item alignment changes the arrangement and therefore the container size,
                // whatever flag says.
                if (propChange.FindPropId(PropertyIds.Alignment) != null)
                {
                    this.Metrics.DirtyContainerSize();
                }
                if (!flag)
                {
                    if (propChange.FindPropId(PropertyIds.ImageTransparentColor) != null || propChange.FindPropId(PropertyIds.BorderStyle) != null || propChange.FindPropId(PropertyIds.DefaultImage) != null || propChange.FindPropId(PropertyIds.Enabled) != null)
                    {
                        flag = true;
                    }
                    else if (propChange.FindPropId(PropertyIds.ValueList) != null)
                    {
                        flag = true;
                    }
                }
                // Scrollbar settings mark ScrollManager dirty, so it rebuilds its scrollbar state.
                if (propChange.FindPropId(PropertyIds.ScrollBarLook) != null || propChange.FindPropId(PropertyIds.ScrollbarSmallChangeHorizontal) != null || propChange.FindPropId(PropertyIds.ScrollbarSmallChangeVertical) != null)
                {
                    this.ScrollManager.IsDirty = true;
                    flag = true;
                }
                // The role caches resolved custom property values; clearing them makes
                // ImageTransparentColorResolved and the default image read fresh values.
                if (propChange.FindPropId(PropertyIds.ImageTransparentColor) != null || propChange.FindPropId(PropertyIds.DefaultImage) != null)
                {
                    base.ComponentRole.ClearCachedPropertyValues();
                }
                // Only a trigger that is itself AutoFitColumns counts here, not an id found deeper
                // in the chain.
                if (propChangeInfo != null && propChangeInfo.PropId is PropertyIds && (PropertyIds)propChangeInfo.PropId == PropertyIds.AutoFitColumns)
                {
                    this.Metrics.DirtyContainerSize();
                    flag = true;
                }
                if (propChange.FindPropId(PropertyIds.GroupNotificationBadgeSettings) != null || propChange.FindPropId(PropertyIds.NotificationBadgeSettings) != null || propChange.FindPropId(PropertyIds.NotificationBadgeText) != null)
                {
                    flag = true;
                }
            }
            finally
            {
                this.versionNumberManager.SuspendCollectionUpdates = false;
            }
            // Skipped until the first paint; OnPaint then verifies once. Before that, setup code
            // can change many properties without rebuilding the element tree each time.
            if (this.hasPainted && flag && this.UIElement != null)
            {
                this.UIElement.VerifyChildElements(true);
                this.UIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Reports a selection change as PropertyIds.SelectedItems through the normal notification
        /// path.
        /// </summary>
        internal void NotifySelectionChanged()
        {
            this.NotifyPropChange(PropertyIds.SelectedItems);
        }

        /// <summary>
        /// Reported as CheckState, so OnPropertyChanged dirties CheckedItems.
        /// </summary>
        internal void NotifyCheckStateChanged()
        {
            this.NotifyPropChange(PropertyIds.CheckState);
        }

        /// <summary>
        /// Marks every cache this control tracks as stale: visible collections, all version
        /// numbers, item, group and control metrics, and scroll state. It also covers the tooltip
        /// columns when a tooltip manager exists and the cached border style of resolved item
        /// settings. Nothing is rebuilt here; each cache rebuilds on its next read. Missing caches
        /// reached through properties are created.
        /// </summary>
        private void DirtyEverything()
        {
            this.VisibleItems.IsDirty = true;
            this.VisibleColumns.IsDirty = true;
            this.VisibleGroups.IsDirty = true;
            this.versionNumberManager.DirtyAll();
            this.ItemMetrics.DirtyCache();
            this.GroupMetrics.DirtyCache();
            this.Metrics.DirtyCache();
            this.ScrollManager.IsDirty = true;
            if (this.toolTipManager != null)
            {
                this.toolTipManager.VisibleColumns.IsDirty = true;
            }
            if (this.itemSettingsResolved != null)
            {
                this.itemSettingsResolved.ResetCachedBorderStyle();
            }
        }

        /// <summary>
        /// Restores the listed properties to their defaults. The active item is cleared first,
        /// before the items it refers to are removed; items and groups are cleared in place.
        /// LoadHelper calls this before applying a loaded layout.
        /// </summary>
        public void Reset()
        {
            this.ResetActiveItem();
            this.ResetAppearance();
            this.ResetAppearances();
            this.ResetBorderStyle();
            this.ResetGroupAppearance();
            this.ResetGroupHeaderMargins();
            this.ResetGroupHeadersVisible();
            this.ResetGroups();
            this.ResetItems();
            this.ResetImageTransparentColor();
            this.ResetItemSettings();
            this.ResetMainColumn();
            this.ResetScrollBarLook();
            this.ResetScrollbarSmallChangeHorizontal();
            this.ResetScrollbarSmallChangeVertical();
            this.ResetShowGroups();
            this.ResetSubItemColumns();
            this.ResetView();
            this.ResetViewSettingsDetails();
            this.ResetViewSettingsIcons();
            this.ResetViewSettingsList();
            this.ResetViewSettingsThumbnails();
            this.ResetViewSettingsTiles();
        }

        /// <summary>
        /// Returns true as soon as any of the listed members would be serialized. When none of the
        /// others would, the tiles settings decide the result.
        /// </summary>
        public bool ShouldSerialize()
        {
            if (!this.ShouldSerializeAppearance() && !this.ShouldSerializeAppearances() && !this.ShouldSerializeBorderStyle() && !this.ShouldSerializeGroupAppearance() && !this.ShouldSerializeGroups() && !this.ShouldSerializeGroupHeaderMargins() && !this.ShouldSerializeGroupHeadersVisible() && !this.ShouldSerializeImageTransparentColor() && !this.ShouldSerializeItems() && !this.ShouldSerializeItemSettings() && !this.ShouldSerializeMainColumn() && !this.ShouldSerializeScrollBarLook() && !this.ShouldSerializeScrollbarSmallChangeHorizontal() && !this.ShouldSerializeScrollbarSmallChangeVertical() && !this.ShouldSerializeShowGroups() && !this.ShouldSerializeView() && !this.ShouldSerializeViewSettingsDetails() && !this.ShouldSerializeViewSettingsIcons() && !this.ShouldSerializeViewSettingsList() && !this.ShouldSerializeViewSettingsThumbnails())
            {
                return this.ShouldSerializeViewSettingsTiles();
            }
            return true;
        }

        /// <summary>
        /// Fills only properties that are requested and still unset. The layers are merged in
        /// order: the style role (when UseStyleBefore), the control's Appearance (when
        /// UseControlInfo and one exists), and the style role again (when UseStyleAfter). System
        /// color fallbacks come last. Each fallback clears its bit from requestedProps, so callers
        /// know it was resolved. Example: with nothing set anywhere, BackColor becomes Window and
        /// ForeColor WindowText.
        /// </summary>
        internal void ResolveClientAreaAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            UltraListViewRole ultraListViewRole = (base.ComponentRole as UltraListViewRole);
            ResolutionOrderInfo resolutionOrderInfo = ultraListViewRole.GetResolutionOrderInfo();
            UIRole role = ultraListViewRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewControlArea));
            RoleState state = RoleState.Normal;
            if (resolutionOrderInfo.UseStyleBefore)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
            }
            if (resolutionOrderInfo.UseControlInfo && this.HasAppearance)
            {
                this.appearanceHolder.Appearance.MergeData(ref appData, ref requestedProps);
            }
            if (resolutionOrderInfo.UseStyleAfter)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appData, ref requestedProps);
            }
            AppearancePropFlags appearancePropFlags = AppearancePropFlags.BackColor;
            // A fallback applies only if the bit is still requested and no earlier layer set the
            // value.
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appData.HasPropertyBeenSet(appearancePropFlags))
            {
                appData.BackColor = SystemColors.Window;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ForeColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appData.HasPropertyBeenSet(appearancePropFlags))
            {
                appData.ForeColor = SystemColors.WindowText;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.BorderColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appData.HasPropertyBeenSet(appearancePropFlags))
            {
                appData.BorderColor = SystemColors.WindowFrame;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.BorderColor3DBase;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appData.HasPropertyBeenSet(appearancePropFlags))
            {
                appData.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~appearancePropFlags;
            }
        }

        /// <summary>
        /// Same layering as the client area, but the caller names the styling role. The control's
        /// GroupAppearance is merged only when it has at least one requested property set. Group
        /// fallbacks are applied last.
        /// </summary>
        internal void ResolveGroupAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UltraListViewApplicationStylingRole roleID)
        {
            UltraListViewRole ultraListViewRole = (base.ComponentRole as UltraListViewRole);
            ResolutionOrderInfo resolutionOrderInfo = ultraListViewRole.GetResolutionOrderInfo();
            UIRole role = ultraListViewRole.GetRole(UltraListViewRoleInfo.ToInteger(roleID));
            RoleState state = RoleState.Normal;
            if (resolutionOrderInfo.UseStyleBefore)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appearance, ref requestedProps);
            }
            if (resolutionOrderInfo.UseControlInfo && this.HasGroupAppearance && this.GroupAppearance.HavePropertiesBeenSet(requestedProps))
            {
                this.GroupAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (resolutionOrderInfo.UseStyleAfter)
            {
                ApplicationStylingUtilities.ResolveAppearance(role, state, ref appearance, ref requestedProps);
            }
            ResolveGroupAppearanceUltimateDefaults(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Fallbacks for group headers: transparent back color, WindowText text, bold font, left
        /// and middle alignment for text and image. Only requested, still unset properties are
        /// filled, and each one's bit is cleared.
        /// </summary>
        internal void ResolveGroupAppearanceUltimateDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearancePropFlags appearancePropFlags = AppearancePropFlags.BackColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ForeColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ForeColor = SystemColors.WindowText;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.FontBold;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.FontData.Bold = DefaultableBoolean.True;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.TextHAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.TextVAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ImageHAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ImageHAlign = HAlign.Left;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ImageVAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~appearancePropFlags;
            }
        }

        /// <summary>
        /// Convenience overload that always applies the ultimate defaults.
        /// </summary>
        internal void ResolveColumnHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, true);
        }

        /// <summary>
        /// Without an UltraListViewRole, style layers are off and only the control's
        /// ColumnHeaderAppearance is merged. Passing false for resolveUltimateDefaults lets the
        /// caller apply its own fallbacks afterwards.
        /// </summary>
        internal void ResolveColumnHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveUltimateDefaults)
        {
            UltraListViewRole ultraListViewRole = (base.ComponentRole as UltraListViewRole);
            bool useStyleBefore = false;
            bool flag = false;
            bool useControlInfo = true;
            UIRole uIRole = null;
            RoleState state = RoleState.Normal;
            if (ultraListViewRole != null)
            {
                ResolutionOrderInfo resolutionOrderInfo = ultraListViewRole.GetResolutionOrderInfo();
                useStyleBefore = resolutionOrderInfo.UseStyleBefore;
                useControlInfo = resolutionOrderInfo.UseControlInfo;
                flag = resolutionOrderInfo.UseStyleAfter;
                uIRole = ultraListViewRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewColumnHeader));
            }
            if (useStyleBefore)
            {
                ApplicationStylingUtilities.ResolveAppearance(uIRole, state, ref appearance, ref requestedProps);
            }
            if (useControlInfo && this.ViewSettingsDetails.HasColumnHeaderAppearance)
            {
                this.ViewSettingsDetails.ColumnHeaderAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (flag)
            {
                ApplicationStylingUtilities.ResolveAppearance(uIRole, state, ref appearance, ref requestedProps);
            }
            if (resolveUltimateDefaults)
            {
                this.ResolveColumnHeaderAppearanceUltimateDefaults(ref appearance, ref requestedProps);
            }
        }

        /// <summary>
        /// In Details view with the WindowsXPCommand header style, the header gets a vertical
        /// gradient from ControlLightLight to Control. High contrast mode uses a flat Control back
        /// color with no gradient. Other headers use a flat Control back color. The text and image
        /// fallbacks are the same in both cases.
        /// </summary>
        internal void ResolveColumnHeaderAppearanceUltimateDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            bool flag = View == UltraListViewStyle.Details && ViewSettingsDetails.ColumnHeaderStyleResolved == HeaderStyle.WindowsXPCommand;
            AppearancePropFlags appearancePropFlags = AppearancePropFlags.BackColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                if (Utilities.IsHighContrast)
                {
                    appearance.BackColor = SystemColors.Control;
                }
                else
                {
                    Color color = (flag ? SystemColors.ControlLightLight : SystemColors.Control);
                    appearance.BackColor = color;
                }
                requestedProps &= ~appearancePropFlags;
            }
            if (flag)
            {
                appearancePropFlags = AppearancePropFlags.BackColor2;
                if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
                {
                    appearance.BackColor2 = SystemColors.Control;
                    requestedProps &= ~appearancePropFlags;
                }
            }
            if (flag)
            {
                appearancePropFlags = AppearancePropFlags.BackGradientStyle;
                if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
                {
                    appearance.BackGradientStyle = (Utilities.IsHighContrast ? GradientStyle.None : GradientStyle.Vertical);
                    requestedProps &= ~appearancePropFlags;
                }
            }
            appearancePropFlags = AppearancePropFlags.ForeColor;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ForeColor = SystemColors.WindowText;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.TextHAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.TextVAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ImageHAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ImageHAlign = HAlign.Left;
                requestedProps &= ~appearancePropFlags;
            }
            appearancePropFlags = AppearancePropFlags.ImageVAlign;
            if ((requestedProps & appearancePropFlags) == appearancePropFlags && !appearance.HasPropertyBeenSet(appearancePropFlags))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~appearancePropFlags;
            }
        }

        /// <summary>
        /// The first paint verifies and dirties the element tree once and sets hasPainted. From
        /// then on OnPropertyChanged does the same after each relevant change.
        /// </summary>
        protected override void OnPaint(PaintEventArgs eventArgs)
        {
            if (!this.hasPainted)
            {
                this.hasPainted = true;
                this.UIElement.VerifyChildElements(true);
                this.UIElement.DirtyChildElements(true);
            }
            base.OnPaint(eventArgs);
        }

        /// <summary>
        /// The viewable area changed, so the container size is recalculated and the child elements
        /// are laid out again.
        /// </summary>
        protected override void OnResize(EventArgs eventArgs)
        {
            base.OnResize(eventArgs);
            this.Metrics.DirtyContainerSize();
            UltraListViewUIElement uIElement = this.UIElement;
            if (uIElement != null)
            {
                uIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// When focus enters and no item is active, the first visible item is activated.
        /// ItemActivating may still refuse it.
        /// </summary>
        protected override void OnEnter(EventArgs eventArgs)
        {
            base.OnEnter(eventArgs);
            if (this.activeItem == null)
            {
                VisibleItemsCollection visibleItems = this.VisibleItems;
                UltraListViewItem ultraListViewItem = ((visibleItems.Count <= 0) ? null : visibleItems[0]);
                if (ultraListViewItem != null)
                {
                    this.ActiveItem = ultraListViewItem;
                }
            }
        }

        /// <summary>
        /// An item being edited is committed, not discarded, when focus leaves; false here is the
        /// same choice as ExitEditModeSaveChanges in PerformAction. The wheel buffer is cleared so
        /// leftover deltas do not carry over to the next visit.
        /// </summary>
        protected override void OnLeave(EventArgs eventArgs)
        {
            if (this.activeItem != null && this.activeItem.IsInEditMode)
            {
                this.activeItem.EndEdit(false);
            }
            this.UIElement.Invalidate();
            base.OnLeave(eventArgs);
            this.mouseWheelBuffer = 0;
        }

        /// <summary>
        /// Repaints so focus-dependent visuals update.
        /// </summary>
        protected override void OnGotFocus(EventArgs eventArgs)
        {
            this.UIElement.Invalidate();
            base.OnGotFocus(eventArgs);
        }

        protected override void OnLostFocus(EventArgs eventArgs)
        {
            this.UIElement.Invalidate();
            base.OnLostFocus(eventArgs);
        }

        /// <summary>
        /// Handlers of the public KeyDown event run first and can suppress this step. While an item
        /// is edited with an editor that cannot take focus and is not focused, keys the editor
        /// treats as input are forwarded through the editor owner and marked handled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs eventArgs)
        {
            base.OnKeyDown(eventArgs);
            if (eventArgs.Handled)
            {
                return;
            }
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && activeItem.IsInEditMode)
            {
                EmbeddableEditorBase editor = this.ItemSettingsResolved.Editor;
                if (!editor.CanFocus && !editor.Focused && editor.IsInputKey(eventArgs.KeyData))
                {
                    this.ItemSettings.EditorOwner.RaiseKeyDown(eventArgs);
                    eventArgs.Handled = true;
                }
            }
        }

        /// <summary>
        /// Lets other classes of this library pass keys through the protected handler, with the
        /// same editor routing.
        /// </summary>
        internal void InternalOnKeyDown(KeyEventArgs eventArgs)
        {
            this.OnKeyDown(eventArgs);
        }

        /// <summary>
        /// Characters go to a non-focusable editor first when an item is being edited. Only
        /// characters nobody handled reach the keyboard search.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs eventArgs)
        {
            base.OnKeyPress(eventArgs);
            if (!eventArgs.Handled)
            {
                UltraListViewItem activeItem = this.ActiveItem;
                if (activeItem != null && activeItem.IsInEditMode)
                {
                    EmbeddableEditorBase editor = this.ItemSettingsResolved.Editor;
                    if (!editor.CanFocus && !editor.Focused)
                    {
                        this.ItemSettings.EditorOwner.RaiseKeyPress(eventArgs);
                        eventArgs.Handled = true;
                    }
                }
                if (!eventArgs.Handled)
                {
                    this.ProcessKeyboardSearch(eventArgs.KeyChar);
                }
            }
        }

        internal void InternalOnKeyPress(KeyPressEventArgs eventArgs)
        {
            this.OnKeyPress(eventArgs);
        }

        /// <summary>
        /// Same routing as OnKeyDown, for key releases.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs eventArgs)
        {
            base.OnKeyUp(eventArgs);
            if (eventArgs.Handled)
            {
                return;
            }
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && activeItem.IsInEditMode)
            {
                EmbeddableEditorBase editor = this.ItemSettingsResolved.Editor;
                if (!editor.CanFocus && !editor.Focused && editor.IsInputKey(eventArgs.KeyData))
                {
                    this.ItemSettings.EditorOwner.RaiseKeyUp(eventArgs);
                    eventArgs.Handled = true;
                }
            }
        }

        internal void InternalOnKeyUp(KeyEventArgs eventArgs)
        {
            this.OnKeyUp(eventArgs);
        }
        /// <summary>
        /// Ignored when the delta is zero or nothing can scroll. More than 3 whole units in one
        /// event become a large scroll step, fewer a small one. Positive units (wheel turned away
        /// from the user) scroll back. When both bars exist the vertical one is scrolled.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            bool needsScrollbarHorizontal = Metrics.NeedsScrollbarHorizontal;
            bool needsScrollbarVertical = Metrics.NeedsScrollbarVertical;
            if (e.Delta == 0 || (!needsScrollbarHorizontal && !needsScrollbarVertical))
                return;
            // Arguments of another type give 0 units, and the method returns below.
            int mouseWheelScrollUnits = GetMouseWheelScrollUnits((e as HandledMouseEventArgs));
            bool flag = Math.Abs(mouseWheelScrollUnits) > 3;
            if (mouseWheelScrollUnits == 0)
                return;
            // Example: one notch giving 1 unit is a SmallDecrement; a fast flick giving -5 units
            // is a LargeIncrement.
            ScrollEventType type = (!flag ? ((mouseWheelScrollUnits >= 0) ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement) : ((mouseWheelScrollUnits >= 0) ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement));
            ScrollManager.Scroll(needsScrollbarVertical ? Orientation.Vertical : Orientation.Horizontal, type, UltraListViewScrollManager.ScrollSource.MouseWheel);
        }

        /// <summary>
        /// Converts the delta into whole scroll units and carries the remainder between events.
        /// Example with a MouseWheelScrollDelta of 120: a delta of 60 gives 0 units and leaves 60
        /// in the buffer; a second 60 gives remainder 60 plus 60, which reaches 120, so 1 unit with
        /// nothing left over. A change of direction drops the buffer.
        /// </summary>
        private int GetMouseWheelScrollUnits(HandledMouseEventArgs args)
        {
            if (args == null)
                return 0;
            int mouseWheelScrollDelta = SystemInformation.MouseWheelScrollDelta;
            int delta = args.Delta;
            int sign = Math.Sign(delta);
            if (Math.Sign(mouseWheelBuffer) != sign)
                mouseWheelBuffer = 0;
            int remainder = 0;
            int units = Math.DivRem(delta, mouseWheelScrollDelta, out remainder);
            remainder += mouseWheelBuffer;
            if (Math.Abs(remainder) >= mouseWheelScrollDelta)
            {
                units += sign;
                remainder -= mouseWheelScrollDelta * sign;
            }
            mouseWheelBuffer = remainder;
            // A partial step is marked handled so that the base class does not act on it.
            if (mouseWheelBuffer != 0 && units == 0)
                args.Handled = true;
            return units;
        }

        /// <summary>
        /// Clears any column picked by an earlier press, then lets the editor manager see the press
        /// before base processing raises MouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.SelectionManager.SelectedColumn = null;
            this.EmbeddableEditorManager.OnListViewMouseDown(e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// After base processing, finds the nearest embeddable element under the pointer. If that
        /// element belongs to the item editor of an item that is already active and editable, and
        /// the editor manager allows it, it only flags that edit mode should begin on this
        /// mouse-up.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point pt = new Point(e.X, e.Y);
            UIElement uIElement = this.UIElement.ElementFromPoint(pt);
            EmbeddableUIElementBase embeddableUIElementBase = null;
            while (uIElement != null)
            {
                embeddableUIElementBase = uIElement as EmbeddableUIElementBase;
                if (embeddableUIElementBase != null)
                {
                    break;
                }
                uIElement = uIElement.Parent;
            }
            if (embeddableUIElementBase != null && embeddableUIElementBase.Owner is ItemEditorOwner)
            {
                UltraListViewItem ultraListViewItem = embeddableUIElementBase.OwnerContext as UltraListViewItem;
                if (ultraListViewItem != null && ultraListViewItem.IsActive && this.ItemSettingsResolved.CanEditItem(ultraListViewItem, true) && this.EmbeddableEditorManager.CanEnterEditModeOnNextMouseUp)
                {
                    this.EmbeddableEditorManager.EnterEditModeByMousePending = true;
                }
            }
        }

        /// <summary>
        /// Starts from the area inside the borders. It can leave out the column header band, and it
        /// removes the height of a horizontal scrollbar and the width of a vertical one when they
        /// are needed. Example: 200x150 inside the borders, a 20 px header band and both bars 17 px
        /// wide; without the header the result starts 20 px lower and is 183 by 113.
        /// </summary>
        internal Rectangle GetClientArea(bool includeColumnHeaderArea)
        {
            Rectangle rectInsideBorders = this.UIElement.RectInsideBorders;
            if (!includeColumnHeaderArea)
            {
                int columnHeaderAreaHeight = this.Metrics.ColumnHeaderAreaHeight;
                rectInsideBorders.Y += columnHeaderAreaHeight;
                rectInsideBorders.Height -= columnHeaderAreaHeight;
            }
            bool needsScrollbarHorizontal = this.Metrics.NeedsScrollbarHorizontal;
            bool needsScrollbarVertical = this.Metrics.NeedsScrollbarVertical;
            if (needsScrollbarHorizontal)
            {
                rectInsideBorders.Height -= this.Metrics.HorizontalScrollBarHeight;
            }
            if (needsScrollbarVertical)
            {
                rectInsideBorders.Width -= this.Metrics.VerticalScrollBarWidth;
            }
            return rectInsideBorders;
        }

        /// <summary>
        /// A key mapped for the current state is input. So is any key the active item's editor
        /// accepts while editing. Everything else goes to the base class.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (this.KeyActionMappings.IsKeyMapped(keyData, (long)this.CurrentState))
            {
                return true;
            }
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && activeItem.IsInEditMode)
            {
                EmbeddableEditorBase editor = this.ItemSettings.SettingsResolved.Editor;
                if (editor != null && editor.IsInputKey(keyData))
                {
                    return true;
                }
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Characters typed with Alt held are not treated as input, so Windows Forms can process
        /// them as mnemonics.
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Key mapping entry point; the action code is cast to UltraListViewAction.
        /// </summary>
        internal bool PerformKeyAction(Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
        {
            return this.PerformAction((UltraListViewAction)actionCode, shiftKeyDown, ctlKeyDown);
        }

        /// <summary>
        /// Runs an action as though neither Shift nor Ctrl were pressed.
        /// </summary>
        public bool PerformAction(UltraListViewAction actionCode)
        {
            return this.PerformAction(actionCode, false, false);
        }

        /// <summary>
        /// Returns false when no items are visible. Without an active item, navigation starts from
        /// the first visible item. Plain variants make the new item the pivot and select it alone.
        /// NoSelect variants only move activation. RangeSelect variants extend the selection from
        /// the pivot. The edit and selection actions work on ActiveItem and need one.
        /// </summary>
        public bool PerformAction(UltraListViewAction actionCode, bool shift, bool control)
        {
            bool result = true;
            UltraListViewItem activeItem = this.ActiveItem;
            // flag: an enabled active item exists; the icon-row actions require this.
            bool flag = activeItem != null && this.ItemSettingsResolved.IsEnabled(activeItem);
            UltraListViewItem itemNearestPoint = null;
            ItemNavigator itemNavigator = ((activeItem != null) ? new ItemNavigator(activeItem) : null);
            VisibleItemsCollection visibleItems = this.VisibleItems;
            if (visibleItems.Count == 0)
            {
                return false;
            }
            if (itemNavigator == null)
            {
                itemNavigator = new ItemNavigator(visibleItems[0]);
            }
            switch (actionCode)
            {
                case UltraListViewAction.ActivateFirst:
                case UltraListViewAction.ActivateLast:
                case UltraListViewAction.ActivateFirstNoSelect:
                case UltraListViewAction.ActivateLastNoSelect:
                case UltraListViewAction.ActivateFirstRangeSelect:
                case UltraListViewAction.ActivateLastRangeSelect:
                case UltraListViewAction.ActivateNext:
                case UltraListViewAction.ActivatePrevious:
                case UltraListViewAction.ActivateNextNoSelect:
                case UltraListViewAction.ActivatePreviousNoSelect:
                case UltraListViewAction.ActivateNextRangeSelect:
                case UltraListViewAction.ActivatePreviousRangeSelect:
                case UltraListViewAction.ActivateAbove:
                case UltraListViewAction.ActivateBelow:
                case UltraListViewAction.ActivateAboveNoSelect:
                case UltraListViewAction.ActivateBelowNoSelect:
                case UltraListViewAction.ActivateAboveRangeSelect:
                case UltraListViewAction.ActivateBelowRangeSelect:
                case UltraListViewAction.PageUp:
                case UltraListViewAction.PageDown:
                case UltraListViewAction.PageUpNoSelect:
                case UltraListViewAction.PageDownNoSelect:
                case UltraListViewAction.PageUpRangeSelect:
                case UltraListViewAction.PageDownRangeSelect:
                    {
                        // Actions that move and select the target alone.
                        bool selectItem = actionCode == UltraListViewAction.ActivatePrevious || actionCode == UltraListViewAction.ActivateNext || actionCode == UltraListViewAction.ActivateAbove || actionCode == UltraListViewAction.ActivateBelow || actionCode == UltraListViewAction.ActivateFirst || actionCode == UltraListViewAction.ActivateLast || actionCode == UltraListViewAction.PageUp || actionCode == UltraListViewAction.PageDown;
                        // Actions that move and extend the selection from the pivot; all other
                        // navigation codes only move activation.
                        bool selectRange = actionCode == UltraListViewAction.ActivatePreviousRangeSelect || actionCode == UltraListViewAction.ActivateNextRangeSelect || actionCode == UltraListViewAction.ActivateAboveRangeSelect || actionCode == UltraListViewAction.ActivateBelowRangeSelect || actionCode == UltraListViewAction.ActivateFirstRangeSelect || actionCode == UltraListViewAction.ActivateLastRangeSelect || actionCode == UltraListViewAction.PageUpRangeSelect || actionCode == UltraListViewAction.PageDownRangeSelect;
                        switch (actionCode)
                        {
                            case UltraListViewAction.ActivateFirst:
                            case UltraListViewAction.ActivateFirstNoSelect:
                            case UltraListViewAction.ActivateFirstRangeSelect:
                                itemNearestPoint = itemNavigator.FirstItem;
                                break;
                            case UltraListViewAction.ActivateLast:
                            case UltraListViewAction.ActivateLastNoSelect:
                            case UltraListViewAction.ActivateLastRangeSelect:
                                itemNearestPoint = itemNavigator.LastItem;
                                break;
                            case UltraListViewAction.ActivateNext:
                            case UltraListViewAction.ActivateNextNoSelect:
                            case UltraListViewAction.ActivateNextRangeSelect:
                                itemNearestPoint = itemNavigator.ItemToTheRight;
                                break;
                            case UltraListViewAction.ActivatePrevious:
                            case UltraListViewAction.ActivatePreviousNoSelect:
                            case UltraListViewAction.ActivatePreviousRangeSelect:
                                itemNearestPoint = itemNavigator.ItemToTheLeft;
                                break;
                            case UltraListViewAction.ActivateAbove:
                            case UltraListViewAction.ActivateAboveNoSelect:
                            case UltraListViewAction.ActivateAboveRangeSelect:
                                itemNearestPoint = itemNavigator.ItemAbove;
                                break;
                            case UltraListViewAction.ActivateBelow:
                            case UltraListViewAction.ActivateBelowNoSelect:
                            case UltraListViewAction.ActivateBelowRangeSelect:
                                itemNearestPoint = itemNavigator.ItemBelow;
                                break;
                            case UltraListViewAction.PageUp:
                            case UltraListViewAction.PageUpNoSelect:
                            case UltraListViewAction.PageUpRangeSelect:
                            case UltraListViewAction.PageDown:
                            case UltraListViewAction.PageDownNoSelect:
                            case UltraListViewAction.PageDownRangeSelect:
                                {
                                    // The PageUp variants look above and all others below.
                                    NavigationDirection direction = ((actionCode != UltraListViewAction.PageUp && actionCode != UltraListViewAction.PageUpNoSelect && actionCode != UltraListViewAction.PageUpRangeSelect) ? NavigationDirection.Below : NavigationDirection.Above);
                                    itemNearestPoint = itemNavigator.GetItemOnNextOrPreviousPage(direction);
                                    break;
                                }
                        }
                        if (itemNearestPoint != null)
                        {
                            // The selection step runs only if activation succeeded, so a refused
                            // activation also leaves the selection unchanged.
                            bool flag2 = this.SetActiveItem(itemNearestPoint, true, true);
                            if (flag2)
                            {
                                if (selectItem && !selectRange)
                                {
                                    // Plain moves reset the anchor, so a later range selection
                                    // starts from here.
                                    this.SelectionManager.PivotItem = itemNearestPoint;
                                }
                                if (selectItem)
                                {
                                    if (this.SelectionManager.CanSelectItem(itemNearestPoint))
                                    {
                                        this.SelectionManager.SelectItem(itemNearestPoint, true, true);
                                    }
                                }
                                else if (selectRange && this.SelectionManager.CanSelectItem(itemNearestPoint))
                                {
                                    this.SelectionManager.SelectRange(itemNearestPoint, true, false, true);
                                }
                                // Forces the repaint now, so fast key repeats show each step.
                                this.Update();
                            }
                        }
                        break;
                    }
                // Moves to the first or last item in the same row of icons. This needs an enabled
                // active item; otherwise the result is false.
                case UltraListViewAction.ActivateFirstInIconRow:
                case UltraListViewAction.ActivateLastInIconRow:
                    if (activeItem != null && flag)
                    {
                        switch (actionCode)
                        {
                            case UltraListViewAction.ActivateFirstInIconRow:
                                itemNearestPoint = itemNavigator.FirstItemInSameIconRow;
                                break;
                            case UltraListViewAction.ActivateLastInIconRow:
                                itemNearestPoint = itemNavigator.LastItemInSameIconRow;
                                break;
                        }
                        if (itemNearestPoint != null)
                        {
                            result = this.SetActiveItem(itemNearestPoint, true, true);
                            if (result && this.SelectionManager.CanSelectItem(itemNearestPoint))
                            {
                                // The previous selection is cleared unless extended selection is
                                // supported and Ctrl is held. Example: in extended mode with
                                // control true, the items already selected stay selected.
                                bool doClearInitialSelection = (this.CurrentState & UltraListViewStates.SupportsExtendedSelection) != UltraListViewStates.SupportsExtendedSelection || !control;
                                this.SelectionManager.SelectItem(itemNearestPoint, doClearInitialSelection, true);
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case UltraListViewAction.ActivateFirstInIconColumn:
                case UltraListViewAction.ActivateLastInIconColumn:
                    break;
                // true for Discard and false for Save in EndEdit; the result of the edit call is
                // returned.
                case UltraListViewAction.EnterEditMode:
                case UltraListViewAction.ExitEditModeSaveChanges:
                case UltraListViewAction.ExitEditModeDiscardChanges:
                    {
                        switch (actionCode)
                        {
                            case UltraListViewAction.EnterEditMode:
                                result = activeItem.BeginEditHelper(true);
                                break;
                            case UltraListViewAction.ExitEditModeSaveChanges:
                                result = activeItem.EndEdit(false);
                                break;
                            case UltraListViewAction.ExitEditModeDiscardChanges:
                                result = activeItem.EndEdit(true);
                                break;
                        }
                        this.Update();
                        break;
                    }
                // SelectItem replaces the selection with the active item. Toggling flips only the
                // active item and leaves the others.
                case UltraListViewAction.SelectItem:
                case UltraListViewAction.ToggleItemSelectedState:
                    switch (actionCode)
                    {
                        case UltraListViewAction.SelectItem:
                            this.SelectionManager.SelectItem(activeItem, true, true);
                            break;
                        case UltraListViewAction.ToggleItemSelectedState:
                            if (activeItem.IsSelected)
                            {
                                this.SelectionManager.DeselectItem(activeItem, false);
                            }
                            else
                            {
                                this.SelectionManager.SelectItem(activeItem, false, true);
                            }
                            break;
                    }
                    Update();
                    break;
                // Selects from the first to the last visible item, using the first item as pivot.
                case UltraListViewAction.SelectAllItems:
                    if (visibleItems.Count > 0)
                    {
                        this.SelectionManager.PivotItem = visibleItems.First;
                        this.SelectionManager.SelectRange(visibleItems.Last, true, false, true);
                    }
                    break;
                // Cycles the check state of the selected items and repaints.
                case UltraListViewAction.SetNextCheckStateForSelectedItems:
                    this.SetNextCheckStateForSelectedItems();
                    Update();
                    break;
                // Scrolls without moving activation. The result is true even if the bar was
                // already at its limit.
                case UltraListViewAction.ScrollVerticalByLargeIncrement:
                case UltraListViewAction.ScrollVerticalBySmallDecrement:
                case UltraListViewAction.ScrollVerticalBySmallIncrement:
                case UltraListViewAction.ScrollVerticalByLargeDecrement:
                case UltraListViewAction.ScrollHorizontalBySmallDecrement:
                case UltraListViewAction.ScrollHorizontalBySmallIncrement:
                case UltraListViewAction.ScrollHorizontalByLargeDecrement:
                case UltraListViewAction.ScrollHorizontalByLargeIncrement:
                    switch (actionCode)
                    {
                        case UltraListViewAction.ScrollVerticalBySmallDecrement:
                            ScrollManager.Scroll(Orientation.Vertical, ScrollEventType.SmallDecrement);
                            break;
                        case UltraListViewAction.ScrollVerticalBySmallIncrement:
                            ScrollManager.Scroll(Orientation.Vertical, ScrollEventType.SmallIncrement);
                            break;
                        case UltraListViewAction.ScrollVerticalByLargeDecrement:
                            ScrollManager.Scroll(Orientation.Vertical, ScrollEventType.LargeDecrement);
                            break;
                        case UltraListViewAction.ScrollVerticalByLargeIncrement:
                            ScrollManager.Scroll(Orientation.Vertical, ScrollEventType.LargeIncrement);
                            break;
                        case UltraListViewAction.ScrollHorizontalBySmallDecrement:
                            ScrollManager.Scroll(Orientation.Horizontal, ScrollEventType.SmallDecrement);
                            break;
                        case UltraListViewAction.ScrollHorizontalBySmallIncrement:
                            ScrollManager.Scroll(Orientation.Horizontal, ScrollEventType.SmallIncrement);
                            break;
                        case UltraListViewAction.ScrollHorizontalByLargeDecrement:
                            ScrollManager.Scroll(Orientation.Horizontal, ScrollEventType.LargeDecrement);
                            break;
                        case UltraListViewAction.ScrollHorizontalByLargeIncrement:
                            ScrollManager.Scroll(Orientation.Horizontal, ScrollEventType.LargeIncrement);
                            break;
                    }
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Both two-argument overloads hit-test with selectableAreaOnly true.
        /// </summary>
        public UltraListViewItem ItemFromPoint(int X, int Y)
        {
            return this.ItemFromPoint(new Point(X, Y));
        }

        public UltraListViewItem ItemFromPoint(Point point)
        {
            return this.ItemFromPointHelper(point, true);
        }

        public UltraListViewItem ItemFromPoint(int X, int Y, bool selectableAreaOnly)
        {
            return this.ItemFromPoint(new Point(X, Y), selectableAreaOnly);
        }

        public UltraListViewItem ItemFromPoint(Point point, bool selectableAreaOnly)
        {
            return this.ItemFromPointHelper(point, selectableAreaOnly);
        }

        /// <summary>
        /// With selectableAreaOnly, it walks up from the element under the point to the first
        /// element that has a SelectableItem and lies inside an item element. Points whose chain
        /// has no such element return null. Otherwise, any point inside an item element returns
        /// that item.
        /// </summary>
        private UltraListViewItem ItemFromPointHelper(Point point, bool selectableAreaOnly)
        {
            if (selectableAreaOnly)
            {
                for (UIElement uIElement = this.UIElement.ElementFromPoint(point); uIElement != null; uIElement = uIElement.Parent)
                {
                    if (uIElement.SelectableItem == null)
                    {
                        continue;
                    }
                    UltraListViewItemUIElement ultraListViewItemUIElement = uIElement.GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement;
                    if (ultraListViewItemUIElement != null)
                    {
                        return ultraListViewItemUIElement.Item;
                    }
                }
            }
            else
            {
                if (this.ElementFromPointHelper(point, typeof(UltraListViewItemUIElement)) is UltraListViewItem result)
                {
                    return result;
                }
            }
            return null;
        }

        public UltraListViewGroup GroupFromPoint(int X, int Y)
        {
            return this.GroupFromPoint(new Point(X, Y));
        }

        /// <summary>
        /// Returns the group whose element lies under the point, or null.
        /// </summary>
        public UltraListViewGroup GroupFromPoint(Point point)
        {
            return this.ElementFromPointHelper(point, typeof(UltraListViewGroupUIElement)) as UltraListViewGroup;
        }

        public UltraListViewSubItem SubItemFromPoint(int X, int Y)
        {
            return this.SubItemFromPoint(new Point(X, Y));
        }

        /// <summary>
        /// Walks up to an embeddable element owned by a sub-item editor. Its OwnerContext is the
        /// item and its column selects the sub-item. The result is null when no such element is in
        /// the chain.
        /// </summary>
        public UltraListViewSubItem SubItemFromPoint(Point point)
        {
            UIElement uIElement = this.UIElement.ElementFromPoint(point);
            while (uIElement != null)
            {
                if (uIElement is EmbeddableUIElementBase)
                {
                    EmbeddableUIElementBase embeddableUIElementBase = uIElement as EmbeddableUIElementBase;
                    if (embeddableUIElementBase.Owner is SubItemEditorOwner subItemEditorOwner)
                    {
                        UltraListViewItem obj = embeddableUIElementBase.OwnerContext as UltraListViewItem;
                        UltraListViewSubItemColumn column = subItemEditorOwner.Column;
                        return obj.SubItems[column];
                    }
                }
                uIElement = uIElement.Parent;
            }
            return null;
        }

        /// <summary>
        /// Forces a fresh layout before hit testing: child elements are dirtied without
        /// invalidating, then verified, so positions are current. The walk then stops at an element
        /// whose type is the requested type or one of its base classes. The data object is
        /// returned, not the element.
        /// </summary>
        private object ElementFromPointHelper(Point point, Type type)
        {
            UltraListViewUIElement uIElement = this.UIElement;
            if (uIElement == null || type == null)
            {
                return null;
            }
            uIElement.DirtyChildElements(false);
            uIElement.VerifyChildElements();
            UIElement uIElement2 = uIElement.ElementFromPoint(point);
            while (uIElement2 != null && !(uIElement2.GetType() == type) && !type.IsSubclassOf(uIElement2.GetType()))
            {
                uIElement2 = uIElement2.Parent;
            }
            if (uIElement2 is UltraListViewItemUIElement)
            {
                UltraListViewItemUIElement ultraListViewItemUIElement = uIElement2 as UltraListViewItemUIElement;
                return ultraListViewItemUIElement.Item;
            }
            if (uIElement2 is UltraListViewGroupUIElement)
            {
                UltraListViewGroupUIElement ultraListViewGroupUIElement = uIElement2 as UltraListViewGroupUIElement;
                return ultraListViewGroupUIElement.Group;
            }
            return null;
        }

        /// <summary>
        /// EventArgs carries no position, so the current mouse position is converted to client
        /// coordinates. ItemDoubleClick fires only over an item's selectable area.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Point point = PointToClient(Control.MousePosition);
            UltraListViewItem ultraListViewItem = this.ItemFromPoint(point);
            if (ultraListViewItem != null)
            {
                this.EventManager.FireEvent(UltraListViewEventIds.ItemDoubleClick, new ItemDoubleClickEventArgs(ultraListViewItem));
            }
        }

        /// <summary>
        /// Every selected item gets the same next state, computed from the last selected item's
        /// state and the view's CheckBoxStyle, so mixed states become uniform. Views without
        /// list-style settings do nothing. One CheckState notification follows the batch.
        /// </summary>
        private void SetNextCheckStateForSelectedItems()
        {
            UltraListViewSelectedItemsCollection ultraListViewSelectedItemsCollection = this.SelectedItems;
            if (ultraListViewSelectedItemsCollection.Count == 0)
            {
                return;
            }
            if (!(this.ViewSettings is UltraListViewListSettingsBase ultraListViewListSettingsBase))
            {
                return;
            }
            CheckState checkState = ultraListViewSelectedItemsCollection.Last.CheckState;
            CheckBoxStyle checkBoxStyle = ultraListViewListSettingsBase.CheckBoxStyle;
            CheckState nextCheckState = UltraListViewItemCheckBoxUIElement.GetNextCheckState(checkState, checkBoxStyle);
            int count = ultraListViewSelectedItemsCollection.Count;
            for (int i = 0; i < count; i++)
            {
                UltraListViewItem ultraListViewItem = ultraListViewSelectedItemsCollection[i];
                ultraListViewItem.SetCheckState(nextCheckState, false);
            }
            if (count > 0)
            {
                this.NotifyPropChange(PropertyIds.CheckState);
            }
        }

        /// <summary>
        /// Binary counterpart of SaveAsXml; the stream stays open.
        /// </summary>
        public void SaveAsBinary(Stream stream)
        {
            this.SaveAsBinaryHelper(stream);
        }

        /// <summary>
        /// FileMode.Create replaces an existing file, and the file is closed even if serialization
        /// fails.
        /// </summary>
        public void SaveAsBinary(string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            try
            {
                this.SaveAsBinaryHelper(fileStream);
            }
            finally
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// Loads a layout written by SaveAsBinary; the caller owns the stream.
        /// </summary>
        public void LoadFromBinary(Stream stream)
        {
            this.LoadFromBinaryHelper(stream);
        }

        /// <summary>
        /// Opens the file read-only and closes it in finally, even when loading throws.
        /// </summary>
        public void LoadFromBinary(string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                this.LoadFromBinaryHelper(fileStream);
            }
            finally
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// Binary formatter with simple assembly names; the type binding is left to the binder that
        /// LoadHelper installs.
        /// </summary>
        private void LoadFromBinaryHelper(Stream stream)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            IFormatter formatter = binaryFormatter;
            LoadHelper(stream, formatter);
        }

        /// <summary>
        /// isDeserializing stays true for the whole load and is cleared in finally.
        /// OnAfterDeserialization runs there too, so column editors are re-checked even after a
        /// failed load. A stream that does not contain a streamer leaves the current settings but
        /// still rehooks sub-objects and dirties the view.
        /// </summary>
        private void LoadHelper(Stream stream, IFormatter formatter)
        {
            try
            {
                this.isDeserializing = true;
                // Types named in the stream are resolved through this library's binder.
                formatter.Binder = new Infragistics.Win.UltraWinListView.Serialization.Binder();
                UltraListViewStreamer obj;
                try
                {
                    obj = (formatter.Deserialize(stream) as UltraListViewStreamer);
                }
                catch (Exception ex)
                {
                    // Deserialization errors become an ApplicationException with a localized
                    // message, and the original is kept as InnerException.
                    throw new ApplicationException(SR.GetString("LE_V2_Exception_42"), ex);
                }
                if (obj != null)
                {
                    // The control is reset before the loaded values are applied, so properties
                    // absent from the file return to their defaults instead of keeping the old
                    // values.
                    this.Reset();
                    this.InitializeFrom(obj);
                }
                this.HookupDeserializedObjects();
                // The loaded items replace the old ones, so the visible list and the element tree
                // are rebuilt.
                this.VisibleItems.IsDirty = true;
                this.ControlUIElement.DirtyChildElements(true);
                // In the designer, the design environment is told that the component changed so
                // the new state is kept.
                if (base.DesignMode)
                {
                    this.NotifyDesignEnvironmentOfChange();
                }
            }
            finally
            {
                this.isDeserializing = false;
                this.OnAfterDeserialization();
            }
        }

        /// <summary>
        /// Same as SaveAsXmlHelper, but with the binary formatter.
        /// </summary>
        private void SaveAsBinaryHelper(Stream stream)
        {
            UltraListViewStreamer obj = new UltraListViewStreamer(this);
            BinaryFormatter binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Persistence));
            binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            try
            {
                binaryFormatter.Serialize(stream, obj);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(SR.GetString("LE_V2_Exception_43"), ex);
            }
        }

        /// <summary>
        /// Writes only members whose ShouldSerialize method reports a non-default value, each under
        /// a fixed name. Members left out come back as defaults on load, because LoadHelper resets
        /// the control first.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        internal void SerializationHelper(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeAppearance())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
            }
            if (this.ShouldSerializeAppearances())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Appearances", this.appearances);
            }
            if (this.ShouldSerializeBorderStyle())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BorderStyle", this.borderStyle);
            }
            if (this.ShouldSerializeGroupAppearance())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupAppearance", this.groupAppearanceHolder);
            }
            if (this.ShouldSerializeGroupHeadersVisible())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupHeadersVisible", this.groupHeadersVisible);
            }
            if (this.ShouldSerializeGroupHeaderMargins())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupHeaderMargins", this.groupHeaderMargins);
            }
            if (this.ShouldSerializeGroups())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Groups", this.groups);
            }
            if (this.ShouldSerializeImageTransparentColor())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ImageTransparentColor", this.imageTransparentColor);
            }
            if (this.ShouldSerializeItems())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Items", this.items);
            }
            if (this.ShouldSerializeSubItemColumns())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "SubItemColumns", this.subItemColumns);
            }
            if (this.ShouldSerializeItemSettings())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ItemSettings", this.itemSettings);
            }
            if (this.ShouldSerializeMainColumn())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MainColumn", this.mainColumn);
            }
            if (this.ShouldSerializeShowGroups())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowGroups", this.showGroups);
            }
            if (this.ShouldSerializeView())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "View", this.view);
            }
            if (this.ShouldSerializeViewSettingsDetails())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ViewSettingsDetails", this.viewSettingsDetails);
            }
            if (this.ShouldSerializeViewSettingsIcons())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ViewSettingsIcons", this.viewSettingsIcons);
            }
            if (this.ShouldSerializeViewSettingsList())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ViewSettingsList", this.viewSettingsList);
            }
            if (this.ShouldSerializeViewSettingsTiles())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ViewSettingsTiles", this.viewSettingsTiles);
            }
            if (this.ShouldSerializeViewSettingsThumbnails())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ViewSettingsThumbnails", this.viewSettingsThumbnails);
            }
            if (this.ShouldSerializeScrollbarSmallChangeVertical())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ScrollbarSmallChangeVertical", this.ScrollbarSmallChangeVertical);
            }
            if (this.ShouldSerializeScrollbarSmallChangeHorizontal())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ScrollbarSmallChangeHorizontal", this.ScrollbarSmallChangeHorizontal);
            }
            if (this.ShouldSerializeScrollBarLook())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ScrollBarLook", this.scrollBarLook);
            }
            if (this.ShouldSerializeNotificationBadgeSettings())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);
            }
            if (this.ShouldSerializeGroupNotificationBadgeSettings())
            {
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "GroupNotificationBadgeSettings", this.groupNotificationBadgeSettings);
            }
        }

        /// <summary>
        /// Unhooks the current sub-objects, swaps in the deserialized instances field by field
        /// (null ones included), then hooks them and attaches them to this control.
        /// </summary>
        internal void InitializeFrom(UltraListViewStreamer streamer)
        {
            this.UnHookDeserializingObjects();
            this.appearances = streamer.appearances;
            this.appearanceHolder = streamer.appearanceHolder;
            this.borderStyle = streamer.borderStyle;
            this.groupAppearanceHolder = streamer.groupAppearanceHolder;
            this.groups = streamer.groups;
            this.groupHeaderMargins = streamer.groupHeaderMargins;
            this.groupHeadersVisible = streamer.groupHeadersVisible;
            this.imageTransparentColor = streamer.imageTransparentColor;
            this.items = streamer.items;
            this.itemSettings = streamer.itemSettings;
            this.mainColumn = streamer.mainColumn;
            this.showGroups = streamer.showGroups;
            this.view = streamer.view;
            this.subItemColumns = streamer.subItemColumns;
            this.viewSettingsDetails = streamer.viewSettingsDetails;
            this.viewSettingsIcons = streamer.viewSettingsIcons;
            this.viewSettingsList = streamer.viewSettingsList;
            this.viewSettingsTiles = streamer.viewSettingsTiles;
            this.viewSettingsThumbnails = streamer.viewSettingsThumbnails;
            this.notificationBadgeSettings = streamer.notificationBadgeSettings;
            this.groupNotificationBadgeSettings = streamer.groupNotificationBadgeSettings;
            this.HookupDeserializedObjects();
        }

        /// <summary>
        /// InitControl gives each deserialized object this control as owner again, and items also
        /// rebuild their sub-item references. Every object that exists is subscribed to the shared
        /// change handler.
        /// </summary>
        internal void HookupDeserializedObjects()
        {
            if (this.appearances != null)
            {
                this.appearances.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.appearanceHolder != null)
            {
                this.appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.groupAppearanceHolder != null)
            {
                this.groupAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.groups != null)
            {
                this.groups.InitControl(this);
                this.groups.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.items != null)
            {
                this.items.InitControl(this);
                this.items.InitializeSubItemReferences();
                this.items.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.subItemColumns != null)
            {
                // Goes through the properties here, which create the objects if needed, although
                // the null checks above already ensure they exist.
                this.SubItemColumns.InitControl(this);
                this.subItemColumns.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.itemSettings != null)
            {
                this.ItemSettings.InitControl(this);
                this.itemSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.viewSettingsDetails != null)
            {
                this.viewSettingsDetails.InitControl(this);
                this.viewSettingsDetails.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.viewSettingsIcons != null)
            {
                this.viewSettingsIcons.InitControl(this);
                this.viewSettingsIcons.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.viewSettingsList != null)
            {
                this.viewSettingsList.InitControl(this);
                this.viewSettingsList.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.viewSettingsTiles != null)
            {
                this.viewSettingsTiles.InitControl(this);
                this.viewSettingsTiles.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.viewSettingsThumbnails != null)
            {
                this.viewSettingsThumbnails.InitControl(this);
                this.viewSettingsThumbnails.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.mainColumn != null)
            {
                this.mainColumn.InitControl(this);
                this.mainColumn.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.groupHeaderMargins != null)
            {
                this.groupHeaderMargins.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
            if (this.groupNotificationBadgeSettings != null)
            {
                this.groupNotificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Removes the shared change handler from the sub-objects held before a load, so replaced
        /// objects no longer report changes to this control.
        /// </summary>
        internal void UnHookDeserializingObjects()
        {
            if (this.appearances != null)
            {
                this.appearances.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.appearanceHolder != null)
            {
                this.appearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.groupAppearanceHolder != null)
            {
                this.groupAppearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.groups != null)
            {
                this.groups.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.items != null)
            {
                this.items.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.subItemColumns != null)
            {
                this.subItemColumns.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.itemSettings != null)
            {
                this.itemSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.viewSettingsDetails != null)
            {
                this.viewSettingsDetails.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.viewSettingsIcons != null)
            {
                this.viewSettingsIcons.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.viewSettingsList != null)
            {
                this.viewSettingsList.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.viewSettingsTiles != null)
            {
                this.viewSettingsTiles.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.viewSettingsThumbnails != null)
            {
                this.viewSettingsThumbnails.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.mainColumn != null)
            {
                this.mainColumn.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            if (this.groupNotificationBadgeSettings != null)
            {
                this.groupNotificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Visibility affects layout, so every cache is invalidated before base processing.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            this.DirtyEverything();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// OnPropertyChanged ignores changes while updating. Everything is therefore dirtied before
        /// base.EndUpdate, so the repaint it may request uses fresh caches.
        /// </summary>
        public override void EndUpdate(bool invalidate)
        {
            this.DirtyEverything();
            base.EndUpdate(invalidate);
        }

        /// <summary>
        /// Single-item form of the overload below.
        /// </summary>
        internal void OnItemStateChange(UltraListViewItem item, ItemStates state)
        {
            this.OnItemStateChange(new UltraListViewItem[1] { item }, state);
        }

        /// <summary>
        /// Bumps the text size versions of each non-null item. A null array bumps the control-wide
        /// item text size version instead. For Selected and Active changes, unless updates are
        /// suspended, the UI elements of those items are dirtied at once. Hot-tracking and edit
        /// changes rely only on the version bumps.
        /// </summary>
        internal void OnItemStateChange(UltraListViewItem[] items, ItemStates state)
        {
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    UltraListViewItem ultraListViewItem = items[i];
                    if (ultraListViewItem != null)
                    {
                        ultraListViewItem.versionNumbers.DirtyVersionNumber(ref ultraListViewItem.versionNumbers.TextSizeVersion);
                        ultraListViewItem.versionNumbers.DirtyVersionNumber(ref ultraListViewItem.versionNumbers.TextSizeIconicVersion);
                    }
                }
            }
            else
            {
                this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.ItemTextSizeVersion);
            }
            if (!base.IsUpdating && (state == ItemStates.Selected || state == ItemStates.Active) && this.UIElement != null)
            {
                this.UIElement.DirtyAssociatedItemElements(items, true);
            }
        }

        /// <summary>
        /// Enabled state changes the look of every child element, so all of them are dirtied.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.UIElement.DirtyChildElements(true);
        }

        /// <summary>
        /// Marks the item order and the sorted group-item version stale and rebuilds the visible
        /// items on their next read; no sorting happens here.
        /// </summary>
        internal void OnColumnSorted(UltraListViewColumnBase column)
        {
            this.Items.IsSortDirty = true;
            this.versionNumberManager.DirtyVersionNumber(ref this.versionNumberManager.GroupItemsSortCollectionVersion);
            this.VisibleItems.IsDirty = true;
        }

        /// <summary>
        /// Positions outside 0 to count-1 are passed straight to the column, and columns that are
        /// not visible are ignored. Otherwise the visible order is rebuilt with the column moved,
        /// and every visible column is renumbered from 0; only the moved column raises a
        /// notification. Example: A, B, C, D with D moved to 1 become A, D, B, C with positions 0
        /// to 3.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RepositionColumnInDetailsView(UltraListViewColumnBase column, int visiblePosition)
        {
            VisibleColumnsCollection visibleColumns = this.VisibleColumns;
            int count = visibleColumns.Count;
            if (visiblePosition < 0 || visiblePosition >= count)
            {
                column.SetVisiblePositionInDetailsView(visiblePosition, true);
                return;
            }
            if (!visibleColumns.Contains(column))
            {
                return;
            }
            List<UltraListViewColumnBase> list = new List<UltraListViewColumnBase>(visibleColumns.Count);
            for (int i = 0; i < count; i++)
            {
                list.Add(visibleColumns[i]);
            }
            list.Remove(column);
            list.Insert(visiblePosition, column);
            for (int j = 0; j < count; j++)
            {
                UltraListViewColumnBase ultraListViewColumnBase = list[j];
                bool fireNotification = ultraListViewColumnBase == column;
                ultraListViewColumnBase.SetVisiblePositionInDetailsView(j, fireNotification);
            }
        }

        /// <summary>
        /// Runs after every load, successful or not, so each column's editor and data type agree
        /// with the loaded settings.
        /// </summary>
        private void OnAfterDeserialization()
        {
            this.MainColumn.VerifyEditorAndDataType();
            foreach (UltraListViewSubItemColumn subItemColumn in this.SubItemColumns)
            {
                subItemColumn.VerifyEditorAndDataType();
            }
        }

        /// <summary>
        /// A lasso may start only from the container that matches the grouping mode: the item
        /// container when groups are hidden, the group container when they are shown. Any other
        /// element returns null.
        /// </summary>
        internal LassoSelectionManager GetLassoSelectionManager(UIElement container)
        {
            bool showGroupsResolved = this.ShowGroupsResolved;
            if (container is UltraListViewItemContainerUIElement && !showGroupsResolved)
            {
                return this.LassoSelectionManager;
            }
            if (container is UltraListViewGroupContainerUIElement & showGroupsResolved)
            {
                return this.LassoSelectionManager;
            }
            return null;
        }

        /// <summary>
        /// Returns the look without creating one; null means it was never requested.
        /// </summary>
        internal ScrollBarLook GetScrollBarLookIfAllocated()
        {
            return this.scrollBarLook;
        }

        /// <summary>
        /// The event manager can disable element enter and leave events; the base events are raised
        /// only when they are allowed.
        /// </summary>
        protected override void OnMouseEnterElement(UIElementEventArgs e)
        {
            if (this.EventManager.CanFireEvent(UltraListViewEventIds.MouseEnterElement))
            {
                base.OnMouseEnterElement(e);
            }
        }

        protected override void OnMouseLeaveElement(UIElementEventArgs e)
        {
            if (this.EventManager.CanFireEvent(UltraListViewEventIds.MouseLeaveElement))
            {
                base.OnMouseLeaveElement(e);
            }
        }

        /// <summary>
        /// Each On… method invokes the handlers stored under its event key with this control as
        /// sender. A derived class can override it to act before or instead of them.
        /// </summary>
        protected internal virtual void OnItemActivating(ItemActivatingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMACTIVATING] is ItemActivatingEventHandler itemActivatingEventHandler)
            {
                itemActivatingEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemActivated(ItemActivatedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMACTIVATED] is ItemActivatedEventHandler itemActivatedEventHandler)
            {
                itemActivatedEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemCheckStateChanging(ItemCheckStateChangingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGING] is ItemCheckStateChangingEventHandler itemCheckStateChangingEventHandler)
            {
                itemCheckStateChangingEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemCheckStateChanged(ItemCheckStateChangedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMCHECKSTATECHANGED] is ItemCheckStateChangedEventHandler itemCheckStateChangedEventHandler)
            {
                itemCheckStateChangedEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemSelectionChanging(ItemSelectionChangingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGING] is ItemSelectionChangingEventHandler itemSelectionChangingEventHandler)
            {
                itemSelectionChangingEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemSelectionChanged(ItemSelectionChangedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMSELECTIONCHANGED] is ItemSelectionChangedEventHandler itemSelectionChangedEventHandler)
            {
                itemSelectionChangedEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemDoubleClick(ItemDoubleClickEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMDOUBLECLICK] is ItemDoubleClickEventHandler itemDoubleClickEventHandler)
            {
                itemDoubleClickEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemEnteringEditMode(ItemEnteringEditModeEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMENTERINGEDITMODE] is ItemEnteringEditModeEventHandler itemEnteringEditModeEventHandler)
            {
                itemEnteringEditModeEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemEnteredEditMode(ItemEnteredEditModeEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMENTEREDEDITMODE] is ItemEnteredEditModeEventHandler itemEnteredEditModeEventHandler)
            {
                itemEnteredEditModeEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemExitingEditMode(ItemExitingEditModeEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMEXITINGEDITMODE] is ItemExitingEditModeEventHandler itemExitingEditModeEventHandler)
            {
                itemExitingEditModeEventHandler(this, e);
            }
        }

        protected internal virtual void OnItemExitedEditMode(ItemExitedEditModeEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_ITEMEXITEDEDITMODE] is ItemExitedEditModeEventHandler itemExitedEditModeEventHandler)
            {
                itemExitedEditModeEventHandler(this, e);
            }
        }

        protected internal virtual void OnToolTipDisplaying(ToolTipDisplayingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_TOOLTIPDISPLAYING] is ToolTipDisplayingEventHandler toolTipDisplayingEventHandler)
            {
                toolTipDisplayingEventHandler(this, e);
            }
        }

        protected internal virtual void OnViewChanged(EventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_VIEWCHANGED] is EventHandler eventHandler)
            {
                eventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnMoving(ColumnMovingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNMOVING] is ColumnMovingEventHandler columnMovingEventHandler)
            {
                columnMovingEventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnMoved(ColumnMovedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNMOVED] is ColumnMovedEventHandler columnMovedEventHandler)
            {
                columnMovedEventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnResizing(ColumnResizingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNRESIZING] is ColumnResizingEventHandler columnResizingEventHandler)
            {
                columnResizingEventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnResized(ColumnResizedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNRESIZED] is ColumnResizedEventHandler columnResizedEventHandler)
            {
                columnResizedEventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnSorting(ColumnSortingEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNSORTING] is ColumnSortingEventHandler columnSortingEventHandler)
            {
                columnSortingEventHandler(this, e);
            }
        }

        protected internal virtual void OnColumnSorted(ColumnSortedEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_COLUMNSORTED] is ColumnSortedEventHandler columnSortedEventHandler)
            {
                columnSortedEventHandler(this, e);
            }
        }

        protected internal virtual void OnEditError(EditErrorEventArgs e)
        {
            if (this.Events[UltraListViewEventManager.EVENT_EDITERROR] is EditErrorEventHandler editErrorEventHandler)
            {
                editErrorEventHandler(this, e);
            }
        }

        /// <summary>
        /// Marks the start of designer-generated initialization, then calls the OnBeginInit hook.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            this.initializing = true;
            this.OnBeginInit();
        }

        /// <summary>
        /// Sub-items are initialized for items added during initialization, the flag is cleared,
        /// and every cache is invalidated once before OnEndInit runs.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            if (this.items != null)
            {
                this.items.InitializeSubItems();
            }
            this.initializing = false;
            this.DirtyEverything();
            this.OnEndInit();
        }

        /// <summary>
        /// Empty hooks that derived controls can override.
        /// </summary>
        protected virtual void OnBeginInit()
        {
        }

        protected virtual void OnEndInit()
        {
        }

        internal bool Initializing
        {
            get
            {
                return this.initializing;
            }
        }

        /// <summary>
        /// Returns the sub-item columns and the main column together, sorted by their visible
        /// position in the given view.
        /// </summary>
        UltraListViewColumnBase[] IListViewDesignInfo.GetColumns(UltraListViewStyle viewStyle)
        {
            ArrayList arrayList = new ArrayList(this.SubItemColumns);
            arrayList.Add(this.MainColumn);
            arrayList.Sort(new ColumnVisiblePositionComparer(viewStyle));
            UltraListViewColumnBase[] array = new UltraListViewColumnBase[arrayList.Count];
            arrayList.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Width as resolved from the column's settings.
        /// </summary>
        int IListViewDesignInfo.GetColumnWidthResolved(UltraListViewColumnBase listColumn)
        {
            return listColumn.SettingsResolved.Width;
        }

        /// <summary>
        /// isDisposing makes IsDisposingOrDisposed true for code running during the teardown, such
        /// as the bring-into-view timer. Each owned sub-object is unhooked from the change handler
        /// before it is disposed and set to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.isDisposing = true;
                if (disposing)
                {
                    if (this.items != null)
                    {
                        this.items.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.items.Dispose();
                        this.items = null;
                    }
                    if (this.groups != null)
                    {
                        this.groups.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.groups.Dispose();
                        this.groups = null;
                    }
                    if (this.subItemColumns != null)
                    {
                        this.subItemColumns.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.subItemColumns.Dispose();
                        this.subItemColumns = null;
                    }
                    if (this.itemSettings != null)
                    {
                        this.itemSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.itemSettings.Dispose();
                        this.itemSettings = null;
                    }
                    if (this.viewSettingsDetails != null)
                    {
                        this.viewSettingsDetails.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.viewSettingsDetails.Dispose();
                        this.viewSettingsDetails = null;
                    }
                    if (this.viewSettingsIcons != null)
                    {
                        this.viewSettingsIcons.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.viewSettingsIcons.Dispose();
                        this.viewSettingsIcons = null;
                    }
                    if (this.viewSettingsTiles != null)
                    {
                        this.viewSettingsTiles.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.viewSettingsTiles.Dispose();
                        this.viewSettingsTiles = null;
                    }
                    if (this.viewSettingsList != null)
                    {
                        this.viewSettingsList.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.viewSettingsList.Dispose();
                        this.viewSettingsList = null;
                    }
                    if (this.viewSettingsThumbnails != null)
                    {
                        this.viewSettingsThumbnails.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.viewSettingsThumbnails.Dispose();
                        this.viewSettingsThumbnails = null;
                    }
                    if (this.mainColumn != null)
                    {
                        this.mainColumn.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.mainColumn.Dispose();
                        this.mainColumn = null;
                    }
                    if (this.mainElement != null)
                    {
                        this.mainElement.Dispose();
                        this.mainElement = null;
                    }
                    if (this.defaultEditor != null)
                    {
                        this.defaultEditor.Dispose();
                        this.defaultEditor = null;
                    }
                    // Images are disposed before their source streams are closed, because an image
                    // needs its stream until it is disposed.
                    if (this.defaultImages != null)
                    {
                        for (int i = 0; i < this.defaultImages.Length; i++)
                        {
                            Image image = this.defaultImages[i];
                            if (image != null)
                            {
                                image.Dispose();
                            }
                        }
                        this.defaultImages = null;
                    }
                    if (this.defaultImageStreams != null)
                    {
                        for (int j = 0; j < this.defaultImageStreams.Length; j++)
                        {
                            Stream stream = this.defaultImageStreams[j];
                            if (stream != null)
                            {
                                stream.Close();
                            }
                        }
                        this.defaultImageStreams = null;
                    }
                    // Both scrollbar infos are disposed directly; the manager is then dropped.
                    if (this.scrollManager != null)
                    {
                        this.scrollManager.HScrollBarInfo.Dispose();
                        this.scrollManager.VScrollBarInfo.Dispose();
                        this.scrollManager = null;
                    }
                    if (this.embeddableEditorManager != null)
                    {
                        this.embeddableEditorManager.OnDispose();
                        this.embeddableEditorManager = null;
                    }
                    if (this.toolTipManager != null)
                    {
                        this.toolTipManager.ToolTip.Dispose();
                        this.toolTipManager = null;
                    }
                    if (this.license != null)
                    {
                        this.license.Dispose();
                        this.license = null;
                    }
                    if (this.scrollBarLook != null)
                    {
                        this.scrollBarLook.Dispose();
                        this.scrollBarLook = null;
                    }
                    if (this.bringActiveItemIntoViewTimer != null)
                    {
                        this.bringActiveItemIntoViewTimer.Dispose();
                        this.bringActiveItemIntoViewTimer = null;
                    }
                    if (this.notificationBadgeSettings != null)
                    {
                        this.notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.notificationBadgeSettings.Dispose();
                        this.notificationBadgeSettings = null;
                    }
                    if (this.groupNotificationBadgeSettings != null)
                    {
                        this.groupNotificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                        this.groupNotificationBadgeSettings.Dispose();
                        this.groupNotificationBadgeSettings = null;
                    }
                    if (this.groupNotificationSettingsProxy != null)
                    {
                        this.groupNotificationSettingsProxy.Dispose();
                        this.groupNotificationSettingsProxy = null;
                    }
                }
            }
            finally
            {
                // Reset in finally, before base.Dispose takes over disposal tracking.
                this.isDisposing = false;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// True while this class's Dispose body runs, while the base class reports Disposing, and
        /// once disposed.
        /// </summary>
        internal bool IsDisposingOrDisposed
        {
            get
            {
                if (!this.isDisposing && !base.Disposing)
                {
                    return this.IsDisposed;
                }
                return true;
            }
        }

        /// <summary>
        /// Design-time entry that opens the about dialog editor; its value is null.
        /// </summary>
        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraListView_P_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
        public object About
        {
            get
            {
                return null;
            }
        }

        UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        /// <summary>
        /// No auto-scroll while a column is being dragged. Otherwise, outside the no-scroll band
        /// the distance from the band sets the timer interval. Example: band top at 30 and mouse at
        /// Y 10 give a distance of 20.
        /// </summary>
        bool ISelectionManager.DoesDragNeedScrollVertical(Point mouseLocation, ref int timerInterval)
        {
            if (this.columnDragManager != null && this.columnDragManager.IsDragInProgress)
            {
                return false;
            }
            Rectangle noDragScrollArea = this.SelectionManager.NoDragScrollArea;
            if (mouseLocation.Y > noDragScrollArea.Bottom || mouseLocation.Y < noDragScrollArea.Top)
            {
                int num = ((mouseLocation.Y > noDragScrollArea.Bottom) ? (mouseLocation.Y - noDragScrollArea.Bottom) : (noDragScrollArea.Top - mouseLocation.Y));
                timerInterval = this.SelectionManager.GetDragScrollTimerInterval(Orientation.Vertical, num);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Direction follows the current mouse position: left of the band scrolls back, anything
        /// else forward.
        /// </summary>
        void ISelectionManager.DoDragScrollHorizontal(int timerInterval)
        {
            Point point = PointToClient(Control.MousePosition);
            Rectangle noDragScrollArea = this.SelectionManager.NoDragScrollArea;
            ScrollEventType type = ((point.X < noDragScrollArea.Left) ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
            this.ScrollManager.Scroll(Orientation.Horizontal, type);
        }

        /// <summary>
        /// A click on a column header sorts by that column when the column allows sorting.
        /// </summary>
        void ISelectionManager.OnMouseUp(ref MouseMessageInfo msginfo)
        {
            UltraListViewColumnBase selectedColumn = this.SelectionManager.SelectedColumn;
            if (selectedColumn != null && selectedColumn.SettingsResolved.AllowSorting)
            {
                selectedColumn.SortHelper();
            }
        }

        Control ISelectionManager.GetControl()
        {
            return this;
        }

        /// <summary>
        /// Columns report success without any change; items are deselected by the selection
        /// manager.
        /// </summary>
        bool ISelectionManager.UnselectItem(ISelectableItem item, bool forceToggle)
        {
            if (item is UltraListViewColumnBase)
            {
                return true;
            }
            return this.SelectionManager.DeselectItem(item as UltraListViewItem, forceToggle);
        }

        /// <summary>
        /// Points outside the item viewing area are moved back inside it, inset by the item spacing
        /// in iconic views, and then the whole item area is hit-tested. Example: area left 0,
        /// spacing width 10 and point X -25 become X 10.
        /// </summary>
        ISelectableItem ISelectionManager.ItemNearestPoint(Point point, ISelectableItem item)
        {
            if (item is UltraListViewColumnBase)
            {
                return null;
            }
            Point point2 = point;
            Rectangle rect = this.UIElement.RectInsideBorders;
            rect.Y += this.Metrics.ColumnHeaderAreaHeight;
            rect.Size = this.Metrics.ItemViewableAreaSize;
            Size size = (this.IsViewIconic ? this.ItemSettingsResolved.Spacing : Size.Empty);
            if (point2.X < rect.Left)
            {
                point2.X = rect.Left + size.Width;
            }
            else if (point2.X > rect.Right)
            {
                point2.X = rect.Right - size.Width;
            }
            if (point2.Y < rect.Top)
            {
                point2.Y = rect.Top + size.Height;
            }
            else if (point2.Y > rect.Bottom)
            {
                point2.Y = rect.Bottom - size.Height;
            }
            return this.ItemFromPointHelper(point2, false);
        }

        /// <summary>
        /// Columns never join a selection; every other selectable item may.
        /// </summary>
        bool ISelectionManager.IsItemSelectableWithCurrentSelection(ISelectableItem item)
        {
            if (item is UltraListViewColumnBase)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Columns report success without selecting. Items of another control are refused. The
        /// lasso manager starts at the current mouse position.
        /// </summary>
        bool ISelectionManager.SelectItem(ISelectableItem item, bool forceToggle)
        {
            if (item is UltraListViewColumnBase)
            {
                return true;
            }
            if (item is UltraListViewItem ultraListViewItem && ultraListViewItem.ItemsCollection != this.Items)
            {
                return false;
            }
            if (item is LassoSelectionManager lassoSelectionManager)
            {
                Point start = PointToClient(Control.MousePosition);
                return lassoSelectionManager.Initialize(start);
            }
            // Any other item is selected through the selection manager, with the last argument
            // passed as true.
            return this.SelectionManager.SelectItem(item as UltraListViewItem, forceToggle, true);
        }

        void ISelectionManager.ClearInitialSelection()
        {
            this.SelectionManager.InitialSelection.Clear();
        }

        void ISelectionManager.TranslateItem(ref ISelectableItem item)
        {
        }

        ISelectableItem ISelectionManager.GetPivotItem(ISelectableItem item)
        {
            if (item is UltraListViewColumnBase)
            {
                return null;
            }
            return this.SelectionManager.PivotItem;
        }

        void ISelectionManager.EnterSnakingMode(ISelectableItem item)
        {
        }

        /// <summary>
        /// The lasso manager refuses range selection, and columns report success without change.
        /// </summary>
        bool ISelectionManager.SelectRange(ISelectableItem item, bool forceToggle)
        {
            if (item is UltraListViewColumnBase)
            {
                return true;
            }
            if (item is LassoSelectionManager)
            {
                return false;
            }
            return this.SelectionManager.SelectRange(item as UltraListViewItem, forceToggle, false, true);
        }

        /// <summary>
        /// Columns report whether they cannot be moved. While another item is being edited,
        /// activation is refused by returning true. Otherwise the result is the negation of
        /// SetActiveItem's success. Activation does not scroll here; the timer scrolls after the
        /// double-click delay.
        /// </summary>
        bool ISelectionManager.ActivateItem(ISelectableItem item)
        {
            if (item is UltraListViewColumnBase ultraListViewColumnBase)
            {
                return !ultraListViewColumnBase.SettingsResolved.AllowMoving;
            }
            if (item is LassoSelectionManager)
            {
                return false;
            }
            UltraListViewItem ultraListViewItem = item as UltraListViewItem;
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != ultraListViewItem && activeItem != null && activeItem.IsInEditMode)
            {
                return true;
            }
            bool result = this.SetActiveItem(ultraListViewItem, false, true);
            this.BringActiveItemIntoViewTimer.Start(ultraListViewItem);
            return !result;
        }

        /// <summary>
        /// Columns get a single-selection strategy, or null when they can neither move nor sort.
        /// The lasso uses an extended strategy with automatic drag. Items use the filter when one
        /// is set, and the selection manager's strategy otherwise.
        /// </summary>
        ISelectionStrategy ISelectionManager.GetSelectionStrategy(ISelectableItem item)
        {
            if (item is UltraListViewColumnBase ultraListViewColumnBase)
            {
                if (!ultraListViewColumnBase.SettingsResolved.AllowMoving && !ultraListViewColumnBase.SettingsResolved.AllowSorting)
                {
                    return null;
                }
                return new SelectionStrategySingle(this);
            }
            if (item is LassoSelectionManager)
            {
                return new SelectionStrategyExtendedAutoDrag(this, false);
            }
            if (this.ItemSelectionStrategyFilter != null)
            {
                return this.ItemSelectionStrategyFilter.GetSelectionStrategy(item);
            }
            return this.SelectionManager.SelectionStrategy;
        }

        /// <summary>
        /// Columns report success without change. For items the range is deselected, by passing
        /// true as the third argument that SelectRange takes false for when selecting.
        /// </summary>
        bool ISelectionManager.UnselectRange(ISelectableItem item, bool forceToggle)
        {
            if (item is UltraListViewColumnBase)
            {
                return true;
            }
            return this.SelectionManager.SelectRange(item as UltraListViewItem, forceToggle, true, true);
        }

        /// <summary>
        /// Takes a snapshot of the current selection before an item interaction, so extended
        /// selection can build on it.
        /// </summary>
        void ISelectionManager.SetInitialSelection(ISelectableItem item)
        {
            if (!(item is UltraListViewColumnBase))
            {
                this.SelectionManager.InitialSelection.InitializeFrom(this.SelectedItems);
            }
        }

        /// <summary>
        /// For range selection, an existing pivot is kept while it is still visible. Otherwise the
        /// item becomes the new pivot.
        /// </summary>
        void ISelectionManager.SetPivotItem(ISelectableItem item, bool isRangeSelect)
        {
            if (!(item is UltraListViewColumnBase))
            {
                ISelectableItem pivotItem = ((ISelectionManager)this).GetPivotItem(item);
                if (pivotItem is UltraListViewItem ultraListViewItem && !ultraListViewItem.Visible)
                {
                    pivotItem = null;
                }
                if (!isRangeSelect || pivotItem == null)
                {
                    this.SelectionManager.PivotItem = item as UltraListViewItem;
                }
            }
        }

        void ISelectionManager.DoDragScrollVertical(int timerInterval)
        {
            Point point = PointToClient(Control.MousePosition);
            Rectangle noDragScrollArea = this.SelectionManager.NoDragScrollArea;
            ScrollEventType type = ((point.Y < noDragScrollArea.Top) ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
            this.ScrollManager.Scroll(Orientation.Vertical, type);
        }

        /// <summary>
        /// Starts a column drag when the column allows moving, or a lasso drag. Any other item does
        /// not start a drag.
        /// </summary>
        bool ISelectionManager.OnDragStart(ISelectableItem item, Point mousePosition)
        {
            if (item is UltraListViewColumnBase ultraListViewColumnBase && ultraListViewColumnBase.SettingsResolved.AllowMoving)
            {
                return this.ColumnDragManager.StartColumnDrag(mousePosition);
            }
            if (item is LassoSelectionManager lassoSelectionManager)
            {
                return lassoSelectionManager.OnDragStart();
            }
            return false;
        }

        /// <summary>
        /// Column drag and lasso are checked independently, so each one active receives the move.
        /// </summary>
        void ISelectionManager.OnDragMove(ref MouseMessageInfo msgInfo)
        {
            Point point = new Point(msgInfo.X, msgInfo.Y);
            if (this.ColumnDragManager.IsDragInProgress)
            {
                this.ColumnDragManager.OnColumnDragMove(point);
            }
            if (this.lassoSelectionManager != null && this.lassoSelectionManager.IsActive)
            {
                Point location = new Point(msgInfo.X, msgInfo.Y);
                this.lassoSelectionManager.OnDragMove(location);
            }
        }

        void ISelectionManager.OnDragEnd(bool cancelled)
        {
            if (this.ColumnDragManager.IsDragInProgress)
            {
                this.ColumnDragManager.EndColumnDrag(cancelled);
            }
            if (this.lassoSelectionManager != null && this.lassoSelectionManager.IsActive)
            {
                this.lassoSelectionManager.OnDragEnd(cancelled);
            }
        }

        /// <summary>
        /// No limit is placed on the number of selected items.
        /// </summary>
        bool ISelectionManager.IsMaxSelectedItemsExceeded(ISelectableItem item)
        {
            return false;
        }

        /// <summary>
        /// Horizontal counterpart of DoesDragNeedScrollVertical, without the column-drag exception.
        /// </summary>
        bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mouseLocation, ref int timerInterval)
        {
            Rectangle noDragScrollArea = this.SelectionManager.NoDragScrollArea;
            if (mouseLocation.X > noDragScrollArea.Right || mouseLocation.X < noDragScrollArea.Left)
            {
                int num = ((mouseLocation.X > noDragScrollArea.Right) ? (mouseLocation.X - noDragScrollArea.Right) : (noDragScrollArea.Left - mouseLocation.X));
                timerInterval = this.SelectionManager.GetDragScrollTimerInterval(Orientation.Horizontal, num);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The role that resolves application styling for this control; the Resolve… methods cast
        /// ComponentRole to this type.
        /// </summary>
        protected override ComponentRole CreateComponentRole()
        {
            return new UltraListViewRole(this);
        }

        internal void OnApplicationStyleChanged()
        {
            this.DirtyEverything();
        }

        /// <summary>
        /// Notifications are dropped while disposing, after disposal or before a handle exists.
        /// Focus events are also dropped when the control itself does not have focus.
        /// </summary>
        internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
        {
            if (base.IsDisposed || base.Disposing || !base.IsHandleCreated)
            {
                return;
            }
            if (accEvent == AccessibleEvents.Focus && !base.Focused)
            {
                return;
            }
            this.AccessibilityNotifyClients(accEvent, childID);
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return this.CreateAccessibilityInstance(this);
        }

        /// <summary>
        /// Factory that derived controls can override. It builds accessible objects for the
        /// control, items, columns and group headers, and returns null for anything else.
        /// </summary>
        protected internal virtual AccessibleObject CreateAccessibilityInstance(object relatedObject)
        {
            if (relatedObject is UltraListView)
            {
                return new ListViewAccessibleObject((UltraListView)relatedObject);
            }
            if (relatedObject is UltraListViewItem)
            {
                return new UltraListViewItem.ListViewItemAccessibleObject((UltraListViewItem)relatedObject).AccessibleObject;
            }
            if (relatedObject is UltraListViewColumnBase)
            {
                return new UltraListViewColumnBase.ColumnHeaderAccessibleObject((UltraListViewColumnBase)relatedObject).AccessibleObject;
            }
            if (relatedObject is UltraListViewGroup)
            {
                return new UltraListViewGroup.HeaderAccessibleObject((UltraListViewGroup)relatedObject).AccessibleObject;
            }
            return null;
        }

        /// <summary>
        /// Only Details view shows column headers. Accessibility child indices depend on this
        /// count.
        /// </summary>
        internal int GetVisibleColumnHeaderCount()
        {
            if (this.View != UltraListViewStyle.Details)
            {
                return 0;
            }
            return this.VisibleColumns.Count;
        }

        bool IValidatorClient.IsValidatorSupported
        {
            get
            {
                return true;
            }
        }

        internal int AdjustForTouchMode(int extent)
        {
            return this.AdjustForTouchMode(extent, 0);
        }

        internal int AdjustForTouchMode(int extent, int padding)
        {
            return this.AdjustForTouchMode(extent, true, padding);
        }

        /// <summary>
        /// Delegates to the root element. Before the element exists, it returns the extent plus
        /// padding without touch scaling.
        /// </summary>
        internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
        {
            UltraListViewUIElement uIElement = this.UIElement;
            if (uIElement != null)
            {
                return uIElement.AdjustForTouchMode(extent, adjustByWidth, padding);
            }
            return extent + padding;
        }

        /// <summary>
        /// Returns the size unchanged when there is no root element yet.
        /// </summary>
        internal Size AdjustForTouchMode(Size size)
        {
            UltraListViewUIElement uIElement = this.UIElement;
            if (uIElement != null)
            {
                return uIElement.AdjustForTouchMode(size);
            }
            return size;
        }

        /// <summary>
        /// False before the root element exists.
        /// </summary>
        internal bool AreTouchMetricsEnabled
        {
            get
            {
                UltraListViewUIElement uIElement = this.UIElement;
                if (uIElement != null)
                {
                    return uIElement.AreTouchMetricsEnabled;
                }
                return false;
            }
        }

        /// <summary>
        /// Touch metrics change sizes throughout, so every cache and every child element at every
        /// depth is dirtied before the base class runs.
        /// </summary>
        protected internal override void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
            this.DirtyEverything();
            this.DirtyChildElementRecursive(this.UIElement);
            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }

        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            this.DirtyEverything();
            this.DirtyChildElementRecursive(this.UIElement);
            base.OnTouchProviderStateChange(invalidate);
        }

        /// <summary>
        /// Depth-first: each element's children are dirtied, then each child recursively.
        /// </summary>
        private void DirtyChildElementRecursive(UIElement element)
        {
            element.DirtyChildElements();
            foreach (UIElement childElement in element.ChildElements)
            {
                this.DirtyChildElementRecursive(childElement);
            }
        }

        /// <summary>
        /// List view: horizontal gestures move items times 16, vertical ones items times
        /// SmallChange. Iconic views: when the scroll position is not aligned to LargeChange, the
        /// first step only covers the remainder. Example: Value 250 and LargeChange 100 return 50
        /// whatever the item count; Value 300 returns items times 100. Other views use items times
        /// SmallChange.
        /// </summary>
        int IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
        {
            ScrollBarInfo scrollBarInfo = ((orientation == Orientation.Vertical) ? this.ScrollManager.VScrollBarInfo : this.ScrollManager.HScrollBarInfo);
            int smallChange = scrollBarInfo.SmallChange;
            int largeChange = scrollBarInfo.LargeChange;
            int result = items;
            UltraListViewStyle view = this.View;
            if (view == UltraListViewStyle.List)
            {
                result = ((orientation != Orientation.Horizontal) ? (items * smallChange) : (items * 16));
            }
            else if (this.IsViewIconic)
            {
                int remainder = 0;
                Math.DivRem(scrollBarInfo.Value, largeChange, out remainder);
                result = ((remainder == 0) ? (items * largeChange) : remainder);
            }
            else
            {
                result = items * smallChange;
            }
            return result;
        }

        /// <summary>
        /// Horizontal Details view rounds up: 20 pixels give 2 units. Horizontal List view gives at
        /// least 16. Everything else rounds down to a multiple of SmallChange: 45 pixels with a
        /// SmallChange of 20 give 40.
        /// </summary>
        int IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
        {
            if (orientation == Orientation.Horizontal && View == UltraListViewStyle.Details)
            {
                return (int)Math.Ceiling((double)pixels / 16);
            }
            if (orientation == Orientation.Horizontal && View == UltraListViewStyle.List)
            {
                return Math.Max(16, pixels / 16);
            }
            int num = ((orientation == Orientation.Vertical) ? ScrollManager.VScrollBarInfo.SmallChange : ScrollManager.HScrollBarInfo.SmallChange);
            return pixels / num * num;
        }

        /// <summary>
        /// A point over a scrollbar supports no gestures. Otherwise the walk looks for the
        /// container that matches the grouping mode, and both scrollbar infos are supplied only
        /// when one was found.
        /// </summary>
        GestureInfo IGestureConsumer.GetGestureInfo(Point clientPos)
        {
            GestureInfo result = null;
            UIElement element = null;
            GestureModes supportedModes = GestureModes.All;
            bool showGroupsResolved = ShowGroupsResolved;
            for (UIElement uIElement = this.UIElement.ElementFromPoint(clientPos); uIElement != null; uIElement = uIElement.Parent)
            {
                if (uIElement is ScrollBarUIElement)
                {
                    supportedModes = GestureModes.None;
                    break;
                }
                if (showGroupsResolved)
                {
                    if (!(uIElement is UltraListViewGroupContainerUIElement ultraListViewGroupContainerUIElement))
                    {
                        continue;
                    }
                    element = ultraListViewGroupContainerUIElement;
                    break;
                }
                if (uIElement is UltraListViewItemContainerUIElement ultraListViewItemContainerUIElement)
                {
                    element = ultraListViewItemContainerUIElement;
                    break;
                }
            }
            result = new GestureInfo((element == null) ? null : ScrollManager.HScrollBarInfo, (element == null) ? null : ScrollManager.VScrollBarInfo, supportedModes, element);
            return result;
        }

        /// <summary>
        /// Drag selection is not started through this path.
        /// </summary>
        bool IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType)
        {
            initialSelection = null;
            selectableItemType = typeof(UltraListViewItem);
            return false;
        }

        /// <summary>
        /// Gestures are off while the control is disabled.
        /// </summary>
        bool IGestureConsumer.GesturesEnabled
        {
            get
            {
                if (this.Enabled)
                {
                    return this.GesturesEnabledResolved;
                }
                return false;
            }
        }

        /// <summary>
        /// No press-and-hold while editing an item, or while another control's dropdown is open.
        /// </summary>
        bool IGestureConsumer.SupportsPressAndHold(Point clientPos)
        {
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && activeItem.IsInEditMode)
            {
                return false;
            }
            if (DropDownManager.GetCurrentDropDownControl(this) is Control control && control != this)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each scroll direction is offered only when scrolling is possible and that bar is
        /// enabled. Drag selection is offered when the selection strategy allows multiple
        /// selection.
        /// </summary>
        SupportedPanningActions IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
        {
            SupportedPanningActions supportedPanningActions = SupportedPanningActions.None;
            UltraListViewScrollManager scrollManager = this.ScrollManager;
            if (scrollManager.HScrollBarInfo != null && scrollManager.CanScroll(Orientation.Horizontal) && scrollManager.HScrollBarInfo.EnabledResolved)
            {
                supportedPanningActions |= SupportedPanningActions.HorizontalScrolling;
            }
            if (scrollManager.VScrollBarInfo != null && scrollManager.CanScroll(Orientation.Vertical) && scrollManager.VScrollBarInfo.EnabledResolved)
            {
                supportedPanningActions |= SupportedPanningActions.VerticalScrolling;
            }
            if (this.SelectionManager.SelectionStrategy.IsMultiSelect)
            {
                supportedPanningActions |= SupportedPanningActions.DragSelection;
            }
            return supportedPanningActions;
        }

        /// <summary>
        /// A pan counts as handled while a lasso selection driven by the gesture, or its inertia,
        /// is running.
        /// </summary>
        bool IGestureConsumer.PerformDefaultAction(GestureEventArgs eventArgs)
        {
            if (eventArgs.Gesture == Gesture.Pan && this.lassoSelectionManager != null && this.lassoSelectionManager.IsGestureSelectOrInertial)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any edit in progress is committed and a dropdown belonging to another control is closed
        /// before the gesture begins.
        /// </summary>
        void IGestureConsumer.StartGesture(Gesture gesture)
        {
            UltraListViewItem activeItem = this.ActiveItem;
            if (activeItem != null && activeItem.IsInEditMode)
            {
                activeItem.EndEdit(false);
            }
            if (DropDownManager.GetCurrentDropDownControl(this) is Control control && control != this)
            {
                DropDownManager.CloseDropDown(this);
            }
        }

        /// <summary>
        /// Forwards to RaiseGestureEventInternal.
        /// </summary>
        void IGestureConsumer.RaiseEvent(GestureEventIds eventId, EventArgs eventArgs)
        {
            this.RaiseGestureEventInternal(eventId, eventArgs);
        }

        [LocalizedCategory("LC_Touch")]
        [LocalizedDescription("LD_UltraListView_P_GesturesEnabled")]
        public DefaultableBoolean GesturesEnabled
        {
            get
            {
                return this.gesturesEnabled;
            }
            // Notifies only on change; GesturesEnabledResolved reads it on demand.
            set
            {
                if (value != this.gesturesEnabled)
                {
                    this.gesturesEnabled = value;
                    this.NotifyPropChange(PropertyIds.GesturesEnabled);
                }
            }
        }

        protected bool ShouldSerializeGesturesEnabled()
        {
            return this.gesturesEnabled != DefaultableBoolean.Default;
        }

        public void ResetGesturesEnabled()
        {
            this.GesturesEnabled = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Default defers to the global UltraControlBase.GesturesEnabled; True or False override it
        /// for this control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool GesturesEnabledResolved
        {
            get
            {
                if (this.gesturesEnabled != DefaultableBoolean.Default)
                {
                    return this.gesturesEnabled == DefaultableBoolean.True;
                }
                return UltraControlBase.GesturesEnabled;
            }
        }

        /// <summary>
        /// Each gesture override raises the base event only when the event manager has that event
        /// enabled.
        /// </summary>
        protected internal override void OnGestureQueryStatus(GestureQueryStatusEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.GestureQueryStatus))
            {
                base.OnGestureQueryStatus(e);
            }
        }

        /// <summary>
        /// A pan prepares the lasso's gesture handling before anything else, whether or not the
        /// event is enabled.
        /// </summary>
        protected internal override void OnGestureStarting(GestureStartingEventArgs e)
        {
            if (this.GesturesEnabledResolved && e.Gesture == Gesture.Pan)
            {
                this.LassoSelectionManager.CreateGestureManager();
            }
            if (this.EventManager.IsEnabled(UltraListViewEventIds.GestureStarting))
            {
                base.OnGestureStarting(e);
            }
        }

        protected internal override void OnPanGesture(PanGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.PanGesture))
            {
                base.OnPanGesture(e);
            }
        }

        protected internal override void OnGestureCompleted(GestureCompletedEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.GestureCompleted))
            {
                base.OnGestureCompleted(e);
            }
        }

        protected internal override void OnZoomGesture(ZoomGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.ZoomGesture))
            {
                base.OnZoomGesture(e);
            }
        }

        protected internal override void OnRotateGesture(RotateGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.RotateGesture))
            {
                base.OnRotateGesture(e);
            }
        }

        protected internal override void OnPressAndTapGesture(PressAndTapGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.PressAndTapGesture))
            {
                base.OnPressAndTapGesture(e);
            }
        }

        protected internal override void OnTwoFingerTapGesture(TwoFingerTapGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.TwoFingerTapGesture))
            {
                base.OnTwoFingerTapGesture(e);
            }
        }

        protected internal override void OnPressAndHoldGesture(PressAndHoldGestureEventArgs e)
        {
            if (this.EventManager.IsEnabled(UltraListViewEventIds.PressAndHoldGesture))
            {
                base.OnPressAndHoldGesture(e);
            }
        }

        /// <summary>
        /// Dispatches by id to the matching On… method. Arguments of the wrong type arrive as null
        /// because of the as cast.
        /// </summary>
        internal void RaiseGestureEventInternal(GestureEventIds eventId, EventArgs eventArgs)
        {
            switch (eventId)
            {
                case GestureEventIds.GestureQueryStatus:
                    this.OnGestureQueryStatus(eventArgs as GestureQueryStatusEventArgs);
                    break;
                case GestureEventIds.GestureStarting:
                    this.OnGestureStarting(eventArgs as GestureStartingEventArgs);
                    break;
                case GestureEventIds.PanGesture:
                    this.OnPanGesture(eventArgs as PanGestureEventArgs);
                    break;
                case GestureEventIds.ZoomGesture:
                    this.OnZoomGesture(eventArgs as ZoomGestureEventArgs);
                    break;
                case GestureEventIds.RotateGesture:
                    this.OnRotateGesture(eventArgs as RotateGestureEventArgs);
                    break;
                case GestureEventIds.PressAndTapGesture:
                    this.OnPressAndTapGesture(eventArgs as PressAndTapGestureEventArgs);
                    break;
                case GestureEventIds.TwoFingerTapGesture:
                    this.OnTwoFingerTapGesture(eventArgs as TwoFingerTapGestureEventArgs);
                    break;
                case GestureEventIds.PressAndHoldGesture:
                    this.OnPressAndHoldGesture(eventArgs as PressAndHoldGestureEventArgs);
                    break;
                case GestureEventIds.GestureCompleted:
                    this.OnGestureCompleted(eventArgs as GestureCompletedEventArgs);
                    break;
            }
        }

        /// <summary>
        /// The getter creates and hooks settings on demand. The setter unhooks the old object,
        /// hooks the new one and notifies. Reset assigns null, and the next read creates fresh
        /// settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraListView_P_NotificationBadgeSettings")]
        public Infragistics.Win.Notifications.NotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                if (this.notificationBadgeSettings == null)
                {
                    this.notificationBadgeSettings = new Infragistics.Win.Notifications.NotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.notificationBadgeSettings;
            }
            set
            {
                if (this.notificationBadgeSettings != value)
                {
                    if (this.notificationBadgeSettings != null)
                    {
                        this.notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    }
                    this.notificationBadgeSettings = value;
                    if (this.notificationBadgeSettings != null)
                    {
                        this.notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Tests for settings without creating them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasNotificationBadgeSettings
        {
            get
            {
                return this.notificationBadgeSettings != null;
            }
        }

        public void ResetNotificationBadgeSettings()
        {
            this.NotificationBadgeSettings = null;
        }

        /// <summary>
        /// Serialized only when settings exist and report a non-default state.
        /// </summary>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            if (this.notificationBadgeSettings != null)
            {
                return this.notificationBadgeSettings.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Same lifecycle as NotificationBadgeSettings, for group badges.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_UltraListView_P_GroupNotificationBadgeSettings")]
        [LocalizedCategory("LC_Appearance")]
        public Infragistics.Win.Notifications.NotificationBadgeSettings GroupNotificationBadgeSettings
        {
            get
            {
                if (this.groupNotificationBadgeSettings == null)
                {
                    this.groupNotificationBadgeSettings = new Infragistics.Win.Notifications.NotificationBadgeSettings();
                    this.groupNotificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return this.groupNotificationBadgeSettings;
            }
            set
            {
                if (this.groupNotificationBadgeSettings != value)
                {
                    if (this.groupNotificationBadgeSettings != null)
                    {
                        this.groupNotificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    }
                    this.groupNotificationBadgeSettings = value;
                    if (this.groupNotificationBadgeSettings != null)
                    {
                        this.groupNotificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    this.NotifyPropChange(PropertyIds.GroupNotificationBadgeSettings);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasGroupNotificationBadgeSettings
        {
            get
            {
                return this.groupNotificationBadgeSettings != null;
            }
        }

        public void ResetGroupNotificationBadgeSettings()
        {
            this.GroupNotificationBadgeSettings = null;
        }

        public bool ShouldSerializeGroupNotificationBadgeSettings()
        {
            if (this.groupNotificationBadgeSettings != null)
            {
                return this.groupNotificationBadgeSettings.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Created on first access with this control as owner and disposed with the control.
        /// </summary>
        internal GroupsNotificationBadgeSettingsProxy GroupNotificationSettingsProxy
        {
            get
            {
                if (this.groupNotificationSettingsProxy == null)
                {
                    this.groupNotificationSettingsProxy = new GroupsNotificationBadgeSettingsProxy(this);
                }
                return this.groupNotificationSettingsProxy;
            }
        }

        /// <summary>
        /// Returns the field and never creates settings, so owners without a badge report null.
        /// </summary>
        Infragistics.Win.Notifications.NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get
            {
                return this.notificationBadgeSettings;
            }
        }

        /// <summary>
        /// The control is the top of the badge settings chain; it has no parent owner.
        /// </summary>
        INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
        {
            get
            {
                return null;
            }
        }

        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get
            {
                return this.HasNotificationBadgeSettings;
            }
        }
    }
}
