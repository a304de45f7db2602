namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-visual properties of a graphic frame (ECMA-376 CT_NonVisualGraphicFrameProperties).
	/// </summary>
	internal class CT_NonVisualGraphicFrameProperties
	{
		public CT_GraphicalObjectFrameLocking GraphicFrameLocks { get; set; }
	}
}
