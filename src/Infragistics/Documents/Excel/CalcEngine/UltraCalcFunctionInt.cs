using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// INT(number): Rounds a number down to the nearest integer (toward negative infinity).
	/// </summary>
	internal class UltraCalcFunctionInt : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => new ExcelCalcValue(Math.Floor(d)));
		}

		public override string Name => "int";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
