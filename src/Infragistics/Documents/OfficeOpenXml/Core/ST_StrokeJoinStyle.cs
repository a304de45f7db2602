namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of how the lines of a VML stroke are joined (joinstyle) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeJoinStyle
	{
		Round,
		Bevel,
		Miter,
	}
}
