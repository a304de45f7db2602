/*
 * Whether a colour scale runs between two colours or three.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum ColorScaleType
	{
		TwoColor,
		ThreeColor,
	}
}
