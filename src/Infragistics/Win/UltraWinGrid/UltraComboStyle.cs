namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether the combo's text can be typed or only picked from the list.
	/// </summary>
	public enum UltraComboStyle
	{
		/// <summary>
		/// The text can be typed or picked from the list.
		/// </summary>
		DropDown,

		/// <summary>
		/// The text can only be picked from the list.
		/// </summary>
		DropDownList
	}
}
