using System.Drawing;
using System.Linq;
using Valsalor.ImageViewer;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The TIFF compare viewer's image (VALSALOR/ImageViewer): a drawing held at halving scales down to a side of
    /// 1000 pixels, and the zoomed view drawn from the level of its zoom.
    /// </summary>
    public class TiffCompareViewerTests
    {
        // an A4 drawing at 300 dpi with a black square at (1000, 2000)
        private static Bitmap Drawing()
        {
            var drawing = new Bitmap(2480, 3508);
            drawing.SetResolution(300, 300);
            using (Graphics graphics = Graphics.FromImage(drawing))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, 1000, 2000, 40, 40);
            }
            return drawing;
        }

        [Fact]
        public void ADrawingIsHeldAtHalvingScales()
        {
            using (Bitmap drawing = Drawing())
            using (var zoomable = new ZoomableBitmap(drawing))
            {
                Assert.Equal(new[] { 1f, 0.5f, 0.25f }, zoomable.ScaledBitmaps.Select(level => level.ScaleFactor));
                Assert.Equal(new[] { new Size(2480, 3508), new Size(1240, 1754), new Size(620, 877) }, zoomable.ScaledBitmaps.Select(level => level.Bitmap.Size));
                Assert.Equal(new Size(2480, 3508), zoomable.OriginalSize);

                ScaledBitmap quarter = zoomable.ScaledBitmaps.Last();
                Assert.Equal(Color.Black.ToArgb(), quarter.Bitmap.GetPixel(255, 505).ToArgb());
                Assert.Equal(Color.White.ToArgb(), quarter.Bitmap.GetPixel(240, 505).ToArgb());
            }
        }

        [Fact]
        public void TheViewerDrawsFromTheLevelOfItsZoom()
        {
            using (Bitmap drawing = Drawing())
            using (var viewer = new PanAndZoomImageControl { Size = new Size(400, 300) })
            {
                viewer.Image = drawing;
                viewer.ZoomFactor = 0.3;
                Assert.Equal(0.5f, viewer.LevelForZoom().ScaleFactor);

                // the wheel zooms in around the mouse point: the black square stays under it
                viewer.Origin = new Point(1000 - 100 * 10 / 3, 2000 - 100 * 10 / 3);
                viewer.ZoomAt(new Point(100, 100), 10);
                Assert.Equal(1f, viewer.LevelForZoom().ScaleFactor);
                using (var shown = new Bitmap(400, 300))
                {
                    viewer.DrawToBitmap(shown, new Rectangle(0, 0, 400, 300));
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(110, 110).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shown.GetPixel(90, 90).ToArgb());
                }
            }
        }
    }
}
