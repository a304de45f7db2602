using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	public partial class Formula
	{
		#region GetAllReferencedRegions

		/// <summary>
		/// The regions of the worksheet the cell and area references of the formula refer to, in the order of the
		/// references (a chart series reads its values from them in that order).
		/// </summary>
		internal WorksheetRegionAddress[] GetAllReferencedRegions( Workbook workbook, Worksheet worksheet )
		{
			Sheet sheet = this.Sheet ?? worksheet;
			FormulaContext context = this.CreateShiftContext( sheet, this.OwningCellAddress );
			List<WorksheetRegionAddress> regions = new List<WorksheetRegionAddress>();

			foreach ( FormulaToken token in this.postfixTokenList )
			{
				CellReferenceToken referenceToken = token as CellReferenceToken;
				if ( referenceToken == null || referenceToken.IsReferenceError )
					continue;

				if ( referenceToken.GetWorksheetContainingReference( context ) != worksheet )
					continue;

				WorksheetRegionAddress address = Formula.GetReferencedAddress( referenceToken, context );
				if ( address.IsValid )
					regions.Add( address );
			}

			return regions.ToArray();
		}

		#endregion // GetAllReferencedRegions
	}
}
