namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the kind of a VML fill (type, filltype) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_FillType
	{
		Solid,
		Gradient,
		GradientRadial,
		Tile,
		Pattern,
		Frame,
	}
}
