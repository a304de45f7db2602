/*
 * Subtracts the second complex argument from the first and returns the difference as
 * culture-formatted text. Parse errors and mixed suffixes return an error value.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMSUB(inumber1, inumber2): the difference of two complex numbers.
	/// </summary>
	internal class UltraCalcFunctionImSub : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The subtrahend is popped first because it is on top, yet an error in the first
			// argument is reported before one in the second.
			ComplexNumber b;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out b);
			ComplexNumber a;
			ExcelCalcValue errorA = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out a);
			if (errorA != null)
				return errorA;
			if (error != null)
				return error;
			// Mixed suffixes are rejected only when both imaginary parts are nonzero, so 5 minus
			// 1+2j is accepted.
			if (a.Suffix != b.Suffix && a.Imaginary != 0 && b.Imaginary != 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue((a - b).ToString(numberStack.Culture));
		}

		public override string Name => "imsub";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
