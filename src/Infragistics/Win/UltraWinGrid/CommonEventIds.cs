namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The ids of the events the grid and the drop downs share.
	/// </summary>
	public enum CommonEventIds
	{
		BeforeAutoSizeColumn,
		AfterAutoSizeColumn,
		BeforeSortChange,
		AfterSortChange,
		BeforeHeaderCheckStateChanged,
		AfterHeaderCheckStateChanged,
		BeforeRowFilterDropDown,
		BeforeCustomRowFilterDialog,
		FilterCellValueChanged,
		BeforeRowFilterChanged,
		AfterRowFilterChanged,
		BeforeColumnChooserDisplayed,
		BeforeColPosChanged,
		AfterColPosChanged,
		BeforeBandHiddenChanged,
		AfterBandHiddenChanged,
		BeforeRowFilterDropDownPopulate,
		AfterRowFilterDropDownPopulate,
		FilterRow,
		InitializeRowsCollection
	}
}
