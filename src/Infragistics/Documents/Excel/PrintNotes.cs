/*
 * Three note printing choices valued 0 to 2; DontPrint is the zero default.
 */
namespace Infragistics.Documents.Excel
{
	public enum PrintNotes
	{
		DontPrint,
		PrintAtEndOfSheet,
		PrintAsDisplayed,
	}
}
