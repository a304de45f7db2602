/*
 * The page order of PrintOptions; DownThenOver (0) is its default and Reset value.
 */
namespace Infragistics.Documents.Excel
{
	public enum PageOrder
	{
		DownThenOver,
		OverThenDown,
	}
}
