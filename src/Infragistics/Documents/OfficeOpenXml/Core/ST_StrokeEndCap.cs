namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the end cap of a VML stroke (endcap) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeEndCap
	{
		Flat,
		Square,
		Round,
	}
}
