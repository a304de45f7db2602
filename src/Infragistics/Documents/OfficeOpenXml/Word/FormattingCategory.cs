namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The kinds of field formatting switch (ECMA-376 Part 1, 17.16.4.1): date and time, numeric and general.
	/// </summary>
	public enum FormattingCategory
	{
		General,
		DateAndTime,
		Numeric,
	}
}
