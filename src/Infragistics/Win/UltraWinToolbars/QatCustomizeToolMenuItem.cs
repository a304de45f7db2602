/*
 * One entry per tool in the Quick Access Toolbar customize menu. Its check state shows whether the
 * tool is in the toolbar's Tools collection and visible there. A click toggles that state in one
 * of three ways: it removes or hides the tool, shows a hidden tool again by resetting its
 * customized visibility, or adds the tool. Each click that runs then raises
 * QuickAccessToolbarModified. The tooltip text follows the check state, and the width can't be
 * set.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class represents the tools on the QAT customize menu
	/// </summary>
	internal class QatCustomizeToolMenuItem : SpecialToolMenuItem
	{
		internal QatCustomizeToolMenuItem(ToolBase tool)
			: base(tool)
		{
		}

		protected internal override bool CanDisplayToolTip
		{
			get
			{
				return true;
			}
		}

		internal override bool CanSetToolWidth
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Unchecked selects the add tooltip and checked selects the remove tooltip. Text is shown
		/// only in immediate tooltip display mode; otherwise nothing is displayed.
		/// </summary>
		protected internal override void DisplayToolTip()
		{
				string text = (this.IsCheckedAsVisible == false) ?
					UltraToolbarsManager.AddToQatLiteralToolTip : UltraToolbarsManager.RemoveFromQatLiteralToolTip;

				if (this.ToolbarsManager.ImmediateToolTipDisplayMode == true)
				{
					this.ToolbarsManager.DisplayToolTip(text);
				}
		}

		protected internal override void OnClick()
		{
			UltraToolbarsManager tlbMgr = this.ToolbarsManager;

			if( null != tlbMgr )
			{
				// make sure that the Quick Customize tool's linked tools have been added
				tlbMgr.Ribbon.QuickAccessToolbar.Tools.VerifyUncustomizedToolsCached(false);

				QuickAccessToolbar QAT = this.ToolbarsManager.Ribbon.QuickAccessToolbar;
				// The index is -1 when the key isn't in the toolbar's Tools collection, and only
				// the final branch below handles that case.
				int index = QAT.Tools.IndexOf(this.Tool.Key);

				// close any open submenus
				QAT.CloseOpenSubmenuTools(null);

				// remove if it's already added
				tlbMgr.Ribbon.ClearItemWithFocus();
				QuickAccessToolbarChangeType changeType;
				// Branch order matters. Present and visible means remove: root tools leave the
				// collection, while other tools are hidden through merged context menu visibility.
				// Present but hidden with serialized customized visibility means reset it to
				// Default. Anything else means add. Example: a tool at index 2 that is not visible
				// but has ShouldSerializeRibbonCustomizedVisibility true takes the second branch
				// and reports ToolAdded.
				if (index >= 0 && QAT.Tools[index].IsVisible(false))
				{
					if (this.Tool.IsRootTool)
					{
						QAT.Tools.RemoveAt(index);
					}
					else
					{
						tlbMgr.Ribbon.QuickAccessToolbar.SetMergedContextMenuToolVisibility(this.Tool, false);
					}

					changeType = QuickAccessToolbarChangeType.ToolRemoved;
				}
				// add back if has visibility
				else if (index >= 0 && QAT.Tools[index].ShouldSerializeRibbonCustomizedVisibility())
				{
					// Resetting to Default reveals the existing entry instead of adding a
					// duplicate. The metrics are then dirtied so the layout picks up the change.
					QAT.Tools[index].RibbonCustomizedVisibility = DefaultableBoolean.Default;
					changeType = QuickAccessToolbarChangeType.ToolAdded;

					// force a metrics sync
					tlbMgr.Ribbon.DirtyAllMetrics();
				}
				else
				{
					if (this.Tool.IsRootTool)
					{
						QAT.Tools.AddTool(this.Tool.Key);
					}
					else
					{
						tlbMgr.Ribbon.QuickAccessToolbar.SetMergedContextMenuToolVisibility(this.Tool, true);
					}

					changeType = QuickAccessToolbarChangeType.ToolAdded;
				}

				// The change type comes from whichever branch ran above. The event fires only when
				// a toolbars manager exists.
				QuickAccessToolbarModifiedEventArgs args = new QuickAccessToolbarModifiedEventArgs(changeType, this.Tool);
				tlbMgr.FireEvent(ToolbarEventIds.QuickAccessToolbarModified, args);
			}
		}

		/// <summary>
		/// Exists is checked first so the key indexer is never used on a missing tool; a missing
		/// tool reads as unchecked.
		/// </summary>
		protected internal override bool IsCheckedAsVisible
		{
			get
			{
				if (this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools.Exists(this.Tool.Key) == false)
				{
					return false;
				}
				else
				{
					return this.ToolbarsManager.Ribbon.QuickAccessToolbar.Tools[this.Tool.Key].IsVisible(false);
				}
			}
		}

		/// <summary>
		/// Always empty, so no shortcut text is shown in this menu.
		/// </summary>
		protected internal override string ShortcutText
		{
			get
			{
				return string.Empty;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemQatCustomizeTool);

				return null;
			}
		}

		protected override Infragistics.Win.Notifications.NotificationBadgeSettingsResolved GetMenuItemNotificationBadgeSettingsResolved()
		{
			// overriding this so that any badge displayed on the tool that it is associated with is not used in the metrics.
			return null;
		}
	}
}
