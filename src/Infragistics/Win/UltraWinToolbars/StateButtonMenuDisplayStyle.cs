namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How a state button shows its checked state on a menu.
	/// </summary>
	public enum StateButtonMenuDisplayStyle
	{
		/// <summary>The tool's own display setting decides.</summary>
		UseToolSetting,
		/// <summary>A checkmark shows the checked state.</summary>
		DisplayCheckmark,
	}
}
