using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    // Loaded by the static tabColor handler of ObjectModelWorksheetPartManager.LoadRowsAndViews.cs and saved by
    // SaveTabColorElement: the colour of the worksheet's tab (sheetPr/tabColor, CT_Color, ECMA-376 Part 1,
    // 18.3.1.93).
    internal sealed partial class ObjectModelWorksheetPartManager
    {
        private void LoadTabColorElement()
        {
            this._worksheet.DisplayOptions.TabColorInfo = ObjectModelCommonPartHelpers.LoadColorInfo(this, SpreadsheetMLMain.ReadColorElement);
        }
    }
}
