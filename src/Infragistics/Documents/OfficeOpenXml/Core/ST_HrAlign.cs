namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the alignment of a horizontal rule (o:hralign) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_HrAlign
	{
		Left,
		Right,
		Center,
	}
}
