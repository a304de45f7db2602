/*
 * Parses one complex argument and returns its base-2 logarithm as culture-formatted text. Zero
 * gives #NUM!, and a parse failure gives TryParse's error.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMLOG2(inumber): the base-2 logarithm of a complex number; 0 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionImLog2 : BuiltInFunctionBase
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
			// Uses log2 z = ln z / ln 2 on both parts; for z = 8, ln 8 ≈ 2.079 divided by ln 2 ≈
			// 0.693 gives a real part of 3.
			return new ExcelCalcValue(new ComplexNumber(ln.Real / Math.Log(2), ln.Imaginary / Math.Log(2), z.Suffix).ToString(numberStack.Culture));
		}

		public override string Name => "imlog2";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
