/*
 * Raises the first argument, a complex number, to the second, a real power, and returns
 * culture-formatted text. Parse errors, an error or non-numeric power, and zero raised to a power
 * not above 0 each return an error value.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMPOWER(inumber, number): a complex number raised to a real power; 0 to a power not above 0 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionImPower : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The power comes off the stack first because it is the last argument and sits on top.
			ExcelCalcValue powerValue = numberStack.Pop();
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			// A parse error in the complex number is reported before any error in the power.
			if (error != null)
				return error;
			if (powerValue.IsError)
				return new ExcelCalcValue(powerValue.ToErrorValue());

			double power;
			if (powerValue.ToDouble(out power) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Zero is rejected only for powers of 0 or below, so 0 raised to 2 still reaches Pow.
			if (z.Real == 0 && z.Imaginary == 0 && power <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(z.Pow(power).ToString(numberStack.Culture));
		}

		public override string Name => "impower";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
