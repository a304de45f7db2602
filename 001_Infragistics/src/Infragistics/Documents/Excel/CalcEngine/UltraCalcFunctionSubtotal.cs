using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SUBTOTAL(function_num, ref1, ...): one of eleven aggregates over the cells of the references. 1 to 11 are
	/// AVERAGE, COUNT, COUNTA, MAX, MIN, PRODUCT, STDEV, STDEVP, SUM, VAR and VARP; 101 to 111 are the same
	/// and leave out the cells of hidden rows. Cells whose own formula calls SUBTOTAL are always left out, so
	/// nested subtotals are not counted twice. The arguments after the first must be references.
	/// </summary>
	internal class UltraCalcFunctionSubtotal : BuiltInFunctionBase
	{
		#region Constants

		private const int Average = 1;
		private const int Count = 2;
		private const int CountA = 3;
		private const int Max = 4;
		private const int Min = 5;
		private const int Product = 6;
		private const int StDev = 7;
		private const int StDevP = 8;
		private const int Sum = 9;
		private const int Var = 10;
		private const int VarP = 11;

		// function_num above this leaves out the cells of hidden rows.
		private const int IgnoreHiddenOffset = 100;

		#endregion //Constants

		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue[] arguments = new ExcelCalcValue[argumentCount];
			for (int i = argumentCount - 1; i >= 0; i--)
				arguments[i] = numberStack.Pop();

			ExcelCalcValue functionArgument = arguments[0];
			if (functionArgument.IsError)
				return new ExcelCalcValue(functionArgument.ToErrorValue());

			double functionNumber;
			if (functionArgument.ToDouble(out functionNumber) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			int function = (int)Math.Truncate(functionNumber);
			bool skipHiddenRows = false;
			if (function > IgnoreHiddenOffset)
			{
				skipHiddenRows = true;
				function -= IgnoreHiddenOffset;
			}

			if (function < Average || function > VarP)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			List<ExcelCalcValue> cellValues = new List<ExcelCalcValue>();
			for (int i = 1; i < argumentCount; i++)
			{
				ExcelCalcValue argument = arguments[i];
				if (argument.IsReference == false)
				{
					if (argument.IsError)
						return new ExcelCalcValue(argument.ToErrorValue());

					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				IExcelCalcReference reference = argument.ToReference();
				if (reference.IsEnumerable)
				{
					foreach (IExcelCalcReference cell in reference.References)
						UltraCalcFunctionSubtotal.AddCellValue(cellValues, cell, skipHiddenRows);
				}
				else
				{
					UltraCalcFunctionSubtotal.AddCellValue(cellValues, reference, skipHiddenRows);
				}
			}

			if (function == CountA)
			{
				int nonEmptyCount = 0;
				foreach (ExcelCalcValue value in cellValues)
				{
					if (value.IsNull == false)
						nonEmptyCount++;
				}

				return new ExcelCalcValue((double)nonEmptyCount);
			}

			// The other aggregates take the numbers of the cells; text, logical values and empty cells are
			// left out. COUNT passes over errors, the others give the first one.
			List<double> numbers = new List<double>();
			foreach (ExcelCalcValue value in cellValues)
			{
				if (value.IsError)
				{
					if (function == Count)
						continue;

					return new ExcelCalcValue(value.ToErrorValue());
				}

				if (value.IsNull || value.IsString || value.IsBoolean)
					continue;

				double number;
				if (value.ToDouble(out number))
					numbers.Add(number);
			}

			switch (function)
			{
				case Average:
					return UltraCalcFunctionAverage.Evaluate(numbers);

				case Count:
					return new ExcelCalcValue((double)numbers.Count);

				case Max:
				case Min:
					{
						if (numbers.Count == 0)
							return new ExcelCalcValue(0d);

						double result = numbers[0];
						foreach (double number in numbers)
							result = function == Max ? Math.Max(result, number) : Math.Min(result, number);

						return new ExcelCalcValue(result);
					}

				case Product:
					return new ExcelCalcValue(CalcFunctionUtilities.Product(numbers));

				case StDev:
					return UltraCalcFunctionStdev.Evaluate(numbers, true);

				case StDevP:
					return UltraCalcFunctionStdev.Evaluate(numbers, false);

				case Sum:
					return new ExcelCalcValue(CalcFunctionUtilities.Sum(numbers));

				case Var:
					return UltraCalcFunctionVar.Evaluate(numbers, true);

				default:
					return UltraCalcFunctionVar.Evaluate(numbers, false);
			}
		}

		// Adds the value of the cell unless its formula calls SUBTOTAL or it is in a hidden row that is to be
		// left out.
		private static void AddCellValue(List<ExcelCalcValue> cellValues, IExcelCalcReference cell, bool skipHiddenRows)
		{
			if (ExcelCalcFunction.UsesSubtotals(cell))
				return;

			if (skipHiddenRows && ExcelCalcFunction.IsHidden(cell, false, true))
				return;

			cellValues.Add(cell.Value);
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return parameterIndex > 0;
		}

		#endregion //CanParameterBeEnumerable

		#region WillParameterBeDereferenced

		/// <summary>
		/// The references are read cell by cell here (their rows and formulas are looked at), so they are
		/// passed as references; function_num is a value.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex == 0;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "subtotal"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 255; } }

		#endregion //MaxArgs
	}
}
