namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type EntityType: the kind of a place a geographic region map names; named as in the schema.
	/// </summary>
	internal enum ST_EntityType
	{
		Address,
		AdminDistrict,
		AdminDistrict2,
		AdminDistrict3,
		Continent,
		CountryRegion,
		Locality,
		Ocean,
		Planet,
		PostalCode,
		Region,
		Unsupported,
	}
}
