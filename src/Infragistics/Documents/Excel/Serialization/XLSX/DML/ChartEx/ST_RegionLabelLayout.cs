namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type RegionLabelLayout: which region labels a region map shows; named as in the schema.
	/// </summary>
	internal enum ST_RegionLabelLayout
	{
		none,
		bestFitOnly,
		showAll,
	}
}
