using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    // The colour of the chartsheet's tab (sheetPr/tabColor, CT_Color, ECMA-376 Part 1, 18.3.1.93), as
    // SaveTabColorElement writes it.
    internal sealed partial class ObjectModelChartsheetPartManager
    {
        private void LoadTabColorElement()
        {
            this._chartsheet.TabColorInfo = ObjectModelCommonPartHelpers.LoadColorInfo(this, SpreadsheetMLMain.ReadColorElement);
        }
    }
}
