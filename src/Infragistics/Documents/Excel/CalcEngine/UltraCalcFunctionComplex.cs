/*
 * Builds the text of a complex number for COMPLEX. It pops the optional suffix, then the imaginary
 * part, then the real part. Errors pass through in argument order, logical or non-numeric parts
 * give #VALUE!, and the text is formatted with the stack's culture.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COMPLEX(real_num, i_num, [suffix]): the complex number of the parts as text; a suffix other than "i" or "j" gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionComplex : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Arguments come off the stack last first, so a given suffix is popped before the
			// parts.
			ExcelCalcValue suffixValue = argumentCount == 3 ? numberStack.Pop() : null;
			ExcelCalcValue imaginaryValue = numberStack.Pop();
			ExcelCalcValue realValue = numberStack.Pop();
			if (realValue.IsError)
				return new ExcelCalcValue(realValue.ToErrorValue());
			if (imaginaryValue.IsError)
				return new ExcelCalcValue(imaginaryValue.ToErrorValue());

			char suffix = 'i';
			// An empty suffix argument keeps the default 'i'.
			if (suffixValue != null && suffixValue.IsNull == false)
			{
				if (suffixValue.IsError)
					return new ExcelCalcValue(suffixValue.ToErrorValue());

				string text = suffixValue.ToString();
				// String != compares ordinally, so "I", "J" or "ij" all give #VALUE!.
				if (text != "i" && text != "j")
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				suffix = text[0];
			}

			double real, imaginary;
			// Logical values are refused before any number conversion, so TRUE as a part gives
			// #VALUE!.
			if (realValue.IsBoolean || imaginaryValue.IsBoolean || realValue.ToDouble(out real) == false || imaginaryValue.ToDouble(out imaginary) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(new ComplexNumber(real, imaginary, suffix).ToString(numberStack.Culture));
		}

		public override string Name => "complex";

		public override int MinArgs => 2;

		public override int MaxArgs => 3;
	}
}
