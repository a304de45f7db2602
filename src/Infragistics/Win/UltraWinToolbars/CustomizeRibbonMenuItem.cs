/*
 * A ribbon tab menu command that opens the ribbon customization dialog on its ribbon page. The
 * click follows the same order as the other ribbon menu commands: it closes the submenus and the
 * drop-down, clears the ribbon's focused item, and then opens the dialog. The caption is always
 * the customize-the-ribbon literal.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class is used to open the customization dialog for the ribbon in the ribbon tab menu
	/// </summary>
	internal class CustomizeRibbonMenuItem : RibbonMenuItemBase
	{
		internal CustomizeRibbonMenuItem(bool isFirstInGroup)
			: base(isFirstInGroup)
		{
		}

		/// <summary>
		/// The element is reused only when previousElement already has the matching type; otherwise
		/// a new one is created. Both paths re-initialize it against this item and parent.
		/// </summary>
		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			CustomizeRibbonUIElement uiElement = previousElement as CustomizeRibbonUIElement;

			if (uiElement == null)
				uiElement = new CustomizeRibbonUIElement(parentElement, this);

			uiElement.InitializeElement(this, parentElement);

			return uiElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(CustomizeRibbonUIElement);
		}

		protected internal override void OnClick()
		{
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();

			this.MenuAgent.CloseDropDown(false);
			this.ToolbarsManager.Ribbon.ClearItemWithFocus();
			// The dialog is opened last, after every menu is closed and the ribbon's focus is
			// cleared.
			this.ToolbarsManager.Ribbon.ShowRibbonCustomizationDialog(RibbonCustomizationType.Ribbon);
		}

		protected internal override string Text
		{
			get
			{
				return UltraToolbarsManager.CustomizeTheRibbonLiteral;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemCustomizeRibbon);

				return null;
			}
		}
	}
}
