using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// What a double-click on a node does.
	/// </summary>
	public enum NodeDoubleClickAction
	{
		Default,
		ToggleExpansion,
		ToggleExpansionWhenExpansionIndicatorVisible
	}
}
