namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type CalcMode of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_CalcMode
	{
		manual,
		auto,
		autoNoTable,
	}
}
