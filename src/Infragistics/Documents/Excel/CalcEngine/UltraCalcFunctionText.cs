namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TEXT(value, format_text): the value as text in the given number format, e.g. TEXT(1234.567, "#,##0.00")
	/// gives "1,234.57". A number, a date or text that reads as a number is formatted; a logical value and
	/// other text come back as their text. A format the formatter cannot use gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionText : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue formatArgument = numberStack.Pop();
			ExcelCalcValue valueArgument = numberStack.Pop();

			if (valueArgument.IsError)
				return new ExcelCalcValue(valueArgument.ToErrorValue());

			if (formatArgument.IsError)
				return new ExcelCalcValue(formatArgument.ToErrorValue());

			if (valueArgument.IsBoolean)
				return new ExcelCalcValue(valueArgument.ToString());

			double number;
			if (valueArgument.ToDouble(out number) == false)
				return new ExcelCalcValue(valueArgument.ToString());

			string format = formatArgument.ToString();

			ValueFormatter valueFormatter = new ValueFormatter(numberStack.Workbook, format, numberStack.Culture);
			if (valueFormatter.IsValid == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			string text;
			if (valueFormatter.TryFormatValue(number, null, out text) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(text);
		}

		#endregion //Evaluate

		#region Name

		public override string Name { get { return "text"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs
	}
}
