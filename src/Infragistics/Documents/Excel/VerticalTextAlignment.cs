/*
 * Lists three vertical text alignments; Top, being 0, is the default.
 */
namespace Infragistics.Documents.Excel
{
	public enum VerticalTextAlignment
	{
		Top,
		Center,
		Bottom,
	}
}
