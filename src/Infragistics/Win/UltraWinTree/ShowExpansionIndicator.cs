using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// When the expansion indicator of a node is shown.
	/// </summary>
	public enum ShowExpansionIndicator
	{
		Default,
		CheckOnExpand,
		Never,
		Always,
		CheckOnDisplay
	}
}
