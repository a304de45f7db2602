namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type Grouping: how the series of a line or area chart are grouped; named as in the schema.
	/// </summary>
	internal enum ST_Grouping
	{
		percentStacked,
		standard,
		stacked,
	}
}
