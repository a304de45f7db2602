/*
 * Parses one complex argument and returns e raised to it, computed by ComplexNumber.Exp and
 * formatted as text with the stack's culture. A parse failure returns TryParse's error.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMEXP(inumber): e raised to a complex number.
	/// </summary>
	internal class UltraCalcFunctionImExp : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			return new ExcelCalcValue(z.Exp().ToString(numberStack.Culture));
		}

		public override string Name => "imexp";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
