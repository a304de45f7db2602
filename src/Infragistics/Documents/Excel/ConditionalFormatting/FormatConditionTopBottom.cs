/*
 * Whether a rank condition picks the highest or the lowest values.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionTopBottom
	{
		Top,
		Bottom,
	}
}
