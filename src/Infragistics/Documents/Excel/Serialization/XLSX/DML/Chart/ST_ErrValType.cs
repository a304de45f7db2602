namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type ErrValType: how the extent of error bars is worked out; named as in the schema.
	/// </summary>
	internal enum ST_ErrValType
	{
		cust,
		fixedVal,
		percentage,
		stdDev,
		stdErr,
	}
}
