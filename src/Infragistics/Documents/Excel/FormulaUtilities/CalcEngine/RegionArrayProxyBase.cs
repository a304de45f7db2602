using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// The cells of a worksheet region as an array: each element is the calc reference of its cell, so its
	/// value is read from the cell when asked for.
	/// </summary>
	internal abstract class RegionArrayProxyBase : ArrayProxy
	{
		/// <summary>
		/// Gets the region whose cells the array holds.
		/// </summary>
		public abstract WorksheetRegion Region { get; }

		public override ExcelCalcValue this[ int x, int y ]
		{
			get
			{
				WorksheetRegion region = this.Region;
				WorksheetRow row = region.Worksheet.Rows[ region.FirstRow + y ];
				return new ExcelCalcValue( row.GetCellCalcReference( (short)( region.FirstColumnInternal + x ) ) );
			}
		}

		public override int GetLength( int dimension )
		{
			WorksheetRegion region = this.Region;
			if ( dimension == 0 )
				return region.LastColumnInternal - region.FirstColumnInternal + 1;

			return region.LastRow - region.FirstRow + 1;
		}
	}
}
