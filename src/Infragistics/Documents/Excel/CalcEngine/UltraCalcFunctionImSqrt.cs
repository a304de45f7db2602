/*
 * Parses one complex argument and returns its square root, computed as the 0.5th power through
 * ComplexNumber.Pow and formatted as text with the stack's culture. A parse failure returns
 * TryParse's error.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMSQRT(inumber): the square root of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImSqrt : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			return new ExcelCalcValue(z.Pow(0.5).ToString(numberStack.Culture));
		}

		public override string Name => "imsqrt";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
