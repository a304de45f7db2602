/*
 * Computes ASIN for a single argument. CalculateOneNumber takes the number off the stack and
 * passes it to the lambda. The lambda turns any value outside -1 to 1 into #NUM! and sends the
 * rest to Math.Asin.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ASIN(number): Returns the arcsine in radians; a number outside -1 to 1 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionASin : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The range check must come first: Math.Asin returns NaN outside -1 to 1, and NaN is
			// not an error value.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => (d < -1 || d > 1) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Asin(d)));
		}

		public override string Name => "asin";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
