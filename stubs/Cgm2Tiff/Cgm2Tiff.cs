// Stand-in for the CGM to TIFF converter (NX's NXPLOT\cgm2tiff.exe), which CBTools_2012_05 starts by the program and
// arguments of its CheckBox configuration (CgmToTif_cmdProg, CgmToTif_cmdArgs), by default as:
//   cgm2tiff "<sheet.cgm>" "<sheet.tif>" -mono -resolution=<dpi>
// The CGM files here are the ones the NX CheckBox stand-in writes: one drawing item a line, "LINE x1 y1 x2 y2" in mm.
// It renders the sheet (A4 landscape, 297 x 210 mm, origin bottom left) black on white at the given resolution
// (default 150 dpi) and saves it as a TIFF image. Exit code 0 when the image was written, 1 when the CGM file is
// missing or holds a line it cannot read, 2 when the call lacks the file names.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Cgm2Tiff
{
    public static class Program
    {
        const double SheetWidthMm = 297, SheetHeightMm = 210;

        public static int Main(string[] args)
        {
            var files = args.Where(a => !a.StartsWith("-")).ToArray();
            if (files.Length < 2)
            {
                Console.Error.WriteLine("cgm2tiff: <cgm file> <tif file> [-mono] [-resolution=<dpi>]");
                return 2;
            }
            string cgm = files[0], tif = files[1];
            int resolution = 150;
            foreach (string arg in args.Where(a => a.StartsWith("-resolution=")))
            {
                resolution = int.Parse(arg.Substring("-resolution=".Length), CultureInfo.InvariantCulture);
            }
            if (!File.Exists(cgm))
            {
                Console.Error.WriteLine("cgm2tiff: file not found: " + cgm);
                return 1;
            }

            double pxPerMm = resolution / 25.4;
            int width = (int)Math.Round(SheetWidthMm * pxPerMm), height = (int)Math.Round(SheetHeightMm * pxPerMm);
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.Black, Math.Max(1f, (float)(0.35 * pxPerMm))))
            {
                graphics.Clear(Color.White);
                int lineNo = 0;
                foreach (string line in File.ReadAllLines(cgm))
                {
                    lineNo++;
                    var items = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (items.Length == 0)
                    {
                        continue;
                    }
                    double[] xy;
                    if (!items[0].Equals("LINE", StringComparison.OrdinalIgnoreCase) || items.Length != 5
                        || !TryNumbers(items.Skip(1), out xy))
                    {
                        Console.Error.WriteLine(string.Format("cgm2tiff: {0} line {1}: cannot read '{2}'", cgm, lineNo, line));
                        return 1;
                    }
                    graphics.DrawLine(pen, X(xy[0], pxPerMm), Y(xy[1], pxPerMm, height), X(xy[2], pxPerMm), Y(xy[3], pxPerMm, height));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(tif)));
                bitmap.Save(tif, ImageFormat.Tiff);
            }
            Console.WriteLine("cgm2tiff: " + cgm + " -> " + tif);
            return 0;
        }

        static bool TryNumbers(System.Collections.Generic.IEnumerable<string> items, out double[] numbers)
        {
            numbers = items.Select(i => double.NaN).ToArray();
            int k = 0;
            foreach (string item in items)
            {
                if (!double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[k++]))
                {
                    return false;
                }
            }
            return true;
        }

        static float X(double mm, double pxPerMm) => (float)(mm * pxPerMm);

        static float Y(double mm, double pxPerMm, int height) => (float)(height - mm * pxPerMm);
    }
}
