using System;

namespace Infragistics.Documents.Excel
{
	// The result of a shift of cells turned into the error the caller gets.
	public partial class WorksheetRowCollection
	{
		/// <summary>
		/// Throws an InvalidOperationException telling why a shift of cells could not be made; a successful shift
		/// passes.
		/// </summary>
		internal void ProcessCellShiftResult( CellShiftResult result )
		{
			switch ( result )
			{
				case CellShiftResult.Success:
					return;

				case CellShiftResult.ErrorLossOfData:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftLossOfData" ) );

				case CellShiftResult.ErrorLossOfObject:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftLossOfObject" ) );

				case CellShiftResult.ErrorSplitFilterArea:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftSplitFilterArea" ) );

				case CellShiftResult.ErrorSplitTable:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftSplitTable" ) );

				case CellShiftResult.ErrorSplitMergedRegion:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftSplitMergedRegion" ) );

				case CellShiftResult.ErrorSplitBlockingValue:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftSplitBlockingValue" ) );

				default:
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CellShiftFailed", result ) );
			}
		}
	}
}
