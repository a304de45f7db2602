namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type BarGrouping: how the series of a bar chart are grouped; named as in the schema.
	/// </summary>
	internal enum ST_BarGrouping
	{
		percentStacked,
		clustered,
		standard,
		stacked,
	}
}
