namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// Whether a key that opens the calculator drop down starts it with the current value or with 0
	/// (the values of <see cref="CalculatorDropDownStyle"/> under the older name).
	/// </summary>
	public enum CaclulatorDropDownStyle
	{
		/// <summary>The calculator starts at 0.</summary>
		ResetToZero,
		/// <summary>The calculator starts with the current value.</summary>
		KeepCurrentValue
	}
}
