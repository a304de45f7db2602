/*
 * Stands on a menu for one item of a list tool; ListTool.AddMenuItems creates one per item and
 * passes true for the first only. Text comes from the item, and the checkmark shows only while the
 * list tool displays checkmarks and the item is checked. A click closes the menus and hands the
 * item to the list tool's OnListToolItemClick.
 */
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu item of one item of a <see cref="ListTool"/>.
	/// </summary>
	internal class ListToolMenuItem : ToolMenuItem
	{
		private readonly ListToolItem listToolItem;
		private readonly bool isFirstItem;

		internal ListToolMenuItem(ToolBase tool, ListToolItem listToolItem, bool isFirstItem)
			: base(tool)
		{
			this.listToolItem = listToolItem;
			this.isFirstItem = isFirstItem;
		}

		internal ListToolItem ListToolItem
		{
			get { return this.listToolItem; }
		}

		private ListTool ListTool
		{
			// The menu's tool may be an instance whose underlying tool is the list tool; this is
			// null when neither is a ListTool.
			get { return (this.Tool.UnderlyingTool ?? this.Tool) as ListTool; }
		}

		protected internal override string Text
		{
			get { return this.listToolItem.Text; }
		}

		protected internal override string ShortcutText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Only the first item takes the tool's separator.
		/// </summary>
		protected internal override bool IsFirstInGroup
		{
			// Only the first entry can start a group, so a separator appears once, before the
			// whole list.
			get { return this.isFirstItem && base.IsFirstInGroup; }
		}

		protected internal override bool DrawStateUsingCheckmark
		{
			get { return true; }
		}

		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				ListTool listTool = this.ListTool;
				return listTool != null && listTool.DisplayCheckmark && this.listToolItem.Checked;
			}
		}

		protected internal override void OnClick()
		{
			ListTool listTool = this.ListTool;

			// The popups close before the list tool raises ToolClick.
			if (this.ToolbarsManager != null && this.CloseAllMenusWhenClicked)
				this.ToolbarsManager.PopupManager.CloseAllPopups(true);

			if (listTool != null)
				listTool.OnListToolItemClick(this.listToolItem);
		}

		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			ListToolMenuItem other = menuItem as ListToolMenuItem;
			// Entries match by their list item, not their tool, since every entry of a list shares
			// one tool.
			return other != null && other.listToolItem == this.listToolItem;
		}
	}
}
