/*
 * Shows each BackHatchStyle in the drop-down and the grid with a swatch of that hatch. The swatch
 * is drawn with the appearance's two back colors.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class BackHatchStyleEditor : AppearanceEnumStyleEditor
    {
        protected override Type EnumType
        {
            get { return typeof(BackHatchStyle); }
        }

        protected override void PaintEnum(Enum value, Rectangle rect, Graphics g)
        {
            BackHatchStyle style = (BackHatchStyle)value;
            // Default and None draw no swatch, leaving the item's plain background.
            if (style == BackHatchStyle.Default || style == BackHatchStyle.None)
            {
                return;
            }

            AppearanceData data = new AppearanceData();
            data.BackColor = BackColorResolved;
            data.BackColor2 = BackColor2Resolved;
            data.BackHatchStyle = style;
            // The same rectangle is passed as both areas, so the hatch fills exactly the swatch.
            DrawUtility.DrawBackColor(null, g, ref data, rect, rect, true);
        }
    }
}
