using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// Orders worksheet cells by worksheet, then column, then row, so that the cells of one column
	/// follow each other top to bottom.
	/// </summary>
	internal class WorksheetCellComparer : IComparer<WorksheetCellInfo>
	{
		public int Compare( WorksheetCellInfo x, WorksheetCellInfo y )
		{
			int xSheet = null == x.Worksheet ? -1 : x.Worksheet.Index;
			int ySheet = null == y.Worksheet ? -1 : y.Worksheet.Index;

			if ( xSheet != ySheet )
				return xSheet.CompareTo( ySheet );

			if ( x.ColumnIndex != y.ColumnIndex )
				return x.ColumnIndex.CompareTo( y.ColumnIndex );

			return x.RowIndex.CompareTo( y.RowIndex );
		}
	}
}
