namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the width of an arrowhead of a VML stroke (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeArrowWidth
	{
		Narrow,
		Medium,
		Wide,
	}
}
