namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A point in a drawing (ECMA-376 CT_Point2D).
	/// </summary>
	internal class CT_Point2D
	{
		public ST_Coordinate X { get; set; }
		public ST_Coordinate Y { get; set; }
	}
}
