using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A region of a worksheet whose cells are merged into one (see <see cref="Worksheet.MergedCellsRegions"/>).
	/// </summary>
	public partial class WorksheetMergedCellsRegion : WorksheetRegion
	{
		internal WorksheetMergedCellsRegion( Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn )
			: base( worksheet, firstRow, firstColumn, lastRow, lastColumn, true )
		{
		}
	}
}
