using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	// The print areas and titles of the name's formula into the print options.
	public abstract partial class NamedReferenceBase
	{
		/// <summary>
		/// Adds the regions of the name's formula to the print areas.
		/// </summary>
		internal static void LoadPrintAreas( NamedReference reference, PrintOptions printOptions )
		{
			Worksheet worksheet = printOptions == null ? null : printOptions.AssociatedSheet as Worksheet;
			if ( worksheet == null )
				return;

			foreach ( CellAddressRange range in Utilities.GetRangesFromFormula( reference.FormulaInternal ) )
			{
				printOptions.PrintAreas.Add( worksheet.GetCachedRegion(
					range.TopLeftCellAddress.Row, range.TopLeftCellAddress.Column,
					range.BottomRightCellAddress.Row, range.BottomRightCellAddress.Column ) );
			}
		}

		/// <summary>
		/// Takes the rows and columns repeated on each page from the name's formula: a range of whole rows gives the
		/// rows at the top, a range of whole columns the columns at the left.
		/// </summary>
		internal static void LoadPrintTitles( NamedReference reference, PrintOptions printOptions )
		{
			Worksheet worksheet = printOptions == null ? null : printOptions.AssociatedSheet as Worksheet;
			if ( worksheet == null )
				return;

			int lastRow = worksheet.Rows.MaxCount - 1;
			int lastColumn = worksheet.Columns.MaxCount - 1;

			foreach ( CellAddressRange range in Utilities.GetRangesFromFormula( reference.FormulaInternal ) )
			{
				CellAddress topLeft = range.TopLeftCellAddress;
				CellAddress bottomRight = range.BottomRightCellAddress;

				if ( topLeft.Column == 0 && bottomRight.Column == lastColumn )
					printOptions.RowsToRepeatAtTop = new RepeatTitleRange( topLeft.Row, bottomRight.Row );
				else if ( topLeft.Row == 0 && bottomRight.Row == lastRow )
					printOptions.ColumnsToRepeatAtLeft = new RepeatTitleRange( topLeft.Column, bottomRight.Column );
			}
		}
	}
}
