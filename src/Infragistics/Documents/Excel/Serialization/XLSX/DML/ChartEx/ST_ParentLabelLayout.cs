namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type ParentLabelLayout: the layout of the parent labels of a treemap; named as in the schema.
	/// </summary>
	internal enum ST_ParentLabelLayout
	{
		none,
		banner,
		overlapping,
	}
}
