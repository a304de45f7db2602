/*
 * Direction data bars grow in: left to right, right to left, or by context.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum DataBarDirection
	{
		LeftToRight,
		RightToLeft,
		Context,
	}
}
