/*
 * How chart text taller than its area ends: ellipsis, clip or overflow.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum TextVerticalOverflow
	{
		Ellipsis,
		Clip,
		Overflow,
	}
}
