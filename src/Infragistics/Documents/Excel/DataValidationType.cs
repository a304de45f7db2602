/*
 * Rule kinds as files store them; DataValidationCriteria reuses five values.
 */
namespace Infragistics.Documents.Excel
{
	public enum DataValidationType
	{
		AnyValue,
		WholeNumber,
		Decimal,
		Date,
		Time,
		TextLength,
		List,
		Formula,
	}
}
