using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The navigation action values.
	/// </summary>
	public enum NavigationAction
	{
		Down,
		Up,
		Left,
		Right,
		Home,
		End,
		PageUp,
		PageDown
	}
}
