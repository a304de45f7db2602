namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A rectangle given by its insets in percent of the bounding box (ECMA-376 CT_RelativeRect).
	/// </summary>
	internal class CT_RelativeRect
	{
		public ST_Percentage L { get; set; }
		public ST_Percentage T { get; set; }
		public ST_Percentage R { get; set; }
		public ST_Percentage B { get; set; }
	}
}
