using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	// The save steps SaveCore (WorksheetPartManager.Load.cs) runs in turn, as the chartsheet part manager does for a
	// chartsheet: the parts a worksheet part relates to are created first (each
	// relationship id is known before the element that refers to it is written), then the worksheet element is
	// written. The breaks, the page setup (its printer settings part is created as the element is written), the
	// print options and the data validations need no part of their own.
	internal sealed partial class ObjectModelWorksheetPartManager
	{
		/// <summary>
		/// The relationship to the drawing part, from PrepareDrawing (which is not given the sheet's relationships)
		/// to the writing of the worksheet element.
		/// </summary>
		private string _drawingRelationshipId;

		#region PopulateSheetRelationships

		/// <summary>
		/// The comments part (the comments of the cells), the legacy drawing part (the comments' shapes and the
		/// controls and other legacy shapes) and the legacy drawing of the headers and footers, as loaded.
		/// </summary>
		private WorkItem PopulateSheetRelationships(ObjectModelExcelDocumentManager documentManager, SheetRelationships relationships)
		{
			Worksheet worksheet = this._worksheet;
			WorksheetSerializationCache cache = documentManager.SaveManager.GetSerializationCache(worksheet);

			return Async.If(cache.CommentShapes.Count > 0,
					() => documentManager.CreatePart(ObjectModelCommentsPartManager.Instance, worksheet))
				.Then(() => Async.If(this._legacyShapesInCurrentWorksheet.Count > 0,
					() => documentManager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, this._legacyShapesInCurrentWorksheet)
						.Then(t => { relationships.LegacyDrawingRelationshipId = t.GetResult().Item2; })))
				.Then(() => Async.If(worksheet.LegacyDrawingHFInfo != null,
					() => documentManager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, worksheet.LegacyDrawingHFInfo)
						.Then(t => { relationships.LegacyDrawingHFRelationshipId = t.GetResult().Item2; })));
		}

		#endregion // PopulateSheetRelationships

		#region PrepareColBreaks

		/// <summary>
		/// The column breaks are written from the print options as they stand; no part is needed.
		/// </summary>
		private WorkItem PrepareColBreaks(ObjectModelExcelDocumentManager documentManager)
		{
			return null;
		}

		#endregion // PrepareColBreaks

		#region PrepareRowBreaks

		/// <summary>
		/// The row breaks are written from the print options as they stand; no part is needed.
		/// </summary>
		private WorkItem PrepareRowBreaks(ObjectModelExcelDocumentManager documentManager)
		{
			return null;
		}

		#endregion // PrepareRowBreaks

		#region SavePageProperties

		/// <summary>
		/// The page setup refers to its printer settings part, which is created when the pageSetup element is
		/// written (SavePageSetupElement); nothing is created before.
		/// </summary>
		private WorkItem SavePageProperties(ObjectModelExcelDocumentManager documentManager, SheetRelationships relationships)
		{
			return null;
		}

		#endregion // SavePageProperties

		#region PreparePrintOptions

		/// <summary>
		/// The print options are written as they stand; no part is needed.
		/// </summary>
		private WorkItem PreparePrintOptions(ObjectModelExcelDocumentManager documentManager)
		{
			return null;
		}

		#endregion // PreparePrintOptions

		#region ProcessAutoFilterStructures

		/// <summary>
		/// A table part for each table of the worksheet (with its filter and sort); the tableParts element refers to
		/// them by the relationships created here (SaveTablePartElement).
		/// </summary>
		private WorkItem ProcessAutoFilterStructures(ObjectModelExcelDocumentManager documentManager, WorksheetSerializationCache cache, Worksheet worksheet, SheetRelationships relationships)
		{
			return Async.ForEach(worksheet.Tables, table => documentManager.CreatePart(ObjectModelTablePartManager.Instance, table));
		}

		#endregion // ProcessAutoFilterStructures

		#region PrepareDrawing

		/// <summary>
		/// The drawing part of the worksheet's shapes, when at least one of them is written.
		/// </summary>
		private WorkItem PrepareDrawing(ObjectModelExcelDocumentManager documentManager, bool currentWorksheetHasShapes)
		{
			this._drawingRelationshipId = null;

			return Async.If(currentWorksheetHasShapes,
				() => documentManager.CreatePart(ObjectModelDrawingPartManager.Instance, this._worksheet)
					.Then(t => { this._drawingRelationshipId = t.GetResult().Item2; }));
		}

		#endregion // PrepareDrawing

		#region PrepareDataValidationStructure

		/// <summary>
		/// The data validations are split into the main element and the extension list as the worksheet element is
		/// written (SaveWorksheetElement); no part is needed.
		/// </summary>
		private WorkItem PrepareDataValidationStructure(ObjectModelExcelDocumentManager documentManager)
		{
			return null;
		}

		#endregion // PrepareDataValidationStructure

		#region PrepareHyperlinkRelationships

		/// <summary>
		/// The last step: every part the worksheet refers to exists, so the worksheet element is written; the
		/// relationships of external hyperlink targets are created as the hyperlinks element is written.
		/// </summary>
		private WorkItem PrepareHyperlinkRelationships(ObjectModelExcelDocumentManager documentManager, WorksheetSerializationCache cache, Worksheet worksheet, SheetRelationships relationships)
		{
			relationships.DrawingRelationshipId = this._drawingRelationshipId;

			return this.SaveWorksheetElement(documentManager.SaveManager, relationships);
		}

		#endregion // PrepareHyperlinkRelationships

		#region ExternalReferencePreventsFullRecalc

		/// <summary>
		/// Whether a workbook the formulas refer to keeps the sheet from asking for a full calculation on load: every
		/// external workbook does (its values are the ones cached in the file); the workbook itself does not.
		/// </summary>
		private static bool ExternalReferencePreventsFullRecalc(KeyValuePair<WorkbookReferenceBase, int> reference)
		{
			return (reference.Key is CurrentWorkbookReference) == false;
		}

		#endregion // ExternalReferencePreventsFullRecalc

		#region FinishSheetDataElement

		/// <summary>
		/// Ends the sheetData element once its last row is written.
		/// </summary>
		private void FinishSheetDataElement()
		{
			this.XmlWriteManager.WriteEndElement();
		}

		#endregion // FinishSheetDataElement

		#region IsEmptyColumnBlock

		/// <summary>
		/// Whether a column block has nothing of its own to write (as the save manager decides which blocks are
		/// written): no width, outline level, hidden state or format.
		/// </summary>
		private static bool IsEmptyColumnBlock(WorksheetColumnBlock columnBlock)
		{
			return columnBlock.Width < 0 &&
				columnBlock.OutlineLevel == 0 &&
				columnBlock.Hidden == false &&
				columnBlock.CellFormat.IsEmpty;
		}

		#endregion // IsEmptyColumnBlock

		#region SaveLegacyDrawingHFChoice

		/// <summary>
		/// The legacyDrawingHF element inside the choice of the alternate content that needs the VML namespace.
		/// </summary>
		private static void SaveLegacyDrawingHFChoice(XmlPartManagerBase partManager, string relationshipIdLegacy)
		{
			SpreadsheetMLMain.WriteLegacyDrawingHFElement(partManager, relationshipIdLegacy);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion // SaveLegacyDrawingHFChoice

		#region SaveSheetDataRow

		/// <summary>
		/// Writes a row that has something to write (the save manager made a serialization cache for it) and adds its
		/// cells to the running count; returns false after more than 1000 cells, so that the rows are written in
		/// slices (as RowSaver does).
		/// </summary>
		private bool SaveSheetDataRow(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, ref int cellCount)
		{
			WorksheetRowSerializationCache rowSerializationCache = saveManager.GetSerializationCache(row);
			if (rowSerializationCache == null)
				return true;

			cellCount += this.SaveRowElement(saveManager, row, rowSerializationCache);
			if (cellCount > 1000)
			{
				cellCount = 0;
				return false;
			}

			return true;
		}

		#endregion // SaveSheetDataRow

		#region DataValidationWriter

		/// <summary>
		/// The writer of a data validation of the extension list and the part manager and save manager it writes with.
		/// </summary>
		private sealed partial class DataValidationWriter
		{
			public WorkbookSaveManagerExcel2007 saveManager;
			public ObjectModelWorksheetPartManager partManager;
		}

		#endregion // DataValidationWriter
	}
}
