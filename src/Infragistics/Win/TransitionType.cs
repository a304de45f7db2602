namespace Infragistics.Win
{
	/// <summary>
	/// How an element changes from its old look to its new one: Default takes the element's own
	/// kind of transition (a fade), None changes at once.
	/// </summary>
	public enum TransitionType
	{
		Default,
		None,
		Fade
	}
}
