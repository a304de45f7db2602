using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An element that drops down a popup.
	/// </summary>
	public interface IPopupElement
	{
		/// <summary>Drops down the popup, after the popup delay when <paramref name="delay"/> is set.</summary>
		void ShowDropdown(bool delay);
	}
}
