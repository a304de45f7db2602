namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type TextDirection of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_TextDirection
	{
		tb,
		rl,
		lr,
		tbV,
		rlV,
		lrV,
		btLr,
		lrTb,
		lrTbV,
		tbLrV,
		tbRl,
		tbRlV,
	}
}
