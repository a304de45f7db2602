namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of how the image of a VML stroke or fill keeps its aspect (imageaspect, aspect) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_ImageAspect
	{
		Ignore,
		AtMost,
		AtLeast,
	}
}
