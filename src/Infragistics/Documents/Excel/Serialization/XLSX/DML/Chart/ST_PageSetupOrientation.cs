namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type PageSetupOrientation: the orientation of the page of a chart; named as in the schema.
	/// </summary>
	internal enum ST_PageSetupOrientation
	{
		@default,
		portrait,
		landscape,
	}
}
