/*
 * Evaluates ACOS by passing its one argument through CalcFunctionUtilities.CalculateOneNumber to a
 * lambda that checks the range before taking the arccosine.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ACOS(number): Returns the arccosine in radians; a number outside -1 to 1 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionACos : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The check comes first because Math.Acos gives NaN outside -1 to 1; -1 gives pi,
			// about 3.14159.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => (d < -1 || d > 1) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Acos(d)));
		}

		public override string Name => "acos";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
