/*
 * Superscript or subscript settings of a font, numbered 0 to 3.
 */
namespace Infragistics.Documents.Excel
{
	public enum FontSuperscriptSubscriptStyle
	{
		None,
		Default,
		Subscript,
		Superscript,
	}
}
