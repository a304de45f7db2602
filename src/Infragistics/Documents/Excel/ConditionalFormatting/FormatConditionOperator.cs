/*
 * Operators a format condition compares a cell's value with, two of them testing a range between
 * values.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum FormatConditionOperator
	{
		Equal,
		Between,
		NotBetween,
		NotEqual,
		Greater,
		Less,
		GreaterEqual,
		LessEqual,
	}
}
