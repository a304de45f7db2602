using System;
using System.IO;

namespace Infragistics.Documents.Excel
{
	// Loading with options, as the command tools call it (Workbook.Load(path, null)): the package is made by the
	// options' package factory and read in their culture, and the open password is kept by the workbook.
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
				return Workbook.Load( stream, loadOptions );
		}
	}
}
