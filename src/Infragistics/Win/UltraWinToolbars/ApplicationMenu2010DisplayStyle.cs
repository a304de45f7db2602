namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How the 2010 application menu (the back stage) is shown.
	/// </summary>
	public enum ApplicationMenu2010DisplayStyle
	{
		/// <summary>As the toolbars manager's style shows it: Office2013 for the Office 2013 style, Office2010 otherwise.</summary>
		Default,

		/// <summary>Under the ribbon's tab row, with a header line.</summary>
		Office2010,

		/// <summary>Over the whole form, with a back button.</summary>
		Office2013,
	}
}
