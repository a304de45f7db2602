using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// How a task pane toolbar shows its navigation buttons.
	/// </summary>
	public enum NavigationButtonStyle
	{
		/// <summary>The default style.</summary>
		Default,
		/// <summary>No navigation buttons.</summary>
		None,
		/// <summary>Back and forward buttons with their captions.</summary>
		Linear,
		/// <summary>Back and forward buttons with the navigation history.</summary>
		History
	}
}
