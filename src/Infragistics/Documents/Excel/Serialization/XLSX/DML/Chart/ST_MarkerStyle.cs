namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type MarkerStyle: the marker of a data point; named as in the schema.
	/// </summary>
	internal enum ST_MarkerStyle
	{
		circle,
		dash,
		diamond,
		dot,
		none,
		picture,
		plus,
		square,
		star,
		triangle,
		x,
		auto,
	}
}
