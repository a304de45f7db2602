using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// When the editor buttons of a cell are shown.
	/// </summary>
	public enum ShowEditorButtons
	{
		Default,
		HotTracked,
		ActiveAndHotTracked,
		LabelEditOnly,
		Active,
		Hover,
		ActiveOrHover,
		Always
	}
}
