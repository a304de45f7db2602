/*
 * Public horizontal alignment choices for text; Left is the zero value and so the default of the
 * type.
 */
namespace Infragistics.Documents.Excel
{
	public enum HorizontalTextAlignment
	{
		Left,
		Center,
		Right,
		Justified,
		Distributed,
		ThaiDistributed,
		JustifiedLow,
	}
}
