/*
 * Map projections a geographic map chart may be drawn in.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum GeographicMapProjection
	{
		Mercator,
		Miller,
		Robinson,
		Albers,
	}
}
