namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type ErrDir: the direction of the error bars of a scatter series; named as in the schema.
	/// </summary>
	internal enum ST_ErrDir
	{
		x,
		y,
	}
}
