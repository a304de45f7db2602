namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-visual properties of a connector (ECMA-376 CT_NonVisualConnectorProperties).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_NonVisualConnectorProperties
	{
	}
}
