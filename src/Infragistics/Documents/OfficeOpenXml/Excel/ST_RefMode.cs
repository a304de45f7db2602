namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type RefMode of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_RefMode
	{
		A1,
		R1C1,
	}
}
