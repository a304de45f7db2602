namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The values of the simple type TextStrikeType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextStrikeType
	{
		noStrike,
		sngStrike,
		dblStrike,
	}
}
