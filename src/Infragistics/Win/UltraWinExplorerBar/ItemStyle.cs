using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How an item is displayed and how it behaves when clicked.
	/// </summary>
	public enum ItemStyle
	{
		Default,
		Standard,
		Button,
		StateButton,
		Label,
		Separator,
		Vista
	}
}
