namespace Infragistics.Win.FormattedLinkLabel
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The element of a horizontal rule (an &lt;hr&gt; node): an etched line across its rect.
    /// </summary>
    public class HRUIElement : SectionUIElement
    {
        /// <summary>
        /// Initializes a new <see cref="HRUIElement"/>
        /// </summary>
        /// <param name="parent">The parent of this <see cref="UIElement"/></param>
        public HRUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Draws the rule through the middle of the rect.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = this.RectInsideBorders;
            if (rect.Width <= 0)
                return;

            Rectangle line = new Rectangle(rect.Left, rect.Top + (rect.Height - 2) / 2, rect.Width, 2);
            ControlPaint.DrawBorder3D(drawParams.Graphics, line, Border3DStyle.Etched, Border3DSide.Top);
        }
    }
}
