using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MINIFS(min_range, criteria_range1, criteria1, ...): the smallest of the matching cells; 0 when none matches.
	/// </summary>
	internal class UltraCalcFunctionMinIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs(numberStack, argumentCount, double.PositiveInfinity, (min, count) => new ExcelCalcValue(count == 0 ? 0d : min), (min, value) => Math.Min(min, value));
		}

		public override string Name => "minifs";

		public override int MinArgs => 3;

		public override int MaxArgs => 255;

		// The ranges are read as references; only the criteria are values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex != 0 && parameterIndex % 2 == 0;
		}
	}
}
