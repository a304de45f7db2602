/*
 * Hands the one argument to CalcFunctionUtilities.CalculateOneNumber, whose lambda returns
 * Math.Tanh of it, always between -1 and 1. DoesParameterAllowIntermediateResultArray answers true
 * for every parameter index.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TANH(number): Returns the hyperbolic tangent of a number.
	/// </summary>
	internal class UltraCalcFunctionTanh : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Tanh(d)));
		}

		public override string Name => "tanh";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
