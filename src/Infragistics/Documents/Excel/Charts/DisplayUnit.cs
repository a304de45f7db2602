/*
 * Units chart values may be shown in: none, custom, percentage, or powers of ten.
 */
namespace Infragistics.Documents.Excel.Charts
{
	public enum DisplayUnit
	{
		None,
		Custom,
		Hundreds,
		Thousands,
		TenThousands,
		HundredThousands,
		Millions,
		TenMillions,
		HundredMillions,
		ThousandMillions,
		MillionMillions,
		Percentage,
	}
}
