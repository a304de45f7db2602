using System.Collections.Generic;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// Keeps a hidden worksheet for the values that formulas reference but that were not exported
	/// in one contiguous range: each grid column gets a column of the hidden sheet, and the values
	/// are written there one under the other.
	/// </summary>
	internal class HiddenWorksheetManager
	{
		private MappingManager mappingManager;
		private Workbook workbook;
		private Worksheet hiddenWorksheet;
		private Dictionary<UltraGridColumn, short> columnIndexes = new Dictionary<UltraGridColumn, short>();
		private Dictionary<short, int> nextRowIndexes = new Dictionary<short, int>();
		private Dictionary<CellInfo, WorksheetCellInfo> hiddenCells = new Dictionary<CellInfo, WorksheetCellInfo>();

		public HiddenWorksheetManager( MappingManager mappingManager, Workbook workbook )
		{
			this.mappingManager = mappingManager;
			this.workbook = workbook;
		}

		/// <summary>
		/// The hidden worksheet, added on first use under a name no other sheet has.
		/// </summary>
		private Worksheet HiddenWorksheet
		{
			get
			{
				if ( null == this.hiddenWorksheet )
				{
					string name = MappingManager.HIDDEN_WORKSHEET_BASE_NAME;
					int i = 0;

					while ( this.workbook.Worksheets.Exists( name ) )
						name = string.Format( "{0} {1}", MappingManager.HIDDEN_WORKSHEET_BASE_NAME, i++ );

					this.hiddenWorksheet = this.workbook.Worksheets.Add( name );
					this.hiddenWorksheet.DisplayOptions.Visibility = WorksheetVisibility.Hidden;
				}

				return this.hiddenWorksheet;
			}
		}

		private short GetColumnIndex( UltraGridColumn column )
		{
			short index;

			if ( !this.columnIndexes.TryGetValue( column, out index ) )
			{
				index = (short)this.columnIndexes.Count;
				this.columnIndexes[ column ] = index;
			}

			return index;
		}

		private WorksheetCellInfo AddValue( short columnIndex, object value )
		{
			int rowIndex;
			this.nextRowIndexes.TryGetValue( columnIndex, out rowIndex );
			this.nextRowIndexes[ columnIndex ] = rowIndex + 1;

			this.HiddenWorksheet.Rows[ rowIndex ].Cells[ columnIndex ].Value = value;
			return new WorksheetCellInfo( this.HiddenWorksheet, rowIndex, columnIndex );
		}

		/// <summary>
		/// The hidden cell that holds the value of a grid cell that was not exported.
		/// </summary>
		public WorksheetCellInfo GetHiddenWorksheetCellInfo( CellInfo cellInfo )
		{
			WorksheetCellInfo worksheetCellInfo;

			if ( !this.hiddenCells.TryGetValue( cellInfo, out worksheetCellInfo ) )
			{
				worksheetCellInfo = this.AddValue( this.GetColumnIndex( cellInfo.GridColumn ), cellInfo.GetCell().Value );
				this.hiddenCells[ cellInfo ] = worksheetCellInfo;
			}

			return worksheetCellInfo;
		}

		/// <summary>
		/// Copies the values of the cells into one contiguous range of the hidden sheet, in the
		/// column of the grid column, and returns that range.
		/// </summary>
		public WorksheetCellRangeInfo GetHiddenWorksheetCells( UltraGridColumn column, List<WorksheetCellInfo> worksheetCellInfos )
		{
			short columnIndex = this.GetColumnIndex( column );
			WorksheetCellRangeInfo range = new WorksheetCellRangeInfo( worksheetCellInfos.Count );

			foreach ( WorksheetCellInfo worksheetCellInfo in worksheetCellInfos )
			{
				object value = worksheetCellInfo.IsEmpty ? null : worksheetCellInfo.GetCell().Value;
				range.AddWorksheetCellInfo( this.AddValue( columnIndex, value ) );
			}

			return range;
		}
	}
}
