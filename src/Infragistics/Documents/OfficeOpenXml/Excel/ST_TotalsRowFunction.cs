namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	// The function of a table column's totals row (ECMA-376 Part 1, 18.18.84); the value names are written as they stand.
	internal enum ST_TotalsRowFunction
	{
		none,
		sum,
		min,
		max,
		average,
		count,
		countNums,
		stdDev,
		var,
		custom,
	}
}
