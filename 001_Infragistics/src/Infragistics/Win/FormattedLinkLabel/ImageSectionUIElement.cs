namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;

    /// <summary>
    /// The element of an image (an &lt;img&gt; node): it draws the node's image over its rect
    /// inside the node's border and padding.
    /// </summary>
    public class ImageSectionUIElement : SectionUIElement
    {
        /// <summary>
        /// Initializes a new <see cref="ImageSectionUIElement"/>
        /// </summary>
        /// <param name="parent">The parent of this <see cref="UIElement"/></param>
        public ImageSectionUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Draws the image of the node, scaled to the area inside the border and padding.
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

            if (rect.Width > 0 && rect.Height > 0)
                drawParams.Graphics.DrawImage(image, rect);
        }
    }
}
