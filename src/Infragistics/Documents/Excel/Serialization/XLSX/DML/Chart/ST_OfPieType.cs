namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type OfPieType: the type of a pie of pie or bar of pie chart; named as in the schema.
	/// </summary>
	internal enum ST_OfPieType
	{
		pie,
		bar,
	}
}
