namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the kind of a VML shadow (type) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_ShadowType
	{
		Single,
		Double,
		Emboss,
		Perspective,
	}
}
