namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The event groups values.
	/// </summary>
	public enum EventGroups
	{
		AllEvents,
		BeforeEvents,
		AfterEvents
	}
}
