/*
 * Implements DBNULL, which takes no arguments; Evaluate pops nothing from the stack and returns
 * DBNull.Value wrapped as an ExcelCalcValue.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// DBNULL(): the database null value.
	/// </summary>
	internal class UltraCalcFunctionDBNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(DBNull.Value);
		}

		public override string Name => "dbnull";

		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
