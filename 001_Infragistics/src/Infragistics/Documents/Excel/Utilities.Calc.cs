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

		/// <summary>
		/// Gets whether a resolved value of a calculation (a cell's value, a reference's value) is empty.
		/// </summary>
		internal static bool IsNullResolved( object value )
		{
			return value == null || value is System.DBNull;
		}
	}
}
