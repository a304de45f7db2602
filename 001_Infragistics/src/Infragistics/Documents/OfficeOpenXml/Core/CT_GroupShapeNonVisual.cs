namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-visual properties of a group shape (ECMA-376 CT_GroupShapeNonVisual).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_GroupShapeNonVisual
	{
	}
}
