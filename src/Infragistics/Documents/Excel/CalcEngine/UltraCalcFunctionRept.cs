/*
 * Repeats a text a whole number of times into one string. Errors and the length limit are checked
 * before anything is built.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// REPT(text, number_times): the text repeated; a negative count, or a result longer than 32,767 characters, gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionRept : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The count is on top of the stack because it was the last argument.
			ExcelCalcValue times = numberStack.Pop();
			ExcelCalcValue text = numberStack.Pop();
			if (text.IsError)
				return new ExcelCalcValue(text.ToErrorValue());
			if (times.IsError)
				return new ExcelCalcValue(times.ToErrorValue());

			double count;
			if (times.ToDouble(out count) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// A fractional count is truncated, so REPT("ab", 2.9) gives "abab".
			count = Math.Truncate(count);
			string value = text.ToString();
			// "ab" repeated 20000 times would be 40000 characters, so it gives #VALUE!. Passing
			// this check also keeps the int capacity computed below in range.
			if (count < 0 || count * value.Length > 32767)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			System.Text.StringBuilder builder = new System.Text.StringBuilder(value.Length * (int)count);
			for (int i = 0; i < count; i++)
				builder.Append(value);

			return new ExcelCalcValue(builder.ToString());
		}

		public override string Name => "rept";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
