/*
 * Divides the first complex argument by the second and returns the quotient as culture-formatted
 * text. Parse errors, mixed suffixes and a zero divisor each return an error value instead.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMDIV(inumber1, inumber2): the quotient of two complex numbers; a divisor of 0 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionImDiv : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Both arguments are popped before anything is checked; the divisor comes off first
			// because the last argument is on top, but an error in the dividend is reported first.
			ComplexNumber b;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out b);
			ComplexNumber a;
			ExcelCalcValue errorA = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out a);
			if (errorA != null)
				return errorA;
			if (error != null)
				return error;
			// Mixed suffixes are rejected only when both imaginary parts are nonzero, so dividing
			// 2 by 1+2j is accepted.
			if (a.Suffix != b.Suffix && a.Imaginary != 0 && b.Imaginary != 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The zero divisor is caught here, before the division is attempted.
			if (b.Real == 0 && b.Imaginary == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue((a / b).ToString(numberStack.Culture));
		}

		public override string Name => "imdiv";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
