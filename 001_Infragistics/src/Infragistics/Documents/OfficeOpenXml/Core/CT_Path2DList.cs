namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The paths of a custom geometry (ECMA-376 CT_Path2DList).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_Path2DList
	{
	}
}
