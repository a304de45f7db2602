/*
 * Evaluates COS: Evaluate passes the one argument to CalcFunctionUtilities.CalculateOneNumber,
 * which applies Math.Cos to its number and wraps the result as an ExcelCalcValue.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COS(number): Returns the cosine of an angle in radians.
	/// </summary>
	internal class UltraCalcFunctionCos : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Cos(d)));
		}

		public override string Name => "cos";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		/// <summary>
		/// Returns true for every parameter index, so an intermediate array result is allowed as
		/// the argument.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
