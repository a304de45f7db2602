using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COUNT(value1, ...): the number of numbers: an argument given directly counts when it is a number, a date, a logical value or text that reads as a number; in references and arrays only numbers and dates count. Errors are not counted.
	/// </summary>
	internal class UltraCalcFunctionCount : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int count = 0;
			for (int i = 0; i < argumentCount; i++)
			{
				ExcelCalcValue argument = numberStack.Pop();
				double number;
				if (argument.IsReference || argument.IsArray || argument.IsArrayGroup)
				{
					List<ExcelCalcValue> items = new List<ExcelCalcValue>();
					ExcelCalcFunction.GetArguments(items, argument, true, false);
					foreach (ExcelCalcValue item in items)
					{
						if (item.IsError || item.IsString || item.IsBoolean || item.IsNull)
							continue;

						if (item.ToDouble(out number))
							count++;
					}

					continue;
				}

				if (argument.IsError || argument.IsNull)
					continue;

				if (argument.ToDouble(out number))
					count++;
			}

			return new ExcelCalcValue((double)count);
		}

		public override string Name => "count";

		public override int MinArgs => 0;

		public override int MaxArgs => 255;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
