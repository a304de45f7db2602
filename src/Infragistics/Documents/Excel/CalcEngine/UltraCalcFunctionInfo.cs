using System;
using System.Globalization;
using System.IO;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// INFO(type_text): information about the operating environment: directory (the current folder, with a
	/// closing separator), numfile (the number of worksheets of the workbook, the one workbook open here),
	/// origin (the upper left cell in view on the selected worksheet, as "$A:" and its absolute address),
	/// osversion, recalc ("Automatic" or "Manual"), release (the version of the spreadsheet program whose file
	/// format the workbook has) and system ("pcdos" on Windows, "mac" elsewhere). Another text gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionInfo : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue typeArgument = numberStack.Pop();
			if (typeArgument.IsError)
				return new ExcelCalcValue(typeArgument.ToErrorValue());

			Workbook workbook = numberStack.Workbook;

			switch (typeArgument.ToString().ToLowerInvariant())
			{
				case "directory":
					{
						string directory = Environment.CurrentDirectory;
						if (directory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) == false)
							directory += Path.DirectorySeparatorChar;

						return new ExcelCalcValue(directory);
					}

				case "numfile":
					if (workbook == null)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

					return new ExcelCalcValue((double)workbook.Worksheets.Count);

				case "origin":
					return UltraCalcFunctionInfo.GetOrigin(workbook);

				case "osversion":
					return new ExcelCalcValue(UltraCalcFunctionInfo.GetOSVersion());

				case "recalc":
					if (workbook == null)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

					return new ExcelCalcValue(workbook.CalculationMode == CalculationMode.Manual ? "Manual" : "Automatic");

				case "release":
					// Excel 2003 wrote the .xls format, Excel 2007 (12.0) introduced the .xlsx formats.
					if (workbook != null && Utilities.Is2003Format(workbook.CurrentFormat))
						return new ExcelCalcValue("11.0");

					return new ExcelCalcValue("12.0");

				case "system":
					return new ExcelCalcValue(UltraCalcFunctionInfo.IsWindows() ? "pcdos" : "mac");

				default:
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}
		}

		#endregion //Evaluate

		#region GetOrigin

		// "$A:" and the absolute A1 address of the upper left cell in view on the selected worksheet.
		private static ExcelCalcValue GetOrigin(Workbook workbook)
		{
			if (workbook == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			Worksheet worksheet = workbook.WindowOptions.SelectedWorksheet;
			if (worksheet == null)
			{
				if (workbook.Worksheets.Count == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

				worksheet = workbook.Worksheets[0];
			}

			int firstRow;
			int firstColumn;
			if (worksheet.DisplayOptions.PanesAreFrozen)
			{
				firstRow = worksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane;
				firstColumn = worksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane;
			}
			else
			{
				firstRow = worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane;
				firstColumn = worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane;
			}

			string address = CellAddress.GetCellReferenceString(firstRow, firstColumn, workbook.CurrentFormat,
				false, false, -1, -1, false, CellReferenceMode.A1);

			return new ExcelCalcValue("$A:" + address);
		}

		#endregion //GetOrigin

		#region GetOSVersion

		// As Excel names Windows ("Windows (64-bit) NT 10.00"); other systems by their own version text.
		private static string GetOSVersion()
		{
			OperatingSystem os = Environment.OSVersion;
			if (UltraCalcFunctionInfo.IsWindows() == false)
				return os.VersionString;

			return string.Format(CultureInfo.InvariantCulture, "Windows ({0}-bit) NT {1}.{2:00}",
				Environment.Is64BitOperatingSystem ? 64 : 32, os.Version.Major, os.Version.Minor);
		}

		private static bool IsWindows()
		{
			PlatformID platform = Environment.OSVersion.Platform;
			return platform == PlatformID.Win32NT || platform == PlatformID.Win32Windows;
		}

		#endregion //GetOSVersion

		#region Name

		public override string Name { get { return "info"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 1; } }

		#endregion //MaxArgs
	}
}
