namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The date system of a workbook: the day serial number 1 stands for (ECMA-376 Part 1;
	/// workbookPr date1904).
	/// </summary>
	public enum DateSystem
	{
		/// <summary>Serial number 1 is 1-Jan-1900.</summary>
		From1900,

		/// <summary>Serial number 0 is 1-Jan-1904.</summary>
		From1904,
	}
}
