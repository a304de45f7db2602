/*
 * Hands the one argument to CalcFunctionUtilities.CalculateOneNumber, whose lambda returns
 * Math.Sin of it as a number. DoesParameterAllowIntermediateResultArray answers true for every
 * parameter index.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SIN(number): Returns the sine of an angle in radians.
	/// </summary>
	internal class UltraCalcFunctionSin : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Sin(d)));
		}

		public override string Name => "sin";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
