namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type LayoutMode: how a manual layout value is read; named as in the schema.
	/// </summary>
	internal enum ST_LayoutMode
	{
		edge,
		factor,
	}
}
