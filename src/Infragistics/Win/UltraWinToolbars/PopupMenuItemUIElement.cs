/*
 * Lays out and handles one popup menu item: an image column holding the item's image or its check
 * mark, the text, the right-aligned shortcut text, and a submenu arrow. Geometry comes from the
 * menu agent's metrics and from the item itself. Positions are built from the left edge rightward
 * and from the reserved arrow area leftward, and the text takes what remains. Hovering activates
 * the item through the agent, and a left release either opens its submenu or clicks it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Displays a menu item on a popup menu: the image column (image or check mark), the text, the
	/// shortcut text and, for an item with a submenu, the arrow.
	/// </summary>
	public class PopupMenuItemUIElement : UIElement
	{
		#region Member Variables

		private MenuItemBase menuItem;

		#endregion // Member Variables

		#region Constructor

		internal PopupMenuItemUIElement(UIElement parent, MenuItemBase menuItem)
			: base(parent)
		{
			this.InitializeElement(menuItem, parent);
		}

		#endregion // Constructor

		#region Properties

		internal MenuItemBase MenuItem
		{
			get { return this.menuItem; }
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.menuItem != null ? this.menuItem.ToolbarsManager : null; }
		}

		private MenuAgentBase MenuAgent
		{
			get { return this.menuItem != null ? this.menuItem.MenuAgent : null; }
		}

		#endregion // Properties

		#region Methods

		internal void InitializeElement(MenuItemBase menuItem, UIElement parentElement)
		{
			this.menuItem = menuItem;
			this.PrimaryContext = menuItem;

			this.DirtyChildElements();
		}

		internal void InitializeMenuItem(MenuItemBase menuItem)
		{
			this.InitializeElement(menuItem, this.Parent);
		}

		/// <summary>
		/// The rectangle of the image column; <paramref name="hasImage"/> says whether the column
		/// shows an image.
		/// </summary>
		internal Rectangle GetImageRect(out bool hasImage)
		{
			// Cleared first, so the out value is false on every early return.
			hasImage = false;

			MenuAgentBase menuAgent = this.MenuAgent;
			if (menuAgent == null || !menuAgent.ShouldShowImages(this.menuItem))
				return Rectangle.Empty;

			// The image flag needs both DisplayImage and a resolved image, but the rectangle is
			// returned whenever the agent shows images, so it is also valid for a check mark or an
			// empty column.
			hasImage = this.menuItem.DisplayImage && this.GetImage() != null;
			return this.menuItem.GetImageRect(this);
		}

		internal Rectangle GetImageRect()
		{
			bool hasImage;
			return this.GetImageRect(out hasImage);
		}

		private Image GetImage()
		{
			if (!this.menuItem.DisplayImage)
				return null;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			// Only the image property is requested, resolved in the item's active or inactive
			// state, so the image can differ between the two.
			this.menuItem.ResolveAppearance(ref appearance, ref flags, this.menuItem.DrawAsActive);

			if (appearance.Image == null)
				return null;

			return appearance.GetImage(this.menuItem.ImageList);
		}

		#endregion // Methods

		#region Base Class Overrides

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The solid border shows only for an item that is both active and enabled.
				if (this.menuItem != null && this.menuItem.DrawAsActive && this.menuItem.Enabled)
					return UIElementBorderStyle.Solid;

				return UIElementBorderStyle.None;
			}
		}

		public override bool Enabled
		{
			// An element with no menu item reports itself enabled; the setter still passes its
			// value to the base element.
			get { return this.menuItem == null || this.menuItem.Enabled; }
			set { base.Enabled = value; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.menuItem != null)
				this.menuItem.ResolveAppearance(ref appearance, ref requestedProps, this.menuItem.DrawAsActive);
		}

		public override UIRole UIRole
		{
			get { return this.menuItem != null ? this.menuItem.UIRole : null; }
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			MenuAgentBase menuAgent = this.MenuAgent;
			if (this.menuItem == null || menuAgent == null)
				return;

			PopupMenuMetrics metrics = menuAgent.Metrics;
			Rectangle rect = this.RectInsideBorders;
			int x = rect.X;

			// The image column: the item's image, or a check mark for a checked item that shows
			// its state with one.
			if (menuAgent.ShouldShowImages(this.menuItem))
			{
				Rectangle imageRect = this.menuItem.GetImageRect(this);

				PopupMenuItemImageAreaUIElement imageArea = (PopupMenuItemImageAreaUIElement)ExtractExistingElement(oldElements, typeof(PopupMenuItemImageAreaUIElement), true);
				if (imageArea == null)
					imageArea = new PopupMenuItemImageAreaUIElement(this);

				imageArea.Rect = imageRect;
				// The reused image area is cleared, so an image or check mark from the previous
				// layout does not remain.
				imageArea.ChildElements.Clear();
				this.ChildElements.Add(imageArea);

				Image image = this.GetImage();
				Size imageSize = menuAgent.GetImageBaseSize(this);

				if (image != null)
				{
					ImageUIElement imageElement = new ImageUIElement(imageArea, image);
					imageElement.Scaled = true;
					// The image is centred at the agent's base image size, not at the image's own
					// size.
					imageElement.Rect = CenterIn(imageRect, imageSize);
					imageArea.ChildElements.Add(imageElement);
				}
				else if (this.menuItem.DrawStateUsingCheckmark && this.menuItem.IsCheckedAsVisible)
				{
					CheckMarkUIElement checkMark = new CheckMarkUIElement(imageArea, this.ToolbarsManager);
					checkMark.Rect = CenterIn(imageRect, this.ToolbarsManager.CheckMarkElementSize);
					imageArea.ChildElements.Add(checkMark);
				}

				// Text starts after the image column and its right padding. Without images it
				// starts at the element's left edge.
				x = imageRect.Right + metrics.MenuitemImagePaddingRight;
			}

			x += metrics.MenuitemTextPaddingLeft;

			// The arrow area is reserved for every item, so the shortcuts and text of items with
			// and without submenus line up.
			int right = rect.Right - metrics.MenuitemArrowAreaWidth;

			// The submenu arrow sits in the arrow area at the right edge.
			if (this.menuItem.IsPopup)
			{
				ArrowUIElement arrow = new ArrowUIElement(this, this.ToolbarsManager, ArrowUIElement.ArrowOrientation.Right, ArrowUIElement.ArrowSize.Small);
				Rectangle arrowRect = new Rectangle(right, rect.Y, metrics.MenuitemArrowAreaWidth, rect.Height);
				arrow.Rect = arrowRect;
				this.ChildElements.Add(arrow);
			}

			// The shortcut text is right aligned before the arrow area.
			string shortcutText = this.menuItem.ShortcutText;
			if (!string.IsNullOrEmpty(shortcutText))
			{
				// The wider of the item's own shortcut width and the agent's maximum is used, so
				// all shortcuts on the menu share one column.
				int shortcutWidth = Math.Max(this.menuItem.ShortcutTextWidth, menuAgent.MaxShortcutTextWidth);
				TextUIElement shortcut = new TextUIElement(this, shortcutText);
				shortcut.Rect = new Rectangle(right - shortcutWidth, rect.Y, shortcutWidth, rect.Height);
				this.ChildElements.Add(shortcut);
				right -= shortcutWidth + metrics.MenuitemTextToShortcutPadding;
			}

			if (this.menuItem.DisplayText)
			{
				TextUIElement text = new TextUIElement(this, this.menuItem.Text);
				text.HotkeyPrefix = this.menuItem.HotkeyPrefix;
				// The text fills the space between x and the shortcut column, or the arrow area,
				// clamped to zero when they overlap.
				text.Rect = new Rectangle(x, rect.Y, Math.Max(0, right - x), rect.Height);
				this.ChildElements.Add(text);
			}
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			MenuAgentBase menuAgent = this.MenuAgent;
			// Activation goes through the agent and only when the item can be activated and is not
			// already active, so moving within the item does not activate it again.
			if (menuAgent != null && this.menuItem.CanActivate && menuAgent.ActiveMenuItem != this.menuItem)
				menuAgent.ActivateMenuItem(this.menuItem);
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			// An item with an open submenu stays active while the mouse is over the submenu.
			if (this.menuItem != null && this.menuItem.IsActive && !this.menuItem.IsOpen)
				this.menuItem.Deactivate();
		}

		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && this.menuItem != null && this.menuItem.Enabled)
			{
				if (this.menuItem.IsPopup)
					this.menuItem.DropDown(false, false, true);
				else
					this.menuItem.OnClick();

				// Returning true marks the release as handled, so the base handling is skipped.
				return true;
			}

			return base.OnMouseUp(e);
		}

		private static Rectangle CenterIn(Rectangle area, Size size)
		{
			// Centres the size in the area, for example a 16-pixel image in a 24-pixel column is
			// offset by 4. A size larger than the area gives a negative offset and overhangs on
			// both sides.
			return new Rectangle(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
		}

		#endregion // Base Class Overrides
	}
}
