/*
 * Defines one constant, NamespacePrefix, set to "xdr", so the spreadsheet drawing code can share
 * it.
 */
using SpreadsheetML = Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing
{
    internal class DMLSpreadsheetDrawingUtils
    {
        public const string NamespacePrefix = "xdr";
    }
}
