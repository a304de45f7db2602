namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the connection sites of a VML path (o:connecttype) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_ConnectType
	{
		None,
		Rect,
		Segments,
		Custom,
	}
}
