namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The style matrix references of a shape (ECMA-376 CT_ShapeStyle).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_ShapeStyle
	{
	}
}
