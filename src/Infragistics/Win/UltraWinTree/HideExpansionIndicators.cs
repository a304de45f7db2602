using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// When the expansion indicators are hidden.
	/// </summary>
	public enum HideExpansionIndicators
	{
		Default,
		Never,
		OnLostFocus,
		OnMouseLeave,
		OnLostFocusAndNotMouseOver
	}
}
