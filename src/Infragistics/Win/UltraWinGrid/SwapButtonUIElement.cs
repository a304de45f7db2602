/*
 * Draws the swap dropdown glyph inside a column header and, when pressed, passes the header
 * element's rectangle to the header's OnClickSwapButton. Its border style is recomputed on every
 * read. It is sunken while the grid's swap dropdown is open for this same header or while a press
 * is being handled, raised while the mouse is over the element, and none otherwise. Mouse enter
 * and leave invalidate the element so that this border is read again on repaint. The back color,
 * image background and focus drawing overrides are left empty.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
namespace Infragistics.Win.UltraWinGrid
{
    public class SwapButtonUIElement : UIElement
    {
        public SwapButtonUIElement(UIElement parent)
            : base(parent)
        {
        }
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // With no header context, or no UltraGrid behind it, the grid lookup is skipped
                // and droppedDown keeps its last value.
                HeaderBase hb = (HeaderBase)this.Parent.GetContext(typeof(HeaderBase));
                UltraGrid grid = null;
                if (hb != null)
                    grid = hb.Band.Layout.Grid as UltraGrid;
                // This is true only when the shared swap dropdown is open and owned by this
                // header, so a dropdown open on another header does not sink this button.
                if (grid != null)
                    this.droppedDown = (grid.SwapDropDown as IValueList).IsDroppedDown && grid.SwapDropDown.Owner == hb;
                UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
                bool insidecontrol = false;
                // The screen mouse position is converted to the control's client coordinates
                // before the hit test.
                Point loc = this.Control.PointToClient(Control.MousePosition);
                if (this.PointInElement(loc))
                    insidecontrol = true;
                // The pressed or dropped-down state takes precedence over hover.
                if (this.droppedDown || this.inMouseDown)
                    borderStyle = UIElementBorderStyle.InsetSoft;
                else if (insidecontrol)
                    borderStyle = UIElementBorderStyle.RaisedSoft;
                return borderStyle;
            }
        }
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = drawParams.ElementDrawingRect;
            HeaderBase header = (HeaderBase)this.Parent.GetContext(typeof(HeaderBase));
            if (header == null)
                return;
            UltraGridBand band = header.Band;
            if (band == null)
                return;
            UltraGridLayout layout = band.Layout;
            if (layout == null)
                return;
            // The glyph fills the image rectangle and uses the fore color resolved for the
            // element's enabled state.
            Rectangle dropdownRect = GridDrawUtilities.GetImageRectForElement(ref drawParams, layout, true);
            Color color = drawParams.AppearanceData.GetForeColor(drawParams.Element.Enabled);
            GridDrawUtilities.DrawSwapDropdown(ref drawParams, dropdownRect, color);
        }
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
        }
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();
            this.Invalidate();
        }
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();
            this.Invalidate();
        }
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // This flag makes BorderStyle report InsetSoft while the click is handled, and the
            // finally block clears it even if the header's handler throws.
            this.inMouseDown = true;
            try
            {
                this.Invalidate(true);
                if (this.Enabled)
                {
                    HeaderBase header = (HeaderBase)this.Parent.GetContext(typeof(HeaderBase));
                    if (header == null)
                        return true;
                    UIElement headerElement = this.GetAncestor(typeof(HeaderUIElement));
                    if (headerElement != null)
                    {
                        Rectangle headerRect = headerElement.DrawingRect;
                        header.OnClickSwapButton(headerRect);
                    }
                }
                // This is cleared so no element captures the mouse for this press.
                captureMouseForElement = null;
            }
            finally
            {
                this.inMouseDown = false;
            }
            return true;
        }
        private bool droppedDown;
        private bool inMouseDown;
    }
}
