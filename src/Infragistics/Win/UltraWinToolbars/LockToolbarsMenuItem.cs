using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The item of the toolbar list menu that locks and unlocks the toolbars; it is checked while
	/// the toolbars are locked.
	/// </summary>
	internal class LockToolbarsMenuItem : SpecialCommandMenuItemBase
	{
		private readonly bool isFirstInGroup;

		internal LockToolbarsMenuItem(bool isFirstInGroup)
		{
			this.isFirstInGroup = isFirstInGroup;
		}

		protected internal override bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
		}

		protected internal override string Text
		{
			get { return UltraToolbarsManager.LockToolbarsLiteral; }
		}

		protected internal override bool DrawStateUsingCheckmark
		{
			get { return true; }
		}

		protected internal override bool IsCheckedAsVisible
		{
			get { return this.ToolbarsManager != null && this.ToolbarsManager.LockToolbars; }
		}

		/// <summary>
		/// Closes the menu and locks the toolbars, or unlocks them when they are locked.
		/// </summary>
		protected internal override void OnClick()
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

			if (this.MenuAgent != null)
				this.MenuAgent.CloseDropDown(false);

			if (toolbarsManager != null)
				toolbarsManager.LockToolbars = !toolbarsManager.LockToolbars;
		}

		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			return menuItem is LockToolbarsMenuItem;
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
				return toolbarsManager != null ? StyleUtils.GetRole(toolbarsManager, StyleUtils.Role.MenuItem) : null;
			}
		}
	}
}
