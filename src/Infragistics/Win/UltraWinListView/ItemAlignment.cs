using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The order in which the items are arranged in the iconic views.
	/// </summary>
	public enum ItemAlignment
	{
		Default,
		LeftToRight,
		TopToBottom
	}
}
