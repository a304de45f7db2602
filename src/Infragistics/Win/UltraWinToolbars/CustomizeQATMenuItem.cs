/*
 * A Quick Access Toolbar menu command that opens the ribbon customization dialog on its Quick
 * Access Toolbar page when clicked. Before the dialog is shown, the click closes every open
 * toolbar submenu and the drop-down and clears the ribbon's focused item. The caption is one of
 * two literals, chosen by a flag fixed at construction. The style role comes from the toolbars
 * manager and is null when there is no manager.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class is used to open the customization dialog for the ribbon's QAT in the QAT menu
	/// </summary>
	internal class CustomizeQATMenuItem : RibbonMenuItemBase
	{
		/// <summary>
		/// Fixed once in the constructor; when true, Text returns the more-commands literal instead
		/// of the customize-QAT literal.
		/// </summary>
		private bool hasContextMenuTools;

		internal CustomizeQATMenuItem(bool isFirstInGroup, bool hasContextMenuTools)
			: base(isFirstInGroup)
		{
			this.hasContextMenuTools = hasContextMenuTools;
		}

		/// <summary>
		/// The previous element is reused only if it is already a CustomizeQATUIElement; null or
		/// any other type gets a new element. Either way it is re-initialized for this item and the
		/// given parent.
		/// </summary>
		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			CustomizeQATUIElement uiElement = previousElement as CustomizeQATUIElement;
			if (uiElement == null)
				uiElement = new CustomizeQATUIElement(parentElement, this);

			uiElement.InitializeElement(this, parentElement);

			return uiElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(CustomizeQATUIElement);
		}

		protected internal override void OnClick()
		{
			// Menus are closed and focus cleared before the dialog call, so no drop-down or
			// focused ribbon item is left open while the dialog is up.
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
			this.MenuAgent.CloseDropDown(false);
			this.ToolbarsManager.Ribbon.ClearItemWithFocus();

			this.ToolbarsManager.Ribbon.ShowRibbonCustomizationDialog(RibbonCustomizationType.QuickAccessToolbar);
		}

		protected internal override string Text
		{
			get
			{
				if (this.hasContextMenuTools)
				{
					return UltraToolbarsManager.MoreCommandsLiteral;
				}
				else
				{
					return UltraToolbarsManager.CustomizeQATLiteral;
				}
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemCustomizeQAT);

				return null;
			}
		}
	}
}
