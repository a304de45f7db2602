using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MAXIFS(max_range, criteria_range1, criteria1, ...): the largest of the matching cells; 0 when none matches.
	/// </summary>
	internal class UltraCalcFunctionMaxIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs(numberStack, argumentCount, double.NegativeInfinity, (max, count) => new ExcelCalcValue(count == 0 ? 0d : max), (max, value) => Math.Max(max, value));
		}

		public override string Name => "maxifs";

		public override int MinArgs => 3;

		public override int MaxArgs => 255;

		// The ranges are read as references; only the criteria are values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex != 0 && parameterIndex % 2 == 0;
		}
	}
}
