using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISFORMULA(reference): TRUE when the cell holds a formula (the upper left cell of a range). An error
	/// argument gives that error; a value that is no reference gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionIsFormula : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			RefBase cell;
			ExcelCalcValue error = UltraCalcFunctionIsFormula.GetFirstCell(argument, out cell);
			if (error != null)
				return error;

			return new ExcelCalcValue(cell.Formula != null);
		}

		#endregion //Evaluate

		#region GetFirstCell

		/// <summary>
		/// The cell of a reference argument, for a range its upper left cell (the first cell the reference
		/// lists). Gives the error to return when the argument is an error, no reference, or an empty range.
		/// </summary>
		internal static ExcelCalcValue GetFirstCell(ExcelCalcValue argument, out RefBase cell)
		{
			cell = null;

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			if (argument.IsReference == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			IExcelCalcReference reference = ExcelCalcEngine.GetResolvedReference(argument.ToReference());
			while (reference != null && reference.IsEnumerable)
			{
				IExcelCalcReference first = null;
				foreach (IExcelCalcReference item in reference.References)
				{
					first = item;
					break;
				}

				reference = first == null ? null : ExcelCalcEngine.GetResolvedReference(first);
			}

			cell = reference as RefBase;
			if (cell == null || cell.Worksheet == null)
			{
				cell = null;
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
			}

			return null;
		}

		#endregion //GetFirstCell

		#region WillParameterBeDereferenced

		// The cell's formula is looked at, not its value, so the reference is passed on as it is.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "isformula"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs
	}
}
