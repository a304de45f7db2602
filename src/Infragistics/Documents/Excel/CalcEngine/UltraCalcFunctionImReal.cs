/*
 * Parses one complex argument using the stack's culture and returns its real part as a plain
 * number, or TryParse's error if parsing fails.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMREAL(inumber): the real part of a complex number.
	/// </summary>
	internal class UltraCalcFunctionImReal : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			return new ExcelCalcValue(z.Real);
		}

		public override string Name => "imreal";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
