namespace Infragistics.Win
{
	/// <summary>
	/// How a tool tip's text is read: Raw as plain text, Formatted as formatted (markup) text;
	/// Default leaves it to the tool tip.
	/// </summary>
	public enum ToolTipTextStyle
	{
		Default,
		Raw,
		Formatted
	}
}
