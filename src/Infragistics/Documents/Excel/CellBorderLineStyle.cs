/*
 * Names the line styles of a cell border; None is 0, Default is 1.
 */
namespace Infragistics.Documents.Excel
{
	public enum CellBorderLineStyle
	{
		None,
		Default,
		DashDot,
		DashDotDot,
		Dashed,
		Dotted,
		Double,
		Hair,
		Medium,
		MediumDashDot,
		MediumDashDotDot,
		MediumDashed,
		SlantedDashDot,
		Thick,
		Thin,
	}
}
