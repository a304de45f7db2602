using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item that shows as a popup.
	/// </summary>
	public interface IPopupItem
	{
		/// <summary>Whether the popup is shown.</summary>
		bool IsDisplayed { get; }

		/// <summary>The control the popup was dropped down from.</summary>
		Control SourceControl { get; }

		/// <summary>Shows the popup where the information says.</summary>
		void Show( PopupInfo info );

		/// <summary>Closes the popup.</summary>
		void Close();

		/// <summary>Raised when the popup has closed.</summary>
		event EventHandler Closed;
	}
}
