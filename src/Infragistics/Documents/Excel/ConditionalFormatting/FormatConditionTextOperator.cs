/*
 * Text matches a format condition tests for, by start, end or containment.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionTextOperator
	{
		BeginsWith,
		Contains,
		DoesNotContain,
		EndsWith,
	}
}
