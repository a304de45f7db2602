/*
 * Whether chart text wider than its area is clipped or overflows.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum TextHorizontalOverflow
	{
		Clip,
		Overflow,
	}
}
