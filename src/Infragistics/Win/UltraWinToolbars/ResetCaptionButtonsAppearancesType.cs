namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The sets of caption button appearances a ribbon keeps, by their place in its holder.
	/// </summary>
	internal enum ResetCaptionButtonsAppearancesType
	{
		/// <summary>The default appearances.</summary>
		Default = 0,

		/// <summary>The appearances of the form's caption buttons.</summary>
		Normal = 1,

		/// <summary>The appearances of the buttons of a maximized MDI child form.</summary>
		MaximizedMDIChild = 2,
	}
}
