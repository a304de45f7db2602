/*
 * Names the positions an axis can take; their implicit values run from 0 (Value) to 5 (Automatic).
 */
namespace Infragistics.Documents.Excel
{
	public enum AxisPosition
	{
		Value,
		Bottom,
		Left,
		Right,
		Top,
		Automatic,
	}
}
