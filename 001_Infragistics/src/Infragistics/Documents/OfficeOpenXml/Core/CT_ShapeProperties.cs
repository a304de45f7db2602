namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Visual properties of a shape (ECMA-376 CT_ShapeProperties).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_ShapeProperties
	{
	}
}
