using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The separator line a popup menu draws above a menu item that starts a group.
	/// </summary>
	public class PopupMenuSeparatorItemUIElement : UIElement
	{
		#region Member Variables

		private MenuItemBase menuItem;

		#endregion // Member Variables

		#region Constructor

		internal PopupMenuSeparatorItemUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent)
		{
			this.Initialize(menuItem);
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Points the separator at the menu item that follows it.
		/// </summary>
		internal void Initialize(MenuItemBase menuItem)
		{
			this.menuItem = menuItem;
			this.PrimaryContext = menuItem;
		}

		internal MenuItemBase MenuItem
		{
			get { return this.menuItem; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			MenuAgentBase menuAgent = this.menuItem != null ? this.menuItem.MenuAgent : null;

			if (menuAgent != null)
				menuAgent.ResolveMenuAppearance(ref appearance, ref requestedProps, this);
		}

		/// <summary>
		/// The line runs across the item area from the start of the text column (the menu's
		/// paddings in the Office 2000 style), in the middle of the separator's height.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			MenuAgentBase menuAgent = this.menuItem != null ? this.menuItem.MenuAgent : null;
			if (menuAgent == null)
				return;

			PopupMenuMetrics metrics = menuAgent.Metrics;
			Rectangle rect = this.Rect;
			int left = rect.Left + metrics.MenuitemSeparatorPaddingLeftRight2000;
			int right = rect.Right - 1 - metrics.MenuitemSeparatorPaddingLeftRight2000;

			if (metrics.MenuitemSeparatorPaddingLeftRight2000 == 0 && menuAgent.ShouldShowImages(this.menuItem))
				left += menuAgent.GetImageSize(this.menuItem).Width + metrics.MenuitemImagePaddingLeft + metrics.MenuitemImagePaddingRight + metrics.MenuitemTextPaddingLeft;

			if (right <= left)
				return;

			int y = rect.Top + rect.Height / 2;

			using (Pen pen = new Pen(SystemColors.ControlDark))
				drawParams.Graphics.DrawLine(pen, left, y, right, y);
		}

		#endregion // Methods
	}
}
