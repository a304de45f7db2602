/*
 * The shared base for ribbon and Quick Access Toolbar menu commands. It keeps a group-start flag
 * set at construction, ties enabled state to the ribbon's resolved visibility, and treats two
 * items as the same when their runtime types match exactly.
 */
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	internal abstract class RibbonMenuItemBase : SpecialCommandMenuItemBase
	{
		private bool isFirstInGroup;

		internal RibbonMenuItemBase(bool isFirstInGroup)
		{
			this.isFirstInGroup = isFirstInGroup;
		}

		protected internal override bool Enabled
		{
			get
			{
				// Derived items such as the add/remove command narrow this further by first
				// checking base.Enabled.
				return this.ToolbarsManager.Ribbon.VisibleResolved;
			}
		}

		/// <summary>
		/// Returns whether the item is the first in group
		/// </summary>
		protected internal override bool IsFirstInGroup
		{
			get
			{
				return this.isFirstInGroup;
			}
		}

		/// <summary>
		/// Null or a non-ribbon item gives false. Two items of the same concrete type match even
		/// when their constructor flags differ.
		/// </summary>
		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			RibbonMenuItemBase ribbonItemBase = menuItem as RibbonMenuItemBase;
			if (ribbonItemBase != null)
				return (ribbonItemBase.GetType() == this.GetType());

			return false;
		}
	}
}
