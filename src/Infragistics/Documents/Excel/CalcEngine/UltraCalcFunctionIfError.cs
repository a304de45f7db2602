using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IFERROR(value, value_if_error): the second argument when the first is an error, else the first.
	/// </summary>
	internal class UltraCalcFunctionIfError : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue valueIfError = numberStack.Pop();
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return valueIfError;

			return value;
		}

		public override string Name => "iferror";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
