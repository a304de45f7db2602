/*
 * Computes ABS for a single argument. CalculateOneNumber pops the number and hands it to a lambda
 * around Math.Abs, so -3.5 gives 3.5.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ABS(number): Returns the absolute value of a number.
	/// </summary>
	internal class UltraCalcFunctionAbs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Math.Abs on a double never throws, unlike its integer overloads, so the lambda needs
			// no error path.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Abs(d)));
		}

		public override string Name => "abs";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
