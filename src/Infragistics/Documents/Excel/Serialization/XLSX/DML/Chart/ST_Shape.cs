namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type Shape: the shape of the bars of a 3-D bar chart; named as in the schema.
	/// </summary>
	internal enum ST_Shape
	{
		cone,
		coneToMax,
		box,
		cylinder,
		pyramid,
		pyramidToMax,
	}
}
