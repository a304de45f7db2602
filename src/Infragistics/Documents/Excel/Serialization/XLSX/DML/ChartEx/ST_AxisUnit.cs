namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// The values of the chart (the chartex namespace of Office 2016) simple type AxisUnit: the display units of a value axis; named as in the schema.
	/// </summary>
	internal enum ST_AxisUnit
	{
		hundreds,
		thousands,
		tenThousands,
		hundredThousands,
		millions,
		tenMillions,
		hundredMillions,
		billions,
		trillions,
		percentage,
	}
}
