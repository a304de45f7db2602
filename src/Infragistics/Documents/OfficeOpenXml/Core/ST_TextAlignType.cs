namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type TextAlignType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextAlignType
	{
		l,
		ctr,
		r,
		just,
		justLow,
		dist,
		thaiDist,
	}
}
