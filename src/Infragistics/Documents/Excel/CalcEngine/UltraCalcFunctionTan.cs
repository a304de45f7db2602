/*
 * Hands the one argument to CalcFunctionUtilities.CalculateOneNumber, whose lambda returns
 * Math.Tan of it, read as radians. DoesParameterAllowIntermediateResultArray answers true for
 * every parameter index.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TAN(number): Returns the tangent of an angle in radians.
	/// </summary>
	internal class UltraCalcFunctionTan : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Tan(d)));
		}

		public override string Name => "tan";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
