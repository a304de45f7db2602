namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The values of the kind of a VML connector (o:connectortype) (ECMA-376 Part 4, VML); in the XML they are
	// written with a lower-case first letter (VmlNamespace.ToVmlString).
	internal enum ST_ConnectorType
	{
		None,
		Straight,
		Elbow,
		Curved,
	}
}
