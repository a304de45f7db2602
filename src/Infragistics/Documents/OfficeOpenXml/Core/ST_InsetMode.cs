namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of how the text insets of a VML shape are set (o:insetmode) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_InsetMode
	{
		Auto,
		Custom,
	}
}
