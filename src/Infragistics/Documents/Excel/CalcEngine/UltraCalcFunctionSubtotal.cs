/*
 * Evaluates SUBTOTAL by popping the references, then the function number, which picks the function
 * and whether hidden rows count. It then collects the values of each argument into a list of
 * numbers and a count of non-empty values. A switch then applies the chosen function to that list
 * or count. References are walked cell by cell, so cells whose formulas use subtotals are skipped.
 * Other arguments are flattened with ExcelCalcFunction.GetArguments.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SUBTOTAL(function_num, ref1, ...): the function the number picks (1 AVERAGE, 2 COUNT, 3 COUNTA, 4 MAX,
	/// 5 MIN, 6 PRODUCT, 7 STDEV, 8 STDEVP, 9 SUM, 10 VAR, 11 VARP) over the cells of the references, leaving
	/// out cells whose formulas hold SUBTOTAL themselves, and with 101 to 111 also the cells of hidden rows. A
	/// number outside these gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionSubtotal : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The first argument is the function number, so the other argumentCount - 1 are
			// references; they are popped from the back to keep their order.
			ExcelCalcValue[] references = new ExcelCalcValue[argumentCount - 1];
			for (int i = references.Length - 1; i >= 0; i--)
				references[i] = numberStack.Pop();

			ExcelCalcValue functionValue = numberStack.Pop();
			if (functionValue.IsError)
				return new ExcelCalcValue(functionValue.ToErrorValue());

			double functionNumber;
			if (functionValue.ToDouble(out functionNumber) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The number is truncated before the choice: 9.7 gives SUM, and 109.5 gives 109, which
			// skips hidden rows and leaves 9. Negative numbers stay below 1 and give #VALUE!.
			int function = (int)Math.Truncate(functionNumber);
			bool skipHiddenRows = function > 100;
			if (skipHiddenRows)
				function -= 100;

			if (function < 1 || function > 11)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			List<double> numbers = new List<double>();
			// Counts every non-null value, errors and text included, and is the result of COUNTA.
			int nonEmptyCount = 0;
			foreach (ExcelCalcValue reference in references)
			{
				if (reference.IsError)
					return new ExcelCalcValue(reference.ToErrorValue());

				List<ExcelCalcValue> values = new List<ExcelCalcValue>();
				if (reference.IsReference)
				{
					IExcelCalcReference calcReference = reference.ToReference();
					List<IExcelCalcReference> cells = new List<IExcelCalcReference>();
					// A range is split into its cells; a single cell is taken as it is.
					if (calcReference.IsEnumerable)
					{
						foreach (IExcelCalcReference cell in calcReference.References)
							cells.Add(cell);
					}
					else
					{
						cells.Add(calcReference);
					}

					foreach (IExcelCalcReference cell in cells)
					{
						if (ExcelCalcFunction.UsesSubtotals(cell))
							continue;

						if (skipHiddenRows && ExcelCalcFunction.IsHidden(cell, false, true))
							continue;

						values.Add(cell.Value);
					}
				}
				else
				{
					ExcelCalcFunction.GetArguments(values, reference, false, false);
				}

				foreach (ExcelCalcValue value in values)
				{
					if (value.IsNull)
						continue;

					// The count is raised before the error check, so errors count for COUNTA.
					nonEmptyCount++;
					if (value.IsError)
					{
						// COUNTA and COUNT pass over an error value. Every other function returns
						// the first error it meets.
						if (function == 3)
							continue;

						if (function != 2)
							return new ExcelCalcValue(value.ToErrorValue());

						continue;
					}

					double number;
					// Text and logical values are skipped even when they read as numbers.
					if (value.IsString || value.IsBoolean || value.ToDouble(out number) == false)
						continue;

					numbers.Add(number);
				}
			}

			switch (function)
			{
				case 1:
					return numbers.Count == 0 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(CalcFunctionUtilities.Average(numbers));
				case 2:
					return new ExcelCalcValue((double)numbers.Count);
				case 3:
					return new ExcelCalcValue((double)nonEmptyCount);
				case 4:
					// MAX and MIN of no numbers give 0, not an error.
					return new ExcelCalcValue(numbers.Count == 0 ? 0d : UltraCalcFunctionSubtotal.Extreme(numbers, true));
				case 5:
					return new ExcelCalcValue(numbers.Count == 0 ? 0d : UltraCalcFunctionSubtotal.Extreme(numbers, false));
				case 6:
					return new ExcelCalcValue(CalcFunctionUtilities.Product(numbers));
				case 7:
					// STDEV and VAR need at least two numbers, and STDEVP and VARP one, else
					// #DIV/0!.
					return numbers.Count < 2 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(CalcFunctionUtilities.StDev(CalcFunctionUtilities.DevSq(numbers), numbers.Count, true));
				case 8:
					return numbers.Count < 1 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(CalcFunctionUtilities.StDev(CalcFunctionUtilities.DevSq(numbers), numbers.Count, false));
				case 9:
					return new ExcelCalcValue(CalcFunctionUtilities.Sum(numbers));
				case 10:
					return numbers.Count < 2 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(CalcFunctionUtilities.Var(numbers, true));
				default:
					return numbers.Count < 1 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(CalcFunctionUtilities.Var(numbers, false));
			}
		}

		/// <summary>
		/// Walks the list from its first element, keeping the larger or smaller value; the caller
		/// guarantees the list is not empty.
		/// </summary>
		private static double Extreme(List<double> numbers, bool largest)
		{
			double result = numbers[0];
			foreach (double number in numbers)
				result = largest ? Math.Max(result, number) : Math.Min(result, number);

			return result;
		}

		public override string Name => "subtotal";

		public override int MinArgs => 2;

		public override int MaxArgs => 255;

		// The references are read cell by cell, not as their values.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// Only the function number is dereferenced; the references stay references so their
			// cells can be examined.
			return parameterIndex == 0;
		}
	}
}
