using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISNULL(value): TRUE when the value is the null value or the database null value.
	/// </summary>
	internal class UltraCalcFunctionIsNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			object resolvedValue = value.GetResolvedValue();
			return new ExcelCalcValue(resolvedValue == null || resolvedValue is DBNull);
		}

		public override string Name => "isnull";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
