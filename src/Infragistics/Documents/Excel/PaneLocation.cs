/*
 * Four pane locations, valued 0 to 3 as declared, so BottomRight is 1.
 */
namespace Infragistics.Documents.Excel
{
	public enum PaneLocation
	{
		TopLeft,
		BottomRight,
		TopRight,
		BottomLeft,
	}
}
