/*
 * Comparisons with an average or with standard deviations from it, strict or including equality.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionAboveBelow
	{
		AboveAverage,
		AboveStandardDeviation,
		BelowStandardDeviation,
		BelowAverage,
		EqualAboveAverage,
		EqualBelowAverage,
	}
}
