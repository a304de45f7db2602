/*
 * How a custom filter joins its two conditions: both, or either.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	public enum ConditionalOperator
	{
		And,
		Or,
	}
}
