using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SUMIFS(sum_range, criteria_range1, criteria1, ...): the sum of the cells of sum_range whose cells in every criteria range meet their criteria.
	/// </summary>
	internal class UltraCalcFunctionSumIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs(numberStack, argumentCount, 0d, (total, count) => new ExcelCalcValue(total), (total, value) => total + value);
		}

		public override string Name => "sumifs";

		public override int MinArgs => 3;

		public override int MaxArgs => 255;

		// The ranges are read as references; only the criteria are values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex != 0 && parameterIndex % 2 == 0;
		}
	}
}
