/*
 * Four page numbering choices, valued 0 to 3 in declared order; Automatic is the default.
 */
namespace Infragistics.Documents.Excel
{
	public enum PageNumbering
	{
		Automatic,
		UseStartPageNumber,
		FirstPageNumber,
		AutomaticAlways,
	}
}
