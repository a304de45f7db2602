namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type GeoMappingLevel: the level of the regions a region map shows; named as in the schema.
	/// </summary>
	internal enum ST_GeoMappingLevel
	{
		dataOnly,
		postalCode,
		county,
		state,
		countryRegion,
		countryRegionList,
		world,
	}
}
