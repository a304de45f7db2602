namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of how a VML shape is drawn in black and white (o:bwmode, o:bwpure, o:bwnormal) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_BWMode
	{
		Color,
		Auto,
		GrayScale,
		LightGrayscale,
		InverseGray,
		GrayOutline,
		HighContrast,
		Black,
		White,
		Hide,
		Undrawn,
		BlackTextAndLines,
	}
}
