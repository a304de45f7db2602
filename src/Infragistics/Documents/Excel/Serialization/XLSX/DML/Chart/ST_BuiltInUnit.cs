namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type BuiltInUnit: the built-in display units of a value axis; named as in the schema.
	/// </summary>
	internal enum ST_BuiltInUnit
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
	}
}
