/*
 * Counts the values for COUNTA. Each of the argumentCount arguments is popped in turn. A
 * reference, array or array group is expanded with ExcelCalcFunction.GetArguments. A single value
 * counts unless it is null and not an error. The total is returned as a double.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COUNTA(value1, ...): the number of values that are not empty, errors and empty text included.
	/// </summary>
	internal class UltraCalcFunctionCountA : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int count = 0;
			for (int i = 0; i < argumentCount; i++)
			{
				ExcelCalcValue argument = numberStack.Pop();
				if (argument.IsReference || argument.IsArray || argument.IsArrayGroup)
				{
					List<ExcelCalcValue> items = new List<ExcelCalcValue>();
					ExcelCalcFunction.GetArguments(items, argument, true, false);
					// Every item GetArguments returns is added, with no check of its type.
					count += items.Count;
					continue;
				}

				if (argument.IsNull == false || argument.IsError)
					count++;
			}

			return new ExcelCalcValue((double)count);
		}

		public override string Name => "counta";

		public override int MinArgs => 0;

		public override int MaxArgs => 255;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
