namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type SplitType: how the points of a pie of pie or bar of pie chart are split; named as in the schema.
	/// </summary>
	internal enum ST_SplitType
	{
		auto,
		cust,
		percent,
		pos,
		val,
	}
}
