namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type NumericDimensionType: what a numeric dimension of the data holds; named as in the schema.
	/// </summary>
	internal enum ST_NumericDimensionType
	{
		val,
		x,
		y,
		size,
		colorVal,
	}
}
