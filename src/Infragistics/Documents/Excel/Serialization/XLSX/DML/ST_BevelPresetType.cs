namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The values of the simple type BevelPresetType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_BevelPresetType
	{
		relaxedInset,
		circle,
		slope,
		cross,
		angle,
		softRound,
		convex,
		coolSlant,
		divot,
		riblet,
		hardEdge,
		artDeco,
	}
}
