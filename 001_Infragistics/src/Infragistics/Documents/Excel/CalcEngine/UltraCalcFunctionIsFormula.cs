using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISFORMULA(reference): TRUE when the cell the reference starts at holds a formula; an argument that is no
	/// reference gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionIsFormula : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			if (value.IsReference == false)
			{
				if (value.IsError)
					return new ExcelCalcValue(value.ToErrorValue());

				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			RefBase reference = ExcelCalcEngine.GetResolvedReference(value.ToReference()) as RefBase;
			if (reference == null || reference.Row == null)
				return new ExcelCalcValue(false);

			CellCalcReference cell = reference as CellCalcReference ?? reference.Row.GetCellCalcReference(reference.ColumnIndex);
			return new ExcelCalcValue(cell != null && cell.Formula != null);
		}

		public override string Name => "isformula";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}
	}
}
