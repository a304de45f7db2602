namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the line style of a VML stroke (linestyle) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_StrokeLineStyle
	{
		Single,
		ThinThin,
		ThinThick,
		ThickThin,
		ThickBetweenThin,
	}
}
