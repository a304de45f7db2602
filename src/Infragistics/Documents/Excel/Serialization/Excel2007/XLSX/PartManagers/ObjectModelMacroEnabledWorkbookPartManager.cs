/*
 * Handles the macro-enabled workbook part. It differs from the shared workbook part manager only
 * in the content type it reports, and it is used only through the static Instance because the
 * constructor is private.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Core.Packaging;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

    internal sealed class ObjectModelMacroEnabledWorkbookPartManager : ObjectModelWorkbookPartManagerBase {
        public override string ContentType {
            get {
                return MacroEnabledWorkbookContentTypeValue;
            }
        }
        public static readonly ObjectModelMacroEnabledWorkbookPartManager Instance = new ObjectModelMacroEnabledWorkbookPartManager();

        ObjectModelMacroEnabledWorkbookPartManager() {
        }
    }
}
