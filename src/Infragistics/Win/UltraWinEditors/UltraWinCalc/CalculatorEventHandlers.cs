namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>Handles the event before a calculator button's click is processed.</summary>
	public delegate void BeforeButtonClickedEventHandler(object sender, OnBeforeButtonClickedEventArgs e);

	/// <summary>Handles the event before the pending calculation is made.</summary>
	public delegate void BeforeCalculatePendingEventHandler(object sender, OnCalculatePendingEventArgs e);

	/// <summary>Handles the event before an immediate calculation or an action button is processed.</summary>
	public delegate void BeforeCalculateImmediateEventHandler(object sender, OnCalculateImmediateEventArgs e);

	/// <summary>Handles the event raised when the calculator's default calculation fails.</summary>
	public delegate void BeforeDefaultCalculationFailEventHandler(object sender, OnDefaultCalculationFailEventArgs e);

	/// <summary>Handles an event of a calculator button.</summary>
	public delegate void CalculatorButtonEventHandler(object sender, CalculatorButtonEventArgs e);
}
