using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// N(value): a number is itself, a date its serial number, TRUE 1, an error passes through, anything else 0.
	/// </summary>
	internal class UltraCalcFunctionN : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			if (value.IsBoolean)
				return new ExcelCalcValue(value.ToBoolean() ? 1d : 0d);

			if (value.IsString || value.IsNull)
				return new ExcelCalcValue(0d);

			double number;
			return new ExcelCalcValue(value.ToDouble(out number) ? number : 0d);
		}

		public override string Name => "n";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
