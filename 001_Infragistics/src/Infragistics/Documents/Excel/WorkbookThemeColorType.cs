namespace Infragistics.Documents.Excel
{
	public enum WorkbookThemeColorType
	{
		Light1,
		Dark1,
		Accent1,
		Accent2,
		Accent3,
		Accent4,
		Accent5,
		Accent6,
		Dark2,
		FollowedHyperlink,
		Hyperlink,
		Light2,
	}
}
