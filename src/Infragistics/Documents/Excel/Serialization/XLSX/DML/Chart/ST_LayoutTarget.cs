namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type LayoutTarget: which area of the plot a manual layout sizes; named as in the schema.
	/// </summary>
	internal enum ST_LayoutTarget
	{
		inner,
		outer,
	}
}
