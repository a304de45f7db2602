namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type DataValidationOperator of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_DataValidationOperator
	{
		between,
		notBetween,
		equal,
		notEqual,
		lessThan,
		lessThanOrEqual,
		greaterThan,
		greaterThanOrEqual,
	}
}
