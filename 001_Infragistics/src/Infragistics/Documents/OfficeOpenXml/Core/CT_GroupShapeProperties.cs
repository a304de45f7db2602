namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Visual properties of a group shape (ECMA-376 CT_GroupShapeProperties).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_GroupShapeProperties
	{
	}
}
