namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How a state button shows its checked state on a toolbar.
	/// </summary>
	public enum StateButtonToolbarDisplayStyle
	{
		/// <summary>The button is drawn pressed while it is checked.</summary>
		Button,
		/// <summary>A check glyph shows the checked state.</summary>
		Glyph,
	}
}
