/*
 * Evaluates FISHERINV as the hyperbolic tangent of one number, which undoes FISHER. Every real
 * input is accepted, and 0.5493 returns about 0.5.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionFisherInv : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Tanh(d)));
		}

		public override string Name => "fisherinv";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
