using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The part of the control that was clicked.
	/// </summary>
	public enum ClickArea
	{
		Other,
		GroupHeader,
		GroupItemArea,
		Item
	}
}
