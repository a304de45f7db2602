/*
 * Pops one argument and parses it as a complex number using the stack's culture. It returns the
 * modulus as a plain number, or the error value that TryParse produced.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMABS(inumber): the modulus of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImAbs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			return new ExcelCalcValue(z.Modulus);
		}

		public override string Name => "imabs";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
