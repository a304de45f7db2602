/*
 * How a threshold's value is given: extreme, automatic, number, formula or percent.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionValueType
	{
		LowestValue,
		HighestValue,
		AutomaticMinimum,
		AutomaticMaximum,
		Number,
		Formula,
		Percentage,
		Percentile,
	}
}
