namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type ConditionalFormattingOperator of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_ConditionalFormattingOperator
	{
		lessThan,
		lessThanOrEqual,
		equal,
		notEqual,
		greaterThanOrEqual,
		greaterThan,
		between,
		notBetween,
		containsText,
		notContains,
		beginsWith,
		endsWith,
	}
}
