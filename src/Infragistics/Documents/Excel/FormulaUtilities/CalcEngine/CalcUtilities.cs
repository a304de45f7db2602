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

		/// <summary>
		/// Gets the calc reference a text names (A1, Sheet1!A1:B3, a name; as INDIRECT reads it), read in the cell
		/// reference mode of the workbook from the given cell; #REF! for text that names no reference.
		/// </summary>
		internal static IExcelCalcReference GetReference( string referenceString, WorksheetRow row, short columnIndex, Worksheet worksheet, Workbook workbook )
		{
			return CalcUtilities.GetReference( referenceString, row, columnIndex, worksheet, workbook,
				workbook != null ? workbook.CellReferenceMode : CellReferenceMode.A1 );
		}

		internal static IExcelCalcReference GetReference( string referenceString, WorksheetRow row, short columnIndex, Worksheet worksheet, Workbook workbook,
			CellReferenceMode cellReferenceMode )
		{
			if ( string.IsNullOrEmpty( referenceString ) )
				return ExcelReferenceError.Instance;

			FormulaContext context = FormulaParser.CreateFormulaContext( workbook, worksheet, row, columnIndex,
				workbook != null ? workbook.CultureResolved : null, cellReferenceMode, FormulaType.SingleCellRef );

			FormulaParseException exception;
			Formula formula = FormulaParser.ParseFormula( "=" + referenceString, FormulaType.SingleCellRef, context, out exception );
			if ( formula == null || formula.PostfixTokenList.Length != 1 )
				return ExcelReferenceError.Instance;

			ReferenceToken token = formula.PostfixTokenList[ 0 ] as ReferenceToken;
			IExcelCalcReference reference = token != null ? token.GetCalcValue( context ) as IExcelCalcReference : null;
			return reference ?? ExcelReferenceError.Instance;
		}
	}
}
