/*
 * Public horizontal alignment choices for a cell; Default is the zero value and so the default of
 * the type.
 */
namespace Infragistics.Documents.Excel
{
	public enum HorizontalCellAlignment
	{
		Default,
		General,
		Center,
		CenterAcrossSelection,
		Distributed,
		Fill,
		Justify,
		Left,
		Right,
	}
}
