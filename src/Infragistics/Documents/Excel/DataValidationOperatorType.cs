/*
 * Comparisons a rule makes; rules without an operator report Between.
 */
namespace Infragistics.Documents.Excel
{
	public enum DataValidationOperatorType
	{
		Between,
		NotBetween,
		Equal,
		NotEqual,
		GreaterThan,
		LessThan,
		GreaterThanOrEqual,
		LessThanOrEqual,
	}
}
