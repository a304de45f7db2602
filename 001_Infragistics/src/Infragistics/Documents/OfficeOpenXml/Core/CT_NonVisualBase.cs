namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Base of the non-visual properties of the drawing elements (ECMA-376 nvSpPr, nvCxnSpPr, nvGraphicFramePr, ...).
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal abstract class CT_NonVisualBase
	{
	}
}
