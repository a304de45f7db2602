/*
 * Shows each GradientStyle in the drop-down and the grid with a swatch of that gradient. The
 * swatch blends from the appearance's BackColor to BackColor2.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class GradientStyleEditor : AppearanceEnumStyleEditor
    {
        protected override Type EnumType
        {
            get { return typeof(GradientStyle); }
        }

        protected override void PaintEnum(Enum value, Rectangle rect, Graphics g)
        {
            GradientStyle style = (GradientStyle)value;
            // Default and None draw no swatch, leaving the item's plain background.
            if (style == GradientStyle.Default || style == GradientStyle.None)
            {
                return;
            }

            AppearanceData data = new AppearanceData();
            data.BackColor = BackColorResolved;
            data.BackColor2 = BackColor2Resolved;
            data.BackGradientStyle = style;
            // The same rectangle is passed as both areas, so the gradient fills exactly the
            // swatch.
            DrawUtility.DrawBackColor(null, g, ref data, rect, rect, true);
        }
    }
}
