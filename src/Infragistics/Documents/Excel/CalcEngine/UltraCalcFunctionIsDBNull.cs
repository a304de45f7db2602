using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISDBNULL(value): TRUE when the value is the database null value.
	/// </summary>
	internal class UltraCalcFunctionIsDBNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(value.GetResolvedValue() is DBNull);
		}

		public override string Name => "isdbnull";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
