/*
 * Computes ATAN for a single argument. CalculateOneNumber pops the number and hands it to a lambda
 * around Math.Atan, whose result lies between -pi/2 and pi/2.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ATAN(number): Returns the arctangent in radians.
	/// </summary>
	internal class UltraCalcFunctionATan : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Every real number has an arctangent, so unlike ASIN the lambda has no range check
			// and no error result of its own.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Atan(d)));
		}

		public override string Name => "atan";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
