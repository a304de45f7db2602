/*
 * Names the three ways a worksheet can be displayed.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetView
	{
		Normal,
		PageLayout,
		PageBreakPreview,
	}
}
