/*
 * Whether data bars are filled with a gradient or one solid colour.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum DataBarFillType
	{
		Gradient,
		SolidColor,
	}
}
