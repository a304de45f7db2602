using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item that shows as a popup.
	/// </summary>
	public interface IPopupItem
	{
		bool IsDisplayed { get; }
		Control SourceControl { get; }
	}
}
