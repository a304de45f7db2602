using System;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The list view's roles of application styling.
	/// </summary>
	public enum UltraListViewApplicationStylingRole
	{
		ListViewLassoSelectionRectangle,
		ListViewGroupHeaderLine,
		ListViewColumnHeader,
		ListViewGroupHeader,
		ListViewSubItem,
		ListViewItem,
		ListViewControlArea,
		ListViewGroupItemArea,
		ListViewNotificationBadge,
		ListViewGroupNotificationBadge,
		ListViewItemNotificationBadge
	}
}
