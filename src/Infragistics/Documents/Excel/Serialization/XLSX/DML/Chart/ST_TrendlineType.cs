namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type TrendlineType: the type of a trendline; named as in the schema.
	/// </summary>
	internal enum ST_TrendlineType
	{
		exp,
		linear,
		log,
		movingAvg,
		poly,
		power,
	}
}
