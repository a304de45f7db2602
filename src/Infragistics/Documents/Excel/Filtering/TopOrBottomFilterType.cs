/*
 * Top or bottom filter kinds: count or percentage, greatest or least.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	public enum TopOrBottomFilterType
	{
		TopValues,
		BottomValues,
		TopPercentage,
		BottomPercentage,
	}
}
