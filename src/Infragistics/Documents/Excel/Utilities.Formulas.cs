using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	// The cell ranges a name's formula lists.
	internal static partial class Utilities
	{
		/// <summary>
		/// The ranges the formula refers to (a list of cells and areas as "Sheet1!$A$1:$B$4,Sheet1!$D$2"), in the
		/// formula's order; a single cell is a range of one cell.
		/// </summary>
		internal static List<CellAddressRange> GetRangesFromFormula( Formula formula )
		{
			List<CellAddressRange> ranges = new List<CellAddressRange>();
			if ( formula == null )
				return ranges;

			foreach ( FormulaToken token in formula.PostfixTokenList )
			{
				AreaToken areaToken = token as AreaToken;
				if ( areaToken != null )
				{
					ranges.Add( areaToken.CellAddressRange );
					continue;
				}

				RefToken refToken = token as RefToken;
				if ( refToken != null )
					ranges.Add( new CellAddressRange( refToken.CellAddress, refToken.CellAddress ) );
			}

			return ranges;
		}
	}
}
