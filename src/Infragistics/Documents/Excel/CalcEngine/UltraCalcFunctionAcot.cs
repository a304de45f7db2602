/*
 * Evaluates ACOT for one number by subtracting its arctangent from the constant
 * 1.5707963267948966. Every real input is accepted, and 0 returns that constant.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionAcot : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(1.5707963267948966 - Math.Atan(d)));
		}

		public override string Name => "acot";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
