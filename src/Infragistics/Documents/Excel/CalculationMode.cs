/*
 * Names three calculation modes; Manual is 0, the enum's default value.
 */
namespace Infragistics.Documents.Excel
{
	public enum CalculationMode
	{
		Manual,
		Automatic,
		AutomaticExceptForDataTables,
	}
}
