/*
 * Names the tree's application styling roles: cells, column headers, the control area, nodes,
 * their expansion indicators and notification badges, and sort indicators.
 */
using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The tree's roles of application styling.
	/// </summary>
	public enum UltraTreeApplicationStylingRole
	{
		TreeCell,
		TreeColumnHeader,
		TreeControlArea,
		TreeNode,
		SortIndicatorAscending,
		SortIndicatorDescending,
		SortIndicator,
		TreeNodeExpansionIndicator,
		TreeNodeNotificationBadge,
		TreeSortIndicator,
		TreeSortIndicatorAscending,
		TreeSortIndicatorDescending
	}
}
