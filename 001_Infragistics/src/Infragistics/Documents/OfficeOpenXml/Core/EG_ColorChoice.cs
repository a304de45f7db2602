namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A color of a drawing: one of the color elements of ECMA-376 EG_ColorChoice.
	/// The members come with the drawing serialization that reads and writes them.
	/// </summary>
	internal abstract class EG_ColorChoice
	{
	}
}
