/*
 * Lays out the description area of a group-by row: an optional image, then a text element in the
 * space that remains. PositionChildElements passes its inner rectangle to PositionImageHelper.
 * That helper resolves the row's image appearance, builds or reuses an image element, scales and
 * aligns it, and with left or default alignment moves the rectangle's left edge past the image.
 * The text element then takes the adjusted rectangle. CalcImageSize runs the same helper without a
 * container, so it only measures. Appearance comes from the group-by row, and both background
 * drawing steps do nothing.
 */
using Infragistics.Shared;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Infragistics.Win;
namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Summary description for GroupByRowDescriptionUIElement.
    /// </summary>
    public class GroupByRowDescriptionUIElement : UIElement
    {
        internal GroupByRowDescriptionUIElement(UIElement parent)
            : base(parent) { }
        public UltraGridGroupByRow GroupByRow
        {
            // The row is not stored; it is read from the parent element's context each time, so it
            // follows whatever row the parent currently represents.
            get { return (UltraGridGroupByRow)this.Parent.GetContext(typeof(UltraGridGroupByRow), true); }
        }

        /// <summary>
        /// With no border, RectInsideBorders covers the whole element and becomes the full working
        /// area for layout.
        /// </summary>
        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

        /// <summary>
        /// Initializes appearance data.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            // The hot-tracking flag lets the row resolve its hot-tracked appearance while the row
            // is hot-tracked.
            this.GroupByRow.ResolveAppearance(ref appData, ref flags, GridUtils.IsGroupByRowHotTracking(this));
            // Set after resolution, so middle alignment overrides whatever the row resolved for
            // text.
            appData.TextVAlign = VAlign.Middle;
        }

        /// <summary>
        /// Returns size of image
        /// </summary>
        internal static System.Drawing.Size CalcImageSize(UltraGridGroupByRow row, int availableHeight)
        {
            // Only the height matters here; with a null container the helper skips the scrollbar
            // adjustment and element creation. Example: availableHeight 20 and a 40x32 image give
            // a ratio of 0.625, so the result is 25x20.
            System.Drawing.Rectangle workRect = System.Drawing.Rectangle.Empty;
            workRect.Height = availableHeight;

            return GroupByRowDescriptionUIElement.PositionImageHelper(row, ref workRect, null, null);
        }

        internal static System.Drawing.Size PositionImageHelper(UltraGridGroupByRow row, ref System.Drawing.Rectangle workRect, GroupByRowDescriptionUIElement containerElem, UIElementsCollection oldElements)
        {
            UltraGridLayout layout = row.Layout;

            AppearanceData appData = new AppearanceData();

            // Only the three image properties are requested, which keeps the resolution cheap.
            AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
            row.ResolveAppearance(ref appData, ref requestedProps, GridUtils.IsGroupByRowHotTracking(containerElem));

            // If no image is set, the result is Size.Empty and workRect is left unchanged.
            if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                // adjust working rect to account for scrollbars
                RowColRegionIntersectionUIElement riElem = containerElem != null
                    ? (RowColRegionIntersectionUIElement)containerElem.GetAncestor(typeof(RowColRegionIntersectionUIElement))
                    : null;

                // Width is reduced only when the work area runs past the right edge of the
                // intersection element and the row scroll region shows a scrollbar.
                if (riElem != null && workRect.Right > riElem.Rect.Right)
                {
                    RowScrollRegion rsr = riElem.RowScrollRegion;

                    if (rsr != null && !rsr.ScrollbarRect.IsEmpty)
                    {
                        // The layout's resolved scrollbar width is preferred; without a layout,
                        // the system width scaled for the control is used.
                        workRect.Width -= layout != null
                            ? layout.VerticalScrollBarWidthResolved
                            : ScaledSystemInformation.GetVerticalScrollBarWidth(riElem.Control);
                    }
                }

                System.Drawing.Size imageSize = System.Drawing.Size.Empty;
                UIElement imageElem = null;

                // This marker makes the image come from the grouped column's value in the first
                // regular row. That applies only when the column's editor is an image renderer,
                // and the layout's shared renderer draws it.
                if (appData.Image is UltraGridGroupByRow.UseCellDataAsImage)
                {
                    if (row.Column.Editor is Infragistics.Win.EmbeddableImageRenderer)
                    {
                        Infragistics.Win.EmbeddableImageRenderer imageRenderer = layout.GroupByRowImageRenderer;

                        // With no regular row, imageSize stays empty and nothing is added.
                        UltraGridRow firstRegularRow = row.FindFirstRegularRow();

                        if (firstRegularRow != null)
                        {
                            EmbeddableEditorOwnerBase ownerEditor = new ValueEmbeddableEditorOwner(firstRegularRow.GetCellValue(row.Column));
                            object editorValue = null;

                            // editorValue stays null because the value reaches the renderer
                            // through the owner.
                            imageSize = imageRenderer.GetSize(ownerEditor, editorValue, true, true, false);

                            if (imageSize.IsEmpty == false &&
                                containerElem != null)
                            {
                                // An embeddable element taken out of oldElements is offered for
                                // reuse, so it escapes the disposal at the end of
                                // PositionChildElements.
                                imageElem = imageRenderer.GetEmbeddableElement(containerElem, ownerEditor, editorValue,
                                    /*wrapInCustomUIElement*/ false,
                                    /*editMode*/ false,
                                    /*activated*/ false,
                                    /*focused*/ false,
                                    CellUIElementBase.FindEmbeddableUIElement(oldElements, /*removeElem*/ true));
                            }
                        }
                    }
                }
                else
                {
                    // The grid's image list is passed so the appearance image can be resolved
                    // through it.
                    Image img = appData.GetImage(layout.Grid.ImageList);

                    if (img != null)
                    {
                        imageSize = img.Size;

                        if (containerElem != null)
                        {
                            // An existing ImageUIElement is removed from the old children and
                            // reused, so the disposal later does not touch it.
                            ImageUIElement imgElem = (ImageUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                            if (imgElem == null)
                                imgElem = new ImageUIElement(containerElem, img);
                            else
                                imgElem.Image = img;

                            imgElem.Scaled = true;

                            imageElem = imgElem;
                        }
                    }
                }

                // If either dimension is zero, the method falls through to Size.Empty and adds no
                // element.
                if (imageSize.Width > 0 && imageSize.Height > 0)
                {
                    System.Drawing.Rectangle imageRect = new System.Drawing.Rectangle(workRect.Location, imageSize);

                    // Images taller than the area are scaled down and keep their aspect ratio;
                    // images are never scaled up.
                    if (imageRect.Height > workRect.Height)
                    {
                        double fRatio = workRect.Height / (double)imageRect.Height;

                        imageRect.Height = workRect.Height;
                        imageRect.Width = (int)(imageRect.Width * fRatio);
                    }

                    switch (appData.ImageHAlign)
                    {
                        case HAlign.Default:
                        case HAlign.Left:
                            {
                                // Example: workRect X=10 and Width=100 with a 25-wide image give
                                // w=27, so workRect becomes X=37 and Width=73, which leaves a
                                // 2-pixel gap before the text.
                                int w = 2 + imageRect.Right - workRect.X;
                                workRect.X = workRect.X + w;
                                workRect.Width = workRect.Width - w;

                                // left is the default
                                break;
                            }
                        case HAlign.Center:
                            // Centering leaves workRect unchanged, so the text rectangle still
                            // spans the full width.
                            imageRect.X = imageRect.X + ((workRect.Width - imageRect.Width) / 2);
                            break;
                        case HAlign.Right:
                            imageRect.X = workRect.Right - imageRect.Width;
                            workRect.Width = imageRect.Right - workRect.Left;
                            break;
                    }

                    switch (appData.ImageVAlign)
                    {
                        case VAlign.Default:
                        case VAlign.Middle:
                            // Example: area height 20 with a 16-high image gives an offset of 2.
                            // Top alignment keeps Y at the area's top.
                            imageRect.Y = imageRect.Y + (workRect.Height - imageRect.Height) / 2;
                            break;
                        case VAlign.Bottom:
                            imageRect.Y = workRect.Bottom - imageRect.Height;
                            break;
                    }

                    // Measuring calls have no container and stop here, placing nothing.
                    if (containerElem != null && imageElem != null)
                    {
                        imageElem.Rect = imageRect;
                        containerElem.ChildElements.Add(imageElem);
                    }

                    // This returns the scaled size, not the image's own size.
                    return imageRect.Size;
                }
            }

            return System.Drawing.Size.Empty;
        }

        protected override void PositionChildElements()
        {
            UltraGridGroupByRow groupByRow = this.GroupByRow;

            System.Drawing.Rectangle workRect = this.RectInsideBorders;

            UIElementsCollection oldElements = this.ChildElements;
            // Clearing the field makes the next ChildElements access yield a new collection.
            // Elements extracted from oldElements are reused and the rest are disposed below.
            this.childElementsCollection = null; // we'll take care of disposing the elements we're going to reuse

            // workRect is passed by reference; afterwards it excludes the image when the image is
            // left aligned.
            PositionImageHelper(groupByRow, ref workRect, this, oldElements);

            // now add the text element
            DependentTextUIElement txtElem = (DependentTextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DependentTextUIElement), true);

            // The provider is built on this element, so the text is supplied through it.
            if (txtElem == null)
                txtElem = new DependentTextUIElement(this, new GroupByRowDescriptionProvider(this));

            this.ChildElements.Add(txtElem);

            System.Drawing.Rectangle txtRect = workRect;
            txtElem.Rect = txtRect;

            // Only old elements that were not extracted for reuse remain here, so disposing them
            // leaves the reused image and text elements intact.
            oldElements.DisposeElements();
            oldElements.Clear();
        }

        /// <summary>
        /// Left empty so that the parent group-by row element's own background shows through.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // do nothing since we're part of the group by row element
        }

        /// <summary>
        /// Left empty for the same reason: the enclosing row element draws the background image.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // do nothing since we're part of the group by row element
        }
    }
}
