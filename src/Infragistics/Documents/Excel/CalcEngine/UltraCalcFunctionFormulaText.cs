using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// FORMULATEXT(reference): the formula of the cell as text, as the workbook shows it (with the = sign, in
	/// the workbook's reference mode). A cell without a formula gives #N/A; an error argument gives that
	/// error; a value that is no reference gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionFormulaText : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			RefBase cell;
			ExcelCalcValue error = UltraCalcFunctionIsFormula.GetFirstCell(argument, out cell);
			if (error != null)
				return error;

			Formula formula = cell.Formula;
			if (formula == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			Worksheet worksheet = cell.Worksheet;
			return new ExcelCalcValue(formula.ToString(worksheet.CellReferenceMode, worksheet.Culture));
		}

		#endregion //Evaluate

		#region WillParameterBeDereferenced

		// The cell's formula is read, not its value, so the reference is passed on as it is.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "formulatext"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs
	}
}
