using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    // SaveStyleSheetElement writes, beside SaveFillsElement/SaveBordersElement, the fonts
    // element of the styles part (ECMA-376 Part 1, 18.8.23), the save manager's fonts in the order of their save
    // indexes (the fontId of the cell formats).
    internal partial class ObjectModelStylesPartManager
    {
        #region SaveFonts

        private void SaveFontsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteFontsElement(this, (uint)saveManager.Fonts.Count);

            foreach (WorkbookFontData font in saveManager.Fonts)
                this.SaveFontElement(font);

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion // SaveFonts
    }
}
