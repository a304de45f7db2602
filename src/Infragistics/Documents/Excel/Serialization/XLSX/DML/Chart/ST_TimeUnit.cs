namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type TimeUnit: the units of a date axis; named as in the schema.
	/// </summary>
	internal enum ST_TimeUnit
	{
		days,
		months,
		years,
	}
}
