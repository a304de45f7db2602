/*
 * Hosts child controls as tiles in a grid. There is a normal grid, and there is a separate large
 * area whenever any tile in LargeTiles is visible. Controls added to the panel are wrapped in
 * tiles by a custom control collection. The tiles live in two tile containers, created on first
 * use, whose rectangles come from splitting the client area along LargeTilePosition. Property and
 * sub-object changes arrive through NotifyPropChange, OnPropertyChanged and
 * OnSubObjectPropChanged, and most of them end in LayoutTiles. LayoutTiles sizes the grid, gives
 * free cells to unplaced tiles, drives one grid layout manager per state and adjusts auto-scroll.
 * BeginUpdate/EndUpdate nest through a counter and hold back layout and large-tile synchronization
 * until the outermost EndUpdate. Animated changes open an animation context that SetTileBounds
 * fills and CloseAnimationContext starts on a shared timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// DefaultEvent and DefaultProperty choose what the property grid selects first. The Designer
    /// attribute names the design-time designer by assembly-qualified string, so this code needs no
    /// compile-time reference to the design assembly.
    /// </summary>
    [DefaultEvent("TileStateChanged")]
    [DefaultProperty("Tiles")]
    [Designer("Infragistics.Win.Misc.Design.UltraTilePanelDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel")]
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraTilePanel.png")]
    [Infragistics.Shared.ComponentName("UltraTilePanel")]
    public class UltraTilePanel : UltraControlBase,
        Infragistics.Win.Misc.CommonControls.IAutoScrollControl,
        IImageListProvider,
        ISupportInitialize,
        Infragistics.Shared.IUltraLicensedComponent,
        Infragistics.Win.Misc.TilePanel.UIActionNotification.IUIActionNotifier
    {
        /// <summary>
        /// Durations handed to AnimationManager by OpenAnimationContext, chosen by animation type.
        /// Mode changes and tile state changes run five times as long as a plain reposition.
        /// </summary>
        internal const int AnimationDurationModeChange = 500;
        internal const int AnimationDurationTileReposition = 100;
        internal const int AnimationDurationTileStateChange = 500;
        /// <summary>
        /// Gap between adjacent cells and between the outer cells and the container edge. A run of
        /// n cells of size s needs n*s + (n+1)*GapExtent; for example, 3 columns of 100 need 3*100
        /// + 4*10 = 340.
        /// </summary>
        internal const int GapExtent = 10;
        /// <summary>
        /// Defaults that GetObjectData compares against, so only values that differ from them are
        /// written out.
        /// </summary>
        internal const bool DefaultAnimationsEnabled = true;
        internal const UIElementBorderStyle DefaultBorderStyle = UIElementBorderStyle.Default;
        internal const UIElementBorderStyle DefaultDropAreaBorderStyle = UIElementBorderStyle.Default;
        internal const UIElementBorderStyle DefaultEmptyTileAreaBorderStyle = UIElementBorderStyle.Default;
        internal const TileOrientation DefaultLargeTileOrientation = TileOrientation.Default;
        internal const LargeTilePosition DefaultLargeTilePosition = Infragistics.Win.Misc.LargeTilePosition.Default;
        /// <summary>
        /// A zero maximum means no limit: CalculationNormalModeDimensions turns a zero
        /// MaximumColumns or MaximumRows into int.MaxValue. A zero minimum means no lower bound.
        /// </summary>
        internal const int DefaultMaximumColumns = 0;
        internal const int DefaultMaximumRows = 0;
        /// <summary>
        /// Zero is resolved to one visible large tile by MaximumVisibleLargeTilesResolved.
        /// </summary>
        internal const int DefaultMaximumVisibleLargeTiles = 0;
        internal const int DefaultMinimumColumns = 0;
        internal const int DefaultMinimumRows = 0;

        /// <summary>
        /// Keys into EventsOptimized. Each public event's add/remove accessors and its protected
        /// On... raiser share one key, so a handler list is stored only for events that have
        /// subscribers.
        /// </summary>
        private static readonly object EVENT_TILECLOSED = new object();
        private static readonly object EVENT_TILECLOSING = new object();
        private static readonly object EVENT_TILEDRAGGED = new object();
        private static readonly object EVENT_TILEDRAGGING = new object();
        private static readonly object EVENT_TILEDRAGOVERPOSITION = new object();
        private static readonly object EVENT_TILEDROPPED = new object();
        private static readonly object EVENT_TILEMOVED = new object();
        private static readonly object EVENT_TILEMOVING = new object();
        private static readonly object EVENT_TILESTATECHANGED = new object();
        private static readonly object EVENT_TILESTATECHANGING = new object();
        /// <summary>
        /// Color.Empty means no explicit back color was set, so SyncBackColor resolves the color
        /// from styling and Appearance alone.
        /// </summary>
        internal static readonly Color DefaultBackColorInternal = Color.Empty;
        /// <summary>
        /// Size.Empty makes MinimumTileSizeResolved fall back to 100x100.
        /// </summary>
        internal static readonly Size DefaultMinimumTileSize = Size.Empty;

        private AppearancesCollection appearances;
        private AppearancesManager appearancesManager;
        private UIElementBorderStyle borderStyle;
        private Infragistics.Win.IGControls.IGContextMenu contextMenu;
        /// <summary>
        /// Created on demand by the ControlUIElement property, and created again there if the
        /// cached element has been disposed.
        /// </summary>
        private UltraTilePanelControlUIElement controlElement;
        /// <summary>
        /// Animation being gathered between OpenAnimationContext and CloseAnimationContext. While
        /// it is non-null, SetTileBounds queues bounds animations instead of moving tiles.
        /// </summary>
        private AnimationManager currentAnimationContext;
        private UIElementBorderStyle dropAreaBorderStyle;
        /// <summary>
        /// Drop area and empty-cell rectangles in normal-container coordinates. The normal-state
        /// layout clears them at its start, and OffsetCoordinates shifts them when content moves.
        /// </summary>
        private Rectangle dropAreaBounds;
        private List<Rectangle> emptyTileAreasBounds;
        private UIElementBorderStyle emptyTileAreaBorderStyle;
        /// <summary>
        /// NonSerialized keeps formatter-based serialization of this object from writing the image
        /// list; persisted settings go through GetObjectData and the streamer instead.
        /// </summary>
        [NonSerialized]
        private ImageList imageList;
        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit. While it is set,
        /// NormalModeDimensions may be assigned, animations are off, and the large-tile limit
        /// resolves to int.MaxValue.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// True inside the load helpers. FireEvent drops every event and AnimationsEnabledResolved
        /// returns false while it is set.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Re-entrancy guard for LayoutTiles; a nested call made while a layout is running returns
        /// at once.
        /// </summary>
        private bool isPerformingTileLayout;
        /// <summary>
        /// Re-entrancy guard for VerifyTileVisibility, because hiding a tile can lead back into
        /// layout and so into that method again.
        /// </summary>
        private bool isVerifyingTileVisibility;
        private TileOrientation largeTileOrientation;
        private LargeTilePosition largeTilePosition;
        /// <summary>
        /// Not serialized; ResumeLargeTileCollectionSynchronization rebuilds it from the tiles'
        /// states.
        /// </summary>
        [NonSerialized]
        private LargeTileCollection largeTiles;
        /// <summary>
        /// Pointer position in client coordinates, captured when the context menu pops up. The
        /// "scroll here" items use it to pick the target position on the track.
        /// </summary>
        private Point lastMouseUpLocation;
        /// <summary>
        /// Last non-empty grid size. ResetTilePositionsIfDimensionsChanged compares against it when
        /// the current dimensions were emptied because no normal tile was visible.
        /// </summary>
        private Size lastValidNormalModeDimensions;
        /// <summary>
        /// One layout container and one grid layout manager per TileState; GetLayoutContainer and
        /// GetLayoutManager choose between them.
        /// </summary>
        private TileLayoutContainer layoutContainerNormal;
        private TileLayoutContainer layoutContainerLarge;
        private GridLayoutManager layoutManagerNormal;
        private GridLayoutManager layoutManagerLarge;
        private Infragistics.Shared.UltraLicense license;
        /// <summary>
        /// Size of one grid cell. It is set from outside this class and read for hit testing and
        /// for mapping grid positions to tile bounds in normal mode.
        /// </summary>
        private Size logicalCellSize;
        private int maximumColumns;
        private int maximumRows;
        private int maximumVisibleLargeTiles;
        private int minimumColumns;
        private int minimumRows;
        /// <summary>
        /// Width is the column count and Height the row count of the normal grid. It is computed by
        /// CalculationNormalModeDimensions and set to Size.Empty when no normal tile is visible.
        /// </summary>
        private Size normalModeDimensions;
        private bool preventDirtyOfControlElement;
        private bool preventDirtyOfDesignerGlyphs;
        private List<AnimationManager> runningAnimations;
        /// <summary>
        /// Scroll bar that the current context menu acts on. It is taken from the scroll bar
        /// element under the right-button press and cleared when the menu is disposed.
        /// </summary>
        private Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo scrollBarInfoAssociatedWithContentMenu;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook;
        /// <summary>
        /// Deferred-layout flags. The first is set while the designer host is still loading and the
        /// second while an update block is open; OnDesignerHostLoadComplete and EndUpdate consume
        /// them.
        /// </summary>
        private bool shouldLayoutAfterLoadComplete;
        private bool shouldLayoutAfterUpdate;
        /// <summary>
        /// Set by EndInit when the panel is not visible, so that OnCreateControl lays out every
        /// visible tile once the handle is created.
        /// </summary>
        private bool shouldVerifyTileContentSizes;
        /// <summary>
        /// Cached delegate, so every subscription and unsubscription on sub-objects uses the same
        /// instance.
        /// </summary>
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        /// <summary>
        /// Nesting depth of large-tile synchronization suspension. Synchronization runs again only
        /// when it drops back to zero.
        /// </summary>
        private int suspendLargeTileCollectionSynchronizationCount;
        private TileContainerPanel tileContainerLarge;
        private TileContainerPanel tileContainerNormal;
        private TileCollection tiles;
        private UltraTileSettings tileSettings;
        private Timer timerForAnimations;
        private Infragistics.Win.Misc.TilePanel.UIActionNotification.TilePanelUIActionNotifier uIActionNotifier;
        /// <summary>
        /// Nesting depth of BeginUpdate calls. Only the outermost pair reaches the base class.
        /// </summary>
        private int updateCounter;

        private bool animationsEnabled = DefaultAnimationsEnabled;
        private Color backColorInternal = DefaultBackColorInternal;
        /// <summary>
        /// One slot per CachedBitmapIndex value below NextIndex. Each image's source stream is kept
        /// next to it, because an image made by Image.FromStream needs its stream to stay open for
        /// the image's lifetime.
        /// </summary>
        private Image[] cachedBitmaps = new Image[6];
        private Stream[] cachedBitmapStreams = new Stream[6];
        private Size minimumTileSize = DefaultMinimumTileSize;

        /// <summary>
        /// Validates the license first, then marks the panel as a container that cannot itself take
        /// focus and that paints with double buffering. The tile containers are not created here;
        /// their properties create them on first access.
        /// </summary>
        public UltraTilePanel()
        {
            license = Utilities.ValidateLicense(typeof(UltraTilePanel), this);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            emptyTileAreasBounds = new List<Rectangle>();
            layoutContainerNormal = new TileLayoutContainer(this, TileState.Normal);
            layoutContainerLarge = new TileLayoutContainer(this, TileState.Large);
            layoutManagerNormal = new GridLayoutManager();
            layoutManagerLarge = new GridLayoutManager();
            runningAnimations = new List<AnimationManager>();
        }

        #region Xml and binary persistence

        public void LoadFromXml(Stream stream)
        {
            LoadFromXmlHelper(stream);
        }

        /// <summary>
        /// Opens the file read-only and hands it to the shared helper. The using block closes the
        /// file even when deserialization throws.
        /// </summary>
        public void LoadFromXml(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                LoadFromXmlHelper(stream);
            }
        }

        /// <summary>
        /// Replaces the panel's settings and tiles with those read from a SOAP stream while keeping
        /// the existing child controls. Each tile's control is detached and its name recorded
        /// first, so HookupDeserializedObjects can resolve the deserialized tiles against the
        /// detached controls. Layout, updates and designer notifications are suspended for the
        /// whole load and restored in finally, so a failed load still leaves the panel responsive.
        /// </summary>
        private void LoadFromXmlHelper(Stream stream)
        {
            SuspendLayout();
            BeginUpdate();
            // Saves the previous notification state so finally restores exactly that value instead
            // of forcing notifications back on.
            bool notificationsDisabled = DesignerChangeNotificationsDisabled;
            DesignerChangeNotificationsDisabled = true;
            try
            {
                // While this is set, tile events are swallowed by FireEvent and animations are
                // off, so rebuilding the tiles raises nothing.
                isLoading = true;
                List<Control> oldControls = new List<Control>();
                for (int i = 0; i < Tiles.Count; i++)
                {
                    UltraTile tile = Tiles[i];
                    if (tile != null && tile.Control != null)
                    {
                        tile.DeserializaedControlName = tile.Control.Name;
                        oldControls.Add(tile.Control);
                        // Clearing the control now separates it from the tile before the tile
                        // collection is reinitialized from the streamer.
                        tile.Control = null;
                    }
                }

                // The Simple assembly style identifies assemblies by name alone, and the custom
                // binder is consulted when the formatter resolves types from the stream.
                SoapFormatter formatter = new SoapFormatter();
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new Infragistics.Win.Misc.Serialization.Binder();

                UltraTilePanelStreamer streamer;
                try
                {
                    // The "as" cast yields null when the stream holds some other type. The
                    // settings are then left unchanged, but the detached controls are still
                    // rehooked below.
                    streamer = formatter.Deserialize(stream) as UltraTilePanelStreamer;
                }
                catch (Exception ex)
                {
                    // Any formatter failure is wrapped with a localized message, keeping the
                    // original as the inner exception. The finally block below still ends the
                    // update and restores notifications.
                    throw new ApplicationException(Infragistics.Shared.SR.GetString("DeserializationError"), ex);
                }

                if (streamer != null)
                    InitializeFrom(streamer);

                HookupDeserializedObjects(oldControls);

                // Every detached control is hidden and parked in the normal container, so none is
                // left without a parent after the load.
                for (int i = 0; i < oldControls.Count; i++)
                {
                    Control control = oldControls[i];
                    control.Visible = false;
                    TileContainerNormal.Controls.Add(control);
                }

                // Cached resolved style values, such as border styles, may no longer match the
                // loaded settings, so they are cleared before the next paint or layout reads them.
                StyleUtils.DirtyCachedPropertyVals(this);
                DirtyControlElement();
            }
            finally
            {
                // isLoading is cleared before EndUpdate, so the layout that EndUpdate may run
                // treats the panel as no longer loading.
                isLoading = false;
                EndUpdate();
                ResumeLayout(true);
                DesignerChangeNotificationsDisabled = notificationsDisabled;
            }
        }

        public void SaveAsXml(Stream stream)
        {
            SaveAsXmlHelper(stream);
        }

        /// <summary>
        /// FileMode.Create truncates any existing file before the SOAP data is written.
        /// </summary>
        public void SaveAsXml(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                SaveAsXmlHelper(stream);
            }
        }

        /// <summary>
        /// Serializes a streamer built from this panel, using a Persistence streaming context. Any
        /// formatter failure is rethrown as an ApplicationException with a localized message and
        /// the original as the inner exception.
        /// </summary>
        private void SaveAsXmlHelper(Stream stream)
        {
            SoapFormatter formatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence));
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            try
            {
                UltraTilePanelStreamer streamer = new UltraTilePanelStreamer(this);
                formatter.Serialize(stream, streamer);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Infragistics.Shared.SR.GetString("SerializationError"), ex);
            }
        }

        public void LoadFromBinary(Stream stream)
        {
            LoadFromBinaryHelper(stream);
        }

        public void LoadFromBinary(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                LoadFromBinaryHelper(stream);
            }
        }

        public void SaveAsBinary(Stream stream)
        {
            SaveAsBinaryHelper(stream);
        }

        /// <summary>
        /// FileMode.Create truncates any existing file before the binary data is written.
        /// </summary>
        public void SaveAsBinary(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                SaveAsBinaryHelper(stream);
            }
        }

        /// <summary>
        /// Binary counterpart of LoadFromXmlHelper. The detach, deserialize, rehook and park steps,
        /// their order and the restore-in-finally handling are the same; only the formatter
        /// differs.
        /// </summary>
        private void LoadFromBinaryHelper(Stream stream)
        {
            SuspendLayout();
            BeginUpdate();
            bool notificationsDisabled = DesignerChangeNotificationsDisabled;
            DesignerChangeNotificationsDisabled = true;
            try
            {
                isLoading = true;
                List<Control> oldControls = new List<Control>();
                for (int i = 0; i < Tiles.Count; i++)
                {
                    UltraTile tile = Tiles[i];
                    if (tile != null && tile.Control != null)
                    {
                        tile.DeserializaedControlName = tile.Control.Name;
                        oldControls.Add(tile.Control);
                        tile.Control = null;
                    }
                }

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new Infragistics.Win.Misc.Serialization.Binder();

                UltraTilePanelStreamer streamer;
                try
                {
                    streamer = formatter.Deserialize(stream) as UltraTilePanelStreamer;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Infragistics.Shared.SR.GetString("DeserializationError"), ex);
                }

                if (streamer != null)
                    InitializeFrom(streamer);

                HookupDeserializedObjects(oldControls);

                for (int i = 0; i < oldControls.Count; i++)
                {
                    Control control = oldControls[i];
                    control.Visible = false;
                    TileContainerNormal.Controls.Add(control);
                }

                StyleUtils.DirtyCachedPropertyVals(this);
                DirtyControlElement();
            }
            finally
            {
                isLoading = false;
                EndUpdate();
                ResumeLayout(true);
                DesignerChangeNotificationsDisabled = notificationsDisabled;
            }
        }

        /// <summary>
        /// Binary counterpart of SaveAsXmlHelper, with the same Persistence context and the same
        /// exception wrapping.
        /// </summary>
        private void SaveAsBinaryHelper(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Persistence));
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            try
            {
                UltraTilePanelStreamer streamer = new UltraTilePanelStreamer(this);
                formatter.Serialize(stream, streamer);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Infragistics.Shared.SR.GetString("SerializationError"), ex);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Hidden and obsolete. Setting it still updates the base color and BackColorInternal; the
        /// BackColorInternal setter reruns SyncBackColor, which replaces base.BackColor with the
        /// resolved color.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("The BackColor is obsolete for the UltraTilePanel. Please use the UltraTilePanel.Appearance's BackColor property instead.")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                BackColorInternal = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("The BackColor is obsolete for the UltraTilePanel. Please use the UltraTilePanel.Appearance's ImageBackground property instead.")]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Only the outermost call, where the counter goes from 0 to 1, reaches the base
        /// BeginUpdate and suspends large-tile synchronization. For example, two BeginUpdate calls
        /// and one EndUpdate leave the counter at 1, so no deferred work runs yet.
        /// </summary>
        public override void BeginUpdate()
        {
            updateCounter++;
            if (updateCounter > 1)
                return;

            base.BeginUpdate();
            SuspendLargeTileCollectionSynchronization();
        }

        /// <summary>
        /// Creates the element on first use and again after it has been disposed, so callers always
        /// get a live element.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (controlElement == null || controlElement.Disposed)
                    controlElement = new UltraTilePanelControlUIElement(this);
                return controlElement;
            }
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new TilePanelAccessibleObject(this);
        }

        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new UltraTilePanelRole(this);
        }

        /// <summary>
        /// Replaces the standard collection with one that turns plain controls into tiles and
        /// rejects tiles added directly.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new UltraTilePanelControlCollection(this);
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 100); }
        }

        /// <summary>
        /// Disposes the context menu, the animation timer and every running or pending animation
        /// before base disposal, so no further timer ticks drive tiles. The scroll bar look is
        /// unhooked from the shared handler, and the cached bitmaps and their streams are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeContextMenu();

                if (timerForAnimations != null)
                    timerForAnimations.Dispose();

                foreach (AnimationManager animationManager in runningAnimations)
                    animationManager.Dispose();
                runningAnimations.Clear();

                if (currentAnimationContext != null)
                {
                    currentAnimationContext.Dispose();
                    currentAnimationContext = null;
                }

                if (appearancesManager != null)
                    appearancesManager.Dispose();

                if (scrollBarLook != null)
                {
                    scrollBarLook.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    scrollBarLook = null;
                }

                ClearBitmapCache();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Continues only when the counter falls to zero or below. It first resumes large-tile
        /// synchronization, which rebuilds LargeTiles from the tile states. It then ends the base
        /// update, hides tiles without controls at run time, syncs the large container's visibility
        /// and finally runs any layout requested during the update.
        /// </summary>
        public override void EndUpdate(bool invalidate)
        {
            updateCounter--;
            if (0 < updateCounter)
                return;

            ResumeLargeTileCollectionSynchronization();
            base.EndUpdate(invalidate);

            bool layoutPerformed = false;
            // Only at run time are tiles without a control hidden; at design time they keep their
            // visibility.
            if (!DesignMode)
                VerifyTileVisibility(out layoutPerformed);

            VerifyLargeTileVisibility();

            if (shouldLayoutAfterUpdate)
            {
                shouldLayoutAfterUpdate = false;
                LayoutTiles();
            }

            // Invalidating refreshes the designer glyphs and the containers, and the large
            // container only when it is in use.
            if (invalidate)
            {
                DirtyDesignerGlyphs();
                TileContainerNormal.Invalidate();
                if (IsInLargeMode)
                    TileContainerLarge.Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// When EndInit ran while the panel was invisible, tile content was not laid out at final
        /// size. The first handle creation therefore lays out each visible tile once, then syncs
        /// the back color into the containers.
        /// </summary>
        protected override void OnCreateControl()
        {
            if (shouldVerifyTileContentSizes)
            {
                shouldVerifyTileContentSizes = false;
                for (int i = 0; i < Tiles.Count; i++)
                {
                    UltraTile tile = Tiles[i];
                    if (tile.VisibleInternal)
                        tile.PerformLayout();
                }
            }
            base.OnCreateControl();
            SyncBackColor();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        /// <summary>
        /// A right-button press builds the context menu before base handling, and only when it
        /// lands on a custom scroll bar; elsewhere InitializeContextMenu leaves no menu assigned.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                InitializeContextMenu(e.Location);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Reacts to panel-level property ids, then always dirties the UI elements and forwards to
        /// the base class. Ids from other enums skip the switch but are still forwarded.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e.ChangeInfo.PropId is TilePanelPropertyIds)
            {
                TilePanelPropertyIds propId = (TilePanelPropertyIds)e.ChangeInfo.PropId;
                switch (propId)
                {
                    case TilePanelPropertyIds.Appearance:
                        SyncBackColor();
                        Invalidate(true);
                        break;
                    // The border width is subtracted in GetContainerRectangle, so a new border
                    // style changes both containers' rectangles and needs a fresh layout.
                    case TilePanelPropertyIds.BorderStyle:
                        StyleUtils.DirtyCachedPropertyVals(this);
                        LayoutTiles();
                        break;
                    case TilePanelPropertyIds.DropAreaBorderStyle:
                    case TilePanelPropertyIds.EmptyTileAreaBorderStyle:
                        StyleUtils.DirtyCachedPropertyVals(this);
                        break;
                    // Orientation and position affect only the large area and how the strip of
                    // normal tiles is split off, so without large mode there is nothing to
                    // relayout.
                    case TilePanelPropertyIds.LargeTileOrientation:
                    case TilePanelPropertyIds.LargeTilePosition:
                        if (IsInLargeMode)
                            LayoutTiles();
                        break;
                    // In large mode, GetResolvedColumnCount and GetResolvedRowCount ignore these
                    // limits, so only normal mode needs a relayout.
                    case TilePanelPropertyIds.MaximumColumns:
                    case TilePanelPropertyIds.MaximumRows:
                    case TilePanelPropertyIds.MinimumColumns:
                    case TilePanelPropertyIds.MinimumRows:
                        if (!IsInLargeMode)
                            LayoutTiles();
                        break;
                    // Lowering the limit can demote surplus large tiles to normal at once, and
                    // that demotion runs its own layout.
                    case TilePanelPropertyIds.MaximumVisibleLargeTiles:
                        bool countReduced;
                        VerifyLargeTileCount(out countReduced);
                        break;
                    case TilePanelPropertyIds.MinimumTileSize:
                    case TilePanelPropertyIds.ScrollBarLook:
                        LayoutTiles();
                        break;
                }
            }
            DirtyControlElement();
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// The vertical scroll bar switches sides in right-to-left layout, as
        /// GetContainerClientRectangle shows, so tiles are laid out again and both containers are
        /// flagged for their next scroll message.
        /// </summary>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            LayoutTiles();
            TileContainerNormal.DirtyOnNextScrollMessage = true;
            if (IsInLargeMode)
                TileContainerLarge.DirtyOnNextScrollMessage = true;
        }

        /// <summary>
        /// Every bounds change dirties the elements and lays out again, because container
        /// rectangles are derived from ClientRectangle.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
            DirtyControlElement();
            LayoutTiles();
        }

        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #endregion

        #region Interface implementations

        /// <summary>
        /// The panel never auto-scrolls itself and ignores attempts to turn that on; scrolling
        /// happens inside each tile container.
        /// </summary>
        bool Infragistics.Win.Misc.CommonControls.IAutoScrollControl.AutoScroll
        {
            get { return false; }
            set { }
        }

        AutoSizeMode Infragistics.Win.Misc.CommonControls.IAutoScrollControl.AutoSizeMode
        {
            get { return AutoSizeMode.GrowOnly; }
            set { }
        }

        void Infragistics.Win.Misc.CommonControls.IAutoScrollControl.DirtyControlElement()
        {
            DirtyControlElement();
        }

        Control Infragistics.Win.Misc.CommonControls.IAutoScrollControl.Control
        {
            get { return this; }
        }

        ControlUIElementBase Infragistics.Win.Misc.CommonControls.IAutoScrollControl.ControlElement
        {
            get { return ControlUIElement; }
        }

        /// <summary>
        /// Reports two scroll regions, since the normal container and the large container each
        /// scroll on their own.
        /// </summary>
        bool Infragistics.Win.Misc.CommonControls.IAutoScrollControl.HasMultipleScrollRegions
        {
            get { return true; }
        }

        bool Infragistics.Win.Misc.CommonControls.IAutoScrollControl.HasScrollBarLook
        {
            get { return HasScrollBarLook; }
        }

        string Infragistics.Win.Misc.CommonControls.IAutoScrollControl.Name
        {
            get { return Name; }
        }

        RightToLeft Infragistics.Win.Misc.CommonControls.IAutoScrollControl.RightToLeft
        {
            get { return RightToLeft; }
        }

        /// <summary>
        /// Designer-generated code runs between BeginInit and EndInit inside one update block.
        /// While isInitializing is set, the large-tile limit resolves to int.MaxValue, so no large
        /// tile is demoted while the tile set is still incomplete.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            isInitializing = true;
            BeginUpdate();
        }

        /// <summary>
        /// isInitializing is cleared before EndUpdate, so the final synchronization and layout
        /// apply the real large-tile limit. An invisible panel defers the content layout to
        /// OnCreateControl.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            isInitializing = false;
            EndUpdate();
            if (!Visible)
                shouldVerifyTileContentSizes = true;
        }

        /// <summary>
        /// Header button events are forwarded to the notifier, which is created the first time a
        /// handler is added or removed.
        /// </summary>
        event Infragistics.Win.Misc.TilePanel.UIActionNotification.TileHeaderButtonClickedHandler Infragistics.Win.Misc.TilePanel.UIActionNotification.IUIActionNotifier.TileHeaderButtonClicked
        {
            add { UIActionNotifier.TileHeaderButtonClicked += value; }
            remove { UIActionNotifier.TileHeaderButtonClicked -= value; }
        }

        event Infragistics.Win.Misc.TilePanel.UIActionNotification.TileHeaderButtonClickingHandler Infragistics.Win.Misc.TilePanel.UIActionNotification.IUIActionNotifier.TileHeaderButtonClicking
        {
            add { UIActionNotifier.TileHeaderButtonClicking += value; }
            remove { UIActionNotifier.TileHeaderButtonClicking -= value; }
        }

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get { return license; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised through OnTileClosed, which FireEvent calls unless a load is in progress.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileClosed")]
        public event TileClosedEventHandler TileClosed
        {
            add { EventsOptimized.AddHandler(EVENT_TILECLOSED, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILECLOSED, value); }
        }

        /// <summary>
        /// Raised through OnTileClosing; handlers receive a TileClosingEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileClosing")]
        public event TileClosingEventHandler TileClosing
        {
            add { EventsOptimized.AddHandler(EVENT_TILECLOSING, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILECLOSING, value); }
        }

        /// <summary>
        /// Raised through OnTileDragged; handlers receive a TileDraggedEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileDragged")]
        public event TileDraggedEventHandler TileDragged
        {
            add { EventsOptimized.AddHandler(EVENT_TILEDRAGGED, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEDRAGGED, value); }
        }

        /// <summary>
        /// Raised through OnTileDragging; handlers receive a TileDraggingEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileDragging")]
        public event TileDraggingEventHandler TileDragging
        {
            add { EventsOptimized.AddHandler(EVENT_TILEDRAGGING, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEDRAGGING, value); }
        }

        /// <summary>
        /// Raised through OnTileDragOverPosition while a dragged tile is over a grid position.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileDragOverPosition")]
        public event TileDragOverPositionEventHandler TileDragOverPosition
        {
            add { EventsOptimized.AddHandler(EVENT_TILEDRAGOVERPOSITION, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEDRAGOVERPOSITION, value); }
        }

        /// <summary>
        /// Raised through OnTileDropped, which first marks the component changed in the designer.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileDropped")]
        public event TileDroppedEventHandler TileDropped
        {
            add { EventsOptimized.AddHandler(EVENT_TILEDROPPED, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEDROPPED, value); }
        }

        /// <summary>
        /// Raised through OnTileMoved; handlers receive a TileMovedEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileMoved")]
        public event TileMovedEventHandler TileMoved
        {
            add { EventsOptimized.AddHandler(EVENT_TILEMOVED, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEMOVED, value); }
        }

        /// <summary>
        /// Raised through OnTileMoving; handlers receive a TileMovingEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileMoving")]
        public event TileMovingEventHandler TileMoving
        {
            add { EventsOptimized.AddHandler(EVENT_TILEMOVING, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILEMOVING, value); }
        }

        /// <summary>
        /// Raised through OnTileStateChanged, which first marks the component changed in the
        /// designer.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileStateChanged")]
        public event TileStateChangedEventHandler TileStateChanged
        {
            add { EventsOptimized.AddHandler(EVENT_TILESTATECHANGED, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILESTATECHANGED, value); }
        }

        /// <summary>
        /// Raised through OnTileStateChanging; handlers receive a TileStateChangingEventArgs.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Action")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_E_TileStateChanging")]
        public event TileStateChangingEventHandler TileStateChanging
        {
            add { EventsOptimized.AddHandler(EVENT_TILESTATECHANGING, value); }
            remove { EventsOptimized.RemoveHandler(EVENT_TILESTATECHANGING, value); }
        }

        #endregion

        #region Public and protected methods

        /// <summary>
        /// The public entry always rejects calls in large mode (outside initialization), because
        /// grid positions describe only the normal-mode grid.
        /// </summary>
        public UltraTile TileFromPositionInNormalMode(Point positionInNormalMode)
        {
            return TileFromPositionInNormalMode(positionInNormalMode, true);
        }

        /// <summary>
        /// Scans Tiles linearly for a visible tile whose valid position equals the given cell, and
        /// returns null for an empty cell. With throwErrorInLargeMode false, the lookup also runs
        /// in large mode.
        /// </summary>
        internal UltraTile TileFromPositionInNormalMode(Point positionInNormalMode, bool throwErrorInLargeMode)
        {
            if (throwErrorInLargeMode && !IsInitializing && IsInLargeMode)
                throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_GetPositionWhenInLargeMode"));

            for (int i = 0; i < Tiles.Count; i++)
            {
                UltraTile tile = Tiles[i];
                if (tile.VisibleInternal && tile.IsPositionValid && tile.PositionInNormalMode == positionInNormalMode)
                    return tile;
            }
            return null;
        }

        /// <summary>
        /// Builds a tile of DefaultTileType through its parameterless constructor. Any failure,
        /// such as a missing constructor, a throwing constructor or a type that is not an
        /// UltraTile, falls back to a plain UltraTile.
        /// </summary>
        protected internal virtual UltraTile CreateTile()
        {
            UltraTile tile;
            try
            {
                tile = (UltraTile)Activator.CreateInstance(DefaultTileType);
            }
            catch
            {
                tile = new UltraTile();
            }
            return tile;
        }

        /// <summary>
        /// Writes each property only when it differs from its default or, for sub-objects, when it
        /// reports something to serialize, so the output holds only changed state. The attributes
        /// require callers and overriders to hold serialization-formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SecurityPermission(SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected internal virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (animationsEnabled != DefaultAnimationsEnabled)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AnimationsEnabled", animationsEnabled);

            if (appearances != null && appearances.Count != 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Appearances", appearances);

            if (appearancesManager != null && appearancesManager.ShouldSerialize())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AppearancesManager", appearancesManager);

            if (backColorInternal != DefaultBackColorInternal)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BackColorInternal", backColorInternal);

            if (borderStyle != DefaultBorderStyle)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "BorderStyle", borderStyle);

            if (dropAreaBorderStyle != DefaultDropAreaBorderStyle)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "DropAreaBorderStyle", dropAreaBorderStyle);

            if (emptyTileAreaBorderStyle != DefaultEmptyTileAreaBorderStyle)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "EmptyTileAreaBorderStyle", emptyTileAreaBorderStyle);

            if (largeTileOrientation != DefaultLargeTileOrientation)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "LargeTileOrientation", largeTileOrientation);

            if (largeTilePosition != DefaultLargeTilePosition)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "LargeTilePosition", largeTilePosition);

            if (maximumColumns != DefaultMaximumColumns)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MaximumColumns", maximumColumns);

            if (maximumRows != DefaultMaximumRows)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MaximumRows", maximumRows);

            if (maximumVisibleLargeTiles != DefaultMaximumVisibleLargeTiles)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MaximumVisibleLargeTiles", maximumVisibleLargeTiles);

            if (minimumColumns != DefaultMinimumColumns)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MinimumColumns", minimumColumns);

            if (minimumRows != DefaultMinimumRows)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MinimumRows", minimumRows);

            if (minimumTileSize != DefaultMinimumTileSize)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MinimumTileSize", minimumTileSize);

            if (scrollBarLook != null && scrollBarLook.ShouldSerialize())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ScrollBarLook", scrollBarLook);

            if (tiles != null && tiles.Count != 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Tiles", tiles);

            if (tileSettings != null && tileSettings.ShouldSerialize())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "TileSettings", tileSettings);
        }

        /// <summary>
        /// Turns change notifications from owned sub-objects into panel-level notifications by
        /// comparing the source with each field. Notifications from a disposed panel are ignored.
        /// </summary>
        protected virtual void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            if (IsDisposed)
                return;

            // The appearance manager reports the changed appearance's id. The change info is
            // unwrapped one level through Trigger, so the forwarded chain does not contain the
            // manager's own step.
            if (propChangeInfo.Source == appearancesManager)
            {
                TilePanelPropertyIds propId = (TilePanelPropertyIds)propChangeInfo.PropId;
                propChangeInfo = propChangeInfo.Trigger;
                NotifyPropChange(propId, propChangeInfo);
                return;
            }

            if (propChangeInfo.Source == tiles)
            {
                // At design time, the component change service is told the Tiles property changed,
                // so the design surface treats the component as modified.
                if (DesignMode)
                {
                    IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    PropertyDescriptor tilesProperty = TypeDescriptor.GetProperties(this)["Tiles"];
                    if (changeService != null && tilesProperty != null)
                    {
                        changeService.OnComponentChanging(this, tilesProperty);
                        changeService.OnComponentChanged(this, tilesProperty, null, null);
                    }
                }
                NotifyPropChange(TilePanelPropertyIds.Tiles, propChangeInfo);
                return;
            }

            if (propChangeInfo.Source == largeTiles)
            {
                NotifyPropChange(TilePanelPropertyIds.LargeTiles, propChangeInfo);
                return;
            }

            // Each tile-settings change refreshes only what it affects on every tile. The default
            // path then dirties each tile's element unless the case has already relaid out or
            // needs only the panel's element.
            if (propChangeInfo.Source == tileSettings)
            {
                if (propChangeInfo.PropId is TilePanelPropertyIds)
                {
                    TilePanelPropertyIds propId = (TilePanelPropertyIds)propChangeInfo.PropId;
                    bool dirtyTileElements = true;
                    switch (propId)
                    {
                        case TilePanelPropertyIds.Appearance:
                            for (int i = 0; i < Tiles.Count; i++)
                                Tiles[i].SyncBackColor();
                            break;
                        // A border style change alters each tile's cached style values and its
                        // region, so each tile clears its cache, resyncs its region and lays out
                        // again.
                        case TilePanelPropertyIds.BorderStyle:
                            for (int i = 0; i < Tiles.Count; i++)
                            {
                                UltraTile tile = Tiles[i];
                                StyleUtils.DirtyCachedPropertyVals(tile);
                                tile.SyncTileRegion();
                                tile.PerformLayout();
                            }
                            break;
                        case TilePanelPropertyIds.HeaderAppearance:
                        case TilePanelPropertyIds.HeaderButtonsVisible:
                        case TilePanelPropertyIds.HeaderPadding:
                        case TilePanelPropertyIds.ShowCloseButton:
                        case TilePanelPropertyIds.ShowStateChangeButton:
                            for (int i = 0; i < Tiles.Count; i++)
                                Tiles[i].PerformLayout();
                            break;
                        // MaximumSize changes the whole grid, so the panel is laid out again and
                        // the tiles are not dirtied one by one.
                        case TilePanelPropertyIds.MaximumSize:
                            LayoutTiles();
                            dirtyTileElements = false;
                            break;
                        // The drop area is drawn by the panel's own element, so only that element
                        // is dirtied.
                        case TilePanelPropertyIds.ShowDropArea:
                            DirtyControlElement();
                            dirtyTileElements = false;
                            break;
                    }

                    if (dirtyTileElements)
                    {
                        for (int i = 0; i < Tiles.Count; i++)
                            Tiles[i].DirtyControlElement();
                    }
                }
                NotifyPropChange(TilePanelPropertyIds.TileSettings, propChangeInfo);
                return;
            }

            if (propChangeInfo.Source == scrollBarLook)
            {
                NotifyPropChange(TilePanelPropertyIds.ScrollBarLook, propChangeInfo);
                return;
            }

            if (propChangeInfo.Source == appearances)
                NotifyPropChange(TilePanelPropertyIds.Appearances, propChangeInfo);
        }

        /// <summary>
        /// The On... raisers below read the handler stored under their key and call it if present;
        /// FireEvent is the internal route to them.
        /// </summary>
        protected virtual void OnTileClosed(TileClosedEventArgs e)
        {
            TileClosedEventHandler handler = EventsOptimized[EVENT_TILECLOSED] as TileClosedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileClosing(TileClosingEventArgs e)
        {
            TileClosingEventHandler handler = EventsOptimized[EVENT_TILECLOSING] as TileClosingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileDragged(TileDraggedEventArgs e)
        {
            TileDraggedEventHandler handler = EventsOptimized[EVENT_TILEDRAGGED] as TileDraggedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileDragging(TileDraggingEventArgs e)
        {
            TileDraggingEventHandler handler = EventsOptimized[EVENT_TILEDRAGGING] as TileDraggingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileDragOverPosition(TileDragOverPositionEventArgs e)
        {
            TileDragOverPositionEventHandler handler = EventsOptimized[EVENT_TILEDRAGOVERPOSITION] as TileDragOverPositionEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// A drop rearranges the tiles, so the designer is told the component changed before the
        /// handlers run.
        /// </summary>
        protected virtual void OnTileDropped(TileDroppedEventArgs e)
        {
            DirtyDesigner();
            TileDroppedEventHandler handler = EventsOptimized[EVENT_TILEDROPPED] as TileDroppedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileMoved(TileMovedEventArgs e)
        {
            TileMovedEventHandler handler = EventsOptimized[EVENT_TILEMOVED] as TileMovedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileMoving(TileMovingEventArgs e)
        {
            TileMovingEventHandler handler = EventsOptimized[EVENT_TILEMOVING] as TileMovingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// A state change moves tiles between the normal and large areas, so the designer is told
        /// the component changed before the handlers run.
        /// </summary>
        protected virtual void OnTileStateChanged(TileStateChangedEventArgs e)
        {
            DirtyDesigner();
            TileStateChangedEventHandler handler = EventsOptimized[EVENT_TILESTATECHANGED] as TileStateChangedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTileStateChanging(TileStateChangingEventArgs e)
        {
            TileStateChangingEventHandler handler = EventsOptimized[EVENT_TILESTATECHANGING] as TileStateChangingEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Decides on scroll bars from the minimum tile size rather than the current cell size, so
        /// a container smaller than columns*min + (columns+1)*gap scrolls. The horizontal check
        /// runs first, and its bar reduces the available height. That may then require a vertical
        /// bar, whose width can in turn require a horizontal bar. Example: 3 columns at 100 need
        /// 340 wide, so a 300-wide container gets a horizontal bar.
        /// </summary>
        internal void AreScrollBarsVisible(TileState containerState, out bool isHorizontalScrollBarPresent, out bool isVerticalScrollBarPresent)
        {
            isVerticalScrollBarPresent = false;
            isHorizontalScrollBarPresent = false;

            Size tileSize = MinimumTileSizeResolved;
            int columnCount = GetResolvedColumnCount(containerState);
            int rowCount = GetResolvedRowCount(containerState);
            int requiredWidth = columnCount * tileSize.Width + (columnCount + 1) * GapExtent;
            int requiredHeight = rowCount * tileSize.Height + (rowCount + 1) * GapExtent;

            Rectangle containerRect = GetContainerRectangle(containerState);
            Size availableSize = containerRect.Size;
            // Uses the field without allocating it; the static resolvers receive null when no
            // ScrollBarLook was ever created.
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook look = GetScrollBarLookIfAllocated();

            if (availableSize.Width < requiredWidth)
            {
                isHorizontalScrollBarPresent = true;
                availableSize.Height -= Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved(this, look, ComponentRole);
            }

            if (availableSize.Height < requiredHeight)
            {
                isVerticalScrollBarPresent = true;
                availableSize.Width -= Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, look, ComponentRole);
                if (!isHorizontalScrollBarPresent && availableSize.Width < requiredWidth)
                {
                    isHorizontalScrollBarPresent = true;
                    availableSize.Height -= Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved(this, look, ComponentRole);
                }
            }
        }

        /// <summary>
        /// Releases each cached image before closing its source stream, and nulls both slots so
        /// GetCachedBitmap reloads on demand. The bound 6 matches both arrays and
        /// CachedBitmapIndex.NextIndex.
        /// </summary>
        private void ClearBitmapCache()
        {
            for (int i = 0; i < 6; i++)
            {
                if (cachedBitmaps[i] != null)
                {
                    cachedBitmaps[i].Dispose();
                    cachedBitmaps[i] = null;
                }
                if (cachedBitmapStreams[i] != null)
                {
                    cachedBitmapStreams[i].Close();
                    cachedBitmapStreams[i] = null;
                }
            }
        }

        /// <summary>
        /// Starts the gathered animation, passing the events it should fire later, and moves it to
        /// runningAnimations. It then clears the context so later bounds changes apply directly,
        /// and starts the shared timer. Without an open context nothing happens.
        /// </summary>
        internal void CloseAnimationContext(TileEventGroup delayedEvents)
        {
            if (currentAnimationContext == null)
                return;

            currentAnimationContext.StartAnimation(delayedEvents);
            runningAnimations.Add(currentAnimationContext);
            currentAnimationContext = null;
            TimerForAnimations.Start();
        }

        internal ControlUIElementBase ControlUIElementInternal
        {
            get { return ControlUIElement; }
        }

        internal DesignerTransaction CreateTransaction()
        {
            return CreateTransaction(null);
        }

        /// <summary>
        /// Returns null outside a designer. When the host does create a transaction, the design
        /// environment is notified of the change. A null or empty description uses the host's
        /// default transaction name.
        /// </summary>
        internal DesignerTransaction CreateTransaction(string description)
        {
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            DesignerTransaction transaction = null;
            if (host != null)
            {
                if (description != null && description.Length > 0)
                    transaction = host.CreateTransaction(description);
                else
                    transaction = host.CreateTransaction();

                if (transaction != null)
                    NotifyDesignEnvironmentOfChange();
            }
            return transaction;
        }

        internal bool DesignModeInternal
        {
            get { return DesignMode; }
        }

        internal void DirtyControlElement()
        {
            DirtyControlElement(true);
        }

        /// <summary>
        /// Does nothing while PreventDirtyOfControlElement is set. The panel's element is dirtied
        /// only if it exists, while reading TileContainerNormal creates that container if needed;
        /// the large container's element is dirtied only in large mode.
        /// </summary>
        internal void DirtyControlElement(bool invalidate)
        {
            if (preventDirtyOfControlElement)
                return;

            if (controlElement != null)
                controlElement.DirtyChildElements(invalidate);

            TileContainerNormal.ControlUIElement.DirtyChildElements(invalidate);
            if (IsInLargeMode)
                TileContainerLarge.ControlUIElement.DirtyChildElements(invalidate);
        }

        /// <summary>
        /// Central dispatcher used by the tiles. Each id casts the arguments to its own args type,
        /// so mismatched arguments throw InvalidCastException. Events are dropped while loading,
        /// and unknown ids are ignored.
        /// </summary>
        internal void FireEvent(TilePanelEventID eventId, EventArgs e)
        {
            if (isLoading)
                return;

            switch (eventId)
            {
                case TilePanelEventID.TileClosed:
                    OnTileClosed((TileClosedEventArgs)e);
                    return;
                case TilePanelEventID.TileClosing:
                    OnTileClosing((TileClosingEventArgs)e);
                    return;
                case TilePanelEventID.TileDragged:
                    OnTileDragged((TileDraggedEventArgs)e);
                    return;
                case TilePanelEventID.TileDragging:
                    OnTileDragging((TileDraggingEventArgs)e);
                    return;
                case TilePanelEventID.TileDragOverPosition:
                    OnTileDragOverPosition((TileDragOverPositionEventArgs)e);
                    return;
                case TilePanelEventID.TileDropped:
                    OnTileDropped((TileDroppedEventArgs)e);
                    return;
                case TilePanelEventID.TileMoved:
                    OnTileMoved((TileMovedEventArgs)e);
                    return;
                case TilePanelEventID.TileMoving:
                    OnTileMoving((TileMovingEventArgs)e);
                    return;
                case TilePanelEventID.TileStateChanged:
                    OnTileStateChanged((TileStateChangedEventArgs)e);
                    return;
                case TilePanelEventID.TileStateChanging:
                    OnTileStateChanging((TileStateChangingEventArgs)e);
                    return;
            }
        }

        /// <summary>
        /// Loads an image the first time its index is requested and keeps both the image and its
        /// stream. A resource that cannot be found leaves the slot null, so the next call tries
        /// again.
        /// </summary>
        internal Image GetCachedBitmap(CachedBitmapIndex index)
        {
            if (cachedBitmaps[(int)index] == null)
            {
                Image image;
                Stream stream;
                GetBitmap(index, out image, out stream);
                cachedBitmaps[(int)index] = image;
                cachedBitmapStreams[(int)index] = stream;
            }
            return cachedBitmaps[(int)index];
        }

        /// <summary>
        /// Maps the index to a resource file name under the tile panel image folder of this
        /// assembly. Indexes without a mapping, such as NextIndex, and resources that do not exist
        /// both yield null image and stream. The stream is returned open because the image still
        /// depends on it.
        /// </summary>
        internal static void GetBitmap(CachedBitmapIndex index, out Image image, out Stream stream)
        {
            image = null;
            stream = null;

            string resourceName;
            switch (index)
            {
                case CachedBitmapIndex.Close:
                    resourceName = "Close.png";
                    break;
                case CachedBitmapIndex.CloseHotTrack:
                    resourceName = "CloseHotTrack.png";
                    break;
                case CachedBitmapIndex.StateChangeNormal:
                    resourceName = "StateChangeNormal.png";
                    break;
                case CachedBitmapIndex.StateChangeNormalHotTrack:
                    resourceName = "StateChangeNormalHotTrack.png";
                    break;
                case CachedBitmapIndex.StateChangeLarge:
                    resourceName = "StateChangeLarge.png";
                    break;
                case CachedBitmapIndex.StateChangeLargeHotTrack:
                    resourceName = "StateChangeLargeHotTrack.png";
                    break;
                default:
                    return;
            }

            resourceName = "Infragistics.Win.Misc.TilePanel.Images." + resourceName;
            stream = typeof(UltraTilePanel).Module.Assembly.GetManifestResourceStream(resourceName);
            if (stream == null)
                return;

            image = Image.FromStream(stream);
        }

        /// <summary>
        /// The container rectangle minus the space for custom scroll bars. Scroll bars are only
        /// taken into account when the normal container reports full trust, which is the same test
        /// ShouldDisplayCustomScrollbars uses. An empty rectangle is returned unchanged.
        /// </summary>
        internal Rectangle GetContainerClientRectangle(TileState state)
        {
            Rectangle rect = GetContainerRectangle(state);
            if (rect.IsEmpty)
                return rect;

            if (TileContainerNormal.IsFullTrust)
            {
                bool hasHorizontalScrollBar, hasVerticalScrollBar;
                AreScrollBarsVisible(state, out hasHorizontalScrollBar, out hasVerticalScrollBar);
                Infragistics.Win.UltraWinScrollBar.ScrollBarLook look = GetScrollBarLookIfAllocated();

                if (hasHorizontalScrollBar)
                    rect.Height -= Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved(this, look, ComponentRole);

                if (hasVerticalScrollBar)
                {
                    int scrollBarWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, look, ComponentRole);
                    rect.Width -= scrollBarWidth;
                    // In right-to-left layout the vertical bar sits on the left, so the client
                    // area starts one bar width further right.
                    if (RightToLeft == RightToLeft.Yes)
                        rect.X += scrollBarWidth;
                }
            }
            return rect;
        }

        /// <summary>
        /// Takes the client area minus the border widths and splits it between the normal and large
        /// areas. Without large mode the whole inset area is normal. In large mode the normal strip
        /// takes min(200, half the inset extent along the split axis) on the side opposite
        /// LargeTilePosition, and the large area gets the rest. Example: inset 600x400 with
        /// position Left gives normalExtent min(200, 300) = 200, the normal strip is the right 200
        /// pixels and the large area is the left 400.
        /// </summary>
        internal Rectangle GetContainerRectangle(TileState state)
        {
            Rectangle rect = ClientRectangle;
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(BorderStyleResolved);
            rect.X += borderWidths.Left;
            rect.Y += borderWidths.Top;
            rect.Width -= borderWidths.Left + borderWidths.Right;
            rect.Height -= borderWidths.Top + borderWidths.Bottom;

            LargeTilePosition position = LargeTilePositionResolved;
            int halfExtent;
            switch (position)
            {
                case Infragistics.Win.Misc.LargeTilePosition.Top:
                case Infragistics.Win.Misc.LargeTilePosition.Bottom:
                    halfExtent = rect.Height / 2;
                    break;
                default:
                    halfExtent = rect.Width / 2;
                    break;
            }
            int normalExtent = Math.Min(200, halfExtent);

            if (state == TileState.Large)
            {
                // The large area has no space unless at least one large tile is visible.
                if (!IsInLargeMode)
                    return Rectangle.Empty;

                // Computes the normal strip for the same inset area and subtracts it, so the two
                // rectangles share an edge without overlap.
                Rectangle normalRect = GetContainerRectangle(TileState.Normal);
                Rectangle largeRect = rect;
                position = LargeTilePositionResolved;
                switch (position)
                {
                    case Infragistics.Win.Misc.LargeTilePosition.Top:
                        largeRect.Height -= normalRect.Height;
                        break;
                    case Infragistics.Win.Misc.LargeTilePosition.Right:
                        largeRect.X += normalRect.Width;
                        largeRect.Width -= normalRect.Width;
                        break;
                    case Infragistics.Win.Misc.LargeTilePosition.Bottom:
                        largeRect.Y += normalRect.Height;
                        largeRect.Height -= normalRect.Height;
                        break;
                    default:
                        largeRect.Width -= normalRect.Width;
                        break;
                }
                return largeRect;
            }

            // Without large mode, the normal container fills the whole inset area.
            if (!IsInLargeMode)
                return rect;

            Rectangle resultRect = rect;
            position = LargeTilePositionResolved;
            switch (position)
            {
                case Infragistics.Win.Misc.LargeTilePosition.Top:
                    resultRect.Y = rect.Bottom - normalExtent;
                    resultRect.Height = normalExtent;
                    break;
                case Infragistics.Win.Misc.LargeTilePosition.Right:
                    resultRect.Width = normalExtent;
                    break;
                case Infragistics.Win.Misc.LargeTilePosition.Bottom:
                    resultRect.Height = normalExtent;
                    break;
                default:
                    resultRect.X = rect.Right - normalExtent;
                    resultRect.Width = normalExtent;
                    break;
            }
            return resultRect;
        }

        internal Infragistics.Win.Layout.ILayoutContainer GetLayoutContainer(TileState state)
        {
            if (state == TileState.Large)
                return layoutContainerLarge;
            return layoutContainerNormal;
        }

        internal GridLayoutManager GetLayoutManager(TileState state)
        {
            if (state == TileState.Large)
                return layoutManagerLarge;
            return layoutManagerNormal;
        }

        /// <summary>
        /// Turns a client point into a normal-grid (column,row), or (-1,-1) when the point is
        /// outside the container client area, in a gap, or past the grid dimensions. The point is
        /// shifted by the DisplayRectangle origin to account for scrolling, and in right-to-left
        /// layout by the vertical bar width. Division by cell+gap picks the slot. Example with
        /// 100-wide cells: x=105 gives 105/110 = 0 and lies inside the cell spanning 10..110, so
        /// column 0; x=5 also gives 0 but falls in the leading gap and is rejected.
        /// </summary>
        internal void GetLogicalPositionInNormalMode(Point clientLocation, out Point position)
        {
            position = new Point(-1, -1);

            Rectangle clientRect = GetContainerClientRectangle(TileState.Normal);
            if (!clientRect.Contains(clientLocation))
                return;

            Rectangle displayRect = TileContainerNormal.DisplayRectangle;
            clientLocation.Offset(-displayRect.X, -displayRect.Y);

            if (RightToLeft == RightToLeft.Yes)
            {
                Infragistics.Win.UltraWinScrollBar.ScrollBarLook look = GetScrollBarLookIfAllocated();
                clientLocation.X -= Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this, look, ComponentRole);
            }

            // The divisor always includes GapExtent, so it is never zero even while
            // LogicalCellSize is still empty.
            Size cellSize = LogicalCellSize;
            position.X = clientLocation.X / (cellSize.Width + GapExtent);
            position.Y = clientLocation.Y / (cellSize.Height + GapExtent);

            Rectangle cellRect = new Rectangle(
                position.X * cellSize.Width + (position.X + 1) * GapExtent,
                position.Y * cellSize.Height + (position.Y + 1) * GapExtent,
                cellSize.Width,
                cellSize.Height);

            // Past the grid dimensions, the cell computed by division has no tile slot, so such
            // points are rejected as well.
            if (cellRect.Contains(clientLocation)
                && NormalModeDimensions.Width > position.X
                && NormalModeDimensions.Height > position.Y)
                return;

            position = new Point(-1, -1);
        }

        /// <summary>
        /// Large state: one column when the large tiles stack vertically, otherwise one per visible
        /// large tile. Normal state without large mode: the computed grid width. Normal state in
        /// large mode: the normal tiles form a single strip, so one column for a vertical strip
        /// (Left or Right) or one per visible normal tile otherwise.
        /// </summary>
        internal int GetResolvedColumnCount(TileState state)
        {
            if (state == TileState.Large)
            {
                if (LargeTileOrientationResolved == TileOrientation.Vertical)
                    return 1;
                return LargeTiles.GetVisibleCount(TileState.Large);
            }

            if (!IsInLargeMode)
                return NormalModeDimensions.Width;

            if (ShouldArrangeNormalTilesVerticallyInLargeMode)
                return 1;

            return Tiles.GetVisibleCount(TileState.Normal);
        }

        /// <summary>
        /// Mirrors GetResolvedColumnCount with rows in place of columns. A horizontal large row has
        /// one row, and the normal strip has one row when it lies along Top or Bottom.
        /// </summary>
        internal int GetResolvedRowCount(TileState state)
        {
            if (state == TileState.Large)
            {
                if (LargeTileOrientationResolved == TileOrientation.Horizontal)
                    return 1;
                return LargeTiles.GetVisibleCount(TileState.Large);
            }

            if (!IsInLargeMode)
                return NormalModeDimensions.Height;

            if (!ShouldArrangeNormalTilesVerticallyInLargeMode)
                return 1;

            return Tiles.GetVisibleCount(TileState.Normal);
        }

        /// <summary>
        /// Inverse of the hit test: uses the same cell and gap offsets, shifted by the scrolled
        /// display origin, and makes the result one pixel larger than the logical cell in each
        /// direction. Example: position (2,1), cell 100x80, no scroll gives x = 200+30 = 230, y =
        /// 80+20 = 100 and size 101x81.
        /// </summary>
        internal Rectangle GetTileBoundsFromPositionInNormalMode(Point positionInNormalMode)
        {
            Rectangle displayRect = TileContainerNormal.DisplayRectangle;
            Size cellSize = LogicalCellSize;
            int x = displayRect.X + positionInNormalMode.X * cellSize.Width + (positionInNormalMode.X + 1) * GapExtent;
            int y = displayRect.Y + positionInNormalMode.Y * cellSize.Height + (positionInNormalMode.Y + 1) * GapExtent;
            int width = cellSize.Width + 1;
            int height = cellSize.Height + 1;
            return new Rectangle(x, y, width, height);
        }

        internal TileContainerPanel GetTileContainer(TileState state)
        {
            if (state == TileState.Large)
                return TileContainerLarge;
            return TileContainerNormal;
        }

        /// <summary>
        /// The state-change button takes a different role in each state. Any button type not listed
        /// falls back to the normal state-change role.
        /// </summary>
        internal static StyleUtils.Role GetTileHeaderButtonRole(TileHeaderButtonType headerButtonType, TileState state)
        {
            switch (headerButtonType)
            {
                case TileHeaderButtonType.Close:
                    return StyleUtils.Role.TileCloseButton;
                case TileHeaderButtonType.StateChange:
                    if (state == TileState.Large)
                        return StyleUtils.Role.TileStateChangeButtonLarge;
                    return StyleUtils.Role.TileStateChangeButtonNormal;
                default:
                    return StyleUtils.Role.TileStateChangeButtonNormal;
            }
        }

        internal void InternalAddControl(Control control)
        {
            InternalAddControl(this, control);
        }

        /// <summary>
        /// Bypasses UltraTilePanelControlCollection.Add, which would reject a tile or wrap a
        /// control in a new tile. Any other parent gets a plain Controls.Add.
        /// </summary>
        private static void InternalAddControl(Control parent, Control control)
        {
            Control.ControlCollection controls = parent.Controls;
            UltraTilePanelControlCollection tilePanelControls = controls as UltraTilePanelControlCollection;
            if (tilePanelControls == null)
            {
                controls.Add(control);
                return;
            }
            tilePanelControls.InternalAddControl(control);
        }

        /// <summary>
        /// Returns the first running manager that animates the tile. Pending animations in the
        /// current context are not searched.
        /// </summary>
        internal bool IsTileBeingAnimated(UltraTile tile, out AnimationManager animationManager, out ControlAnimationBase animation)
        {
            for (int i = 0; i < runningAnimations.Count; i++)
            {
                AnimationManager runningAnimation = runningAnimations[i];
                if (runningAnimation.IsBeingAnimated(tile, out animation))
                {
                    animationManager = runningAnimation;
                    return true;
                }
            }
            animationManager = null;
            animation = null;
            return false;
        }

        /// <summary>
        /// Wraps a layout in an animation context when requested and allowed. When animating, the
        /// tile events are handed to the animation to fire later; otherwise they fire straight
        /// after the layout. If a context is already open, OpenAnimationContext keeps it, so this
        /// layout joins that context and CloseAnimationContext starts it.
        /// </summary>
        internal void LayoutTiles(bool shouldAnimate, AnimationType animationType, TileEventGroup tileEvents)
        {
            if (shouldAnimate && !AnimationsEnabledResolved)
                shouldAnimate = false;

            if (shouldAnimate)
                OpenAnimationContext(animationType);

            LayoutTiles();

            if (shouldAnimate)
            {
                CloseAnimationContext(tileEvents);
                return;
            }

            if (tileEvents != null)
                tileEvents.FireEvents();
        }

        /// <summary>
        /// Default layout: auto-scroll may be adjusted, and an open update block defers the work.
        /// </summary>
        internal void LayoutTiles()
        {
            LayoutTiles(false, true);
        }

        /// <summary>
        /// Main layout entry. It returns early when re-entered or disposing, and while the designer
        /// host loads (it then hooks LoadComplete once) or an update is open (it then flags
        /// EndUpdate). At run time, hiding control-less tiles may demote large tiles and lay out on
        /// its own, and this pass then stops. Otherwise it lays out each state and repeats while
        /// container client sizes keep changing.
        /// </summary>
        internal void LayoutTiles(bool preventSetAutoScroll, bool honorIsUpdating)
        {
            if (isPerformingTileLayout)
                return;

            if (IsDisposed || Disposing)
                return;

            // A null service, as outside a designer, casts to null and skips the loading check.
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (host != null && host.Loading)
            {
                if (!shouldLayoutAfterLoadComplete)
                {
                    host.LoadComplete += new EventHandler(OnDesignerHostLoadComplete);
                    shouldLayoutAfterLoadComplete = true;
                }
                return;
            }

            // Passing honorIsUpdating false forces a layout even inside an update block.
            if (honorIsUpdating && IsUpdating)
            {
                shouldLayoutAfterUpdate = true;
                return;
            }

            if (!DesignMode)
            {
                bool layoutPerformed;
                VerifyTileVisibility(out layoutPerformed);
                if (layoutPerformed)
                    return;
            }

            // Containers are sized before the first pass, so client sizes read inside the loop
            // match the current split.
            VerifyContainerSizes();

            try
            {
                isPerformingTileLayout = true;
                Size normalClientSize, largeClientSize;
                do
                {
                    normalClientSize = TileContainerNormal.ClientSize;
                    largeClientSize = IsInLargeMode ? TileContainerLarge.ClientSize : Size.Empty;

                    LayoutTiles(TileState.Normal, preventSetAutoScroll);
                    if (IsInLargeMode)
                        LayoutTiles(TileState.Large, preventSetAutoScroll);

                    VerifyContainerSizes();
                }
                // Appearing or disappearing scroll bars change the client area that the previous
                // pass used, so the loop ends only after a pass leaves both client sizes
                // unchanged.
                while (normalClientSize != TileContainerNormal.ClientSize
                    || (IsInLargeMode && largeClientSize != TileContainerLarge.ClientSize));

                // Dirties without invalidating, since the layout has already moved the tile
                // controls.
                DirtyControlElement(false);
                DirtyDesignerGlyphs();
            }
            finally
            {
                isPerformingTileLayout = false;
            }
        }

        /// <summary>
        /// Shifts every stored coordinate kept in container space: running and pending animations,
        /// the drop area and the empty-cell areas. Rectangles are value types, so each list entry
        /// is copied, offset and written back.
        /// </summary>
        internal void OffsetCoordinates(Point offset)
        {
            for (int i = 0; i < runningAnimations.Count; i++)
                runningAnimations[i].OffsetAnimations(offset);

            if (currentAnimationContext != null)
                currentAnimationContext.OffsetAnimations(offset);

            dropAreaBounds.Offset(offset);

            for (int i = 0; i < emptyTileAreasBounds.Count; i++)
            {
                Rectangle bounds = emptyTileAreasBounds[i];
                bounds.Offset(offset);
                emptyTileAreasBounds[i] = bounds;
            }
        }

        /// <summary>
        /// An application style change can alter any resolved value, so the cached values, back
        /// color, elements and every tile are refreshed before a full layout.
        /// </summary>
        internal void OnAppStyleChanged()
        {
            StyleUtils.DirtyCachedPropertyVals(this);
            SyncBackColor();
            DirtyControlElement();
            for (int i = 0; i < Tiles.Count; i++)
                Tiles[i].OnAppStyleChanged();
            LayoutTiles();
        }

        /// <summary>
        /// Only one context may be open at a time. A second open is ignored and keeps the first
        /// context's type and duration. Tile state and mode changes get the long duration; every
        /// other type, including drops, gets the reposition duration.
        /// </summary>
        internal void OpenAnimationContext(AnimationType animationType)
        {
            if (currentAnimationContext != null)
                return;

            int duration;
            switch (animationType)
            {
                case AnimationType.TileStateChange:
                    duration = AnimationDurationTileStateChange;
                    break;
                case AnimationType.ModeChange:
                    duration = AnimationDurationModeChange;
                    break;
                default:
                    duration = AnimationDurationTileReposition;
                    break;
            }

            currentAnimationContext = new AnimationManager(this, duration, animationType, new EventHandler(OnEndAnimation));
        }

        /// <summary>
        /// For an animated switch, both containers are hidden and their visible tiles moved onto
        /// the panel itself, so they animate in panel coordinates. OnEndAnimation's ModeChange
        /// branch moves them back through ShowContainer.
        /// </summary>
        internal void PrepareForModeChange(bool shouldAnimate)
        {
            if (shouldAnimate)
            {
                HideContainer(TileContainerNormal);
                HideContainer(TileContainerLarge);
            }
            LayoutTiles();
        }

        /// <summary>
        /// Keeps the control at the same screen position by converting its bounds through screen
        /// coordinates. It does nothing when the control is not a child of oldParent, and adds
        /// through InternalAddControl so a tile moved onto the panel is not rejected.
        /// </summary>
        internal static void ReparentControl(Control control, Control oldParent, Control newParent)
        {
            if (!oldParent.Controls.Contains(control))
                return;

            Rectangle bounds = control.Bounds;
            Rectangle screenBounds = oldParent.RectangleToScreen(bounds);
            Rectangle newBounds = newParent.RectangleToClient(screenBounds);
            oldParent.Controls.Remove(control);
            control.Bounds = newBounds;
            InternalAddControl(newParent, control);
        }

        /// <summary>
        /// Resolves in layers: app style before Appearance or after it, depending on the resolution
        /// order, then the defaults. The defaults run last and fill only properties whose request
        /// flags are still set.
        /// </summary>
        internal void ResolveAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            Infragistics.Win.AppStyling.UIRole role = MainRole;

            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            if (HasAppearance)
                Appearance.MergeData(ref appearanceData, ref requestedProps);

            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            ResolveAppearanceDefaults(ref appearanceData, ref requestedProps);
        }

        /// <summary>
        /// Between its own appearance and a late app style, the drop area falls back to the
        /// empty-tile-area appearance, without that area's app-style roles or defaults, so a drop
        /// area with no settings looks like an empty cell.
        /// </summary>
        internal void ResolveDropAreaAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.TileDropArea);

            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            if (HasDropAreaAppearance)
                DropAreaAppearance.MergeData(ref appearanceData, ref requestedProps);

            ResolveEmptyTileAreaAppearance(ref appearanceData, ref requestedProps, false, false);

            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            ResolveDropAreaAppearanceDefaults(ref appearanceData, ref requestedProps);
        }

        /// <summary>
        /// The two flags let callers take only the EmptyTileAreaAppearance layer, as
        /// ResolveDropAreaAppearance does, or the full chain with app styling and defaults.
        /// </summary>
        internal void ResolveEmptyTileAreaAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, bool resolveAppStyling, bool resolveDefaults)
        {
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.EmptyTileArea);

            if (resolveAppStyling && order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            if (HasEmptyTileAreaAppearance)
                EmptyTileAreaAppearance.MergeData(ref appearanceData, ref requestedProps);

            if (resolveAppStyling && order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            if (!resolveDefaults)
                return;

            ResolveEmptyTileAreaAppearanceDefaults(ref appearanceData, ref requestedProps);
        }

        /// <summary>
        /// When the last suspension is lifted, LargeTiles is rebuilt from the tiles. Entries no
        /// longer in Tiles are removed, and tiles in Large state that are not listed yet are
        /// appended. The limit on visible large tiles is then enforced and the index values
        /// renumbered. Nothing is done during or after disposal.
        /// </summary>
        internal void ResumeLargeTileCollectionSynchronization()
        {
            suspendLargeTileCollectionSynchronizationCount--;

            if (ShouldSuspendLargeTileCollectionSynchronization)
                return;

            if (IsDisposed || Disposing)
                return;

            // Walking backward keeps removal from shifting entries that have not been checked yet.
            for (int i = LargeTiles.Count - 1; i >= 0; i--)
            {
                UltraTile largeTile = LargeTiles[i];
                if (!Tiles.Contains(largeTile))
                    LargeTiles.InternalRemoveAt(i);
            }

            for (int i = 0; i < Tiles.Count; i++)
            {
                UltraTile tile = Tiles[i];
                if (tile.State == TileState.Large && !LargeTiles.Contains(tile))
                {
                    // IndexInLargeTileCollection is saved and restored around the insert, so
                    // appending does not overwrite the tile's stored index before
                    // UpdateTileIndexValues runs.
                    int indexInLargeTileCollection = tile.IndexInLargeTileCollection;
                    LargeTiles.InternalInsert(LargeTiles.Count, tile);
                    tile.IndexInLargeTileCollection = indexInLargeTileCollection;
                }
            }

            bool countReduced;
            VerifyLargeTileCount(out countReduced);
            LargeTiles.UpdateTileIndexValues();
        }

        /// <summary>
        /// Moves a tile while cooperating with animations. Bounds arrive in the tile's container
        /// coordinates and are translated into panel coordinates when the tile currently sits on
        /// the panel itself. Equal bounds are a no-op. With a context open, a BoundsAnimation is
        /// queued; otherwise the bounds are applied at once.
        /// </summary>
        internal void SetTileBounds(UltraTile tile, Rectangle bounds)
        {
            Control parentContainer = tile.ParentTileContainer;
            if (!parentContainer.Controls.Contains(tile))
            {
                Rectangle screenBounds = parentContainer.RectangleToScreen(bounds);
                bounds = RectangleToClient(screenBounds);
            }

            AnimationManager animationManager;
            ControlAnimationBase animation;
            if (IsTileBeingAnimated(tile, out animationManager, out animation))
            {
                // A new mode-change context, or a state-change context meeting a reposition or
                // drop animation, stops the running animation so the new one can take over. In
                // every other case the running animation is retargeted below.
                bool animationStopped = false;
                if (currentAnimationContext != null)
                {
                    if (currentAnimationContext.AnimationType == AnimationType.ModeChange)
                    {
                        StopAnimatingTile(tile);
                        animationStopped = true;
                    }
                    else if (currentAnimationContext.AnimationType == AnimationType.TileStateChange)
                    {
                        if (animationManager.AnimationType == AnimationType.TileReposition || animationManager.AnimationType == AnimationType.TileDropped)
                        {
                            StopAnimatingTile(tile);
                            animationStopped = true;
                        }
                    }
                }

                if (!animationStopped)
                {
                    BoundsAnimation boundsAnimation = animation as BoundsAnimation;
                    // A running animation that is not a BoundsAnimation is left to finish, and the
                    // requested bounds are dropped.
                    if (boundsAnimation == null)
                        return;
                    boundsAnimation.SetEndBounds(bounds);
                    return;
                }
            }

            if (tile.Bounds == bounds)
                return;

            if (currentAnimationContext != null)
            {
                currentAnimationContext.AddAnimation(new BoundsAnimation(tile, bounds));
                return;
            }

            tile.Bounds = bounds;
        }

        /// <summary>
        /// Stops the tile in the first running manager found to animate it.
        /// </summary>
        internal void StopAnimatingTile(UltraTile tile)
        {
            for (int i = 0; i < runningAnimations.Count; i++)
            {
                ControlAnimationBase animation;
                if (runningAnimations[i].IsBeingAnimated(tile, out animation))
                {
                    runningAnimations[i].StopAnimatingControl(tile);
                    return;
                }
            }
        }

        internal void SuspendLargeTileCollectionSynchronization()
        {
            suspendLargeTileCollectionSynchronizationCount++;
        }

        /// <summary>
        /// Combines the hit test with the position lookup. The lookup throws in large mode outside
        /// initialization, just as the public TileFromPositionInNormalMode does.
        /// </summary>
        internal UltraTile TileFromPointInNormalMode(Point clientLocation)
        {
            Point position;
            GetLogicalPositionInNormalMode(clientLocation, out position);
            if (position.X < 0 || position.Y < 0)
                return null;
            return TileFromPositionInNormalMode(position);
        }

        internal void VerifyContainerSizes()
        {
            TileContainerNormal.VerifyBounds();
            if (IsInLargeMode)
                TileContainerLarge.VerifyBounds();
        }

        /// <summary>
        /// Skipped while updating, since EndUpdate calls it again. In large mode the large
        /// container is shown unless a mode-change animation is pending or running, in which case
        /// OnEndAnimation shows it through ShowContainer. Otherwise it is hidden.
        /// </summary>
        internal void VerifyLargeTileVisibility()
        {
            if (IsUpdating)
                return;

            if (IsInLargeMode)
            {
                if (currentAnimationContext != null && currentAnimationContext.AnimationType == AnimationType.ModeChange)
                    return;

                if (IsInModeChangeOperation)
                    return;

                TileContainerLarge.Visible = true;
                return;
            }

            TileContainerLarge.Visible = false;
        }

        /// <summary>
        /// Demotes surplus visible large tiles to normal, with no effect while synchronization is
        /// suspended. The first pass runs with forceStateChanges false, and the second pass with
        /// true handles whatever is left. The update block makes both passes produce one layout at
        /// EndUpdate. Example: a limit of 1 with 3 visible large tiles gives extraTiles 2.
        /// </summary>
        internal void VerifyLargeTileCount(out bool countReduced)
        {
            countReduced = false;

            if (ShouldSuspendLargeTileCollectionSynchronization)
                return;

            int maximumLargeTiles = MaximumVisibleLargeTilesResolved;
            int extraTiles = LargeTiles.GetVisibleCount() - maximumLargeTiles;
            if (extraTiles <= 0)
                return;

            countReduced = true;
            BeginUpdate();
            ReduceLargeTiles(ref extraTiles, false);
            ReduceLargeTiles(ref extraTiles, true);
            EndUpdate();
        }

        /// <summary>
        /// Hides every visible tile whose control is null. If any was hidden, the large-tile limit
        /// is rechecked, and a demotion, which lays out through its own EndUpdate, is reported as
        /// layoutPerformed so LayoutTiles can skip its own pass.
        /// </summary>
        private void VerifyTileVisibility(out bool layoutPerformed)
        {
            layoutPerformed = false;

            if (isVerifyingTileVisibility)
                return;

            isVerifyingTileVisibility = true;

            bool visibilityChanged = false;
            for (int i = 0; i < Tiles.Count; i++)
            {
                UltraTile tile = Tiles[i];
                if (tile.VisibleInternal && tile.Control == null)
                {
                    tile.Visible = false;
                    visibilityChanged = true;
                }
            }

            if (visibilityChanged)
                VerifyLargeTileCount(out layoutPerformed);

            isVerifyingTileVisibility = false;
        }

        internal Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLookIfAllocated()
        {
            return scrollBarLook;
        }

        #endregion

        #region Private methods

        private static void AddContextMenuItem(Infragistics.Win.IGControls.IGContextMenu contextMenu, string caption, EventHandler clickHandler)
        {
            Infragistics.Win.IGControls.IGMenuItem menuItem = new Infragistics.Win.IGControls.IGMenuItem(caption, clickHandler);
            contextMenu.MenuItems.Add(menuItem);
        }

        /// <summary>
        /// Chooses the grid starting from a near-square ceil(sqrt(n)) columns. That value is
        /// clamped between the fewest columns that fit within MaximumRows and the most columns that
        /// still fill MinimumRows. Both bounds are capped by MaximumColumns and raised to
        /// MinimumColumns. The rows are ceil(n/columns), but at least MinimumRows. Example: 7 tiles
        /// without limits give 3 columns and 3 rows; with MaximumRows 2, the lower bound is
        /// ceil(7/2) = 4, so 4 columns and 2 rows.
        /// </summary>
        private void CalculationNormalModeDimensions(List<UltraTile> visibleTiles)
        {
            int minimumColumnCount = MinimumColumns;
            int maximumColumnCount = MaximumColumns;
            if (maximumColumnCount == 0)
                maximumColumnCount = int.MaxValue;

            int minimumRowCount = MinimumRows;
            int maximumRowCount = MaximumRows;
            if (maximumRowCount == 0)
                maximumRowCount = int.MaxValue;

            double squareRoot = Math.Sqrt(visibleTiles.Count);
            int idealColumnCount = (int)Math.Ceiling(squareRoot);
            int columnsForMaximumRows = (int)Math.Ceiling((double)visibleTiles.Count / maximumRowCount);

            int columnsForMinimumRows = int.MaxValue;
            if (0 < minimumRowCount)
                columnsForMinimumRows = (int)Math.Max(1d, Math.Ceiling((double)visibleTiles.Count / minimumRowCount));

            int lowerColumnBound = Math.Max(minimumColumnCount, Math.Min(columnsForMaximumRows, maximumColumnCount));
            int upperColumnBound = Math.Max(minimumColumnCount, Math.Min(columnsForMinimumRows, maximumColumnCount));
            int columnCount = Math.Max(lowerColumnBound, Math.Min(idealColumnCount, upperColumnBound));
            // Integer form of ceil(n/columns). columnCount is at least 1, because this method is
            // only reached with at least one visible tile.
            int requiredRowCount = (visibleTiles.Count - 1) / columnCount + 1;
            int rowCount = Math.Max(minimumRowCount, requiredRowCount);

            normalModeDimensions = new Size(columnCount, rowCount);

            // Tiles whose stored position lies outside the new grid lose it, so
            // PositionVisibleTilesInNormalMode places them again.
            for (int i = 0; i < visibleTiles.Count; i++)
            {
                UltraTile tile = visibleTiles[i];
                if (NormalModeDimensions.Width > tile.PositionInNormalMode.X
                    && NormalModeDimensions.Height > tile.PositionInNormalMode.Y)
                    continue;

                tile.ResetPosition();
            }
        }

        private static void ChangeScrollValue(Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo scrollbarInfo, int change)
        {
            SetScrollValue(scrollbarInfo, scrollbarInfo.Value + change);
        }

        private void CreateAppearancesManager()
        {
            Enum[] propIds = AppearancesManagerPropIds;
            appearancesManager = new AppearancesManager(propIds);
            appearancesManager.SubObjectPropChanged += SubObjectPropChangeHandler;
        }

        /// <summary>
        /// Tries the full-trust container first and falls back to the plain container on a
        /// SecurityException. The full-trust construction sits in its own non-inlined method, so a
        /// security failure surfaces at that call and can be caught here.
        /// </summary>
        private TileContainerPanel CreateTileContainer(TileState state)
        {
            TileContainerPanel container;
            try
            {
                container = CreateTileContainerUnsafe(state);
            }
            catch (System.Security.SecurityException)
            {
                container = new TileContainerPanel(this, state);
            }
            return container;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TileContainerPanel CreateTileContainerUnsafe(TileState state)
        {
            return new TileContainerPanelUnsafe(this, state);
        }

        /// <summary>
        /// At design time, reports a change of the whole component (null member), so the design
        /// surface marks it modified. Outside design mode nothing is reported.
        /// </summary>
        private void DirtyDesigner()
        {
            if (!DesignMode)
                return;

            IComponentChangeService changeService = (IComponentChangeService)Site.GetService(typeof(IComponentChangeService));
            if (changeService == null)
                return;

            changeService.OnComponentChanging(this, null);
            changeService.OnComponentChanged(this, null, null, null);
        }

        /// <summary>
        /// Asks the panel's designer to refresh its selection glyphs, unless glyph refresh is
        /// suppressed or the panel is not in design mode.
        /// </summary>
        private void DirtyDesignerGlyphs()
        {
            if (PreventDirtyOfDesignerGlyphs)
                return;

            if (DesignMode)
            {
                IDesignerHost host = (IDesignerHost)Site.GetService(typeof(IDesignerHost));
                if (host != null)
                {
                    IUltraTilePanelDesigner designer = host.GetDesigner(this) as IUltraTilePanelDesigner;
                    if (designer != null)
                        designer.DirtySelectionGlyphs();
                }
            }
        }

        /// <summary>
        /// Detaches the popup and collapse handlers before disposing. Delegates for the same target
        /// and method compare equal, so the newly created delegates remove the original
        /// subscriptions.
        /// </summary>
        private void DisposeContextMenu()
        {
            scrollBarInfoAssociatedWithContentMenu = null;
            if (contextMenu != null)
            {
                contextMenu.Collapse -= new EventHandler(OnContextMenuCollapse);
                contextMenu.Popup -= new EventHandler(OnContextMenuPopup);
                contextMenu.Dispose();
                contextMenu = null;
            }
        }

        /// <summary>
        /// Hides the container and moves its visible tiles onto the panel at unchanged screen
        /// positions. Tiles that are not children of this container are skipped by ReparentControl.
        /// </summary>
        private void HideContainer(TileContainerPanel panel)
        {
            panel.Visible = false;
            foreach (UltraTile tile in Tiles)
            {
                if (tile.VisibleInternal)
                    ReparentControl(tile, panel, this);
            }
        }

        /// <summary>
        /// Re-establishes each tile's owner after deserialization and lets the tile resolve its
        /// control from the detached controls.
        /// </summary>
        private void HookupDeserializedObjects(List<Control> oldControls)
        {
            for (int i = 0; i < Tiles.Count; i++)
            {
                UltraTile tile = Tiles[i];
                tile.Owner = this;
                tile.ResolveDeserializedControl(oldControls);
            }
        }

        /// <summary>
        /// Rebuilds the menu on each right-button press, and only when the press is over a scroll
        /// bar element. The vertical and horizontal menus offer the same set of jump, page and step
        /// items. Assigning base.ContextMenu lets the standard context-menu handling show it. The
        /// bar's AutoScrollBarInfo is stored so the item handlers act on that bar.
        /// </summary>
        private void InitializeContextMenu(Point location)
        {
            DisposeContextMenu();

            Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarElement = ScrollBarElementFromPoint(location);
            if (scrollBarElement == null)
                return;

            contextMenu = new Infragistics.Win.IGControls.IGContextMenu();
            contextMenu.Collapse += new EventHandler(OnContextMenuCollapse);
            contextMenu.Popup += new EventHandler(OnContextMenuPopup);
            contextMenu.Style = Infragistics.Win.IGControls.MenuStyle.System;
            base.ContextMenu = contextMenu;

            if (scrollBarElement is VeritcalScrollBarUIElement)
            {
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_ScrollHere"), new EventHandler(OnContextMenuItemScrollHereVClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_Top"), new EventHandler(OnContextMenuItemTopClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_Bottom"), new EventHandler(OnContextMenuItemBottomClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_PageUp"), new EventHandler(OnContextMenuItemPageUpClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_PageDown"), new EventHandler(OnContextMenuItemPageDownClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_ScrollUp"), new EventHandler(OnContextMenuItemScrollUpClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_V_ScrollDown"), new EventHandler(OnContextMenuItemScrollDownClick));
            }
            else
            {
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_ScrollHere"), new EventHandler(OnContextMenuItemScrollHereHClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_LeftEdge"), new EventHandler(OnContextMenuItemLeftEdgeClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_RightEdge"), new EventHandler(OnContextMenuItemRightEdgeClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_PageLeft"), new EventHandler(OnContextMenuItemPageLeftClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_PageRight"), new EventHandler(OnContextMenuItemPageRightClick));
                contextMenu.MenuItems.Add("-");
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_ScrollLeft"), new EventHandler(OnContextMenuItemScrollLeftClick));
                AddContextMenuItem(contextMenu, Infragistics.Shared.SR.GetString("UltraTilePanel_ContextMenuItem_H_ScrollRight"), new EventHandler(OnContextMenuItemScrollRightClick));
            }

            scrollBarInfoAssociatedWithContentMenu = (Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo)scrollBarElement.GetContext(typeof(Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo));
        }

        /// <summary>
        /// Copies the state from a streamer. Each sub-object is unhooked, replaced by the
        /// streamer's value (possibly null), initialized against this panel and rehooked. A null
        /// value is replaced by a fresh default the next time its property getter runs. Appearances
        /// are adopted first, because the appearance manager and the scroll bar look are
        /// initialized against them.
        /// </summary>
        private void InitializeFrom(UltraTilePanelStreamer streamer)
        {
            animationsEnabled = streamer.animationsEnabled;

            if (appearances != null)
                appearances.SubObjectPropChanged -= SubObjectPropChangeHandler;
            appearances = streamer.appearances;
            if (streamer.appearances != null)
            {
                appearances.Initialize(this);
                appearances.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            if (appearancesManager != null)
                appearancesManager.SubObjectPropChanged -= SubObjectPropChangeHandler;
            appearancesManager = streamer.appearancesManager;
            if (streamer.appearancesManager != null)
            {
                appearancesManager.Initialize(appearances, AppearancesManagerPropIds);
                appearancesManager.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            backColorInternal = streamer.backColorInternal;
            borderStyle = streamer.borderStyle;
            dropAreaBorderStyle = streamer.dropAreaBorderStyle;
            emptyTileAreaBorderStyle = streamer.emptyTileAreaBorderStyle;
            largeTileOrientation = streamer.largeTileOrientation;
            largeTilePosition = streamer.largeTilePosition;
            maximumColumns = streamer.maximumColumns;
            maximumRows = streamer.maximumRows;
            maximumVisibleLargeTiles = streamer.maximumVisibleLargeTiles;
            minimumColumns = streamer.minimumColumns;
            minimumRows = streamer.minimumRows;
            minimumTileSize = streamer.minimumTileSize;

            if (scrollBarLook != null)
                scrollBarLook.SubObjectPropChanged -= SubObjectPropChangeHandler;
            scrollBarLook = streamer.scrollBarLook;
            if (streamer.scrollBarLook != null)
            {
                scrollBarLook.InitializeAppearances(appearances);
                scrollBarLook.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            // The existing Tiles collection is kept and initialized from the streamer's tiles
            // rather than replaced.
            tiles.InitializeFrom(streamer.tiles);

            if (tileSettings != null)
                tileSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
            tileSettings = streamer.tileSettings;
            if (streamer.tileSettings != null)
            {
                tileSettings.Initialize(this);
                tileSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Lays out one container. For the normal state it first drops the previous empty-cell
        /// placeholders and area bounds. It then gathers the visible tiles in that state, and with
        /// none it clears the normal dimensions and leaves the container as it is. Otherwise it
        /// sets the grid counts, computes cell sizes, clamps the scroll position if the content
        /// shrank, runs the layout manager and configures auto-scroll.
        /// </summary>
        private void LayoutTiles(TileState state, bool preventSetAutoScroll)
        {
            GridLayoutManager layoutManager = GetLayoutManager(state);

            if (state == TileState.Normal)
            {
                // Removing from the end keeps the indexes of entries not yet checked valid.
                for (int i = layoutManager.LayoutItems.Count - 1; i >= 0; i--)
                {
                    if (layoutManager.LayoutItems[i] is EmptyTileAreaLayoutItem)
                        layoutManager.LayoutItems.RemoveAt(i);
                }
                DropAreaBounds = Rectangle.Empty;
                EmptyTileAreasBounds.Clear();
            }

            Size oldNormalModeDimensions = NormalModeDimensions;

            TileCollectionBase tileCollection;
            if (state != TileState.Normal)
                tileCollection = LargeTiles;
            else
                tileCollection = Tiles;

            List<UltraTile> visibleTiles = new List<UltraTile>();
            for (int i = 0; i < tileCollection.Count; i++)
            {
                UltraTile tile = tileCollection[i];
                if (tile.VisibleInternal && tile.State == state)
                    visibleTiles.Add(tile);
            }

            if (visibleTiles.Count == 0)
            {
                if (state == TileState.Normal)
                    normalModeDimensions = Size.Empty;
                return;
            }

            // Only the full normal grid gets sorting, position assignment and placeholders; in
            // large mode the normal tiles form a plain strip.
            if (state == TileState.Normal && !IsInLargeMode)
            {
                if (visibleTiles.Count > 1)
                    visibleTiles.Sort(UltraTile.NormalModeTileComparer.Instance);

                CalculationNormalModeDimensions(visibleTiles);
                lastValidNormalModeDimensions = NormalModeDimensions;
                // Must run after the new dimensions are known and before positions are assigned,
                // so a grid of a different shape is refilled in row-major order.
                ResetTilePositionsIfDimensionsChanged(oldNormalModeDimensions);

                Dictionary<Infragistics.Win.Layout.ILayoutItem, object> layoutItems = PositionVisibleTilesInNormalMode(visibleTiles);
                foreach (KeyValuePair<Infragistics.Win.Layout.ILayoutItem, object> pair in layoutItems)
                    layoutManager.LayoutItems.Add(pair.Key, pair.Value);
            }

            TileContainerPanel container = GetTileContainer(state);
            Infragistics.Win.Layout.ILayoutContainer layoutContainer = GetLayoutContainer(state);
            int columnCount = GetResolvedColumnCount(state);
            int rowCount = GetResolvedRowCount(state);
            layoutManager.ColumnCount = columnCount;
            layoutManager.RowCount = rowCount;

            Rectangle containerBounds = layoutContainer.GetBounds(null);
            double columnWidth, rowHeight;
            layoutManager.GetCellDimensions(containerBounds, out columnWidth, out rowHeight);
            layoutManager.ActualColumnWidth = columnWidth;
            layoutManager.ActualRowHeight = rowHeight;

            // Cell sizes are truncated, so the scroll extent can be up to one pixel per cell
            // smaller than the fractional layout. Example: 3 columns of 100.7 give 3*100 + 4*10 =
            // 340.
            Size cellSize = new Size((int)columnWidth, (int)rowHeight);
            int totalWidth = columnCount * cellSize.Width + (columnCount + 1) * GapExtent;
            int totalHeight = rowCount * cellSize.Height + (rowCount + 1) * GapExtent;
            Size autoScrollMinSize = new Size(totalWidth, totalHeight);

            bool hasHorizontalScrollBar, hasVerticalScrollBar;
            AreScrollBarsVisible(state, out hasHorizontalScrollBar, out hasVerticalScrollBar);

            if (!preventSetAutoScroll && (hasHorizontalScrollBar || hasVerticalScrollBar))
            {
                Point scrollPosition = container.AutoScrollPosition;
                scrollPosition.X *= -1;
                scrollPosition.Y *= -1;
                Size clientSize = container.ClientSize;
                bool scrollPositionChanged = false;

                // Pulls the scroll position back when the content no longer reaches it. Example:
                // scrolled to 300 with a client width of 200 and a total width of 400 gives 500 >
                // 400, so X becomes 200.
                if (scrollPosition.X + clientSize.Width > totalWidth)
                {
                    scrollPosition.X = Math.Max(0, totalWidth - clientSize.Width);
                    container.HorizontalScrollValue = scrollPosition.X;
                    scrollPositionChanged = true;
                }

                if (scrollPosition.Y + clientSize.Height > totalHeight)
                {
                    scrollPosition.Y = Math.Max(0, totalHeight - clientSize.Height);
                    container.VerticalScrollValue = scrollPosition.Y;
                    scrollPositionChanged = true;
                }

                // Changing AutoScrollPosition scrolls the child controls, so their screen bounds
                // are recorded first and restored afterwards. The layout and any animation then
                // start from where the tiles appear on screen.
                if (scrollPositionChanged)
                {
                    container.SuspendLayout();

                    Dictionary<Control, Rectangle> screenBounds = new Dictionary<Control, Rectangle>();
                    foreach (Control control in container.Controls)
                        screenBounds[control] = container.RectangleToScreen(control.Bounds);

                    container.AutoScrollPosition = scrollPosition;

                    foreach (Control control in container.Controls)
                        control.Bounds = container.RectangleToClient(screenBounds[control]);

                    container.ResumeLayout(false);
                }
            }

            // Without scroll bars, auto-scroll is turned off before the layout, so the container
            // lays out over its full client area.
            if (!hasHorizontalScrollBar && !hasVerticalScrollBar)
                container.InternalSetAutoScroll(false);

            container.SuspendLayout();
            layoutManager.LayoutContainer(layoutContainer, null);
            container.ResumeLayout(false);

            // Auto-scroll is enabled with the grid extent after the layout, so the scroll range
            // matches the positions just assigned.
            if (!preventSetAutoScroll && (hasHorizontalScrollBar || hasVerticalScrollBar))
            {
                container.InternalSetAutoScroll(true);
                container.InternalSetAutoScrollMinSize(autoScrollMinSize);
                container.InternalAdjustFormScrollbars(true);
            }
        }

        /// <summary>
        /// Removing the menu on collapse keeps a later right-click elsewhere from showing a stale
        /// scroll bar menu.
        /// </summary>
        private void OnContextMenuCollapse(object sender, EventArgs e)
        {
            base.ContextMenu = null;
        }

        /// <summary>
        /// Rechecks the pointer when the menu opens, since it may no longer be over a scroll bar.
        /// The position is also kept for the "scroll here" items.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            Point location = PointToClient(Control.MousePosition);
            lastMouseUpLocation = location;
            Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarElement = ScrollBarElementFromPoint(location);
            if (scrollBarElement == null)
            {
                base.ContextMenu = null;
                DisposeContextMenu();
            }
        }

        /// <summary>
        /// Edge items jump to Maximum or Minimum; page items move by LargeChange and step items by
        /// SmallChange, negative for up and left. SetScrollValue clamps every result into range.
        /// </summary>
        private void OnContextMenuItemBottomClick(object sender, EventArgs e)
        {
            SetScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.Maximum);
        }

        private void OnContextMenuItemLeftEdgeClick(object sender, EventArgs e)
        {
            SetScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.Minimum);
        }

        private void OnContextMenuItemPageDownClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.LargeChange);
        }

        private void OnContextMenuItemPageLeftClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, -scrollBarInfoAssociatedWithContentMenu.LargeChange);
        }

        private void OnContextMenuItemPageRightClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.LargeChange);
        }

        private void OnContextMenuItemPageUpClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, -scrollBarInfoAssociatedWithContentMenu.LargeChange);
        }

        private void OnContextMenuItemRightEdgeClick(object sender, EventArgs e)
        {
            SetScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.Maximum);
        }

        private void OnContextMenuItemScrollDownClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.SmallChange);
        }

        private void OnContextMenuItemScrollLeftClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, -scrollBarInfoAssociatedWithContentMenu.SmallChange);
        }

        /// <summary>
        /// Converts the pointer position stored at popup into an offset along the horizontal track,
        /// then into a value. Uses the first horizontal scroll bar element found under the panel's
        /// element, and does nothing if that bar has no track or thumb.
        /// </summary>
        private void OnContextMenuItemScrollHereHClick(object sender, EventArgs e)
        {
            UIElement scrollBarElement = ControlUIElement.GetDescendant(typeof(HorizontalScrollBarUIElement));
            if (scrollBarElement == null)
                return;

            UIElement trackElement = scrollBarElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollTrackUIElement));
            UIElement thumbElement = scrollBarElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollThumbUIElement));
            if (trackElement == null || thumbElement == null)
                return;

            Rectangle trackRect = trackElement.Rect;
            int relativePosition = lastMouseUpLocation.X - trackRect.X;
            ScrollToRelativePosition(scrollBarInfoAssociatedWithContentMenu, relativePosition, trackRect.Width, thumbElement.Rect.Width);
        }

        /// <summary>
        /// Vertical counterpart of the horizontal handler, using Y offsets and heights.
        /// </summary>
        private void OnContextMenuItemScrollHereVClick(object sender, EventArgs e)
        {
            UIElement scrollBarElement = ControlUIElement.GetDescendant(typeof(VeritcalScrollBarUIElement));
            if (scrollBarElement == null)
                return;

            UIElement trackElement = scrollBarElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollTrackUIElement));
            UIElement thumbElement = scrollBarElement.GetDescendant(typeof(Infragistics.Win.UltraWinScrollBar.ScrollThumbUIElement));
            if (trackElement == null || thumbElement == null)
                return;

            Rectangle trackRect = trackElement.Rect;
            int relativePosition = lastMouseUpLocation.Y - trackRect.Y;
            ScrollToRelativePosition(scrollBarInfoAssociatedWithContentMenu, relativePosition, trackRect.Height, thumbElement.Rect.Height);
        }

        private void OnContextMenuItemScrollRightClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.SmallChange);
        }

        private void OnContextMenuItemScrollUpClick(object sender, EventArgs e)
        {
            ChangeScrollValue(scrollBarInfoAssociatedWithContentMenu, -scrollBarInfoAssociatedWithContentMenu.SmallChange);
        }

        private void OnContextMenuItemTopClick(object sender, EventArgs e)
        {
            SetScrollValue(scrollBarInfoAssociatedWithContentMenu, scrollBarInfoAssociatedWithContentMenu.Minimum);
        }

        /// <summary>
        /// Unhooks itself from the host, then runs the layout that was deferred while the designer
        /// loaded.
        /// </summary>
        private void OnDesignerHostLoadComplete(object sender, EventArgs e)
        {
            IDesignerHost host = sender as IDesignerHost;
            if (host != null)
                host.LoadComplete -= new EventHandler(OnDesignerHostLoadComplete);

            if (shouldLayoutAfterLoadComplete)
            {
                shouldLayoutAfterLoadComplete = false;
                LayoutTiles();
            }
        }

        /// <summary>
        /// Runs when an animation finishes. After a mode change, tiles go back into their
        /// containers and the containers are shown. After a state change, tiles still sitting on
        /// the panel return to their containers. The manager is then disposed and removed, and the
        /// timer stops once no animation is left.
        /// </summary>
        private void OnEndAnimation(object sender, EventArgs e)
        {
            AnimationManager animationManager = (AnimationManager)sender;
            AnimationType animationType = animationManager.AnimationType;

            if (animationType != AnimationType.TileStateChange)
            {
                if (animationType == AnimationType.ModeChange)
                {
                    ShowContainer(TileContainerNormal);
                    if (IsInLargeMode)
                        ShowContainer(TileContainerLarge);
                }
            }
            else
            {
                foreach (Control control in animationManager.GetControls())
                {
                    if (Controls.Contains(control))
                    {
                        UltraTile tile = control as UltraTile;
                        if (tile != null)
                            ReparentControl(tile, this, tile.ParentTileContainer);
                    }
                }
            }

            animationManager.Dispose();
            runningAnimations.Remove(animationManager);

            if (runningAnimations.Count == 0)
                TimerForAnimations.Stop();
        }

        /// <summary>
        /// BeginInvoke posts the layout so it runs after the current scroll message has been
        /// handled rather than inside it.
        /// </summary>
        private void OnHorizontalScroll(object sender, ScrollEventArgs e)
        {
            BeginInvoke(new MethodInvoker(LayoutTiles));
        }

        private void OnVerticalScroll(object sender, ScrollEventArgs e)
        {
            BeginInvoke(new MethodInvoker(LayoutTiles));
        }

        /// <summary>
        /// Uses an occupancy grid. The first pass marks the cells of tiles with valid positions and
        /// adds a drop placeholder at the cell of a dragged tile. The second assigns tiles without
        /// a position to the next free cell in row-major order. The third adds an empty-area
        /// placeholder for each cell still free. Example on a 2x2 grid with A at (0,0): B goes to
        /// (1,0), C to (0,1), and (1,1) gets a placeholder.
        /// </summary>
        private Dictionary<Infragistics.Win.Layout.ILayoutItem, object> PositionVisibleTilesInNormalMode(List<UltraTile> visibleTiles)
        {
            Dictionary<Infragistics.Win.Layout.ILayoutItem, object> layoutItems = new Dictionary<Infragistics.Win.Layout.ILayoutItem, object>();
            bool[,] occupied = new bool[NormalModeDimensions.Width, NormalModeDimensions.Height];

            for (int i = 0; i < visibleTiles.Count; i++)
            {
                UltraTile tile = visibleTiles[i];
                if (tile.IsPositionValid)
                {
                    if (tile.IsDragging)
                        layoutItems.Add(new EmptyTileAreaLayoutItem(true), new EmptyTileAreaLayoutConstraint(tile.PositionInNormalMode));

                    occupied[tile.PositionInNormalMode.X, tile.PositionInNormalMode.Y] = true;
                }
            }

            int column = 0;
            int row = 0;
            for (int i = 0; i < visibleTiles.Count; i++)
            {
                UltraTile tile = visibleTiles[i];
                if (!tile.IsPositionValid)
                {
                    if (column == NormalModeDimensions.Width)
                    {
                        column = 0;
                        row++;
                    }

                    // An occupied cell repeats the same tile (i--) at the next column instead of
                    // skipping it.
                    if (!occupied[column, row])
                    {
                        tile.InternalSetPositionInNormalMode(new Point(column, row));
                        occupied[column, row] = true;
                    }
                    else
                    {
                        i--;
                    }
                    column++;
                }
            }

            for (row = 0; row < NormalModeDimensions.Height; row++)
            {
                for (column = 0; column < NormalModeDimensions.Width; column++)
                {
                    if (!occupied[column, row])
                        layoutItems.Add(new EmptyTileAreaLayoutItem(), new EmptyTileAreaLayoutConstraint(new Point(column, row)));
                }
            }

            return layoutItems;
        }

        /// <summary>
        /// Demotes visible large tiles from the front of LargeTiles until extraTiles reaches zero
        /// or the list ends. On a successful state change, i is decremented so the same index is
        /// examined again.
        /// </summary>
        private void ReduceLargeTiles(ref int extraTiles, bool forceStateChanges)
        {
            for (int i = 0; 0 < extraTiles && i < LargeTiles.Count; i++)
            {
                UltraTile tile = LargeTiles[i];
                if (tile.VisibleInternal && tile.SetStateHelper(TileState.Normal, "value", true, forceStateChanges, Infragistics.Win.UIActionNotification.UIAction.None))
                {
                    i--;
                    extraTiles--;
                }
            }
        }

        /// <summary>
        /// Any change of grid shape resets the position of every tile, not only the visible ones,
        /// so the next placement reflows them row-major. When the previous dimensions were empty
        /// because no tile was visible, the last valid dimensions are compared instead, so a grid
        /// that comes back with the same shape keeps its positions.
        /// </summary>
        private void ResetTilePositionsIfDimensionsChanged(Size oldNormalModeDimensions)
        {
            if (oldNormalModeDimensions.IsEmpty)
                oldNormalModeDimensions = lastValidNormalModeDimensions;

            if (NormalModeDimensions != oldNormalModeDimensions)
            {
                for (int i = 0; i < Tiles.Count; i++)
                    Tiles[i].ResetPosition();
            }
        }

        /// <summary>
        /// Panel defaults: the control's own back color, element-relative gradients and relative
        /// background-image origin. Each request flag is cleared once filled.
        /// </summary>
        private void ResolveAppearanceDefaults(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
            {
                appearanceData.BackColor = BackColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientAlignment) == AppearancePropFlags.BackGradientAlignment)
            {
                appearanceData.BackGradientAlignment = GradientAlignment.Element;
                requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
            }

            if ((requestedProps & AppearancePropFlags.ImageBackgroundOrigin) == AppearancePropFlags.ImageBackgroundOrigin)
            {
                appearanceData.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
                requestedProps &= ~AppearancePropFlags.ImageBackgroundOrigin;
            }
        }

        /// <summary>
        /// Drop area defaults are transparent with no gradient, for whatever the earlier layers
        /// left unresolved.
        /// </summary>
        private void ResolveDropAreaAppearanceDefaults(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
            {
                appearanceData.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle)
            {
                appearanceData.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        /// <summary>
        /// Empty cell defaults are transparent with no gradient, applied only when the caller asks
        /// for defaults.
        /// </summary>
        private void ResolveEmptyTileAreaAppearanceDefaults(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
            {
                appearanceData.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle)
            {
                appearanceData.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        /// <summary>
        /// Returns the scroll bar element that contains the point, or null when the point hits
        /// nothing or hits an element outside any scroll bar.
        /// </summary>
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ScrollBarElementFromPoint(Point location)
        {
            UIElement element = ControlUIElement.ElementFromPoint(location);
            if (element == null)
                return null;

            return (Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)element.GetAncestor(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement));
        }

        /// <summary>
        /// Maps a pointer offset along the track to a scroll value. The thumb is centred on the
        /// pointer and the offset scaled by range/track length, and SetScrollValue clamps the
        /// result. Example: range 500, track 200, thumb 40, pointer at 120 give thumbStart 100,
        /// ratio 2.5 and value 250.
        /// </summary>
        private void ScrollToRelativePosition(Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo scrollBarInfo, int newRelativePosition, int trackRelativeExtent, int thumbRelativeExtent)
        {
            int range = scrollBarInfo.Maximum - scrollBarInfo.Minimum;
            float ratio = (float)range / trackRelativeExtent;
            int thumbStart = newRelativePosition - thumbRelativeExtent / 2;
            int value = (int)(ratio * thumbStart);
            SetScrollValue(scrollBarInfo, value);
        }

        /// <summary>
        /// Clamps into [Minimum, Maximum] and applies the value as a ThumbPosition scroll event, so
        /// it takes the same path as dragging the thumb.
        /// </summary>
        private static void SetScrollValue(Infragistics.Win.Misc.CommonControls.AutoScrollBarInfo scrollBarInfo, int value)
        {
            value = Math.Max(scrollBarInfo.Minimum, Math.Min(value, scrollBarInfo.Maximum));
            scrollBarInfo.InternalOnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, value));
        }

        /// <summary>
        /// Moves the tiles of this container's state from the panel back into the container, except
        /// those still animating, then shows the container and paints it at once.
        /// </summary>
        private void ShowContainer(TileContainerPanel panel)
        {
            foreach (UltraTile tile in Tiles)
            {
                if (!tile.IsAnimating() && tile.State == panel.ContainerState)
                    ReparentControl(tile, this, panel);
            }
            panel.Visible = true;
            panel.Update();
        }

        /// <summary>
        /// Resolves one back color from app style, Appearance and BackColorInternal, and gives it
        /// to the panel and both containers. Reading TileContainerLarge creates that container if
        /// it does not exist yet.
        /// </summary>
        private void SyncBackColor()
        {
            Infragistics.Win.AppStyling.UIRole role = MainRole;
            Infragistics.Win.AppStyling.ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            AppearanceBase appearance = HasAppearance ? Appearance : null;

            Color backColor = Infragistics.Win.Utilities.ResolveControlBackColor(role, order, appearance, backColorInternal);
            base.BackColor = backColor;
            TileContainerNormal.InternalSetBackColor(backColor);
            TileContainerLarge.InternalSetBackColor(backColor);
        }

        /// <summary>
        /// Pushes the current touch-metrics flag into each tile's settings, then relayouts and
        /// dirties each tile.
        /// </summary>
        private void DirtyTiles()
        {
            foreach (UltraTile tile in Tiles)
            {
                tile.Settings.TouchMetricsEnabled = AreTouchMetricsEnabled;
                tile.PerformLayout();
                tile.DirtyControlElement();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Always returns null; the property exists only to open the about editor in the designer.
        /// </summary>
        [DesignOnly(true)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MergableProperty(false)]
        public object About
        {
            get { return null; }
        }

        /// <summary>
        /// The stored preference. AnimationsEnabledResolved also turns animation off during
        /// initialization, loading, disposal, invisibility and design mode.
        /// </summary>
        [DefaultValue(true)]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_AnimationsEnabled")]
        public bool AnimationsEnabled
        {
            get { return animationsEnabled; }
            set
            {
                if (animationsEnabled == value)
                    return;
                animationsEnabled = value;
                NotifyPropChange(TilePanelPropertyIds.AnimationsEnabled);
            }
        }

        /// <summary>
        /// Read and written through the appearance manager under AppearanceIds.Appearance. The Has,
        /// ShouldSerialize and Reset members below use the same id.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_Appearance")]
        public AppearanceBase Appearance
        {
            get { return AppearancesManager.GetAppearance((int)AppearanceIds.Appearance); }
            set { AppearancesManager.SetAppearance((int)AppearanceIds.Appearance, value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get { return AppearancesManager.HasAppearance((int)AppearanceIds.Appearance); }
        }

        protected bool ShouldSerializeAppearance()
        {
            return AppearancesManager.ShouldSerializeAppearance((int)AppearanceIds.Appearance);
        }

        public void ResetAppearance()
        {
            AppearancesManager.ResetAppearance((int)AppearanceIds.Appearance);
        }

        /// <summary>
        /// Created on first read and hooked to the shared handler. The setter moves the
        /// subscription from the old collection to the new one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_Appearances")]
        public AppearancesCollection Appearances
        {
            get
            {
                if (appearances == null)
                {
                    appearances = new AppearancesCollection(this);
                    appearances.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return appearances;
            }
            set
            {
                if (appearances == value)
                    return;

                if (appearances != null)
                    appearances.SubObjectPropChanged -= SubObjectPropChangeHandler;

                appearances = value;

                if (appearances != null)
                    appearances.SubObjectPropChanged += SubObjectPropChangeHandler;

                NotifyPropChange(TilePanelPropertyIds.Appearances);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            if (appearances != null)
                return appearances.Count > 0;
            return false;
        }

        /// <summary>
        /// Assigning null removes the collection; the next read of Appearances creates a fresh
        /// empty one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAppearances()
        {
            Appearances = null;
        }

        /// <summary>
        /// The explicitly set color, kept apart from base.BackColor, because SyncBackColor writes
        /// the resolved color into the base property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(Color), "")]
        public Color BackColorInternal
        {
            get { return backColorInternal; }
            set
            {
                if (backColorInternal == value)
                    return;
                backColorInternal = value;
                SyncBackColor();
            }
        }

        /// <summary>
        /// The equality check runs before validation, so assigning the current value never throws;
        /// values outside the enum throw InvalidEnumArgumentException.
        /// </summary>
        [DefaultValue(UIElementBorderStyle.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_BorderStyle")]
        public UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                if (borderStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementBorderStyle));

                borderStyle = value;
                NotifyPropChange(TilePanelPropertyIds.BorderStyle);
            }
        }

        /// <summary>
        /// Computed from the panel role and BorderStyle, with None passed as the last argument,
        /// then cached. OnPropertyChanged clears the cache when BorderStyle changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.BorderStyle, out value))
                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.BorderStyle, MainRole, BorderStyle, UIElementBorderStyle.None);
                return (UIElementBorderStyle)value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_DropAreaAppearance")]
        public AppearanceBase DropAreaAppearance
        {
            get { return AppearancesManager.GetAppearance((int)AppearanceIds.DropAreaAppearance); }
            set { AppearancesManager.SetAppearance((int)AppearanceIds.DropAreaAppearance, value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDropAreaAppearance
        {
            get { return AppearancesManager.HasAppearance((int)AppearanceIds.DropAreaAppearance); }
        }

        protected bool ShouldSerializeDropAreaAppearance()
        {
            return AppearancesManager.ShouldSerializeAppearance((int)AppearanceIds.DropAreaAppearance);
        }

        public void ResetDropAreaAppearance()
        {
            AppearancesManager.ResetAppearance((int)AppearanceIds.DropAreaAppearance);
        }

        [DefaultValue(UIElementBorderStyle.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_DropAreaBorderStyle")]
        public UIElementBorderStyle DropAreaBorderStyle
        {
            get { return dropAreaBorderStyle; }
            set
            {
                if (dropAreaBorderStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementBorderStyle));

                dropAreaBorderStyle = value;
                NotifyPropChange(TilePanelPropertyIds.DropAreaBorderStyle);
            }
        }

        /// <summary>
        /// A Default value inherits the resolved empty-tile-area border style, which is then
        /// combined with the drop area role and cached.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementBorderStyle DropAreaBorderStyleResolved
        {
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.TileDropAreaBorderStyle, out value))
                {
                    UIElementBorderStyle style = DropAreaBorderStyle;
                    if (style == UIElementBorderStyle.Default)
                        style = EmptyTileAreaBorderStyleResolved;
                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.TileDropAreaBorderStyle, StyleUtils.GetRole(this, StyleUtils.Role.TileDropArea), style, UIElementBorderStyle.None);
                }
                return (UIElementBorderStyle)value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_EmptyTileAreaAppearance")]
        public AppearanceBase EmptyTileAreaAppearance
        {
            get { return AppearancesManager.GetAppearance((int)AppearanceIds.EmptyTileAreaAppearance); }
            set { AppearancesManager.SetAppearance((int)AppearanceIds.EmptyTileAreaAppearance, value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasEmptyTileAreaAppearance
        {
            get { return AppearancesManager.HasAppearance((int)AppearanceIds.EmptyTileAreaAppearance); }
        }

        protected bool ShouldSerializeEmptyTileAreaAppearance()
        {
            return AppearancesManager.ShouldSerializeAppearance((int)AppearanceIds.EmptyTileAreaAppearance);
        }

        public void ResetEmptyTileAreaAppearance()
        {
            AppearancesManager.ResetAppearance((int)AppearanceIds.EmptyTileAreaAppearance);
        }

        [DefaultValue(UIElementBorderStyle.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_EmptyTileAreaBorderStyle")]
        public UIElementBorderStyle EmptyTileAreaBorderStyle
        {
            get { return emptyTileAreaBorderStyle; }
            set
            {
                if (emptyTileAreaBorderStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementBorderStyle));

                emptyTileAreaBorderStyle = value;
                NotifyPropChange(TilePanelPropertyIds.EmptyTileAreaBorderStyle);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementBorderStyle EmptyTileAreaBorderStyleResolved
        {
            get
            {
                object value;
                // Resolved against the empty-tile-area role, with None passed as the last
                // argument, and cached like the other resolved border styles.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.EmptyTileAreaBorderStyle, out value))
                    value = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.EmptyTileAreaBorderStyle, StyleUtils.GetRole(this, StyleUtils.Role.EmptyTileArea), EmptyTileAreaBorderStyle, UIElementBorderStyle.None);
                return (UIElementBorderStyle)value;
            }
        }

        [DefaultValue(null)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_ImageList")]
        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                if (imageList == value)
                    return;
                imageList = value;
                NotifyPropChange(TilePanelPropertyIds.ImageList);
            }
        }

        /// <summary>
        /// Large mode means LargeTiles holds at least one visible tile. There is no separate flag,
        /// so each read reflects the current tile states.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInLargeMode
        {
            get { return LargeTiles.HasVisibleTiles(); }
        }

        [DefaultValue(TileOrientation.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_LargeTileOrientation")]
        public TileOrientation LargeTileOrientation
        {
            get { return largeTileOrientation; }
            set
            {
                if (largeTileOrientation == value)
                    return;

                if (!Enum.IsDefined(typeof(TileOrientation), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TileOrientation));

                largeTileOrientation = value;
                NotifyPropChange(TilePanelPropertyIds.LargeTileOrientation);
            }
        }

        /// <summary>
        /// With Default, the large tiles run across when placed at Top or Bottom and stack
        /// vertically otherwise, which matches the split chosen in GetContainerRectangle.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TileOrientation LargeTileOrientationResolved
        {
            get
            {
                TileOrientation orientation = LargeTileOrientation;
                if (orientation != TileOrientation.Default)
                    return orientation;

                switch (LargeTilePositionResolved)
                {
                    case Infragistics.Win.Misc.LargeTilePosition.Top:
                    case Infragistics.Win.Misc.LargeTilePosition.Bottom:
                        return TileOrientation.Horizontal;
                    default:
                        return TileOrientation.Vertical;
                }
            }
        }

        [DefaultValue(Infragistics.Win.Misc.LargeTilePosition.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_LargeTilePosition")]
        public LargeTilePosition LargeTilePosition
        {
            get { return largeTilePosition; }
            set
            {
                if (largeTilePosition == value)
                    return;

                if (!Enum.IsDefined(typeof(LargeTilePosition), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(LargeTilePosition));

                largeTilePosition = value;
                NotifyPropChange(TilePanelPropertyIds.LargeTilePosition);
            }
        }

        /// <summary>
        /// Default resolves to Left.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LargeTilePosition LargeTilePositionResolved
        {
            get
            {
                if (this.LargeTilePosition != Infragistics.Win.Misc.LargeTilePosition.Default)
                    return this.LargeTilePosition;
                return Infragistics.Win.Misc.LargeTilePosition.Left;
            }
        }

        /// <summary>
        /// Created on first read. ResumeLargeTileCollectionSynchronization keeps it in step with
        /// the tiles' states.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LargeTileCollection LargeTiles
        {
            get
            {
                if (largeTiles == null)
                {
                    largeTiles = new LargeTileCollection(this);
                    largeTiles.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return largeTiles;
            }
        }

        /// <summary>
        /// Zero means unlimited. A positive value below MinimumColumns throws, so when raising both
        /// limits the maximum must be raised first.
        /// </summary>
        [DefaultValue(0)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MaximumColumns")]
        public int MaximumColumns
        {
            get { return maximumColumns; }
            set
            {
                if (maximumColumns == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MaximumColumnsOutOfRange"));

                if (0 < value && value < MinimumColumns)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_MaximumColumnsLessThanMinimumColumns"));

                maximumColumns = value;
                NotifyPropChange(TilePanelPropertyIds.MaximumColumns);
            }
        }

        /// <summary>
        /// Zero means unlimited. A positive value below MinimumRows throws.
        /// </summary>
        [DefaultValue(0)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MaximumRows")]
        public int MaximumRows
        {
            get { return maximumRows; }
            set
            {
                if (maximumRows == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MaximumRowsOutOfRange"));

                if (0 < value && value < MinimumRows)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_MaximumRowsLessThanMinimumColumns"));

                maximumRows = value;
                NotifyPropChange(TilePanelPropertyIds.MaximumRows);
            }
        }

        /// <summary>
        /// Only negative values are rejected here; the effective limit comes from
        /// MaximumVisibleLargeTilesResolved.
        /// </summary>
        [DefaultValue(0)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MaximumVisibleLargeTiles")]
        public int MaximumVisibleLargeTiles
        {
            get { return maximumVisibleLargeTiles; }
            set
            {
                if (maximumVisibleLargeTiles == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MaximumVisibleLargeTilesOutOfRange"));

                maximumVisibleLargeTiles = value;
                NotifyPropChange(TilePanelPropertyIds.MaximumVisibleLargeTiles);
            }
        }

        /// <summary>
        /// During initialization this is int.MaxValue. Otherwise zero becomes 1, the value is
        /// capped at the visible tile count minus one so at least one visible tile stays out of the
        /// large area, and floored at zero. Example: 4 visible tiles with a limit of 5 give 3; a
        /// single visible tile gives 0.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int MaximumVisibleLargeTilesResolved
        {
            get
            {
                if (isInitializing)
                    return int.MaxValue;

                int maximum = MaximumVisibleLargeTiles;
                if (maximum == 0)
                    maximum = 1;

                int visibleTilesLessOne = Tiles.GetVisibleCount() - 1;
                return Math.Max(0, Math.Min(visibleTilesLessOne, maximum));
            }
        }

        /// <summary>
        /// A positive MaximumColumns smaller than the new value throws, so when lowering both
        /// limits the minimum must be lowered first.
        /// </summary>
        [DefaultValue(0)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MinimumColumns")]
        public int MinimumColumns
        {
            get { return minimumColumns; }
            set
            {
                if (minimumColumns == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MinimumColumnsOutOfRange"));

                if (0 < MaximumColumns && MaximumColumns < value)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_MinimumColumnsGreaterThanMaximumColumns"));

                minimumColumns = value;
                NotifyPropChange(TilePanelPropertyIds.MinimumColumns);
            }
        }

        /// <summary>
        /// A positive MaximumRows smaller than the new value throws.
        /// </summary>
        [DefaultValue(0)]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MinimumRows")]
        public int MinimumRows
        {
            get { return minimumRows; }
            set
            {
                if (minimumRows == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MinimumRowsOutOfRange"));

                if (0 < MaximumRows && MaximumRows < value)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_MinimumRowsGreaterThanMaximumRows"));

                minimumRows = value;
                NotifyPropChange(TilePanelPropertyIds.MinimumRows);
            }
        }

        /// <summary>
        /// Negative sizes throw. (0,0) means the 100x100 fallback is used in
        /// MinimumTileSizeResolved.
        /// </summary>
        [DefaultValue(typeof(Size), "0,0")]
        [Infragistics.Shared.LocalizedCategory("LC_Layout")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_MinimumTileSize")]
        public Size MinimumTileSize
        {
            get { return minimumTileSize; }
            set
            {
                if (minimumTileSize == value)
                    return;

                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("UltraTilePanel_ArgumentOutOfRangeException_MinimumTileSizeOutOfRange"));

                minimumTileSize = value;
                NotifyPropChange(TilePanelPropertyIds.MinimumTileSize);
            }
        }

        /// <summary>
        /// Normally computed by layout. Assigning it outside BeginInit/EndInit throws, so only
        /// initialization code can set it.
        /// </summary>
        [Browsable(false)]
        public Size NormalModeDimensions
        {
            get { return normalModeDimensions; }
            set
            {
                if (!isInitializing)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_CannotSetNormalModeDimensions"));
                normalModeDimensions = value;
            }
        }

        /// <summary>
        /// Created on first read, which also tells any existing containers that a look is now
        /// present. The setter swaps the handler subscription and notifies the containers as well.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_ScrollBarLook")]
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook
        {
            get
            {
                if (scrollBarLook == null)
                {
                    scrollBarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
                    scrollBarLook.SubObjectPropChanged += SubObjectPropChangeHandler;

                    if (tileContainerNormal != null)
                        tileContainerNormal.OnScrollBarLookChanged();
                    if (tileContainerLarge != null)
                        tileContainerLarge.OnScrollBarLookChanged();
                }
                return scrollBarLook;
            }
            set
            {
                if (scrollBarLook == value)
                    return;

                if (scrollBarLook != null)
                    scrollBarLook.SubObjectPropChanged -= SubObjectPropChangeHandler;

                scrollBarLook = value;

                if (scrollBarLook != null)
                    scrollBarLook.SubObjectPropChanged += SubObjectPropChangeHandler;

                if (tileContainerNormal != null)
                    tileContainerNormal.OnScrollBarLookChanged();
                if (tileContainerLarge != null)
                    tileContainerLarge.OnScrollBarLookChanged();

                NotifyPropChange(TilePanelPropertyIds.ScrollBarLook);
            }
        }

        /// <summary>
        /// Tests for the look without allocating it.
        /// </summary>
        internal bool HasScrollBarLook
        {
            get { return scrollBarLook != null; }
        }

        protected bool ShouldSerializeScrollBarLook()
        {
            if (scrollBarLook != null)
                return scrollBarLook.ShouldSerialize();
            return false;
        }

        /// <summary>
        /// Setting null removes the look; the next read of ScrollBarLook creates a new default one.
        /// </summary>
        public void ResetScrollBarLook()
        {
            ScrollBarLook = null;
        }

        /// <summary>
        /// Created on first read: visible only in large mode, sized to its rectangle and added
        /// through the custom collection, which passes containers straight to the base collection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        public TileContainerPanel TileContainerLarge
        {
            get
            {
                if (tileContainerLarge == null)
                {
                    tileContainerLarge = CreateTileContainer(TileState.Large);
                    tileContainerLarge.Visible = IsInLargeMode;
                    tileContainerLarge.VerifyBounds();
                    Controls.Add(tileContainerLarge);
                }
                return tileContainerLarge;
            }
        }

        /// <summary>
        /// Created on first read, sized and added like the large container. Many members read it,
        /// so it usually exists soon after construction.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
        public TileContainerPanel TileContainerNormal
        {
            get
            {
                if (tileContainerNormal == null)
                {
                    tileContainerNormal = CreateTileContainer(TileState.Normal);
                    tileContainerNormal.VerifyBounds();
                    Controls.Add(tileContainerNormal);
                }
                return tileContainerNormal;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_Tiles")]
        public TileCollection Tiles
        {
            get
            {
                if (tiles == null)
                {
                    tiles = new TileCollection(this);
                    tiles.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return tiles;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraTilePanel_P_TileSettings")]
        public UltraTileSettings TileSettings
        {
            get
            {
                if (tileSettings == null)
                {
                    tileSettings = new UltraTileSettings(this);
                    tileSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return tileSettings;
            }
        }

        protected bool ShouldSerializeTileSettings()
        {
            if (tileSettings != null)
                return tileSettings.ShouldSerialize();
            return false;
        }

        /// <summary>
        /// Resets the existing settings object; nothing is created when none exists yet.
        /// </summary>
        public void ResetTileSettings()
        {
            if (tileSettings != null)
                tileSettings.Reset();
        }

        /// <summary>
        /// Animation runs only when it is enabled, the panel is past initialization and loading, is
        /// not being disposed, is visible and is not in design mode.
        /// </summary>
        internal bool AnimationsEnabledResolved
        {
            get
            {
                if (!AnimationsEnabled)
                    return false;
                if (isInitializing)
                    return false;
                if (isLoading)
                    return false;
                if (IsDisposed || Disposing)
                    return false;
                if (!Visible)
                    return false;
                return !DesignMode;
            }
        }

        internal Rectangle DropAreaBounds
        {
            get { return dropAreaBounds; }
            set { dropAreaBounds = value; }
        }

        internal List<Rectangle> EmptyTileAreasBounds
        {
            get { return emptyTileAreasBounds; }
        }

        internal bool IsAnimationContextOpen
        {
            get { return currentAnimationContext != null; }
        }

        internal bool IsInitializing
        {
            get { return isInitializing; }
        }

        /// <summary>
        /// True while a running animation of type ModeChange exists. A mode change that is still
        /// pending in the open context is not counted.
        /// </summary>
        internal bool IsInModeChangeOperation
        {
            get
            {
                for (int i = 0; i < runningAnimations.Count; i++)
                {
                    if (runningAnimations[i].IsRunning && runningAnimations[i].AnimationType == AnimationType.ModeChange)
                        return true;
                }
                return false;
            }
        }

        internal bool IsLoading
        {
            get { return isLoading; }
        }

        internal bool IsPerformingTileLayout
        {
            get { return isPerformingTileLayout; }
        }

        internal bool IsVerifyingTileVisibility
        {
            get { return isVerifyingTileVisibility; }
            set { isVerifyingTileVisibility = value; }
        }

        internal Size LogicalCellSize
        {
            get { return logicalCellSize; }
            set { logicalCellSize = value; }
        }

        internal Infragistics.Win.AppStyling.UIRole MainRole
        {
            get { return StyleUtils.GetRole(this, StyleUtils.Role.UltraTilePanel); }
        }

        /// <summary>
        /// Size.IsEmpty holds only for (0,0), so a partly zero size such as 0x50 is used as given.
        /// </summary>
        internal Size MinimumTileSizeResolved
        {
            get
            {
                if (!MinimumTileSize.IsEmpty)
                    return MinimumTileSize;
                return new Size(100, 100);
            }
        }

        internal bool PreventDirtyOfControlElement
        {
            get { return preventDirtyOfControlElement; }
            set { preventDirtyOfControlElement = value; }
        }

        internal bool PreventDirtyOfDesignerGlyphs
        {
            get { return preventDirtyOfDesignerGlyphs; }
            set { preventDirtyOfDesignerGlyphs = value; }
        }

        /// <summary>
        /// Left and Right placements put the normal strip in a column, while Top and Bottom put it
        /// in a row.
        /// </summary>
        internal bool ShouldArrangeNormalTilesVerticallyInLargeMode
        {
            get
            {
                switch (LargeTilePositionResolved)
                {
                    case Infragistics.Win.Misc.LargeTilePosition.Top:
                    case Infragistics.Win.Misc.LargeTilePosition.Bottom:
                        return false;
                    default:
                        return true;
                }
            }
        }

        internal bool ShouldDisplayCustomScrollbars
        {
            get { return TileContainerNormal.IsFullTrust; }
        }

        internal bool ShouldSuspendLargeTileCollectionSynchronization
        {
            get { return 0 < suspendLargeTileCollectionSynchronizationCount; }
        }

        /// <summary>
        /// Created on first use with a 10 millisecond interval. No Tick handler is attached here.
        /// </summary>
        internal Timer TimerForAnimations
        {
            get
            {
                if (timerForAnimations == null)
                {
                    timerForAnimations = new Timer();
                    timerForAnimations.Interval = 10;
                }
                return timerForAnimations;
            }
        }

        internal Infragistics.Win.Misc.TilePanel.UIActionNotification.TilePanelUIActionNotifier UIActionNotifier
        {
            get
            {
                if (uIActionNotifier == null)
                    uIActionNotifier = new Infragistics.Win.Misc.TilePanel.UIActionNotification.TilePanelUIActionNotifier(this);
                return uIActionNotifier;
            }
        }

        /// <summary>
        /// Override to make CreateTile, and with it controls added to the panel, produce a derived
        /// tile type.
        /// </summary>
        protected internal virtual Type DefaultTileType
        {
            get { return typeof(UltraTile); }
        }

        /// <summary>
        /// Created once, so += and -= on every sub-object use the same delegate instance.
        /// </summary>
        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (subObjectPropChangeHandler == null)
                    subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
                return subObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Created on demand. Each read reassigns Appearances, so the manager follows a replaced or
        /// newly created collection.
        /// </summary>
        private AppearancesManager AppearancesManager
        {
            get
            {
                if (appearancesManager == null)
                    CreateAppearancesManager();
                appearancesManager.Appearances = Appearances;
                return appearancesManager;
            }
        }

        /// <summary>
        /// The order matches AppearanceIds 0..2, which index the manager's appearance slots.
        /// </summary>
        private static Enum[] AppearancesManagerPropIds
        {
            get
            {
                return new Enum[]
                {
                    TilePanelPropertyIds.Appearance,
                    TilePanelPropertyIds.DropAreaAppearance,
                    TilePanelPropertyIds.EmptyTileAreaAppearance
                };
            }
        }

        #endregion

        #region Touch support

        internal int AdjustForTouchMode(int extent)
        {
            return AdjustForTouchMode(extent, 0);
        }

        internal int AdjustForTouchMode(int extent, int padding)
        {
            return AdjustForTouchMode(extent, true, padding);
        }

        /// <summary>
        /// Delegates to the control element when there is one; without an element, the extent plus
        /// the padding is returned.
        /// </summary>
        internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
        {
            ControlUIElementBase element = ControlUIElement;
            if (element != null)
                return element.AdjustForTouchMode(extent, adjustByWidth, padding);
            return extent + padding;
        }

        internal Size AdjustForTouchMode(Size size)
        {
            ControlUIElementBase element = ControlUIElement;
            if (element != null)
                return element.AdjustForTouchMode(size);
            return size;
        }

        /// <summary>
        /// False when no control element is available.
        /// </summary>
        internal bool AreTouchMetricsEnabled
        {
            get
            {
                ControlUIElementBase element = ControlUIElement;
                if (element != null)
                    return element.AreTouchMetricsEnabled;
                return false;
            }
        }

        /// <summary>
        /// Tiles depend on the touch metrics, so each tile is refreshed before the base handles the
        /// registration change.
        /// </summary>
        protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
        {
            DirtyTiles();
            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }

        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            DirtyTiles();
            base.OnTouchProviderStateChange(invalidate);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Exposes children in a fixed order: the normal container, the large container in large
        /// mode, then the normal container's horizontal and vertical scroll bars, then the large
        /// container's, each included only when present.
        /// </summary>
        protected class TilePanelAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            private UltraTilePanel tilePanel;

            public TilePanelAccessibleObject(UltraTilePanel tilePanel)
                : base(tilePanel)
            {
                this.tilePanel = tilePanel;
            }

            /// <summary>
            /// Walks the same order as GetChildCount, decrementing the index past each optional
            /// child that is present. A missing scroll bar element yields null.
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                if (index < 0 || index >= GetChildCount())
                    return null;

                if (index == 0)
                    return tilePanel.TileContainerNormal.AccessibilityObject;

                if (tilePanel.IsInLargeMode)
                {
                    index--;
                    if (index == 0)
                        return tilePanel.TileContainerLarge.AccessibilityObject;
                }

                if (tilePanel.TileContainerNormal.IsHorizontalScrollbarVisible)
                {
                    index--;
                    if (index == 0)
                    {
                        UIElement element = tilePanel.ControlUIElement.GetDescendant(typeof(HorizontalScrollBarUIElement), TilePanel.TileContainerNormal.GetHorizontalScrollbarInfo());
                        if (element == null)
                            return null;
                        return element.AccessibilityInstance;
                    }
                }

                if (tilePanel.TileContainerNormal.IsVerticalScrollbarVisible)
                {
                    index--;
                    if (index == 0)
                    {
                        UIElement element = tilePanel.ControlUIElement.GetDescendant(typeof(VeritcalScrollBarUIElement), TilePanel.TileContainerNormal.GetVerticalScrollbarInfo());
                        if (element == null)
                            return null;
                        return element.AccessibilityInstance;
                    }
                }

                if (tilePanel.IsInLargeMode)
                {
                    if (tilePanel.TileContainerLarge.IsHorizontalScrollbarVisible)
                    {
                        index--;
                        if (index == 0)
                        {
                            UIElement element = tilePanel.ControlUIElement.GetDescendant(typeof(HorizontalScrollBarUIElement), TilePanel.TileContainerLarge.GetHorizontalScrollbarInfo());
                            if (element == null)
                                return null;
                            return element.AccessibilityInstance;
                        }
                    }

                    if (tilePanel.TileContainerLarge.IsVerticalScrollbarVisible)
                    {
                        index--;
                        if (index == 0)
                        {
                            UIElement element = tilePanel.ControlUIElement.GetDescendant(typeof(VeritcalScrollBarUIElement), TilePanel.TileContainerLarge.GetVerticalScrollbarInfo());
                            if (element == null)
                                return null;
                            return element.AccessibilityInstance;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Scroll bars count only when the normal container reports full trust, matching the
            /// custom scroll bars drawn in that case.
            /// </summary>
            public override int GetChildCount()
            {
                int count = 1;
                if (tilePanel.IsInLargeMode)
                    count++;

                if (tilePanel.TileContainerNormal.IsFullTrust)
                {
                    if (tilePanel.TileContainerNormal.IsHorizontalScrollbarVisible)
                        count++;
                    if (tilePanel.TileContainerNormal.IsVerticalScrollbarVisible)
                        count++;

                    if (tilePanel.IsInLargeMode)
                    {
                        if (tilePanel.TileContainerLarge.IsHorizontalScrollbarVisible)
                            count++;
                        if (tilePanel.TileContainerLarge.IsVerticalScrollbarVisible)
                            count++;
                    }
                }
                return count;
            }

            /// <summary>
            /// Focus and selection come from the large container when it holds focus in large mode,
            /// and from the normal container otherwise.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                if (tilePanel.IsInLargeMode && tilePanel.TileContainerLarge.ContainsFocus)
                    return tilePanel.TileContainerLarge.AccessibilityObject.GetFocused();
                return tilePanel.TileContainerNormal.AccessibilityObject.GetFocused();
            }

            public override AccessibleObject GetSelected()
            {
                if (tilePanel.IsInLargeMode && tilePanel.TileContainerLarge.ContainsFocus)
                    return tilePanel.TileContainerLarge.AccessibilityObject.GetSelected();
                return tilePanel.TileContainerNormal.AccessibilityObject.GetSelected();
            }

            /// <summary>
            /// Tests the normal container's screen bounds first, then the large container's, then
            /// falls back to the panel element's hit test for areas such as scroll bars.
            /// </summary>
            public override AccessibleObject HitTest(int x, int y)
            {
                Rectangle screenBounds = tilePanel.RectangleToScreen(tilePanel.TileContainerNormal.Bounds);
                if (screenBounds.Contains(x, y))
                    return tilePanel.TileContainerNormal.AccessibilityObject;

                if (tilePanel.IsInLargeMode)
                {
                    screenBounds = tilePanel.RectangleToScreen(tilePanel.TileContainerLarge.Bounds);
                    if (screenBounds.Contains(x, y))
                        return tilePanel.TileContainerLarge.AccessibilityObject;
                }

                UIElement element = tilePanel.ControlUIElement;
                if (element == null)
                    return null;
                return element.HitTest(x, y);
            }

            /// <summary>
            /// An explicit AccessibleRole on the panel wins; otherwise the panel reports itself as
            /// a client area.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    if (tilePanel.AccessibleRole != AccessibleRole.Default)
                        return base.Role;
                    return AccessibleRole.Client;
                }
            }

            /// <summary>
            /// A disabled panel is unavailable, a visible one focusable and possibly focused, an
            /// invisible one invisible. Empty bounds add the offscreen state in every case.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;
                    if (!tilePanel.Enabled)
                    {
                        state |= AccessibleStates.Unavailable;
                    }
                    else if (tilePanel.Visible)
                    {
                        state |= AccessibleStates.Focusable;
                        if (tilePanel.ContainsFocus)
                            state |= AccessibleStates.Focused;
                    }
                    else
                    {
                        state |= AccessibleStates.Invisible;
                    }

                    if (Bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }

            public UltraTilePanel TilePanel
            {
                get { return tilePanel; }
            }
        }

        /// <summary>
        /// Tiles cannot be added directly and throw. Tile containers and one tooltip type, matched
        /// by full type name, are added directly. Every other control is wrapped in a new tile and
        /// added to Tiles.
        /// </summary>
        private class UltraTilePanelControlCollection : Control.ControlCollection
        {
            private UltraTilePanel tilePanel;

            public UltraTilePanelControlCollection(UltraTilePanel tilePanel)
                : base(tilePanel)
            {
                this.tilePanel = tilePanel;
            }

            public override void Add(Control value)
            {
                UltraTile tile = value as UltraTile;
                if (tile != null)
                    throw new InvalidOperationException(Infragistics.Shared.SR.GetString("UltraTilePanel_InvalidOperationException_CannotAddTileToControlsCollection"));

                if (value is TileContainerPanel)
                {
                    InternalAddControl(value);
                    return;
                }

                if (value.GetType().FullName == "Infragistics.Win.UltraWinChart.IGWinTooltip")
                {
                    InternalAddControl(value);
                    return;
                }

                // The tile is created through the panel's factory, so a derived DefaultTileType is
                // honored.
                tile = tilePanel.CreateTile();
                tile.Control = value;
                tilePanel.Tiles.Add(tile);
            }

            /// <summary>
            /// Direct add used by the panel itself, so it is not rerouted through the tile-wrapping
            /// logic.
            /// </summary>
            public void InternalAddControl(Control control)
            {
                base.Add(control);
            }
        }

        protected internal class UltraTilePanelRole : Infragistics.Win.AppStyling.UltraControlRole
        {
            private string[] cachedRoleNames;

            public UltraTilePanelRole(UltraTilePanel control)
                : base(control, StyleUtils.GetComponentName(StyleUtils.ComponentType.UltraTilePanel))
            {
                PropertiesCacheCount = 26;
            }

            /// <summary>
            /// Computes the role names once per role instance and reuses them.
            /// </summary>
            protected override string[] GetRoleNames()
            {
                if (cachedRoleNames == null)
                    cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();
                return cachedRoleNames;
            }

            /// <summary>
            /// Forwards style changes to the panel only when the role's component is an
            /// UltraTilePanel.
            /// </summary>
            protected override void OnStyleChanged()
            {
                UltraTilePanel tilePanel = Component as UltraTilePanel;
                if (tilePanel == null)
                    return;
                tilePanel.OnAppStyleChanged();
            }
        }

        /// <summary>
        /// Slot numbers for the appearance manager, in the same order as AppearancesManagerPropIds.
        /// </summary>
        private enum AppearanceIds : int
        {
            Appearance = 0,
            DropAreaAppearance = 1,
            EmptyTileAreaAppearance = 2,
        }

        /// <summary>
        /// Indexes into the bitmap cache arrays. NextIndex equals the number of slots and has no
        /// image.
        /// </summary>
        internal enum CachedBitmapIndex : int
        {
            Close = 0,
            CloseHotTrack = 1,
            StateChangeNormal = 2,
            StateChangeNormalHotTrack = 3,
            StateChangeLarge = 4,
            StateChangeLargeHotTrack = 5,
            NextIndex = 6,
        }

        #endregion
    }
}
