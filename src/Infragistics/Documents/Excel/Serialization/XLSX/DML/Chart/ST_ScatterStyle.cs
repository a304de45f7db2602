namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type ScatterStyle: the style of a scatter chart; named as in the schema.
	/// </summary>
	internal enum ST_ScatterStyle
	{
		none,
		line,
		lineMarker,
		marker,
		smooth,
		smoothMarker,
	}
}
