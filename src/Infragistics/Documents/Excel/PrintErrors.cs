/*
 * Four ways to print errors, valued 0 to 3 in declared order.
 */
namespace Infragistics.Documents.Excel
{
	public enum PrintErrors
	{
		PrintAsDisplayed,
		DontPrint,
		PrintAsDashes,
		PrintAsNA,
	}
}
