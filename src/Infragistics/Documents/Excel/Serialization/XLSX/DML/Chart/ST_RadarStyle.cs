namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type RadarStyle: the style of a radar chart; named as in the schema.
	/// </summary>
	internal enum ST_RadarStyle
	{
		standard,
		marker,
		filled,
	}
}
