namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// What a sort condition sorts by (ECMA-376 Part 1, 18.18.73 ST_SortBy).
	/// </summary>
	internal enum ST_SortBy
	{
		value,
		cellColor,
		fontColor,
		icon,
	}
}
