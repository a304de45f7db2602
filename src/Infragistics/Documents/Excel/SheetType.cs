/*
 * Sheet kinds; SheetCollection.Add makes a chartsheet for non-Worksheet values.
 */
namespace Infragistics.Documents.Excel
{
	public enum SheetType
	{
		Chartsheet,
		Worksheet,
	}
}
