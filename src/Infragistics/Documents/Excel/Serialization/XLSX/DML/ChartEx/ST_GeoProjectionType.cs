namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type GeoProjectionType: the projection of a region map; named as in the schema.
	/// </summary>
	internal enum ST_GeoProjectionType
	{
		mercator,
		miller,
		robinson,
		albers,
	}
}
