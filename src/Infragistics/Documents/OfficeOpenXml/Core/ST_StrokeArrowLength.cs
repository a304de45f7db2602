namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the length of an arrowhead of a VML stroke (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeArrowLength
	{
		Short,
		Medium,
		Long,
	}
}
