namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The general formatting of a field result.
	/// </summary>
	public enum FormattingType
	{
		None,
		GeneralMergeFormat,
	}
}
