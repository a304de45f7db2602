/*
 * Handles shared formulas: a single formula stored once together with the rectangle of cells that
 * use it. Load reads the rectangle and formula and registers them with the worksheet. It then
 * stores the formula in the load manager's shared-formula map under the rectangle's top-left cell.
 * Finally it resolves cells loaded earlier that were waiting in PendingSharedFormulaRoots and fall
 * inside the rectangle. Save writes the shared region of the current cell's formula, a reserved
 * byte, the region's cell count and the formula tokens.
 */
using System.Collections.Generic;
using CommonOffline = Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SHRFMLA"/>
	/// </summary>
	internal class SHRFMLARecord : Biff8RecordBase
	{
		#region TargetOffline.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SHRFMLARecord

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;
			// All reads go through one growing buffer and index passed by ref, so LoadFormula
			// continues exactly where the header fields end.
			byte[] data = new byte[ ] { };
			int dataIndex = 0;

			ushort firstRow = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort lastRow = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			byte firstCol = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex );
			byte lastCol = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex );
			
			// This byte is reserved and is read only to advance past it.
			loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex );
			byte cUse = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex );

			Formula sharedFormula = loadManager.LoadFormula( FormulaType.SharedArrayFormula, ref data, ref dataIndex );
			// The file gives first row, last row, first column, last column, but GetCachedRegion
			// takes first row, first column, last row, last column.
			worksheet.OnSharedFormulaApplied( sharedFormula, worksheet.GetCachedRegion( firstRow, firstCol, lastRow, lastCol ) );
			WorksheetRow tempRow = worksheet.Rows[ firstRow ];
			// The formula is keyed by the top-left cell of the rectangle, the address that cells
			// using this shared formula are matched by.
			loadManager.SharedFormulasInCurrentWorksheet[ new WorksheetCellAddress( firstRow, firstCol ) ] = sharedFormula;

		
			// This snapshot lets entries be removed from PendingSharedFormulaRoots inside the loop
			// without enumerating the collection being changed.
			List<KeyValuePair<WorksheetCellAddress, CommonOffline.ExcelCalcValue>> pendingList = new List<KeyValuePair<WorksheetCellAddress, CommonOffline.ExcelCalcValue>>( loadManager.PendingSharedFormulaRoots );

			foreach ( KeyValuePair<WorksheetCellAddress, CommonOffline.ExcelCalcValue> pair in pendingList )
			{
				WorksheetCellAddress cellAddress = pair.Key;
				CommonOffline.ExcelCalcValue lastCalculatedValue = pair.Value;

				int row = cellAddress.RowIndex;
				short column = cellAddress.ColumnIndex;

				// Bounds are inclusive. For rows 4–9 and columns 1–3, a pending cell at (6, 2) is
				// resolved, but one at (10, 2) is not.
				if ( firstRow <= row && row <= lastRow &&
					 firstCol <= column && column <= lastCol )
				{
					loadManager.PendingSharedFormulaRoots.Remove( cellAddress );
					WorksheetRow currentRow = worksheet.Rows[row];
					// The shared formula is applied to the cell first, then the pending cached
					// value is restored. The cell's own resulting formula is then recorded under
					// its address.
					sharedFormula.ApplyTo( currentRow, column, ApplyFormulaFlags.None );

					currentRow.SetCachedCalculatedValue(column, lastCalculatedValue,false);
					Formula cellFormula  = currentRow.GetCellFormulaInternal(column);
					loadManager.SharedFormulasInCurrentWorksheet[new WorksheetCellAddress(row, column)] = cellFormula;
				}
			}
			
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			CellContext cellContext = saveManager.CurrentCellContext;
			// Only a cell whose value is a single-target formula writes this record; any other
			// value writes nothing.
			SingleTargetFormula formula = Utilities.FormulaFromCellValueRaw(cellContext.Value);
			if ( formula == null )
				return;

			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			WorksheetRegion shfmlaRgn = worksheet.GetSharedFormulaRegion(formula);
			saveManager.CurrentRecordStream.WriteRefU( shfmlaRgn );
			saveManager.CurrentRecordStream.WriteByte( 0x00 ); //Reserved
			// The cell count is the region's height times its width, e.g. 3 rows by 4 columns
			// gives 12, stored in one byte.
			saveManager.CurrentRecordStream.WriteByte( (byte) (shfmlaRgn.Height * shfmlaRgn.Width));
			saveManager.SaveFormula(formula, true, false, false);
		}

		public override BIFF8RecordType Type {
			get { return BIFF8RecordType.SHRFMLA; }
		}

		#endregion
	}
}
