namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// The values of the simple type PivotEditValueType of the SpreadsheetML 2009 extensions ([MS-XLSX], x14): the type
	/// of the value of a pivot table edit (CT_PivotEditValue's valueType), named as in the schema.
	/// </summary>
	internal enum ST_PivotEditValueType
	{
		number,
		dateTime,
		@string,
		boolean,
		error,
	}
}
