/*
 * Extents a geographic map chart may cover, from data only to the world.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum GeographicMappingArea
	{
		DataOnly,
		PostalCode,
		County,
		State,
		MultipleCountriesOrRegions,
		World,
		CountryOrRegion,
	}
}
