/*
 * Parses one complex argument using the stack's culture and returns its imaginary part as a plain
 * number, or TryParse's error if parsing fails.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMAGINARY(inumber): the imaginary part of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImaginary : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			return new ExcelCalcValue(z.Imaginary);
		}

		public override string Name => "imaginary";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
