namespace Infragistics.Documents.Excel
{
	public enum BuiltInStyleType
	{
		Hyperlink,
	}
}
