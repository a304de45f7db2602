/*
 * Parses one complex argument and returns its cosine as culture-formatted text, or TryParse's
 * error if parsing fails.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMCOS(inumber): the cosine of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImCos : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			// Uses cos(x+iy) = cos x cosh y − i sin x sinh y; for z = i this gives a real part of
			// cosh 1 ≈ 1.543 and an imaginary part of zero.
			return new ExcelCalcValue(new ComplexNumber(Math.Cos(z.Real) * Math.Cosh(z.Imaginary), -Math.Sin(z.Real) * Math.Sinh(z.Imaginary), z.Suffix).ToString(numberStack.Culture));
		}

		public override string Name => "imcos";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
