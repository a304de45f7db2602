/*
 * Holds the display and behavior settings of a print preview control: zoom, the page grid, scroll
 * bars, panning, focus and five appearances that are created only when needed. Most setters ignore
 * an assignment of the current value, validate enums or ranges, store the value and raise a change
 * notification keyed by a property id. Each appearance holder and the scroll bar look subscribe to
 * SubObjectPropChangeHandler when they are created. OnSubObjectPropChanged maps a changed
 * sub-object back to its property id and forwards the change. The defaults for zoom, zoom mode,
 * focus and page number style come from the owning control, while the other defaults are fixed
 * enum values or zero. ShouldSerialize compares against those defaults, Reset restores them, and
 * OnDispose unhooks and releases the holders.
 */
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinScrollBar;
using System;
using System.ComponentModel;

namespace Infragistics.Win.Printing
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object into its child properties
    /// instead of showing it as one value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PreviewSettings : SubObjectBase
    {
        /// <summary>
        /// Holder for the control-wide appearance. It stays null until the Appearance getter or
        /// setter creates it. Changes to this appearance also resync the control's back color.
        /// </summary>
        private AppearanceHolder appearanceHolder;

        /// <summary>
        /// Holder for the page appearance, created lazily by PageAppearance.
        /// </summary>
        private AppearanceHolder pageAppearanceHolder;

        /// <summary>
        /// Holder for the page number appearance, created lazily by PageNumberAppearance.
        /// </summary>
        private AppearanceHolder pageNumberAppearanceHolder;

        /// <summary>
        /// Holder for the current page's appearance, created lazily by CurrentPageAppearance.
        /// </summary>
        private AppearanceHolder currentPageAppearanceHolder;

        /// <summary>
        /// Holder for the current page's number appearance, created lazily by
        /// CurrentPageNumberAppearance.
        /// </summary>
        private AppearanceHolder currentPageNumberAppearanceHolder;

        private UIElementBorderStyle borderStyle;

        private const int ColumnCountDefault = 0;

        private const int RowCountDefault = 0;

        /// <summary>
        /// Number of page columns. It is never negative, and zero is the default that
        /// ShouldSerialize and Reset use.
        /// </summary>
        private int columns;

        /// <summary>
        /// Number of page rows, kept under the same rule as columns.
        /// </summary>
        private int rows;

        private const MousePanning MousePanningDefault = MousePanning.Default;

        private MousePanning mousePanning;

        private PageNumberDisplayStyle pageNumberDisplayStyle;

        private ScrollBarDisplayStyle showVerticalScrollBar;

        private ScrollBarDisplayStyle showHorizontalScrollBar;

        private ScrollBarLook scrollBarLook;

        private ScrollMode scrollMode;

        private ScrollTipStyle scrollTipStyle;

        private ZoomMode zoomMode;

        /// <summary>
        /// Zoom as last assigned. It is clamped by the control when one is attached at assignment
        /// time, and clamped again on every read.
        /// </summary>
        private double zoom;

        private bool acceptsFocus;

        /// <summary>
        /// Owning preview control, set once by the constructor. It supplies the defaults, zoom
        /// clamping, back color sync and element invalidation.
        /// </summary>
        private UltraPrintPreviewControlBase control;

        /// <summary>
        /// Passes the integer value to VerifyIsValidEnum before storing it, so validation happens
        /// only when the value actually changes.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_PreviewSettings_P_ZoomMode")]
        public ZoomMode ZoomMode
        {
            get
            {
                return this.zoomMode;
            }
            set
            {
                // Returning early keeps repeated assignments of the same mode from raising a
                // change notification.
                if (this.zoomMode == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ZoomMode), (int)value);
                this.zoomMode = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ZoomMode);
            }
        }

        /// <summary>
        /// The getter always routes the stored value through the control's EnsureZoomIsInRange, so
        /// the result follows the control's current limits. The setter compares the incoming value
        /// with the stored field, not with the clamped reading. It then stores the value, clamps it
        /// when a control is attached, and notifies.
        /// </summary>
        [LocalizedDescription("LD_PreviewSettings_P_Zoom")]
        [LocalizedCategory("LC_Appearance")]
        public double Zoom
        {
            get
            {
                return this.control.EnsureZoomIsInRange(this.zoom);
            }
            set
            {
                if (this.zoom == value)
                {
                    return;
                }
                this.zoom = value;
                if (this.control != null)
                {
                    this.zoom = this.control.EnsureZoomIsInRange(this.zoom);
                }
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Zoom);
            }
        }

        /// <summary>
        /// Negative values throw ArgumentOutOfRangeException. The equality test runs first, so the
        /// message is built only for a real change.
        /// </summary>
        [DefaultValue(0)]
        [LocalizedDescription("LD_PreviewSettings_P_Columns")]
        [LocalizedCategory("LC_Layout")]
        public int Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
                if (this.columns == value)
                {
                    return;
                }
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, string.Format("The '{0}' property must be at least '{1}'.", "Columns", 0));
                }
                this.columns = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Columns);
            }
        }

        /// <summary>
        /// Same rules as Columns: a negative value throws, and the current value is ignored without
        /// notification.
        /// </summary>
        [DefaultValue(0)]
        [LocalizedDescription("LD_PreviewSettings_P_Rows")]
        [LocalizedCategory("LC_Layout")]
        public int Rows
        {
            get
            {
                return this.rows;
            }
            set
            {
                if (this.rows == value)
                {
                    return;
                }
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, string.Format("The '{0}' property must be at least '{1}'.", "Rows", 0));
                }
                this.rows = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Rows);
            }
        }

        /// <summary>
        /// Raw style as assigned. It may be the Default member, which
        /// PageNumberDisplayStyleResolved turns into a concrete style.
        /// </summary>
        [LocalizedDescription("LD_PreviewSettings_P_PageNumberDisplayStyle")]
        [LocalizedCategory("LC_Appearance")]
        public PageNumberDisplayStyle PageNumberDisplayStyle
        {
            get
            {
                return this.pageNumberDisplayStyle;
            }
            set
            {
                if (this.pageNumberDisplayStyle == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(PageNumberDisplayStyle), (int)value);
                this.pageNumberDisplayStyle = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageNumberDisplayStyle);
            }
        }

        /// <summary>
        /// Border drawn around the preview area. The Default member is the value that
        /// ShouldSerialize and Reset treat as unset.
        /// </summary>
        [DefaultValue(UIElementBorderStyle.Default)]
        [LocalizedDescription("LD_PreviewSettings_P_BorderStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                if (value == this.borderStyle)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(UIElementBorderStyle), (int)value);
                this.borderStyle = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.BorderStyle);
            }
        }

        /// <summary>
        /// This property is read-only. The getter creates a new look when none exists or the old
        /// one has been disposed, and subscribes it so nested changes reach OnSubObjectPropChanged.
        /// Content serialization makes the designer write the look's inner properties rather than
        /// replace the object.
        /// </summary>
        [LocalizedDescription("LD_PreviewSettings_P_ScrollBarLook")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ScrollBarLook ScrollBarLook
        {
            get
            {
                if (this.scrollBarLook == null || this.scrollBarLook.Disposed)
                {
                    this.scrollBarLook = new PreviewSettings.PreviewScrollBarLook();
                    this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.scrollBarLook;
            }
        }

        /// <summary>
        /// Automatic is the default that ShouldSerialize and Reset use. Other values are checked
        /// with VerifyIsValidEnum before storing.
        /// </summary>
        [DefaultValue(ScrollBarDisplayStyle.Automatic)]
        [LocalizedDescription("LD_PreviewSettings_P_ShowHorizontalScrollBar")]
        [LocalizedCategory("LC_Appearance")]
        public ScrollBarDisplayStyle ShowHorizontalScrollBar
        {
            get
            {
                return this.showHorizontalScrollBar;
            }
            set
            {
                if (this.showHorizontalScrollBar == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ScrollBarDisplayStyle), (int)value);
                this.showHorizontalScrollBar = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ShowHorizontalScrollBar);
            }
        }

        /// <summary>
        /// Same pattern as ShowHorizontalScrollBar, for the vertical bar.
        /// </summary>
        [DefaultValue(ScrollBarDisplayStyle.Automatic)]
        [LocalizedDescription("LD_PreviewSettings_P_ShowVerticalScrollBar")]
        [LocalizedCategory("LC_Appearance")]
        public ScrollBarDisplayStyle ShowVerticalScrollBar
        {
            get
            {
                return this.showVerticalScrollBar;
            }
            set
            {
                if (this.showVerticalScrollBar == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ScrollBarDisplayStyle), (int)value);
                this.showVerticalScrollBar = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ShowVerticalScrollBar);
            }
        }

        /// <summary>
        /// The getter creates the holder on first read. The setter hands the value to
        /// SetAppearanceHolder, then calls the control's SyncBackColor because this appearance
        /// feeds the control's back color. It raises the notification even when SetAppearanceHolder
        /// makes no change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PreviewSettings_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref this.appearanceHolder);
                }
                return this.appearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder(ref this.appearanceHolder, value);
                if (this.control != null)
                {
                    this.control.SyncBackColor();
                }
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Appearance);
            }
        }

        /// <summary>
        /// True only when a holder exists and reports an appearance. Reset and
        /// OnSubObjectPropChanged use it so they never create a holder just to inspect it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Same lazy holder pattern as Appearance, but without the back color sync.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PreviewSettings_P_PageAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase PageAppearance
        {
            get
            {
                if (this.pageAppearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref this.pageAppearanceHolder);
                }
                return this.pageAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder(ref this.pageAppearanceHolder, value);
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageAppearance);
            }
        }

        /// <summary>
        /// Tests for a page appearance without creating its holder.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPageAppearance
        {
            get
            {
                return this.pageAppearanceHolder != null && this.pageAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Lazily created appearance for page numbers. Setting it always raises
        /// PageNumberAppearance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PreviewSettings_P_PageNumberAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase PageNumberAppearance
        {
            get
            {
                if (this.pageNumberAppearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref this.pageNumberAppearanceHolder);
                }
                return this.pageNumberAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder(ref this.pageNumberAppearanceHolder, value);
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageNumberAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPageNumberAppearance
        {
            get
            {
                return this.pageNumberAppearanceHolder != null && this.pageNumberAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Lazily created appearance for the current page. Setting it always raises
        /// CurrentPageAppearance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PreviewSettings_P_CurrentPageAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CurrentPageAppearance
        {
            get
            {
                if (this.currentPageAppearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref this.currentPageAppearanceHolder);
                }
                return this.currentPageAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder(ref this.currentPageAppearanceHolder, value);
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCurrentPageAppearance
        {
            get
            {
                return this.currentPageAppearanceHolder != null && this.currentPageAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Lazily created appearance for the current page's number. Setting it always raises
        /// CurrentPageNumberAppearance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PreviewSettings_P_CurrentPageNumberAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CurrentPageNumberAppearance
        {
            get
            {
                if (this.currentPageNumberAppearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref this.currentPageNumberAppearanceHolder);
                }
                return this.currentPageNumberAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder(ref this.currentPageNumberAppearanceHolder, value);
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageNumberAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCurrentPageNumberAppearance
        {
            get
            {
                return this.currentPageNumberAppearanceHolder != null && this.currentPageNumberAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Default comes from the control. Because it is a bool, no validation is needed beyond the
        /// equality check.
        /// </summary>
        [LocalizedDescription("LD_PreviewSettings_P_AcceptsFocus")]
        [LocalizedCategory("LC_Behavior")]
        public bool AcceptsFocus
        {
            get
            {
                return this.acceptsFocus;
            }
            set
            {
                if (this.acceptsFocus == value)
                {
                    return;
                }
                this.acceptsFocus = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.AcceptsFocus);
            }
        }

        /// <summary>
        /// Checked with VerifyIsValidEnum before storing. The Default member is the unset value.
        /// </summary>
        [DefaultValue(ScrollMode.Default)]
        [LocalizedDescription("LD_PreviewSettings_P_ScrollMode")]
        [LocalizedCategory("LC_Behavior")]
        public ScrollMode ScrollMode
        {
            get
            {
                return this.scrollMode;
            }
            set
            {
                if (this.scrollMode == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ScrollMode), (int)value);
                this.scrollMode = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ScrollMode);
            }
        }

        /// <summary>
        /// Checked with VerifyIsValidEnum before storing. The Default member is the unset value.
        /// </summary>
        [DefaultValue(ScrollTipStyle.Default)]
        [LocalizedDescription("LD_PreviewSettings_P_ScrollTipStyle")]
        [LocalizedCategory("LC_Behavior")]
        public ScrollTipStyle ScrollTipStyle
        {
            get
            {
                return this.scrollTipStyle;
            }
            set
            {
                if (this.scrollTipStyle == value)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(ScrollTipStyle), (int)value);
                this.scrollTipStyle = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ScrollTipStyle);
            }
        }

        /// <summary>
        /// Checked with VerifyIsValidEnum before storing. It matches the MousePanningDefault
        /// constant.
        /// </summary>
        [DefaultValue(MousePanning.Default)]
        [LocalizedDescription("LD_PreviewSettings_P_MousePanning")]
        [LocalizedCategory("LC_Behavior")]
        public MousePanning MousePanning
        {
            get
            {
                return this.mousePanning;
            }
            set
            {
                if (value == this.mousePanning)
                {
                    return;
                }
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(MousePanning), (int)value);
                this.mousePanning = value;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.MousePanning);
            }
        }

        /// <summary>
        /// First looks for a value cached per control by StyleUtils. On a miss, it passes the
        /// assigned style, the Default member and the control's default to CachePropertyValue,
        /// which stores and returns the result, so later reads hit the cache. The cast expects the
        /// cached object to be a PageNumberDisplayStyle.
        /// </summary>
        internal PageNumberDisplayStyle PageNumberDisplayStyleResolved
        {
            get
            {
                object obj;
                if (!StyleUtils.GetCachedPropertyVal(this.control, StyleUtils.CachedProperty.PageNumberDisplayStyle, out obj))
                {
                    obj = StyleUtils.CachePropertyValue(this.control, StyleUtils.CachedProperty.PageNumberDisplayStyle, this.PageNumberDisplayStyle, PageNumberDisplayStyle.Default, this.control.DefaultPageNumberDisplayStyle);
                }
                return (PageNumberDisplayStyle)obj;
            }
        }

        /// <summary>
        /// previewControl must not be null, because it is read at once. Only zoom, zoom mode, focus
        /// and page number style take control-specific defaults; the other fields keep their type
        /// defaults.
        /// </summary>
        internal PreviewSettings(UltraPrintPreviewControlBase previewControl)
        {
            this.control = previewControl;
            this.zoom = previewControl.DefaultZoom;
            this.zoomMode = previewControl.DefaultZoomMode;
            this.acceptsFocus = previewControl.DefaultAcceptsFocus;
            this.pageNumberDisplayStyle = previewControl.DefaultPageNumberDisplayStyle;
        }

        /// <summary>
        /// Compares against the control's default rather than a constant, because the default
        /// depends on the owning control. The designer pairs this method with ResetZoomMode by
        /// name.
        /// </summary>
        protected virtual bool ShouldSerializeZoomMode()
        {
            return this.zoomMode != this.control.DefaultZoomMode;
        }

        /// <summary>
        /// Writes the field directly, so no change notification is raised here.
        /// </summary>
        public virtual void ResetZoomMode()
        {
            this.zoomMode = this.control.DefaultZoomMode;
        }

        /// <summary>
        /// Uses the clamped getter, so a stored zoom that clamps to the default counts as
        /// unchanged.
        /// </summary>
        protected virtual bool ShouldSerializeZoom()
        {
            return this.Zoom != this.control.DefaultZoom;
        }

        /// <summary>
        /// Goes through the setter, so the default is clamped and a notification is raised if the
        /// value changes.
        /// </summary>
        public virtual void ResetZoom()
        {
            this.Zoom = this.control.DefaultZoom;
        }

        /// <summary>
        /// Compares the raw style, not the resolved one, so an explicit Default differs from a
        /// control default that is not Default.
        /// </summary>
        protected virtual bool ShouldSerializePageNumberDisplayStyle()
        {
            return this.PageNumberDisplayStyle != this.control.DefaultPageNumberDisplayStyle;
        }

        public virtual void ResetPageNumberDisplayStyle()
        {
            this.PageNumberDisplayStyle = this.control.DefaultPageNumberDisplayStyle;
        }

        /// <summary>
        /// Reads the field rather than the property, so checking never creates a scroll bar look.
        /// </summary>
        protected bool ShouldSerializeScrollBarLook()
        {
            return this.scrollBarLook != null && this.scrollBarLook.ShouldSerialize();
        }

        /// <summary>
        /// Does nothing when the look was never created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarLook()
        {
            if (this.scrollBarLook != null)
            {
                this.scrollBarLook.Reset();
            }
        }

        protected bool ShouldSerializeAppearance()
        {
            return this.appearanceHolder != null && this.appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Acts only when an appearance exists, so resetting an unused appearance neither creates a
        /// holder nor notifies. Elements are invalidated before the holder is reset.
        /// </summary>
        public void ResetAppearance()
        {
            if (this.HasAppearance)
            {
                this.control.InvalidateElements();
                this.appearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Appearance);
            }
        }

        protected bool ShouldSerializePageAppearance()
        {
            return this.pageAppearanceHolder != null && this.pageAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Same guarded reset as ResetAppearance, for the page appearance.
        /// </summary>
        public void ResetPageAppearance()
        {
            if (this.HasPageAppearance)
            {
                this.control.InvalidateElements();
                this.pageAppearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageAppearance);
            }
        }

        protected bool ShouldSerializePageNumberAppearance()
        {
            return this.pageNumberAppearanceHolder != null && this.pageNumberAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Same guarded reset, for the page number appearance.
        /// </summary>
        public void ResetPageNumberAppearance()
        {
            if (this.HasPageNumberAppearance)
            {
                this.control.InvalidateElements();
                this.pageNumberAppearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageNumberAppearance);
            }
        }

        protected bool ShouldSerializeCurrentPageAppearance()
        {
            return this.currentPageAppearanceHolder != null && this.currentPageAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Same guarded reset, for the current page appearance.
        /// </summary>
        public void ResetCurrentPageAppearance()
        {
            if (this.HasCurrentPageAppearance)
            {
                this.control.InvalidateElements();
                this.currentPageAppearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageAppearance);
            }
        }

        protected bool ShouldSerializeCurrentPageNumberAppearance()
        {
            return this.currentPageNumberAppearanceHolder != null && this.currentPageNumberAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Same guarded reset, for the current page's number appearance.
        /// </summary>
        public void ResetCurrentPageNumberAppearance()
        {
            if (this.HasCurrentPageNumberAppearance)
            {
                this.control.InvalidateElements();
                this.currentPageNumberAppearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageNumberAppearance);
            }
        }

        /// <summary>
        /// Compares through the property against the control's default.
        /// </summary>
        protected virtual bool ShouldSerializeAcceptsFocus()
        {
            return this.AcceptsFocus != this.control.DefaultAcceptsFocus;
        }

        /// <summary>
        /// Uses the setter, so a change from the default raises AcceptsFocus.
        /// </summary>
        public virtual void ResetAcceptsFocus()
        {
            this.AcceptsFocus = this.control.DefaultAcceptsFocus;
        }

        /// <summary>
        /// Takes the field by ref so one helper can fill any of the five holder fields. Subscribing
        /// here means every holder is wired to SubObjectPropChangeHandler from creation. It does
        /// nothing if the holder already exists.
        /// </summary>
        private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
        {
            if (appearanceHolder == null)
            {
                appearanceHolder = new AppearanceHolder();
                appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Assigns when there is no holder, the holder has no appearance, or the new value differs.
        /// For example, with appearance A held, setting A again is skipped, while setting B assigns
        /// B. A missing holder is created first.
        /// </summary>
        private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value)
        {
            if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance)
            {
                if (appearanceHolder == null)
                {
                    this.CreateAppearanceHolder(ref appearanceHolder);
                }
                appearanceHolder.Appearance = value;
            }
        }

        /// <summary>
        /// Unsubscribing before Reset means any change that Reset raises no longer reaches this
        /// object. The caller's field is then cleared so a later getter creates a fresh holder.
        /// </summary>
        private void DisposeAppearanceHolder(ref AppearanceHolder appearanceHolder)
        {
            if (appearanceHolder != null)
            {
                appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                appearanceHolder.Reset();
                appearanceHolder = null;
            }
        }

        /// <summary>
        /// Releases all five appearance holders, then unhooks and disposes the scroll bar look and
        /// clears it, before the base cleanup runs.
        /// </summary>
        protected override void OnDispose()
        {
            this.DisposeAppearanceHolder(ref this.appearanceHolder);
            this.DisposeAppearanceHolder(ref this.pageAppearanceHolder);
            this.DisposeAppearanceHolder(ref this.pageNumberAppearanceHolder);
            this.DisposeAppearanceHolder(ref this.currentPageAppearanceHolder);
            this.DisposeAppearanceHolder(ref this.currentPageNumberAppearanceHolder);
            if (this.scrollBarLook != null)
            {
                this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.scrollBarLook.Dispose();
                this.scrollBarLook = null;
            }
            base.OnDispose();
        }

        /// <summary>
        /// Matches the change source against each holder's RootAppearance in turn, and the first
        /// match wins. The Has checks keep unused holders from being created. The main appearance
        /// also resyncs the back color. Scroll bar look changes are forwarded without invalidating
        /// elements. Anything unmatched goes to the base class. Passing propChangeInfo along chains
        /// the nested change into the outgoing notification.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            if (this.HasAppearance && this.appearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.control.SyncBackColor();
                this.control.InvalidateElements();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Appearance, propChangeInfo);
                return;
            }
            if (this.HasPageAppearance && this.pageAppearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.control.InvalidateElements();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageAppearance, propChangeInfo);
                return;
            }
            if (this.HasPageNumberAppearance && this.pageNumberAppearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.control.InvalidateElements();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PageNumberAppearance, propChangeInfo);
                return;
            }
            if (this.HasCurrentPageAppearance && this.currentPageAppearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.control.InvalidateElements();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageAppearance, propChangeInfo);
                return;
            }
            if (this.HasCurrentPageNumberAppearance && this.currentPageNumberAppearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.control.InvalidateElements();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.CurrentPageNumberAppearance, propChangeInfo);
                return;
            }
            if (this.scrollBarLook == propChangeInfo.Source)
            {
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.ScrollBarLook, propChangeInfo);
                return;
            }
            base.OnSubObjectPropChanged(propChangeInfo);
        }

        /// <summary>
        /// True when any setting differs from its default. Fixed-default fields are compared
        /// directly, while control-dependent ones, Tag and the sub-objects use their
        /// ShouldSerialize methods, none of which create missing holders.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return this.borderStyle != UIElementBorderStyle.Default || this.columns != 0 || this.rows != 0 || this.mousePanning != MousePanning.Default || this.showVerticalScrollBar != ScrollBarDisplayStyle.Automatic || this.showHorizontalScrollBar != ScrollBarDisplayStyle.Automatic || this.scrollMode != ScrollMode.Default || this.scrollTipStyle != ScrollTipStyle.Default || this.ShouldSerializePageNumberDisplayStyle() || this.ShouldSerializeZoomMode() || this.ShouldSerializeAcceptsFocus() || this.ShouldSerializeTag() || this.ShouldSerializeZoom() || this.ShouldSerializeAppearance() || this.ShouldSerializePageAppearance() || this.ShouldSerializePageNumberAppearance() || this.ShouldSerializeCurrentPageAppearance() || this.ShouldSerializeCurrentPageNumberAppearance() || this.ShouldSerializeScrollBarLook();
        }

        /// <summary>
        /// The Reset methods run first and may each notify and invalidate. The remaining fields are
        /// then written directly, so those changes raise no notification.
        /// </summary>
        internal void Reset()
        {
            this.ResetAppearance();
            this.ResetPageAppearance();
            this.ResetPageNumberAppearance();
            this.ResetScrollBarLook();
            this.ResetTag();
            this.ResetZoom();
            this.ResetZoomMode();
            this.ResetAcceptsFocus();
            this.ResetPageNumberDisplayStyle();
            this.ResetCurrentPageAppearance();
            this.ResetCurrentPageNumberAppearance();
            this.borderStyle = UIElementBorderStyle.Default;
            this.columns = 0;
            this.rows = 0;
            this.mousePanning = MousePanning.Default;
            this.showVerticalScrollBar = ScrollBarDisplayStyle.Automatic;
            this.showHorizontalScrollBar = ScrollBarDisplayStyle.Automatic;
            this.scrollMode = ScrollMode.Default;
            this.scrollTipStyle = ScrollTipStyle.Default;
        }

        /// <summary>
        /// Returns an empty string, so a property grid shows no text beside the expandable node.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Private subclass created only by the ScrollBarLook getter. It adds the expandable
        /// converter and returns an empty string from ToString, for the same display reason as the
        /// outer class.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        private class PreviewScrollBarLook : ScrollBarLook
        {
            public override string ToString()
            {
                return string.Empty;
            }
        }
    }
}
