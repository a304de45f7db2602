/*
 * A context-menu command that puts a given tool on the Quick Access Toolbar or takes it off. The
 * item is enabled only when the ribbon is visible and the tool is either already on the toolbar,
 * or addable, not special and not yet in its Tools collection. A click closes menus, lets the
 * toolbar's AddRemoveTool pick the direction, and raises QuickAccessToolbarModified with the
 * change type that call returns.
 */
using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class is used to add/remove tools from the QAT in the QAT menu
	/// </summary>
	internal class QuickAccessToolbarAddRemoveMenuItem : RibbonMenuItemBase
	{
		/// <summary>
		/// May be null. When it is, Enabled is false, OnClick does nothing and Text shows the
		/// generic add caption.
		/// </summary>
		private ToolBase tool;

		internal QuickAccessToolbarAddRemoveMenuItem(bool isFirstInGroup, ToolBase tool)
			: base(isFirstInGroup)
		{
			this.tool = tool;
		}

		protected internal override bool Enabled
		{
			get
			{
				// Example: base enabled, tool not on the toolbar, addable, not special and key
				// absent gives true. The same tool with its key already in Tools (for instance
				// hidden there) gives false.
				if (base.Enabled == true &&
					this.tool != null)
				{
					if (this.tool.IsOnQat == true)
					{
						return true;
					}
					else if (this.tool.CanAddToQuickAccessToolbar == true && !this.tool.IsSpecialTool &&
						this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools.Exists(this.tool.Key) == false)
					{
						return true;
					}
				}

				return false;
			}
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			QuickAccessToolbarAddRemoveUIElement uiElement = previousElement as QuickAccessToolbarAddRemoveUIElement;
			if (uiElement == null)
				uiElement = new QuickAccessToolbarAddRemoveUIElement(parentElement, this);

			uiElement.InitializeElement(this, parentElement);

			return uiElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(QuickAccessToolbarAddRemoveUIElement);
		}

		protected internal override void OnClick()
		{
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
			this.MenuAgent.CloseDropDown(false);

			if (this.tool != null)
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
				{
					// Whether to add or remove is decided inside AddRemoveTool; its returned
					// change type goes to the event unchanged.
					QuickAccessToolbarChangeType changeType = tlbMgr.Ribbon.QuickAccessToolbar.AddRemoveTool(this.tool, -1);

					QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(changeType, this.tool);
					tlbMgr.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
				}
			}
		}

		protected internal override string Text
		{
			get
			{
				// A null tool also lands here. Because a null fails the PopupGalleryTool type
				// test, it gets the generic add caption; gallery tools get their own add wording.
				if (this.tool == null || this.tool.IsOnQat == false)
				{
					if (this.tool is PopupGalleryTool)
						return UltraToolbarsManager.AddGalleryToQatLiteral;
					else 
						return UltraToolbarsManager.AddToQatLiteral;
				}
				else
				{
					return UltraToolbarsManager.RemoveFromQatLiteral;
				}
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemQatAddRemove);

				return null;
			}
		}
	}
}
