/*
 * Parses one complex argument and returns its natural logarithm as culture-formatted text. Zero
 * gives #NUM!, and a parse failure gives TryParse's error.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMLN(inumber): the natural logarithm of a complex number; 0 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionImLn : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			// The logarithm of 0 is undefined, so zero is rejected before Ln is called.
			if (z.Real == 0 && z.Imaginary == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			ComplexNumber ln = z.Ln();
			// Rebuilding the number gives the result the input's suffix; dividing by 1 leaves both
			// parts unchanged.
			return new ExcelCalcValue(new ComplexNumber(ln.Real / 1, ln.Imaginary / 1, z.Suffix).ToString(numberStack.Culture));
		}

		public override string Name => "imln";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
