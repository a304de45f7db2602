/*
 * Reading orders chart text may take, two of them set by context.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum ReadingOrder
	{
		Context,
		ContextDependent,
		RightToLeft,
		LeftToRight,
	}
}
