/*
 * Parses one complex argument using the stack's culture and returns its angle in radians as a
 * plain number. A parse failure returns TryParse's error instead.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// IMARGUMENT(inumber): the angle in radians of a complex number; 0 gives #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionImArgument : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ComplexNumber z;
			ExcelCalcValue error = ComplexNumber.TryParse(numberStack.Pop(), numberStack.Culture, out z);
			if (error != null)
				return error;

			// Zero has no defined angle, so it is rejected before Argument is read.
			if (z.Real == 0 && z.Imaginary == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			return new ExcelCalcValue(z.Argument);
		}

		public override string Name => "imargument";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
