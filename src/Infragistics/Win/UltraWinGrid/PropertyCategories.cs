/*
 * Bit flags naming categories of grid settings; each member is a distinct power of two, so members
 * combine with |.
 */
namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's PropertyCategories setting.
	/// </summary>
	[System.Flags]
	public enum PropertyCategories
	{
		General = 1,
		Groups = 2,
		AppearanceCollection = 4,
		Bands = 8,
		ColScrollRegions = 16,
		RowScrollRegions = 32,
		ValueLists = 64,
		SortedColumns = 128,
		ColumnLayout = 256,
		Summaries = 512,
		ColumnFilters = 1024,
		/// <summary>
		/// All ORs the eleven categories from 1 to 1024, giving 2047 (2^11 - 1).
		/// </summary>
		All = General | Groups | AppearanceCollection | Bands | ColScrollRegions | RowScrollRegions | ValueLists | SortedColumns | ColumnLayout | Summaries | ColumnFilters
	}
}
