/*
 * Whether negative data bars take their own colour or that of positive ones.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	public enum DataBarNegativeBarColorType
	{
		Color,
		SameAsPositive,
	}
}
