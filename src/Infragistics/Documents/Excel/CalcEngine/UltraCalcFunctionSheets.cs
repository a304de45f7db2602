using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SHEETS([reference]): the number of sheets a reference spans (3 for Sheet1:Sheet3!A1); without it, the
	/// number of sheets of the workbook, hidden ones and chart sheets included. An error argument gives that
	/// error; a value that is no reference gives #REF!.
	/// </summary>
	internal class UltraCalcFunctionSheets : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			if (argumentCount == 0)
			{
				Workbook workbook = numberStack.Workbook;
				if (workbook == null)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

				return new ExcelCalcValue((double)workbook.Sheets.Count);
			}

			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			if (argument.IsReference == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			RefBase reference = ExcelCalcEngine.GetResolvedReference(argument.ToReference()) as RefBase;
			if (reference == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// A reference over several sheets has one region on each of them.
			IList<WorksheetRegion> regionGroup = reference.GetRegionGroup();
			if (regionGroup == null || regionGroup.Count == 0)
				return new ExcelCalcValue(1d);

			HashSet<Worksheet> worksheets = new HashSet<Worksheet>();
			foreach (WorksheetRegion region in regionGroup)
				worksheets.Add(region.Worksheet);

			return new ExcelCalcValue((double)worksheets.Count);
		}

		#endregion //Evaluate

		#region WillParameterBeDereferenced

		// The sheets of the reference are counted, not its values, so the reference is passed on as it is.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "sheets"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 0; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs
	}
}
