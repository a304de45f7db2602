/*
 * Gives the double Math.PI, about 3.14159265358979, and takes no arguments.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// PI(): the number pi.
	/// </summary>
	internal class UltraCalcFunctionPi : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(Math.PI);
		}

		public override string Name => "pi";

		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
