namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The ids of the drop down's events.
	/// </summary>
	public enum DropDownEventIds
	{
		/// <summary>
		/// The InitializeLayout event.
		/// </summary>
		InitializeLayout,

		/// <summary>
		/// The InitializeRow event.
		/// </summary>
		InitializeRow,

		/// <summary>
		/// The BeforeDropDown event.
		/// </summary>
		BeforeDropDown,

		/// <summary>
		/// The AfterDropDown event.
		/// </summary>
		AfterDropDown,

		/// <summary>
		/// The AfterCloseUp event.
		/// </summary>
		AfterCloseUp,

		/// <summary>
		/// The RowSelected event.
		/// </summary>
		RowSelected
	}
}
