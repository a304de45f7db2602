using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COUNTIFS(criteria_range1, criteria1, ...): the number of positions where the cells of every criteria range meet their criteria.
	/// </summary>
	internal class UltraCalcFunctionCountIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs(numberStack, argumentCount, 0d, (total, count) => new ExcelCalcValue((double)count));
		}

		public override string Name => "countifs";

		public override int MinArgs => 2;

		public override int MaxArgs => 255;

		// The ranges are read as references; only the criteria are values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex % 2 == 1;
		}
	}
}
