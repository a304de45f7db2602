namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the arrowhead at an end of a VML stroke (startarrow, endarrow) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeArrowType
	{
		None,
		Block,
		Classic,
		Oval,
		Diamond,
		Open,
	}
}
