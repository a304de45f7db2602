namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-visual properties of a graphic frame (ECMA-376 CT_NonVisualGraphicFrameProperties).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal class CT_NonVisualGraphicFrameProperties
	{
		public CT_GraphicalObjectFrameLocking GraphicFrameLocks { get; set; }
	}
}
