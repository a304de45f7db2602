using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The popup style values.
	/// </summary>
	public enum PopupStyle
	{
		Menu,
		Toolbar
	}
}
