/*
 * Scroll bar bit flags that combine: Horizontal 1, Vertical 2, Both 3.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum ScrollBars
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical,
	}
}
