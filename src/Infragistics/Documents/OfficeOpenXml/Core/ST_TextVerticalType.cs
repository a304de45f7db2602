namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type TextVerticalType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextVerticalType
	{
		horz,
		vert,
		vert270,
		wordArtVert,
		eaVert,
		mongolianVert,
		wordArtVertRtl,
	}
}
