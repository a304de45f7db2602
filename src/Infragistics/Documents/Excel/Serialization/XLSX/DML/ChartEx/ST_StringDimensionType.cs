namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type StringDimensionType: what a text dimension of the data holds; named as in the schema.
	/// </summary>
	internal enum ST_StringDimensionType
	{
		cat,
		colorStr,
	}
}
