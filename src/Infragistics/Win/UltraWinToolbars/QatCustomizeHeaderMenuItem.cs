/*
 * A non-interactive label that heads the Quick Access Toolbar customize menu. It cannot be
 * activated and ignores drop-down requests. It measures its caption using only the resolved font.
 * Its appearance is resolved by the toolbars manager's popup-item resolution under the header's
 * own style role. Any two instances count as the same menu item because comparison is by exact
 * runtime type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class represents the header of the QAT customize menu
	/// </summary>
	internal class QatCustomizeHeaderMenuItem : MenuItemBase
	{
		internal QatCustomizeHeaderMenuItem(MenuAgentBase menuAgent)
		{
		}

		/// <summary>
		/// Always false, so the header never becomes the active or highlighted entry.
		/// </summary>
		protected internal override bool CanActivate
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Left empty on purpose: a header has no submenu, so every drop-down request is a no-op.
		/// </summary>
		protected internal override void DropDown(System.Windows.Forms.Control owningControl, System.Drawing.Point point, System.Drawing.Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
		{
		}

		protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
		{
			QatCustomizeHeaderUIElement localUIElement = previousElement as QatCustomizeHeaderUIElement;

			if (localUIElement == null)
				localUIElement = new QatCustomizeHeaderUIElement(parentElement, this);

			localUIElement.InitializeElement(this, parentElement);

			return localUIElement;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof(QatCustomizeHeaderUIElement);
		}

		/// <summary>
		/// Only the FontData flags are requested into a fresh AppearanceData, because measuring
		/// text depends only on the font. That font is then passed to the ref overload, which
		/// measures Text.
		/// </summary>
		protected internal override Size GetTextSize()
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedDataFlags = AppearancePropFlags.FontData;
			this.ResolveAppearance(ref appData, ref requestedDataFlags, this.DrawAsActive);
			return this.GetTextSize(ref appData);
		}

		protected internal override Size GetTextSize(ref AppearanceData appearance)
		{
			return this.MeasureString(ref appearance, null, this.Text);
		}

		internal override bool IsLabelHeader
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Matches on exact runtime type, not on instance, so a new header replaces an old one as
		/// the same item. Null yields false.
		/// </summary>
		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			if (menuItem != null)
				return (menuItem.GetType() == this.GetType());

			return false;
		}

		/// <summary>
		/// The work is handed to the manager with no tool, the header's UIRole and this item. The
		/// item's own DrawAsActive is passed rather than the drawAsActive argument.
		/// </summary>
		protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
		{
			this.ToolbarsManager.ResolvePopupItemAppearance(null, this.UIRole, ref appearance, ref requestedProps, this.DrawAsActive, this);
		}

		protected internal override string Text
		{
			get
			{
				return UltraToolbarsManager.QatCustomizeHeader;
			}
		}

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tlbMgr = this.ToolbarsManager;

				if (null != tlbMgr)
					return StyleUtils.GetRole(tlbMgr, StyleUtils.Role.MenuItemQatCustomizeHeader);

				return null;
			}
		}
	}
}
