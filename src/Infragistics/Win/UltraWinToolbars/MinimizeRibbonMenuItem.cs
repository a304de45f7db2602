/*
 * A Quick Access Toolbar menu command that flips the ribbon between minimized and restored. The
 * check mark reads the ribbon's IsMinimized_Legacy state. A click closes menus, clears focus and
 * inverts that state while a ribbon flag is held true.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class is used to toggle whether the ribbon is minimized in the QAT menu
	/// </summary>
	internal class MinimizeRibbonMenuItem : RibbonMenuItemBase
	{
		internal MinimizeRibbonMenuItem(bool isFirstInGroup)
			: base(isFirstInGroup)
		{

		}
		
		/// <summary>
		/// The item shows as checked exactly while the ribbon is minimized, so clicking a checked
		/// item restores the ribbon.
		/// </summary>
		protected internal override bool IsCheckedAsVisible
		{
            get { return this.ToolbarsManager.Ribbon.IsMinimized_Legacy; }
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			MinimizeRibbonUIElement uiElement = previousElement as MinimizeRibbonUIElement;
			if (uiElement == null)
				uiElement = new MinimizeRibbonUIElement(parentElement, this);

			uiElement.InitializeElement(this, parentElement);

			return uiElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(MinimizeRibbonUIElement);
		}

		protected internal override void OnClick()
		{
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
			this.MenuAgent.CloseDropDown(false);
			this.ToolbarsManager.Ribbon.ClearItemWithFocus();

			// bForTA_MinimizeQatInMenu is true only while the IsMinimized_Legacy assignment runs
			// and is reset right after it. Keep the set, toggle and reset together and in this
			// order.
			this.ToolbarsManager.Ribbon.bForTA_MinimizeQatInMenu = true;
            // Pure inversion: false becomes true (minimize) and true becomes false (restore).
            this.ToolbarsManager.Ribbon.IsMinimized_Legacy = !this.ToolbarsManager.Ribbon.IsMinimized_Legacy;
			this.ToolbarsManager.Ribbon.bForTA_MinimizeQatInMenu = false;
		}

		protected internal override string Text
		{
			get
			{
				return UltraToolbarsManager.MinimizeRibbonLiteral;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;
				return (null != tlbMgr) ? StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemMinimizeRibbon) : null;
			}
		}
	}
}
