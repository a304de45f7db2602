/*
 * Converts conditional-format colors read from a file into workbook colors, and writes workbook
 * colors back out as SpreadsheetML color elements. On writing, one of three forms is chosen
 * (automatic, ARGB or theme), and it is always paired with a tint. ARGB colors are written as
 * eight uppercase hex digits.
 */
using System.Drawing;
using System.Text;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static class ColorInfoExtensions
    {
        public static WorkbookColorInfo ToWorkbookColorInfo(this ColorInfo instance, ConditionalFormatInfo cfi)
        {
            // The color is resolved through the load manager of the conditional format being read.
            return instance.ResolveColorInfo(cfi.LoadManager);
        }

        public static void WriteColorElement(this WorkbookColorInfo colorInfo, XmlPartManagerBase partManager, XmlWriteManager writer, Worksheet ws, string elementName)
        {
            // A null color writes no element at all, so nothing needs closing.
            if (colorInfo == null)
                return;

            bool? auto = default(bool?);
            ST_UnsignedIntHex? rgb = default(ST_UnsignedIntHex?);
            uint? theme = default(uint?);
            // A missing tint is written as 0.
            double tint = colorInfo.Tint ?? 0.0d;

            // The first matching case wins: automatic, then an explicit Color, then a theme color.
            if (colorInfo.IsAutomatic)
            {
                auto = true;
            }
            else if (colorInfo.Color != null)
            {
                rgb = ST_UnsignedIntHex.Parse(RGBToHexString(colorInfo.Color.Value));
            }
            else if (colorInfo.ThemeColorType != null)
            {
                theme = (uint)colorInfo.ThemeColorType.Value;
            }
            else
            {
                // With none of those set, the color is resolved against ws's workbook and written
                // as ARGB, so ws must be non-null on this path.
                rgb = ST_UnsignedIntHex.Parse(RGBToHexString(colorInfo.GetResolvedColor(ws.Workbook)));
            }


            NamespaceDefinitions.SpreadsheetMLMain.WriteCT_ColorElement(partManager, elementName, auto, null, rgb, theme, tint);
            // Closes the color element started by the call above.
            writer.WriteEndElement();
        }

        private static string RGBToHexString(Color color)
        {
            return RGBToHexString(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Alpha comes first and each byte becomes two uppercase hex digits. For example, A=255,
        /// R=0, G=128, B=255 gives "FF0080FF".
        /// </summary>
        private static string RGBToHexString(byte a, byte r, byte g, byte b)
        {
            StringBuilder hexString = new StringBuilder();
            hexString.Append(a.ToString("X2"));
            hexString.Append(r.ToString("X2"));
            hexString.Append(g.ToString("X2"));
            hexString.Append(b.ToString("X2"));

            return hexString.ToString();
        }
    }
}
