namespace Infragistics.Documents.Excel
{
	// The members of the library's helper class that the formula and calculation code calls.
	internal static partial class Utilities
	{
		/// <summary>
		/// Gets whether the format is one of the Excel 97-2003 (.xls, BIFF8) formats.
		/// </summary>
		internal static bool Is2003Format( WorkbookFormat format )
		{
			return Workbook.IsXlsxFormat( format ) == false;
		}
	}
}
