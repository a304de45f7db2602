namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type CfvoType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_CfvoType
	{
		num,
		percent,
		max,
		min,
		formula,
		percentile,
		autoMin,
		autoMax,
	}
}
