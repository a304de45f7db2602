namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the editing behaviour a VML extension requests (v:ext) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_Ext
	{
		View,
		Edit,
		BackwardCompatible,
	}
}
