/*
 * Part manager for the printer settings part of an Excel package, which reports the Excel-specific
 * content type and is shared through the single Instance.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	internal sealed class ObjectModelPrinterSettingsPartManager : PrinterSettingsPartManager {
		private ObjectModelPrinterSettingsPartManager() { }

		public static readonly ObjectModelPrinterSettingsPartManager Instance = new ObjectModelPrinterSettingsPartManager();

		public override string ContentType {
			get { return ContentTypeValueInExcel; }
		}
	}
}
