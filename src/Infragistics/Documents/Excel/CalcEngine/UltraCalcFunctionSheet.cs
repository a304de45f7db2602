using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SHEET([value]): the number of a sheet, counting every sheet of the workbook (hidden ones and chart
	/// sheets too) from 1. The value is a reference (its sheet) or the name of a sheet; without it, the sheet
	/// of the formula. A name no sheet has gives #N/A; an error argument gives that error.
	/// </summary>
	internal class UltraCalcFunctionSheet : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			Sheet sheet;

			if (argumentCount == 0)
			{
				sheet = UltraCalcFunctionSheet.GetSheet(numberStack.FormulaOwner);
			}
			else
			{
				ExcelCalcValue argument = numberStack.Pop();

				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				if (argument.IsReference)
				{
					sheet = UltraCalcFunctionSheet.GetSheet(argument.ToReference());
				}
				else
				{
					Workbook workbook = numberStack.Workbook;
					if (argument.IsString == false || workbook == null)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

					string name = argument.ToString();
					CultureInfo culture = numberStack.Culture;

					sheet = null;
					foreach (Sheet item in workbook.Sheets)
					{
						if (string.Compare(item.Name, name, culture, CompareOptions.IgnoreCase) == 0)
						{
							sheet = item;
							break;
						}
					}

					if (sheet == null)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}
			}

			if (sheet == null || sheet.SheetIndex < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			return new ExcelCalcValue((double)(sheet.SheetIndex + 1));
		}

		// The sheet a reference is on; for a reference over several sheets, the first of them.
		internal static Sheet GetSheet(IExcelCalcReference reference)
		{
			RefBase resolved = ExcelCalcEngine.GetResolvedReference(reference) as RefBase;
			if (resolved == null)
				return null;

			return resolved.Sheet;
		}

		#endregion //Evaluate

		#region WillParameterBeDereferenced

		// The sheet of a reference is read, not its value, so the reference is passed on as it is.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "sheet"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 0; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs
	}
}
