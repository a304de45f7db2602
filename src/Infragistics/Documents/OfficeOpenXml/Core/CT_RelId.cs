namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A reference to another part by relationship id (ECMA-376 CT_RelId, e.g. the chart element of a
	/// graphic frame, 21.2.2.27).
	/// </summary>
	internal class CT_RelId
	{
		public string Id { get; set; }
	}
}
