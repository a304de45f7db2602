using System.Drawing;
using Infragistics.Win.UltraImageEditor;
using Xunit;

namespace JobManager.Tests.Win
{
    public class ColorHandlerTests
    {
        [Fact]
        public void PrimaryColoursHaveTheirHuesOnTheZeroTo255Circle()
        {
            Assert.Equal(0, ColorHandler.RGBtoHSV(new ColorHandler.RGB(255, 0, 0)).Hue);
            Assert.Equal(85, ColorHandler.RGBtoHSV(new ColorHandler.RGB(0, 255, 0)).Hue);
            Assert.Equal(171, ColorHandler.RGBtoHSV(new ColorHandler.RGB(0, 0, 255)).Hue);

            ColorHandler.HSV grey = ColorHandler.RGBtoHSV(new ColorHandler.RGB(128, 128, 128));
            Assert.Equal(0, grey.Saturation);
            Assert.Equal(128, grey.value);
        }

        [Fact]
        public void AColourGoesToHsvAndBackUnchanged()
        {
            foreach (Color c in new[] { Color.FromArgb(255, 0, 0), Color.FromArgb(12, 200, 99), Color.FromArgb(250, 128, 3), Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 255) })
            {
                ColorHandler.HSV hsv = ColorHandler.RGBtoHSV(new ColorHandler.RGB(c.R, c.G, c.B));
                Color back = ColorHandler.HSVtoColor(hsv);
                Assert.InRange(back.R, c.R - 3, c.R + 3);
                Assert.InRange(back.G, c.G - 3, c.G + 3);
                Assert.InRange(back.B, c.B - 3, c.B + 3);
            }
        }

        [Fact]
        public void LoweringTheValueDarkensTowardsBlack()
        {
            ColorHandler.HSV hsv = ColorHandler.RGBtoHSV(new ColorHandler.RGB(255, 0, 0));
            hsv.value = 128;
            Assert.Equal(Color.FromArgb(128, 0, 0).ToArgb(), ColorHandler.HSVtoColor(hsv).ToArgb());
            hsv.value = 0;
            Assert.Equal(Color.Black.ToArgb(), ColorHandler.HSVtoColor(hsv).ToArgb());
        }

        [Fact]
        public void TheBitmapMatrixHoldsEachPixelsArgbByRowAndColumn()
        {
            using (Bitmap bmp = new Bitmap(3, 2))
            {
                bmp.SetPixel(2, 1, Color.Red);
                bmp.SetPixel(0, 0, Color.Blue);
                int[,] m = UltraImageEditor.ConvertBitmapToIntMatrix(bmp);
                Assert.Equal(2, m.GetLength(0));
                Assert.Equal(3, m.GetLength(1));
                Assert.Equal(Color.Red.ToArgb(), m[1, 2]);
                Assert.Equal(Color.Blue.ToArgb(), m[0, 0]);
            }
        }
    }
}
