/*
 * Parses one complex argument and returns its conjugate as text formatted with the stack's
 * culture. A parse failure returns TryParse's error.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMCONJUGATE(inumber): the complex conjugate.
	/// </summary>
	internal class UltraCalcFunctionImConjugate : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			// Only the sign of the imaginary part flips; the real part and the suffix are kept, so
			// the result uses the input's letter.
			return new ExcelCalcValue(new ComplexNumber(z.Real, -z.Imaginary, z.Suffix).ToString(numberStack.Culture));
		}

		public override string Name => "imconjugate";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
