namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// The buttons of the calculator drop down's host: OK takes the calculated value, Cancel keeps the old one.
	/// </summary>
	public enum CalcDropDownHostButtonType
	{
		/// <summary>Takes the calculated value.</summary>
		OK,
		/// <summary>Keeps the old value.</summary>
		Cancel
	}
}
