using System;
using System.IO;

namespace Infragistics.Documents.Excel
{
	// Loading with options, as the command tools call it (Workbook.Load(path, null)). What the .xlsx cell value
	// reader uses of the options: the package factory and the culture. The open password is kept by the workbook
	// (the readers of encrypted files, a later stage, read it); the reader reads no formulas and suspends no
	// calculations, so AutoResumeCalculations, IsDuplicateFormulaParsingOptimized and the user-defined functions
	// change nothing yet.
	public partial class Workbook
	{
		/// <summary>
		/// Reads the workbook in the file with the options (null for the defaults).
		/// </summary>
		/// <exception cref="ArgumentException">The file holds no Excel workbook.</exception>
		/// <exception cref="ArgumentException">The file is a compound file without a workbook stream.</exception>
		public static Workbook Load( string fileName, WorkbookLoadOptions loadOptions )
		{
			if ( loadOptions == null )
				loadOptions = new WorkbookLoadOptions();

			using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			{
				Workbook workbook = Workbook.Load( stream, loadOptions.PackageFactoryResolved, loadOptions.Culture );
				loadOptions.SetOpenPasswordOnWorkbook( workbook );
				return workbook;
			}
		}
	}
}
