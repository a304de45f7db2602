namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type DataValidationType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_DataValidationType
	{
		none,
		whole,
		_decimal,
		list,
		date,
		time,
		textLength,
		custom,
	}
}
