/*
 * Names whether a worksheet is visible, hidden or very hidden.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetVisibility
	{
		Visible,
		Hidden,
		StrongHidden,
	}
}
