/*
 * Six unit members, numbered from centimeters at zero to points at five.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal enum ST_UniversalMeasure_UnitType
	{
		centimeters,
		millimeters,
		inches,
		pc,
		pi,
		points,
	}
}
