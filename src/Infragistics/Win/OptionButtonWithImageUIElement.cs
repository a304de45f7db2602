using System;

using Infragistics.Win;

using System.Windows.Forms;

using System.Drawing;

namespace  Infragistics.Win
{
    /// <summary>
    /// An UltraOptionSet override UIElement that can have both an image and text.
    /// </summary>
    public class OptionButtonWithImageUIElement : OptionButtonUIElement
    {
        /// <summary>
        /// Created lazily by the ImageElement getter, so this field stays null until an image or
        /// layout first asks for it; OnDispose disposes it and nulls it.
        /// </summary>
        private ImageUIElement imageElement;
        private System.Drawing.ContentAlignment imageAlign = System.Drawing.ContentAlignment.MiddleLeft;

        /// <summary>
        /// When false, the text element is shrunk and shifted to make room for the image; when
        /// true, the image is drawn over the text rectangle and the text keeps its full size.
        /// </summary>
        private bool positionImageInsideTextRect;

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        /// <param name="parent"></param>
        public OptionButtonWithImageUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="positionImageInsideTextRect"></param>
        public OptionButtonWithImageUIElement(UIElement parent, bool positionImageInsideTextRect)
            : base(parent)
        {
            this.PositionImageInsideTextRect = positionImageInsideTextRect;
        }

        /// <summary>
        /// Cleans up any instanse specific resources.
        /// </summary>
        protected override void OnDispose()
        {
            // The image element is only created on demand, so it may never have existed; disposing
            // a null element would throw.
            if (this.imageElement != null)
            {
                this.imageElement.Dispose();
                this.imageElement = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Called to position all child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // always start by clearing the child collection
            this.ChildElements.Clear();

            // call the base class to get the elements in our
            // child elements collection first
            base.PositionChildElements();

            // HasImage goes through ImageElement, so this check alone creates the image element
            // even for items without an image.
            if (this.HasImage)
            {
                // note: might not be the actual rect since it can be changed if its not
                // big enough to fit in the rect
                System.Drawing.Rectangle rectAligned = this.GetImageRectAligned();

                // The text rectangle is taken from the base layout above, so this adjustment must
                // run after base.PositionChildElements or it would be overwritten.
                if (!this.PositionImageInsideTextRect)
                    if (this.HasTextElement)
                    {
                        Rectangle textRect = textElement.Rect;
                        Rectangle imageRect = this.ImageElement.Rect;

                        // Only the image height is removed for top and bottom alignment; the text
                        // keeps its full width and shares the rows left over.
                        if (this.ImageAlign == ContentAlignment.BottomCenter || this.ImageAlign == ContentAlignment.BottomRight || this.ImageAlign == ContentAlignment.BottomLeft)
                            textRect.Height -= imageRect.Height; // text goes on top
                        else if (this.ImageAlign == ContentAlignment.TopCenter || this.ImageAlign == ContentAlignment.TopRight || this.ImageAlign == ContentAlignment.TopLeft)
                        {
                            // With the image on top, the text loses the image height and moves
                            // down by it. For example, a text rect at Y 10 with height 30 and a 16
                            // pixel image becomes Y 26 with height 14.
                            textRect.Height -= imageRect.Height; // text is on bottom
                            textRect.Y += imageRect.Height;
                        }
                        else if (this.ImageAlign == ContentAlignment.MiddleLeft || this.ImageAlign == ContentAlignment.MiddleRight)
                        {
                            // The text loses the image width; with the image on the left it also
                            // moves right by it, with the image on the right it keeps its X.
                            textRect.Width -= imageRect.Width;
                            if (this.ImageAlign == ContentAlignment.MiddleLeft)
                                textRect.X += imageRect.Width;
                        }

                        textElement.Rect = textRect;
                    }

                // The clamp uses the whole inner area of the button, not the text rectangle that
                // GetImageRectAligned measured against.
                Rectangle rectInside = this.RectInsideBorders;

                // make sure its not outside of the visible area (this can happen if the image is
                // bigger than our rect.
                if (rectAligned.X < rectInside.X)
                    rectAligned.X = rectInside.X;
                // Moving X or Y in keeps the size, so an image larger than the area is then cut at
                // the right or bottom by the two checks that follow.
                if (rectAligned.Y < rectInside.Y)
                    rectAligned.Y = rectInside.Y;
                if (rectAligned.Right > rectInside.Right)
                    rectAligned.Width -= rectAligned.Right - rectInside.Right;
                if (rectAligned.Bottom > rectInside.Bottom)
                    rectAligned.Height -= rectAligned.Bottom - rectInside.Bottom;

                // The clamped size replaces the natural image size set in InternalSetImage;
                // InternalSetImage resets it the next time the image is assigned.
                this.ImageElement.Rect = rectAligned;

                // insert the image at the beginning
                this.ChildElements.Insert(0, this.ImageElement);
            }
        }

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.ImageUIElement"/> used to display the image on the OptionButton
        /// </summary>
        public ImageUIElement ImageElement
        {
            get
            {
                // The image element is created on first use and parented to this element, with no
                // image yet.
                if (this.imageElement == null)
                    this.imageElement = new ImageUIElement(this, null);

                return this.imageElement;
            }
        }

        private bool HasImage
        {
            get
            {
                // Reading this creates the image element as a side effect.
                return this.ImageElement.Image != null;
            }
        }

        /// <summary>
        /// textElement is filled in by the base layout, so this is only true after
        /// base.PositionChildElements has run.
        /// </summary>
        private bool HasTextElement { get { return this.textElement != null; } }


        /// <summary>
        /// Specifies if the image element should be positioned within the same rectangle 
        /// as the text element, false by default meaning it won't share the same rectangle.
        /// </summary>
        /// 
        public bool PositionImageInsideTextRect
        {
            get { return this.positionImageInsideTextRect; }
            set { this.positionImageInsideTextRect = value; }
        }

        /// <summary>
        /// Returns or sets the image displayed on the OptionButton
        /// </summary>
        public Image Image
        {
            get
            {
                return this.ImageElement.Image;
            }

            set
            {
                // Changing the image changes the layout, so the child elements are marked dirty to
                // be placed again.
                this.InternalSetImage(value);
                this.DirtyChildElements();
            }
        }

        internal void InternalSetImage(Image image)
        {
            this.ImageElement.Image = image;

            if (this.HasImage)
            {
                // Only the size matters here; the location is worked out again by
                // GetImageRectAligned during layout.
                this.ImageElement.Rect = new Rectangle(new System.Drawing.Point(0, 0), this.ImageElement.Image.Size);
            }
            else
                this.ImageElement.Rect = new Rectangle();  // clear out the rectangle
        }

        /// <summary>
        /// Returns or sets the alignment to be used to position the image within the UIElement.
        /// </summary>
        public ContentAlignment ImageAlign
        {
            get { return this.imageAlign; }
            set
            {
                // The layout is marked dirty only when the value really changes, so setting the
                // same alignment every layout pass does not trigger more layout.
                if (value != this.imageAlign)
                {
                    this.imageAlign = value;
                    this.DirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Calculates the rectangle to use for the image, based on the size of the image and alignment type.
        /// </summary>
        private Rectangle GetImageRectAligned()
        {
            // we will return a rect with the same size as the image, but
            // the location will be determined by the alignment.
            Rectangle imageRect = this.ImageElement.Rect;

            // Integer division rounds down, so for odd sizes a centered image sits one pixel to
            // the right or below true center. For example, a 15 pixel image in a 100 pixel wide
            // area starting at 0 gets X 50 - 7 = 43.
            int halfImageWidth = imageRect.Width / 2;
            int halfImageHeight = imageRect.Height / 2;

            Rectangle rtVal = imageRect;

            // just use the inner rect for the alignment calculations
            Rectangle rectInside;
            // The image is aligned inside the text rectangle when there is one, so the result
            // depends on the text rect set by the base layout and before any shrinking done by
            // PositionChildElements.
            if (this.HasTextElement)
            {
                rectInside = this.textElement.Rect;
            }
            else
            {
                rectInside = this.RectInsideBorders;
            }

            int midPointX = rectInside.Left + (rectInside.Width / 2);
            int midPointY = rectInside.Top + (rectInside.Height / 2);

            // Values not listed here leave the rectangle at its current location.
            switch (this.ImageAlign)
            {
                case ContentAlignment.TopLeft:
                    rtVal.X = rectInside.X;
                    rtVal.Y = rectInside.Y;
                    break;

                case ContentAlignment.TopCenter:
                    rtVal.X = midPointX - halfImageWidth;
                    rtVal.Y = rectInside.Y;
                    break;

                case ContentAlignment.TopRight:
                    rtVal.X = rectInside.Right - imageRect.Width;
                    rtVal.Y = rectInside.Y;
                    break;

                case ContentAlignment.MiddleLeft:
                    rtVal.X = rectInside.X;
                    rtVal.Y = midPointY - halfImageHeight;
                    break;

                case ContentAlignment.MiddleCenter:
                    rtVal.X = midPointX - halfImageWidth;
                    rtVal.Y = midPointY - halfImageHeight;
                    break;

                case ContentAlignment.MiddleRight:
                    rtVal.X = rectInside.Right - imageRect.Width;
                    rtVal.Y = midPointY - halfImageHeight;
                    break;

                case ContentAlignment.BottomLeft:
                    rtVal.X = rectInside.X;
                    rtVal.Y = rectInside.Bottom - imageRect.Height;
                    break;

                case ContentAlignment.BottomCenter:
                    rtVal.X = midPointX - halfImageWidth;
                    rtVal.Y = rectInside.Bottom - imageRect.Height;
                    break;

                case ContentAlignment.BottomRight:
                    rtVal.X = rectInside.Right - imageRect.Width;
                    rtVal.Y = rectInside.Bottom - imageRect.Height;
                    break;
            }

            return rtVal;
        }

        /// <summary>
        /// Returns the preferred size the button should be resized to within the specified constraints.
        /// </summary>
        /// <param name="sizeFont">Font used to measure the text</param>
        /// <param name="g">Graphics context</param>
        public Size GetPreferredSize(Font sizeFont, Graphics g)
        {


            return this.GetPreferredSize(sizeFont, false, g);
        }

        /// <summary>
        /// Returns the preferred size the button should be resized to within the specified constraints.
        /// </summary>
        /// <param name="sizeFont">Font used to measure the text</param>
        /// <param name="includeImageHeight">If true and there is an image the result's Height will include the image height.</param>
        /// <param name="g">Graphics context</param>
        public Size GetPreferredSize(Font sizeFont, bool includeImageHeight, Graphics g)
        {
            // includeImageHeight is not passed on; the image height is always included here.
            Size optionButtonSize = UIElementDrawParams.GetGlyphSize(GlyphType.RadioButton, this);
            return GetPreferredSize(this.Text, sizeFont, g, this.Image, true, optionButtonSize, this.TextIndentation, null, null, this);
        }

        /// <summary>
        /// Returns the preferred size the button should be resized to within the specified constraints.
        /// </summary>
        /// <param name="sizeFont">Font used to measure the text</param>
        /// <param name="includeImageHeight">If true and there is an image the result's Height will include the image height.</param>
        /// <param name="g">Graphics context</param>
        /// <param name="maxColumnWidth">The maxiumum number of pixels to be used in calculating the width of this element.</param>
        /// <param name="minColumnWidth">The minimum number of pixels to be used in calculating the width of this element.</param>
        public Size GetPreferredSize(Font sizeFont, bool includeImageHeight, Graphics g, int maxColumnWidth, int minColumnWidth)
        {
            // As with the two-argument overload, the image height is always included whatever
            // includeImageHeight says.
            Size optionButtonSize = UIElementDrawParams.GetGlyphSize(GlyphType.RadioButton, this);

            return GetPreferredSizeHelper(this.Text, sizeFont, g, this.Image, true, optionButtonSize, this.TextIndentation, maxColumnWidth, minColumnWidth, null, null, this);
        }

        /// <summary>
        /// Returns the preferred size the button should be resized to within the specified constraints.
        /// </summary>
        /// <param name="text">The text for the item</param>
        /// <param name="sizeFont">Font used to measure the text</param>
        /// <param name="g">Graphics context</param>
        /// <param name="image">The image for the item</param>
        /// <param name="includeImageHeight">If true and there is an image the result's Height will include the image height.</param>
        /// <param name="optionButtonSize">The size of the control's glyph.</param>
        /// <param name="textIndentation">The amount of indentation</param>
        /// <param name="owner">The control.</param>
        /// <param name="ownerContext">The context in which the control resides.</param>
        /// <param name="elem">The ui element to check for touch metric setting.</param>
        /// <returns>The preferred size of the item.</returns>
        internal static Size GetPreferredSize(string text, Font sizeFont, Graphics g, Image image, bool includeImageHeight, Size optionButtonSize,
            int textIndentation, EmbeddableEditorOwnerBase owner, object ownerContext, UIElement elem)
        {
            // Zero for both column widths selects the single-line measuring path in the helper.
            return GetPreferredSizeHelper(text, sizeFont, g, image, includeImageHeight, optionButtonSize, textIndentation, 0, 0, owner, ownerContext, elem);
        }

        /// <summary>
        /// Two paths: with no column limits, the text is measured on one line; with a limit, it is
        /// measured wrapped to the width left after the glyph, image, padding and indentation. A
        /// null Graphics gives Size.Empty on either path.
        /// </summary>
        internal static Size GetPreferredSizeHelper(string text, Font sizeFont, Graphics g, Image image, bool includeImageHeight, Size optionButtonSize,
            int textIndentation, int maxColumnWidth, int minColumnWidth, EmbeddableEditorOwnerBase owner, object ownerContext, UIElement elem)
        {
            StringFormat stringFormat = null;
            Size textSize = Size.Empty;

            Size size = Size.Empty;

            // When a column limit is set, this block is skipped, so the text is measured only
            // once, wrapped, further down.
            if (maxColumnWidth == 0 && minColumnWidth == 0)
            {
                try
                {
                    if (g == null)
                        return Size.Empty;

                    // NoWrap makes the measured width the full one-line width of the text.
                    stringFormat = new StringFormat(StringFormatFlags.NoWrap);

                    textSize = Size.Ceiling(DrawUtility.MeasureString(g, text, sizeFont, new PointF(0, 0), stringFormat,
                        owner == null ? DrawUtility.GetGdiDrawStringFlags(elem) : DrawUtility.GetGdiDrawStringFlags(owner, ownerContext)));
                }
                finally
                {
                    if (stringFormat != null)
                        stringFormat.Dispose();
                }

                size = textSize;
            }

            if (image != null)
            {
                // When the height is included, the text height already in size is replaced by the
                // larger of text and image. The width always counts the image.
                if (includeImageHeight)
                    size.Height = Math.Max(textSize.Height, image.Size.Height);

                size.Width += image.Size.Width;
            }

            // The row is never shorter than the radio glyph, even with empty text.
            size.Height = Math.Max(size.Height, optionButtonSize.Height);
            // in addition to the text and image we also need to add the 
            // width of the radio button glyph
            //
            size.Width += optionButtonSize.Width;

            // add a little extra
            size.Width += 4;

            size.Width += textIndentation;


            // The larger of the two limits is the target width. For example, with min 80 and max
            // 150 the target is 150.
            if (0 < maxColumnWidth || 0 < minColumnWidth)
            {
                int width = minColumnWidth;
                if (minColumnWidth < maxColumnWidth)
                    width = maxColumnWidth;

                try
                {
                    if (g == null)
                        return Size.Empty;

                    stringFormat = new StringFormat();

                    // The text gets what is left of the target after glyph, image, padding and
                    // indent, and never less than 1 pixel so the measure has a width to wrap to.
                    // For example, 150 - 40 gives 110 pixels for the text.
                    int size2 = Math.Max(width - size.Width, 1);
                    textSize = Size.Ceiling(DrawUtility.MeasureString(g, text, sizeFont, size2,
                        owner == null ? DrawUtility.GetGdiDrawStringFlags(elem) : DrawUtility.GetGdiDrawStringFlags(owner, ownerContext)));

                    size.Height = Math.Max(textSize.Height, size.Height);

                    size.Width = size.Width + textSize.Width;
                    // Only the minimum is enforced here; a long unbreakable word can still make
                    // the width go past the maximum.
                    if (0 < minColumnWidth && size.Width < minColumnWidth)
                        size.Width = minColumnWidth;
                }
                finally
                {
                    if (stringFormat != null)
                        stringFormat.Dispose();
                }
            }

            // Touch metrics only make the element larger, never smaller.
            if (elem != null && elem.AreTouchMetricsEnabled)
            {
                // The owner's control is used first; the element's own control is used when there
                // is no owner or it returns null.
                Control control = (owner == null ? null : owner.GetControl(ownerContext)) ?? elem.Control;
                Size sizeTouch = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(control, Infragistics.Win.Touch.TouchElementSizes.InfrequentUse);

                size.Height = Math.Max(size.Height, sizeTouch.Height);
                size.Width = Math.Max(size.Width, sizeTouch.Width);
            }

            return size;
        }
    }
}
