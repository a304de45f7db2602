namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A point in a drawing (ECMA-376 CT_Point2D).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_Point2D
	{
		public ST_Coordinate X { get; set; }
		public ST_Coordinate Y { get; set; }
	}
}
