namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type FilterOperator of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_FilterOperator
	{
		equal,
		lessThan,
		lessThanOrEqual,
		notEqual,
		greaterThanOrEqual,
		greaterThan,
	}
}
