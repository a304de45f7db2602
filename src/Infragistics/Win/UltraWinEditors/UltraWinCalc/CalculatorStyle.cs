namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// The set of buttons the calculator shows.
	/// </summary>
	public enum CalculatorStyle
	{
		/// <summary>The basic calculator: memory, digits, the four operators, square root, percent, inverse and the clear buttons.</summary>
		Basic
	}
}
