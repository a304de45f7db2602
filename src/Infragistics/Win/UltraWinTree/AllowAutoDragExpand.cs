using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Whether a node expands while something is dragged over it.
	/// </summary>
	public enum AllowAutoDragExpand
	{
		Default,
		ExpandOnDragHover,
		Never,
		ExpandOnDragHoverWhenExpansionIndicatorVisible
	}
}
