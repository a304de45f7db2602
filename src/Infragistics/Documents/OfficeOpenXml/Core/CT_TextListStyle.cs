namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The list styles of a text body (ECMA-376 CT_TextListStyle, the lstStyle element, 21.1.2.4.12):
	/// the paragraph properties of the first list level.
	/// </summary>
	internal class CT_TextListStyle
	{
		public CT_TextParagraphProperties Lvl1pPr { get; set; }
	}
}
