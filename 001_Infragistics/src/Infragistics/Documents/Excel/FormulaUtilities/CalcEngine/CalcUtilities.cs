using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	// Helpers of the calc references.
	internal static class CalcUtilities
	{
		private static readonly WorksheetRegion[] EmptyRegionGroup = new WorksheetRegion[ 0 ];

		/// <summary>
		/// Gets the value of a cell as the calculation engine holds it: an error value becomes the error it
		/// stands for; anything else is held as it is.
		/// </summary>
		internal static ExcelCalcValue CreateExcelCalcValue( object cellValue )
		{
			ErrorValue errorValue = cellValue as ErrorValue;
			if ( errorValue != null )
				return new ExcelCalcValue( errorValue.ToCalcErrorValue() );

			return new ExcelCalcValue( cellValue );
		}

		/// <summary>
		/// Gets the class the result of a formula must have for its target: a defined name takes a reference, a
		/// cell of an array formula an array, any other cell a value.
		/// </summary>
		internal static TokenClass GetExpectedFormulaResultTokenClass( RefBase targetReference )
		{
			if ( targetReference == null )
				return TokenClass.Value;

			if ( targetReference.IsNamedReference )
				return TokenClass.Reference;

			CellCalcReference cellReference = targetReference as CellCalcReference;
			if ( cellReference != null && cellReference.HasArrayFormula )
				return TokenClass.Array;

			return TokenClass.Value;
		}

		/// <summary>
		/// Gets the regions a reference (resolved first) stands for; empty when it stands for none.
		/// </summary>
		internal static IList<WorksheetRegion> GetRegionGroup( IExcelCalcReference reference )
		{
			RefBase resolvedReference = ExcelCalcEngine.GetResolvedReference( reference ) as RefBase;
			if ( resolvedReference != null )
			{
				IList<WorksheetRegion> regionGroup = resolvedReference.GetRegionGroup();
				if ( regionGroup != null )
					return regionGroup;
			}

			return CalcUtilities.EmptyRegionGroup;
		}
	}
}
