using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// AND(logical1, ...): TRUE when every logical value is TRUE; no logical value at all gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionAnd : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<ExcelCalcValue> arguments = new List<ExcelCalcValue>(argumentCount);
			for (int i = 0; i < argumentCount; i++)
				arguments.Add(numberStack.Pop());

			// The arguments were popped last first. Text and empty cells in references and arrays are
			// skipped; a direct argument must be a logical value, a number or the text TRUE or FALSE.
			bool found = false;
			bool result = true;
			for (int i = argumentCount - 1; i >= 0; i--)
			{
				ExcelCalcValue argument = arguments[i];
				if (argument.IsReference || argument.IsArray || argument.IsArrayGroup)
				{
					List<ExcelCalcValue> items = new List<ExcelCalcValue>();
					ExcelCalcFunction.GetArguments(items, argument, true, false);
					foreach (ExcelCalcValue item in items)
					{
						if (item.IsError)
							return new ExcelCalcValue(item.ToErrorValue());

						if (item.IsString)
							continue;

						found = true;
						result = result & item.ToBoolean();
					}

					continue;
				}

				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				if (argument.IsNull)
					continue;

				bool value;
				try
				{
					value = argument.ToBoolean();
				}
				catch (FormatException)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				found = true;
				result = result & value;
			}

			if (found == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(result);
		}

		public override string Name => "and";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;
	}
}
