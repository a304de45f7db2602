/*
 * Underline settings of a font, numbered 0 to 5 in order.
 */
namespace Infragistics.Documents.Excel
{
	public enum FontUnderlineStyle
	{
		None,
		Default,
		Double,
		DoubleAccounting,
		Single,
		SingleAccounting,
	}
}
