/*
 * Parses one complex argument and returns its sine as culture-formatted text, or TryParse's error
 * if parsing fails.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMSIN(inumber): the sine of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImSin : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			// Uses sin(x+iy) = sin x cosh y + i cos x sinh y; for z = i this gives a real part of
			// zero and an imaginary part of sinh 1 ≈ 1.175.
			return new ExcelCalcValue(new ComplexNumber(Math.Sin(z.Real) * Math.Cosh(z.Imaginary), Math.Cos(z.Real) * Math.Sinh(z.Imaginary), z.Suffix).ToString(numberStack.Culture));
		}

		public override string Name => "imsin";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
