using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TODAY(): the current date; it is calculated again on every calculation.
	/// </summary>
	internal class UltraCalcFunctionToday : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(DateTime.Today);
		}

		public override string Name => "today";

		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
