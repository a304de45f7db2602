using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMPRODUCT(inumber1, ...): the product of complex numbers.
	/// </summary>
	internal class UltraCalcFunctionImProduct : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<ExcelCalcValue> arguments = new List<ExcelCalcValue>(argumentCount);
			for (int i = 0; i < argumentCount; i++)
				arguments.Add(numberStack.Pop());

			// The arguments were popped last first; the cells of references and arrays count one by one,
			// empty cells are skipped.
			List<ExcelCalcValue> values = new List<ExcelCalcValue>();
			for (int i = argumentCount - 1; i >= 0; i--)
				ExcelCalcFunction.GetArguments(values, arguments[i], true, false);

			ComplexNumber result = new ComplexNumber(1, 0, 'i');
			bool first = true;
			foreach (ExcelCalcValue value in values)
			{
				ComplexNumber z;
				ExcelCalcValue error = ComplexNumber.TryParse(value, numberStack.Culture, out z);
				if (error != null)
					return error;

				result = first ? z : result * z;
				first = false;
			}

			return new ExcelCalcValue(result.ToString(numberStack.Culture));
		}

		public override string Name => "improduct";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;
	}
}
