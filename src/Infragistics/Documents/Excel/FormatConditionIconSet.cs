/*
 * Icon sets a format condition can name, including IconSetNoIcon; the order of the 21 members
 * fixes their values, 0 to 20.
 */
namespace Infragistics.Documents.Excel
{
	public enum FormatConditionIconSet
	{
		IconSet3Arrows,
		IconSet3TrafficLights1,
		IconSet5Boxes,
		IconSetNoIcon,
		IconSet3ArrowsGray,
		IconSet3Flags,
		IconSet3Signs,
		IconSet3Symbols,
		IconSet3Symbols2,
		IconSet3TrafficLights2,
		IconSet4Arrows,
		IconSet4ArrowsGray,
		IconSet4RedToBlack,
		IconSet4Rating,
		IconSet4TrafficLights,
		IconSet5Arrows,
		IconSet5ArrowsGray,
		IconSet5Rating,
		IconSet5Quarters,
		IconSet3Stars,
		IconSet3Triangles,
	}
}
