namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// The element of an image (an &lt;img&gt; node): it draws the node's image over its rect
    /// inside the node's border and padding, with a shadow below and right of it when the node
    /// asks for one.
    /// </summary>
    public class ImageSectionUIElement : SectionUIElement
    {
        /// <summary>The depth of an image's shadow, in pixels.</summary>
        internal const int ShadowDepth = 4;

        /// <summary>
        /// Initializes a new <see cref="ImageSectionUIElement"/>
        /// </summary>
        /// <param name="parent">The parent of this <see cref="UIElement"/></param>
        public ImageSectionUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Draws the image of the node, scaled to the area inside the border and padding (less the
        /// shadow's depth when it has a shadow).
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            NodeImage node = this.Node as NodeImage;
            Image image = node != null ? node.Image : null;
            if (image == null)
                return;

            Rectangle rect = this.RectInsideBorders;
            StyleInfo.MarginsInfo padding = node.PaddingResolved;
            if (padding != null)
                StyleInfo.MarginsInfo.Adjust(ref rect, padding, false);

            bool shadow = DefaultableBoolean.True == node.Shadow;
            if (shadow)
            {
                rect.Width -= ShadowDepth;
                rect.Height -= ShadowDepth;
            }

            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (shadow)
            {
                Rectangle shadowRect = rect;
                shadowRect.Offset(ShadowDepth, ShadowDepth);

                using (SolidBrush brush = new SolidBrush(SystemColors.ControlDark))
                    drawParams.Graphics.FillRectangle(brush, shadowRect);
            }

            drawParams.Graphics.DrawImage(image, rect);
        }
    }
}
