using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The part of the row the calc engine uses: one calc reference per cell, made when the engine first asks for
	// it and kept, so that the dependency graph finds the same reference again; the cell's address as the engine
	// names it. The row's hidden state, which the functions that skip hidden rows read, stands in WorksheetRow.cs.
	public partial class WorksheetRow
	{
		private Dictionary<short, CellCalcReference> cellCalcReferences;

		/// <summary>
		/// Connects the formula a cell of the row holds to the cell: the cell's calc reference owns it and puts it in
		/// the calculation network (a formula the reference owned before leaves it). A row of no workbook keeps the
		/// formula as it is.
		/// </summary>
		internal void SetCellFormulaTarget( short columnIndex, SingleTargetFormula formula )
		{
			Worksheet worksheet = this.Worksheet;
			if ( formula == null || worksheet == null || worksheet.Workbook == null )
				return;

			this.GetCellCalcReference( columnIndex ).SetFormula( formula, true );
		}

		/// <summary>
		/// Called when a value is put in a cell in place of another (not when a shift moves the cell's contents): a
		/// formula that leaves the cell leaves the calculation network, and the formulas that refer to the cell are
		/// calculated again with its new value.
		/// </summary>
		internal void OnCellValueReplaced( short columnIndex, object oldValue, object newValue )
		{
			CellCalcReference reference;
			if ( oldValue == newValue || this.cellCalcReferences == null || this.cellCalcReferences.TryGetValue( columnIndex, out reference ) == false )
				return;

			SingleTargetFormula oldFormula = oldValue as SingleTargetFormula;
			if ( oldFormula != null && reference.Formula == oldFormula )
				reference.SetFormula( null, true );

			Workbook workbook = this.Worksheet.Workbook;
			if ( workbook != null )
				workbook.CalcEngine.NotifyValueChanged( reference );
		}

		internal CellCalcReference GetCellCalcReference( short columnIndex )
		{
			if ( this.cellCalcReferences == null )
				this.cellCalcReferences = new Dictionary<short, CellCalcReference>();

			CellCalcReference reference;
			if ( this.cellCalcReferences.TryGetValue( columnIndex, out reference ) == false )
			{
				reference = new CellCalcReference( this, columnIndex );
				this.cellCalcReferences.Add( columnIndex, reference );
			}

			return reference;
		}

		/// <summary>
		/// The formula of the cell (null when the cell holds none).
		/// </summary>
		internal Formula GetCellFormula( int columnIndex )
		{
			return this.GetCellValueInternal( (short)columnIndex ) as Formula;
		}

		internal object GetCellValue( short columnIndex )
		{
			return this.GetCellValueInternal( columnIndex );
		}

		internal string GetCellAddressString( short columnIndex, CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeColumn, bool useRelativeRow )
		{
			string address = CellAddress.GetCellReferenceString( this.Index, columnIndex, this.Worksheet.Workbook.CurrentFormat,
				useRelativeRow, useRelativeColumn, -1, -1, false, cellReferenceMode );

			if ( includeWorksheetName )
				address = WorksheetRegion.FormatSheetName( this.Worksheet.Name ) + "!" + address;

			return address;
		}

		/// <summary>
		/// The data table whose interior cells hold the cell (null when none does).
		/// </summary>
		internal WorksheetDataTable GetCellAssociatedDataTableInternal( short columnIndex )
		{
			if ( this.Worksheet.HasDataTables == false )
				return null;

			foreach ( WorksheetDataTable dataTable in this.Worksheet.DataTables )
			{
				if ( dataTable.InteriorCells.Contains( this.Index, columnIndex ) )
					return dataTable;
			}

			return null;
		}

		/// <summary>
		/// The data table the cell is an input cell of (its row or column input cell; null when it is none's).
		/// </summary>
		internal WorksheetDataTable GetDataTableFromExternalCellInternal( short columnIndex )
		{
			if ( this.Worksheet.HasDataTables == false )
				return null;

			foreach ( WorksheetDataTable dataTable in this.Worksheet.DataTables )
			{
				if ( WorksheetRow.IsCell( dataTable.RowInputCell, this.Index, columnIndex ) ||
					WorksheetRow.IsCell( dataTable.ColumnInputCell, this.Index, columnIndex ) )
					return dataTable;
			}

			return null;
		}

		private static bool IsCell( WorksheetCell cell, int rowIndex, short columnIndex )
		{
			return cell != null && cell.RowIndex == rowIndex && cell.ColumnIndex == columnIndex;
		}
	}
}
