/*
 * Describes one printable region of an UltraPrintDocument page, with its appearance, border style
 * and sides, margins and padding, and paints its background and border onto a Graphics. Margins,
 * padding and the appearance holder are created lazily, and once created this section subscribes
 * to their changes so OnSubObjectPropChanged can relay them under the document's property ids.
 * GetSectionArea removes margins, then borders, then padding from a rectangle, while PrintSection
 * removes only margins before painting. Serialization writes only non-default values, and change
 * handlers are reattached after deserialization because the deserializing constructor does not
 * hook them.
 */
using System;
using System.Drawing;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using Infragistics.Win.Printing;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Utils = Infragistics.Shared.Serialization.Utils;
namespace Infragistics.Win.Printing
{
    /// <summary>
    /// Shown as expandable in property grids. Only the public constructor sets document, so a
    /// deserialized section has none; for that reason every use of Document is null-guarded.
    /// </summary>
    [Serializable()]
    [global::System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
    public class PageSection : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback
    {
        private UIElementBorderStyle borderStyle;
        /// <summary>
        /// All is the unchanged value: ShouldSerialize and GetObjectData write BorderSides only
        /// when it differs from All.
        /// </summary>
        private Border3DSide borderSides = Border3DSide.All;
        /// <summary>
        /// Stays null until Appearance is read or assigned; HasAppearance reports false while it is
        /// null.
        /// </summary>
        private AppearanceHolder appearanceHolder = null;
        private Margins padding = null;
        private Margins margins = null;
        private UltraPrintDocument document = null;
        /// <summary>
        /// Rejects a null document, so sections built this way always have an owner.
        /// </summary>
        public PageSection(UltraPrintDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            this.document = document;
        }
        /// <summary>
        /// Reads entries by name and ignores names it does not know. Fields absent from the stream
        /// keep their initial values, so BorderSides stays All. Sub-object change handlers are
        /// attached later, in IDeserializationCallback.OnDeserialization.
        /// </summary>
        protected PageSection(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator infoenum = info.GetEnumerator();
            while (infoenum.MoveNext())
            {
                SerializationEntry entry = infoenum.Current;
                switch (entry.Name)
                {
                    case "Margins":
                        this.margins = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), null);
                        break;
                    case "Padding":
                        this.padding = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), null);
                        break;
                    case "BorderSides":
                        this.borderSides = (Border3DSide)Utils.DeserializeProperty(entry, typeof(Border3DSide), this.borderSides);
                        break;
                    case "BorderStyle":
                        this.borderStyle = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyle);
                        break;
                    case PageSection.TagSerializationName:
                        this.DeserializeTag(entry);
                        break;
                    case "Appearance":
                        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
                        break;
                }
            }
        }
        /// <summary>
        /// Reading this property creates the holder, so even a read allocates; test HasAppearance
        /// to avoid that. Setting it always raises an Appearance change, even when
        /// SetAppearanceHolder skipped an identical value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_PageSection_P_Appearance")]
        public AppearanceBase Appearance { get { if (this.appearanceHolder == null) this.CreateAppearanceHolder(ref this.appearanceHolder); return this.appearanceHolder.Appearance; } set { this.SetAppearanceHolder(ref this.appearanceHolder, value); this.NotifyPropChange(UltraPrintDocumentPropertyIds.Appearance); } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance { get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; } }
        protected bool ShouldSerializeAppearance() { return this.appearanceHolder != null && this.appearanceHolder.ShouldSerialize(); }
        /// <summary>
        /// Raises the change only when there was an appearance to reset.
        /// </summary>
        public void ResetAppearance() { if(this.HasAppearance){ this.appearanceHolder.Reset(); this.NotifyPropChange(UltraPrintDocumentPropertyIds.Appearance); } }
        /// <summary>
        /// An unchanged value returns early. Otherwise the document's
        /// VerifyPageSectionSizeChangeSupported runs before the field is written, so if it throws,
        /// the old style remains. The border changes the inner area computed by GetSectionArea.
        /// </summary>
        [DefaultValue(UIElementBorderStyle.Default)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_PageSection_P_BorderStyle")]
        public UIElementBorderStyle BorderStyle { get { return this.borderStyle; } set { if (value == this.borderStyle) return; this.Document?.VerifyPageSectionSizeChangeSupported(); this.borderStyle = value; this.NotifyPropChange(UltraPrintDocumentPropertyIds.BorderStyle); } }
        /// <summary>
        /// Same guard as BorderStyle: an early return when unchanged, then document verification
        /// before the write.
        /// </summary>
        [DefaultValue(Border3DSide.All)]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_PageSection_P_BorderSides")]
        public Border3DSide BorderSides { get { return this.borderSides; } set { if (value == this.borderSides) return; this.Document?.VerifyPageSectionSizeChangeSupported(); this.borderSides = value; this.NotifyPropChange(UltraPrintDocumentPropertyIds.BorderSides); } }
        /// <summary>
        /// Created on first read with zero on all sides and subscribed to, so edits made through
        /// the returned object reach OnSubObjectPropChanged. There is no setter; values are changed
        /// in place.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_PageSection_P_Padding")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins Padding { get { if (this.padding == null) { this.padding = new Margins(0, 0, 0, 0, false); this.padding.SubObjectPropChanged += this.SubObjectPropChangeHandler; } return this.padding; } }
        /// <summary>
        /// Becomes true as soon as Padding has been read, even if every value is zero.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPadding { get { return this.padding != null; } }
        protected bool ShouldSerializePadding() { return this.padding != null && this.padding.ShouldSerialize(); }
        /// <summary>
        /// Resets the existing object instead of discarding it, which keeps its subscription
        /// intact.
        /// </summary>
        public void ResetPadding() { if (this.padding != null) this.padding.Reset(); }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraPrintDocument Document { get { return this.document; } }
        /// <summary>
        /// Follows the same lazy, subscribed pattern as Padding. Margins form the outermost layer
        /// removed by both PrintSection and GetSectionArea.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_PageSection_P_Margins")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins Margins { get { if (this.margins == null) { this.margins = new Margins(0, 0, 0, 0, false); this.margins.SubObjectPropChanged += this.SubObjectPropChangeHandler; } return this.margins; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasMargins { get { return this.margins != null; } }
        protected bool ShouldSerializeMargins() { return this.margins != null && this.margins.ShouldSerialize(); }
        public void ResetMargins() { if (this.margins != null) this.margins.Reset(); }
        /// <summary>
        /// Takes the field by ref so creation and subscription happen in one place; it does nothing
        /// if a holder already exists.
        /// </summary>
        private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder) { if (appearanceHolder == null) { appearanceHolder = new AppearanceHolder(); appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler; } }
        /// <summary>
        /// Skips the assignment only when a holder exists, already has an appearance, and that
        /// appearance is the same object as value. In every other case it creates the holder if
        /// needed and assigns value.
        /// </summary>
        private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value) { if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance) { if (appearanceHolder == null) this.CreateAppearanceHolder(ref appearanceHolder); appearanceHolder.Appearance = value; } }
        /// <summary>
        /// Maps the source of a nested change to one of this section's property ids. Appearance is
        /// matched against RootAppearance, while padding and margins are matched by reference. For
        /// padding and margins, VerifyPageSectionSizeChangeSupported runs first, so an exception
        /// there stops the relay. Any unmatched source goes to the base class.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Appearance, propChangeInfo);
                return;
            }
            if ((propChangeInfo.Source == this.padding))
            {
                this.Document?.VerifyPageSectionSizeChangeSupported();
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Padding, propChangeInfo);
                return;
            }
            if ((propChangeInfo.Source == this.margins))
            {
                this.Document?.VerifyPageSectionSizeChangeSupported();
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Margins, propChangeInfo);
                return;
            }
            base.OnSubObjectPropChanged(propChangeInfo);
        }
        /// <summary>
        /// Removes margins before painting, so the margin area is left unpainted. Padding is not
        /// applied here; it only narrows the area returned by GetSectionArea. The helper's returned
        /// inner rectangle is discarded.
        /// </summary>
        public virtual void PrintSection(Graphics g, Rectangle sectionRect, Rectangle clientRect)
        {
            // Passes null when there is no appearance, so the helper builds an empty
            // AppearanceData instead of creating a holder.
            AppearanceBase appearance = this.HasAppearance ? this.Appearance : null;
            if (this.margins != null) sectionRect = this.margins.AdjustRect(sectionRect, false);
            _ = this.PrintBackgroundHelper(appearance, g, sectionRect, clientRect);
        }
        /// <summary>
        /// Paints the back color, then the border, then the background image, and returns the
        /// rectangle inside the border. The back color covers the whole workRect, but the image is
        /// drawn after workRect has been shrunk by the border. Without a document it draws nothing
        /// and returns workRect unchanged.
        /// </summary>
        private Rectangle PrintBackgroundHelper(AppearanceBase appearance, Graphics g, Rectangle workRect, Rectangle parentClientRect)
        {
            if (this.Document == null)
                return workRect;
            AppearanceData appData = appearance?.Data ?? new AppearanceData();
            AlphaBlendMode alphaBlendMode = AlphaBlendMode.Disabled;
            if ((appData.HasPropertyBeenSet(AppearancePropFlags.BackColor)))
            {
                // For client, form or container alignment, the alignment is switched to Element
                // and parentClientRect is passed where the other branch passes workRect. Any other
                // alignment uses workRect for both rectangles.
                switch (appData.BackGradientAlignment)
                {
                    case GradientAlignment.Client:
                    case GradientAlignment.Form:
                    case GradientAlignment.Container:
                        appData.BackGradientAlignment = GradientAlignment.Element;
                        DrawUtility.DrawBackColor(null, g, ref appData, parentClientRect, workRect, true, alphaBlendMode, this.Document.PrintColorStyle);
                        break;
                    default:
                        appData.BackGradientAlignment = GradientAlignment.Element;
                        DrawUtility.DrawBackColor(null, g, ref appData, workRect, workRect, true, alphaBlendMode, this.Document.PrintColorStyle);
                        break;
                }
            }
            // Default and None draw no border. Unset border colors fall back to WindowFrame and
            // Control. The rectangle then shrinks by the border widths: for example, widths of 1
            // on every side turn a 100x50 rectangle at (10,10) into 98x48 at (11,11).
            if ((this.borderStyle != UIElementBorderStyle.Default && this.borderStyle != UIElementBorderStyle.None))
            {
                if (!appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    appData.BorderColor = SystemColors.WindowFrame;
                if (!appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                    appData.BorderColor3DBase = SystemColors.Control;
                UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(this.borderStyle, this.borderSides, null);
                DrawUtility.DrawBorders(g, this.borderStyle, this.borderSides, ref appData, alphaBlendMode, workRect, workRect, this.Document.PrintColorStyle);
                workRect.X += widths.Left;
                workRect.Width -= (widths.Left + widths.Right);
                workRect.Y += widths.Top;
                workRect.Height -= (widths.Top + widths.Bottom);
            }
            // Mirrors the back-color branch: the origin becomes Relative, and form, container or
            // client origins pass parentClientRect in place of the shrunk workRect.
            if ((appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackground)))
            {
                switch (appData.ImageBackgroundOrigin)
                {
                    case ImageBackgroundOrigin.Form:
                    case ImageBackgroundOrigin.Container:
                    case ImageBackgroundOrigin.Client:
                        appData.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
                        DrawUtility.DrawImageBackground(g, ref appData, alphaBlendMode, workRect, null, parentClientRect, null, this.Document.PrintColorStyle, true);
                        break;
                    default:
                        appData.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
                        DrawUtility.DrawImageBackground(g, ref appData, alphaBlendMode, workRect, null, workRect, null, this.Document.PrintColorStyle, true);
                        break;
                }
            }
            return workRect;
        }
        /// <summary>
        /// True when any value differs from its default, which matches the set of values
        /// GetObjectData writes.
        /// </summary>
        public virtual bool ShouldSerialize() { return this.borderSides != Border3DSide.All || this.borderStyle != UIElementBorderStyle.Default || this.ShouldSerializeAppearance() || this.ShouldSerializePadding() || this.ShouldSerializeMargins() || this.ShouldSerializeTag(); }
        /// <summary>
        /// Goes through the property setters, so a border that is already at its default returns
        /// early. Otherwise the setter calls VerifyPageSectionSizeChangeSupported and raises a
        /// change.
        /// </summary>
        public virtual void Reset()
        {
            this.BorderSides = Border3DSide.All;
            this.BorderStyle = UIElementBorderStyle.Default;
            this.ResetAppearance();
            this.ResetPadding();
            this.ResetMargins();
            this.ResetTag();
        }
        public override string ToString() { return "Page Section"; }
        /// <summary>
        /// Each area is nested inside the previous one: Whole, then WithinMargins, then
        /// WithinBorders, then, for any other value, the area inside the padding. A border is
        /// removed only if its style is not None or Default and at least one side is set. For
        /// example, an 180x80 rectangle inside the margins with border widths of 1 becomes 178x78
        /// before the padding is removed.
        /// </summary>
        internal Rectangle GetSectionArea(Rectangle sectionRect, PageSectionArea area)
        {
            if (area == PageSectionArea.Whole)
                return sectionRect;
            if (this.margins != null)
                sectionRect = this.margins.AdjustRect(sectionRect, false);
            if (area == PageSectionArea.WithinMargins)
                return sectionRect;
            if ((this.borderStyle != UIElementBorderStyle.None && this.borderStyle != UIElementBorderStyle.Default && this.borderSides != 0))
            {
                UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(this.borderStyle, this.borderSides, null);
                sectionRect.X += widths.Left;
                sectionRect.Width -= (widths.Left + widths.Right);
                sectionRect.Y += widths.Top;
                sectionRect.Height -= (widths.Top + widths.Bottom);
            }
            if (area == PageSectionArea.WithinBorders)
                return sectionRect;
            if (this.padding != null)
                sectionRect = this.padding.AdjustRect(sectionRect, false);
            return sectionRect;
        }
        /// <summary>
        /// Merges this section's appearance first and the document's second, each call taking the
        /// same requestedProps by ref.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.HasAppearance)
                this.Appearance.MergeData(ref appearance, ref requestedProps);
            if ((this.Document != null && this.Document.HasAppearance))
                this.Document.Appearance.MergeData(ref appearance, ref requestedProps);
        }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { /* no-op */ }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeMargins())
                Utils.SerializeProperty(info, "Margins", this.Margins);
            if (this.ShouldSerializePadding())
                Utils.SerializeProperty(info, "Padding", this.Padding);
            if (this.BorderSides != Border3DSide.All)
                Utils.SerializeObjectProperty(info, "BorderSides", this.BorderSides);
            if (this.BorderStyle != UIElementBorderStyle.Default)
                Utils.SerializeObjectProperty(info, "BorderStyle", this.BorderStyle);
            if (this.ShouldSerializeAppearance())
                Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
            if (this.ShouldSerializeTag())
                this.SerializeTag(info);
            this.GetObjectData(info, context);
        }
        /// <summary>
        /// Hook for subclasses; it runs after the handlers have been reattached.
        /// </summary>
        protected virtual void OnDeserialization(object sender) { /* no-op */ }
        /// <summary>
        /// Subscribes to each sub-object the stream recreated, then lets subclasses finish.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.appearanceHolder != null)
                this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            if (this.margins != null)
                this.margins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            if (this.padding != null)
                this.padding.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            this.OnDeserialization(sender);
        }
        /// <summary>
        /// Resets first, so a null source leaves the section at its defaults. Existing sub-objects
        /// are reset and reused rather than replaced, and one is created only when either side has
        /// one. The copies run through the Padding and Margins setters, which raise notifications,
        /// but the border fields and tag are assigned directly, which bypasses verification and
        /// change events.
        /// </summary>
        public virtual void InitializeFrom(PageSection source)
        {
            this.Reset();
            if (source == null) return;
            if (this.HasAppearance || source.HasAppearance)
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                if (source.HasAppearance)
                    this.appearanceHolder.InitializeFrom(source.appearanceHolder);
                else
                    this.appearanceHolder.Reset();
            }
            if ((this.HasPadding || source.HasPadding))
            {
                this.Padding.Reset();
                if (source.HasPadding)
                {
                    this.Padding.Left = source.Padding.Left;
                    this.Padding.Top = source.Padding.Top;
                    this.Padding.Right = source.Padding.Right;
                    this.Padding.Bottom = source.Padding.Bottom;
                    this.Padding.Tag = source.Padding.Tag;
                }
            }
            if ((this.HasMargins || source.HasMargins))
            {
                this.Margins.Reset();
                if (source.HasMargins)
                {
                    this.Margins.Left = source.Margins.Left;
                    this.Margins.Top = source.Margins.Top;
                    this.Margins.Right = source.Margins.Right;
                    this.Margins.Bottom = source.Margins.Bottom;
                    this.Margins.Tag = source.Margins.Tag;
                }
            }
            this.borderSides = source.borderSides;
            this.borderStyle = source.borderStyle;
            this.tagValue = source.tagValue;
        }
        /// <summary>
        /// Unsubscribes, resets and releases the appearance holder before the base class disposes.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.appearanceHolder != null)
            {
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearanceHolder.Reset();
                this.appearanceHolder = null;
            }
            base.OnDispose();
        }
    }
}
