/*
 * Provides the panel that acts as one scroll region inside a control implementing
 * IAutoScrollControl, plus a scroll bar info subclass that lets code in this assembly raise its
 * Scroll event. Most public layout and appearance members are locked: their setters throw, forward
 * the value to the owner, or only accept a no-op value. The owner positions and configures the
 * panel through the Internal* methods, which write straight to the base control. Scroll bar info
 * objects are created lazily when requested. Their Scroll events are filtered and passed to
 * virtual hooks that derived panels override.
 */
namespace Infragistics.Win.Misc.CommonControls {
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Shared;

    #endregion

    /// <summary>
    /// <para>Part of an interface that enables an <see cref="IAutoScrollControl"/> implementing control to contain multiple independent scroll regions.
    /// <see cref="AutoScrollContainerPanel"/> serves both as the base class and the prototype for client panels that can play the role of scroll region in an <see cref="IAutoScrollControl"/> implementing control.</para>
    /// <para>This serves as an abstract base for containers that can serve as the scroll region for an <see cref="IAutoScrollControl"/> implementing control.</para>
    /// </summary>
    public abstract class AutoScrollContainerPanel : IGPanel {
        #region Private Members

        /// <summary>
        /// Gate for the AutoScroll setter while the owner has multiple scroll regions; only
        /// InternalSetAutoScrollMinSize turns it on, and only for the duration of its base call.
        /// </summary>
        private bool allowSetAutoScroll = false;
        private bool dirtyOnNextScrollMessage = false;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarInfo horizontalScrollbarInfo;
        /// <summary>
        /// While true, the AllowDrop setter writes to this panel directly instead of applying the
        /// owner rules.
        /// </summary>
        private bool initializingDesigner = false;
        /// <summary>
        /// Set once by the constructor; every forwarding setter and the Name getter read the owner
        /// through this field.
        /// </summary>
        private IAutoScrollControl owner;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarInfo verticalScrollbarInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Margin and ImeMode are set through base because this class hides both with setters that
        /// always throw.
        /// </summary>
        internal AutoScrollContainerPanel(IAutoScrollControl owner) {
            this.owner = owner;
            base.Margin = new Padding(0);
            base.ImeMode = ImeMode.Inherit;
        }
        #endregion

        #region Concept Of Reduced Scope Functionality

        #region Abstract

        /// <summary>
        /// Hooks each derived panel supplies: a way to invalidate the owner's element, the class
        /// name placed in every InvalidOperationException message, and the suffix used by Name.
        /// </summary>
        internal abstract void DirtyOwnerElement();
        internal abstract string ExceptionClassName { get; }
        internal abstract string PanelName { get; }

        #endregion

        #region Public

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowDrop {
            get { return base.AllowDrop; }
            set {
                // During designer initialization the value is stored on the panel itself,
                // bypassing the owner check below; the getter always reads the panel's own value.
                if (this.InitializingDesigner) {
                    base.AllowDrop = value;
                    return;
                }

                // With a single scroll region the value goes to the owner's control, so the
                // panel's own AllowDrop getter does not reflect it.
                if (this.Owner.HasMultipleScrollRegions)
                    throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAllowDrop", ExceptionClassName));
                else
                    this.Owner.Control.AllowDrop = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoScroll {
            get { return base.AutoScroll; }
            set {
                // With a single scroll region the owner decides scrolling, so the value is
                // forwarded and the panel's own flag is left unchanged.
                if (!this.Owner.HasMultipleScrollRegions) {
                    this.Owner.AutoScroll = value;
                    return;
                }

                // In multi-region mode only internal calls that raise allowSetAutoScroll may
                // change the panel's flag; any other caller gets an exception.
                if (!this.allowSetAutoScroll)
                    throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAutoScroll", ExceptionClassName));

                base.AutoScroll = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize {
            get { return base.AutoSize; }
            set {
                // Allowed only with a single scroll region, and then applied to the owner's
                // control rather than to the panel.
                if (this.Owner.HasMultipleScrollRegions)
                    throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAutoSize", ExceptionClassName));

                this.Owner.Control.AutoSize = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override AutoSizeMode AutoSizeMode {
            get { return base.AutoSizeMode; }
            set {
                if (this.Owner.HasMultipleScrollRegions) {
                    throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAutoSizeMode", ExceptionClassName));
                }

                // Forwards to the owner's AutoSizeMode rather than to the owner's control, unlike
                // AutoSize above.
                this.Owner.AutoSizeMode = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor {
            // Always reports the owner's color; the setter always throws, so the panel's own color
            // is set only through InternalSetBackColor.
            get { return this.Owner.Control.BackColor; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyBackColor", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage {
            get { return base.BackgroundImage; }
            set {
                base.BackgroundImage = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout {
            get { return base.BackgroundImageLayout; }
            set {
                base.BackgroundImageLayout = value;
            }
        }

        /// <inheritdoc/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ContextMenu ContextMenu {
            get { return base.ContextMenu; }
            set {
                base.ContextMenu = value;
            }
        }

        /// <inheritdoc/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ContextMenuStrip ContextMenuStrip {
            get { return base.ContextMenuStrip; }
            set {
                base.ContextMenuStrip = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Cursor Cursor {
            get { return base.Cursor; }
            set {
                base.Cursor = value;
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing) {

            // The lazily created scroll bar infos belong to this panel, so they are released here
            // and the fields are cleared.
            if (disposing) {
                if (this.horizontalScrollbarInfo != null) {
                    this.horizontalScrollbarInfo.Dispose();
                    this.horizontalScrollbarInfo = null;
                }
                if (this.verticalScrollbarInfo != null) {
                    this.verticalScrollbarInfo.Dispose();
                    this.verticalScrollbarInfo = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <inheritdoc />
        public override Size GetPreferredSize(Size proposedSize) {
            // Ignores the proposed size and reports the current size, so layout never resizes the
            // panel; InternalGetPreferredSize exposes the base calculation to the owner.
            return this.Size;
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MaximumSize {
            // Always reports no limit; the setter accepts only Size.Empty, as a silent no-op, so a
            // serialized or reset empty value does not fail.
            get { return Size.Empty; }
            set {
                if (value.IsEmpty)
                    return;

                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyMaximumSize", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize {
            // Same rule as MaximumSize: the getter is always empty and the setter allows only
            // Size.Empty.
            get { return Size.Empty; }
            set {
                if (value.IsEmpty)
                    return;

                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyMinimumSize", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override RightToLeft RightToLeft {
            get { return base.RightToLeft; }
            set {
                if (this.Owner.HasMultipleScrollRegions)
                    throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyRightToLeft", ExceptionClassName));

                // Applied to the owner's control; the getter still returns the panel's own base
                // value.
                this.Owner.Control.RightToLeft = value;
            }
        }

        /// <inheritdoc />
        protected override void SetClientSizeCore(int x, int y) {
            // WinForms routes ClientSize assignments through this method, so every ClientSize
            // assignment on the panel throws.
            throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyClientSize", ExceptionClassName));
        }

        #endregion

        #region Internal

        /// <summary>
        /// Returns null unless a derived panel reports full trust and the handle exists;
        /// IsFullTrust is false in this class. The info is created once, hooked to
        /// OnHorizontalScroll, and then re-initialized on each call while ShouldUpdateScrollInfo is
        /// true.
        /// </summary>
        internal Infragistics.Win.UltraWinScrollBar.ScrollBarInfo GetHorizontalScrollbarInfo() {
            if (!this.IsFullTrust)
                return null;

            if (!this.IsHandleCreated)
                return null;

            if (this.ShouldUpdateScrollInfo) {
                if (this.horizontalScrollbarInfo == null) {
                    this.horizontalScrollbarInfo = new AutoScrollBarInfo(this.Owner.Control, Orientation.Horizontal, null);
                    this.horizontalScrollbarInfo.Scroll += new ScrollEventHandler(this.OnHorizontalScroll);

                    // The owner's look is copied only when the info is first created; later
                    // changes reach it through OnScrollBarLookChanged.
                    if (Owner.HasScrollBarLook)
                        this.horizontalScrollbarInfo.ScrollBarLook = Owner.ScrollBarLook;
                }

                this.InitializeScrollInfo(false, this.horizontalScrollbarInfo);
            }

            return this.horizontalScrollbarInfo;
        }

        /// <summary>
        /// Vertical counterpart of GetHorizontalScrollbarInfo with the same null cases, lazy
        /// creation and per-call re-initialization.
        /// </summary>
        internal Infragistics.Win.UltraWinScrollBar.ScrollBarInfo GetVerticalScrollbarInfo() {
            if (!this.IsFullTrust)
                return null;

            if (!this.IsHandleCreated)
                return null;

            if (this.ShouldUpdateScrollInfo) {
                if (this.verticalScrollbarInfo == null) {
                    this.verticalScrollbarInfo = new AutoScrollBarInfo(this.Owner.Control, Orientation.Vertical, null);
                    this.verticalScrollbarInfo.Scroll += new ScrollEventHandler(this.OnVerticalScroll);

                    if (Owner.HasScrollBarLook)
                        this.verticalScrollbarInfo.ScrollBarLook = Owner.ScrollBarLook;
                }

                this.InitializeScrollInfo(true, this.verticalScrollbarInfo);
            }
            return this.verticalScrollbarInfo;
        }

        /// <summary>
        /// Empty hook that derived panels override to fill the info from their scroll state; the
        /// bool is true for the vertical bar.
        /// </summary>
        internal virtual void InitializeScrollInfo(bool vertical, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo) {
        }

        internal Size InternalGetPreferredSize(Size proposedSize) {
            return base.GetPreferredSize(proposedSize);
        }

        /// <summary>
        /// Writes the base flag directly, so it works in multi-region mode where the public setter
        /// would throw.
        /// </summary>
        internal void InternalSetAutoScroll(bool autoScrollValue) {
            if (base.AutoScroll == autoScrollValue)
                return;

            base.AutoScroll = autoScrollValue;
        }

        internal void InternalSetAutoScrollMargin(Size autoScrollMargin) {
            base.AutoScrollMargin = autoScrollMargin;
        }

        /// <summary>
        /// The WinForms AutoScrollMinSize setter also turns AutoScroll on, which reaches the
        /// overridden AutoScroll setter. The flag is raised so that call does not throw in
        /// multi-region mode, and the finally restores the previous value even if the base setter
        /// fails.
        /// </summary>
        internal void InternalSetAutoScrollMinSize(Size autoScrollMinSize) {
            if (base.AutoScrollMinSize == autoScrollMinSize)
                return;

            bool oldAllowSetAutoScroll = this.allowSetAutoScroll;

            try {
                this.allowSetAutoScroll = true;
                base.AutoScrollMinSize = autoScrollMinSize;
            } finally {
                this.allowSetAutoScroll = oldAllowSetAutoScroll;
            }
        }

        internal void InternalSetAutoSize(bool autoSize) {
            base.AutoSize = autoSize;
        }

        internal void InternalSetAutoSizeMode(AutoSizeMode autoSizeMode) {
            base.AutoSizeMode = autoSizeMode;
        }

        internal void InternalSetBackColor(Color color) {
            base.BackColor = color;
        }

        internal void InternalSetBounds(Rectangle bounds) {
            this.InternalSetBounds(bounds, BoundsSpecified.All);
        }

        /// <summary>
        /// Change detection happens before assignment, because comparing afterwards would always
        /// find the bounds equal.
        /// </summary>
        internal void InternalSetBounds(Rectangle bounds, BoundsSpecified specified) {
            bool boundsChanged = base.Bounds != bounds;

            // At run time the base Bounds is assigned directly; in design mode SetBounds is used
            // so the specified flags are passed along.
            if (!this.DesignMode)
                base.Bounds = bounds;
            else
                this.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height, specified);

            // Scroll bars are recalculated only when the bounds actually changed and a window
            // exists to adjust.
            if (boundsChanged && this.IsHandleCreated)
                this.AdjustFormScrollbars(this.AutoScroll);
        }

        internal void InternalSetLocation(Point location) {
            base.Location = location;
        }

        internal void InternalSetRightToLeft(RightToLeft rightToLeft) {
            base.RightToLeft = rightToLeft;
        }

        internal void InternalSetSize(Size size) {
            base.Size = size;
        }

        /// <summary>
        /// Pushes the owner's look only to infos that already exist. If the owner has no look,
        /// existing infos keep their previous one.
        /// </summary>
        internal void OnScrollBarLookChanged() {
            if (Owner.HasScrollBarLook) {
                if (this.horizontalScrollbarInfo != null)
                    this.horizontalScrollbarInfo.ScrollBarLook = this.Owner.ScrollBarLook;

                if (this.verticalScrollbarInfo != null)
                    this.verticalScrollbarInfo.ScrollBarLook = this.Owner.ScrollBarLook;
            }
        }

        /// <summary>
        /// Empty hook that derived panels override to apply a filtered scroll event to their
        /// content.
        /// </summary>
        internal virtual void UpdateScrollInfo(ScrollEventArgs e, bool vertical, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo) {
        }

        private void AdjustInfoForRightToLeftScrolling(bool vertical, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo, ref int newValue, ref ScrollEventType scrollType) {
            if (vertical || this.Owner.RightToLeft != RightToLeft.Yes)
                return;

            int minimum = scrollBarInfo.Minimum;
            int maxDragValue = scrollBarInfo.MaximumDragValue;

            int offset = newValue - minimum;
            offset = maxDragValue - offset;
            newValue = offset + minimum;

            switch (scrollType) {
                case ScrollEventType.SmallDecrement:
                    scrollType = ScrollEventType.SmallIncrement;
                    break;
                case ScrollEventType.SmallIncrement:
                    scrollType = ScrollEventType.SmallDecrement;
                    break;
                case ScrollEventType.LargeDecrement:
                    scrollType = ScrollEventType.LargeIncrement;
                    break;
                case ScrollEventType.LargeIncrement:
                    scrollType = ScrollEventType.LargeDecrement;
                    break;
                case ScrollEventType.ThumbPosition:
                case ScrollEventType.ThumbTrack:
                    break;
                case ScrollEventType.First:
                    scrollType = ScrollEventType.Last;
                    break;
                case ScrollEventType.Last:
                    scrollType = ScrollEventType.First;
                    break;
            }
        }

        #endregion

        #endregion

        #region Concept Of Tight Fit Restrictions

        #region Public

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AnchorStyles Anchor {
            // Members in this region use new, so the throwing setters apply only when called
            // through this type or a derived type. The owner's Internal* methods are the supported
            // way to place and size the panel.
            get { return base.Anchor; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAnchor", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size AutoScrollMargin {
            get { return base.AutoScrollMargin; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAutoScrollMargin", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size AutoScrollMinSize {
            get { return base.AutoScrollMinSize; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyAutoScrollMinSize", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle {
            // Always reports no border, whatever the base control holds.
            get { return BorderStyle.None; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyBorderStyle", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Rectangle Bounds {
            get { return base.Bounds; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyBounds", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockStyle Dock {
            // Always reports no docking, since the owner controls placement.
            get { return DockStyle.None; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyDock", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Enabled {
            get { return base.Enabled; }
            set {
                base.Enabled = value;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode {
            // Always reports Inherit, matching the value the constructor stores.
            get { return ImeMode.Inherit; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyImeMode", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Point Location {
            get { return base.Location; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyLocation", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Margin {
            get { return base.Margin; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyMargin", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Name {
            // Built from the owner and the panel suffix; for example, an owner named "ctl1" with
            // PanelName "Main" gives "ctl1.Main". The setter always throws.
            get { return this.owner.Name + "." + PanelName; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyName", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size Size {
            // Read-only here; the owner resizes the panel through InternalSetSize or
            // InternalSetBounds.
            get { return base.Size; }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int TabIndex {
            // Always reports zero, whatever the base control holds.
            get { return 0; }
            set {
                throw new InvalidOperationException(Shared.SR.GetString("AutoScrollContainerPanel_InvalidOperationException_CannotModifyTabIndex", ExceptionClassName));
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Visible {
            get { return base.Visible; }
            set {
                base.Visible = value;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Only stored here; setting and reading it is left to other code.
        /// </summary>
        internal bool DirtyOnNextScrollMessage {
            get { return this.dirtyOnNextScrollMessage; }
            set { this.dirtyOnNextScrollMessage = value; }
        }

        /// <summary>
        /// Exposes the protected HScroll flag of the base control to the owner.
        /// </summary>
        internal bool HScrollInternal {
            get { return this.HScroll; }
            set { this.HScroll = value; }
        }

        internal bool InitializingDesigner {
            get { return this.initializingDesigner; }
            set {
                this.initializingDesigner = value;
            }
        }

        /// <summary>
        /// Exposes the protected DesignMode value to the owner.
        /// </summary>
        internal bool InternalDesignMode {
            get {
                return this.DesignMode;
            }
        }

        /// <summary>
        /// Defaults to false, which makes both GetHorizontalScrollbarInfo and
        /// GetVerticalScrollbarInfo return null until a derived panel overrides it.
        /// </summary>
        internal virtual bool IsFullTrust {
            get {
                return false;
            }
        }

        /// <summary>
        /// With AutoScroll on, the protected HScroll flag maintained by auto-scrolling is used;
        /// otherwise the HorizontalScroll properties decide.
        /// </summary>
        internal virtual bool IsHorizontalScrollbarVisible {
            get {
                if (this.AutoScroll)
                    return this.HScroll;

                return this.HorizontalScroll.Visible;
            }
        }

        internal virtual bool IsVerticalScrollbarVisible {
            get {
                if (this.AutoScroll)
                    return this.VScroll;

                return this.VerticalScroll.Visible;
            }
        }

        internal IAutoScrollControl Owner {
            get { return this.owner; }
        }

        /// <summary>
        /// True only when a handle exists and AutoScroll is on; both conditions are needed before
        /// scroll bar adjustment can be intercepted.
        /// </summary>
        internal virtual bool ShouldInterceptAdjustFormScrollbars {
            get {
                // If handle has not been created, no point inteception the adjust form scroll bars.
                if (!this.IsHandleCreated)
                    return false;

                if (!this.AutoScroll)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Defaults to true, so the Get*ScrollbarInfo methods re-initialize the info on every call
        /// unless a derived panel turns this off.
        /// </summary>
        internal virtual bool ShouldUpdateScrollInfo {
            get { return true; }
        }

        internal bool VScrollInternal {
            get { return this.VScroll; }
            set { this.VScroll = value; }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Events that leave the value unchanged are dropped, except EndScroll and ThumbPosition,
        /// which always pass. For example, a SmallIncrement at the end of the range with OldValue
        /// 100 and NewValue 100 is ignored.
        /// </summary>
        private void OnHorizontalScroll(object sender, ScrollEventArgs e) {
            if (e.Type != ScrollEventType.EndScroll && e.Type != ScrollEventType.ThumbPosition && e.OldValue == e.NewValue)
                return;

            this.UpdateScrollInfo(e, false, this.horizontalScrollbarInfo);
        }

        /// <summary>
        /// Same filter as OnHorizontalScroll, passing the vertical info and true to
        /// UpdateScrollInfo.
        /// </summary>
        private void OnVerticalScroll(object sender, ScrollEventArgs e) {
            if (e.Type != ScrollEventType.EndScroll && e.Type != ScrollEventType.ThumbPosition && e.OldValue == e.NewValue)
                return;

            this.UpdateScrollInfo(e, true, this.verticalScrollbarInfo);
        }

        #endregion
    }

    /// <summary>
    /// Scroll bar info created by the panel's Get*ScrollbarInfo methods, with the owner's control
    /// as the owning control and no appearances collection.
    /// </summary>
    internal class AutoScrollBarInfo : Infragistics.Win.UltraWinScrollBar.ScrollBarInfo {
        public AutoScrollBarInfo(Control owningControl, Orientation orientation, AppearancesCollection appearances)
            : base(owningControl, orientation, appearances) {
        }

        #region InternalOnScroll
        /// <summary>
        /// Makes the protected OnScroll callable within the assembly, which raises Scroll and so
        /// reaches the panel's OnHorizontalScroll or OnVerticalScroll handler.
        /// </summary>
        internal void InternalOnScroll(System.Windows.Forms.ScrollEventArgs e) {
            this.OnScroll(e);
        }
        #endregion //InternalOnScroll
    }
}
