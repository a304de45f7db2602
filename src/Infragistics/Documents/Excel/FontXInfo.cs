/*
 * Carries a chart font index from load to save, remapping it between the two managers' font lists.
 * Index zero stays zero, an index within the loaded list is resolved to a font that is found again
 * in the save list, and any larger index is kept as an offset past the end of the loaded list.
 */
using System;

using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Core.Packaging;
using System.Xml.XPath;

namespace Infragistics.Documents.Excel
{
    internal class FontXInfo
    {
        private readonly bool _useChartFont;
        private readonly WorkbookFontData _workbookFont;
        private readonly int _offsetValue;

        public FontXInfo(int ifont, Infragistics.Documents.Excel.Serialization.WorkbookLoadManager loadManager)
        {
            if (ifont == 0)
            {
                this._useChartFont = true;
            }
            else if (ifont < loadManager.Fonts.Count)
            {
                this._workbookFont = loadManager.Fonts[ifont];
            }
            else // Offset value
            {
                // Example: with 10 loaded fonts, ifont 12 stores 2, and saving with 15 fonts
                // writes 17.
                this._offsetValue = ifont - loadManager.Fonts.Count;
            }
        }

        public ushort GetIFontValue(Infragistics.Documents.Excel.Serialization.WorkbookSaveManager saveManager)
        {
            if (this._useChartFont)
                return 0;

            if (this._workbookFont != null)
            {
                int index = saveManager.Fonts.IndexOf(_workbookFont);

                return (ushort)index;
            }

            else // Offset value
            {
                return (ushort)(_offsetValue + saveManager.Fonts.Count);
            }
        }


        public WorkbookFontData WorkbookFont { get { return this._workbookFont; } }
    }
}
