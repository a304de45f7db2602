/*
 * A Quick Access Toolbar menu command that moves the toolbar between above and below the ribbon.
 * The click closes menus, clears ribbon focus, flips the location and raises
 * QuickAccessToolbarModified with the Location change type. The caption names the destination, not
 * the current position. It uses a different literal pair when the owning menu agent is a
 * QatQuickCustomizeMenuAgent.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class will move the QAT above/below the ribbon in the QAT menu
	/// </summary>
	internal class QuickAccessToolbarPositionMenuItem : RibbonMenuItemBase
	{
		internal QuickAccessToolbarPositionMenuItem(bool isFirstInGroup)
			: base(isFirstInGroup)
		{
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			QuickAccessToolbarPositionUIElement uiElement = previousElement as QuickAccessToolbarPositionUIElement;
			if (uiElement == null)
				uiElement = new QuickAccessToolbarPositionUIElement(parentElement, this);

			uiElement.InitializeElement(this, parentElement);

			return uiElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(QuickAccessToolbarPositionUIElement);
		}

		protected internal override void OnClick()
		{
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
			this.MenuAgent.CloseDropDown(false);
			this.ToolbarsManager.Ribbon.ClearItemWithFocus();

			// Only AboveRibbon moves down; any other current location is set to AboveRibbon.
			if (this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon)
				this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location = QuickAccessToolbarLocation.BelowRibbon;
			else
				this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location = QuickAccessToolbarLocation.AboveRibbon;

			// The args carry only the change type, with no tool, because the whole toolbar moved.
			QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType.Location);
			this.ToolbarsManager.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
		}

		protected internal override string Text
		{
			get
			{
				// The caption describes where a click would move the toolbar. Example: the
				// location is AboveRibbon now, so the caption is a below-ribbon literal.
				if (this.ToolbarsManager.Ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon)
				{
					// The menu agent type picks the customize-menu wording; any other agent gets
					// the plain literals.
					if (this.MenuAgent is QatQuickCustomizeMenuAgent)
					{
						return UltraToolbarsManager.CustomizeQatBelowRibbonLiteral;
					}
					else
					{
						return UltraToolbarsManager.QatBelowRibbonLiteral;
					}
				}
				else
				{
					if (this.MenuAgent is QatQuickCustomizeMenuAgent)
					{
						return UltraToolbarsManager.CustomizeQatAboveRibbonLiteral;
					}
					else
					{
						return UltraToolbarsManager.QatAboveRibbonLiteral;
					}
				}
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemQatPosition);

				return null;
			}
		}
	}
}
