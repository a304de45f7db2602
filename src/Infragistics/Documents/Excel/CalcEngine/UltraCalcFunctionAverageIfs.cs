using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// AVERAGEIFS(average_range, criteria_range1, criteria1, ...): the average of the matching cells; no matching number gives #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionAverageIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs(numberStack, argumentCount, 0d, (total, count) => count == 0 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(total / count), (total, value) => total + value);
		}

		public override string Name => "averageifs";

		public override int MinArgs => 3;

		public override int MaxArgs => 255;

		// The ranges are read as references; only the criteria are values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex != 0 && parameterIndex % 2 == 0;
		}
	}
}
