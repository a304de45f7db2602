/*
 * Draws the bar that shows the gallery's selected group filter, with a down arrow at its right,
 * and opens the gallery's filter list when clicked. The element gets its tool from the parent menu
 * item element and keeps it as its primary context. Appearance resolution goes through the gallery
 * tool and passes the hot-tracked flag, which the mouse enter and leave handlers set and then
 * trigger a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The bar at the top of a gallery's drop down that shows the selected group filter; a click
	/// drops down the list of the gallery's filters.
	/// </summary>
	public class PopupGalleryFilterBarUIElement : UIElement
	{
		/// <summary>
		/// Set while the mouse is over the bar and passed to the gallery when the appearance is
		/// resolved.
		/// </summary>
		private bool isHotTracked;

		internal PopupGalleryFilterBarUIElement(PopupGalleryMenuItemUIElement parent)
			: base(parent)
		{
			this.PrimaryContext = parent.GalleryTool;
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.PrimaryContext as PopupGalleryTool; }
		}

		public override UIRole UIRole
		{
			get
			{
				PopupGalleryTool gallery = this.GalleryTool;
				return gallery != null && gallery.ToolbarsManager != null ? StyleUtils.GetRole(gallery.ToolbarsManager, StyleUtils.Role.PopupGalleryFilterBar) : null;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			PopupGalleryTool gallery = this.GalleryTool;

			if (gallery != null)
				gallery.ResolveFilterBarAppearance(ref appearance, ref requestedProps, this.UIRole, this.isHotTracked);
		}

		/// <summary>
		/// The selected filter's text, and the arrow of the filter list at the right.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			PopupGalleryTool gallery = this.GalleryTool;
			if (gallery == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			int arrowWidth = Math.Min(rect.Width, 16);

			// Child elements from the last layout are reused when present, and any not added again
			// are dropped.
			ArrowUIElement arrow = (ArrowUIElement)ExtractExistingElement(oldElements, typeof(ArrowUIElement), true);
			if (arrow == null)
				arrow = new ArrowUIElement(this, gallery.ToolbarsManager, ArrowUIElement.ArrowOrientation.Down, ArrowUIElement.ArrowSize.Small);

			// The arrow is at most 16 pixels wide. For a bar 100 wide, the arrow takes the last 16
			// pixels and the text gets 100 − 16 − 4 = 80.
			arrow.Rect = new Rectangle(rect.Right - arrowWidth, rect.Y, arrowWidth, rect.Height);
			this.ChildElements.Add(arrow);

			GalleryToolItemGroupFilter filter = gallery.SelectedGroupFilter;
			string text = filter != null ? filter.Text : string.Empty;

			TextUIElement textElement = (TextUIElement)ExtractExistingElement(oldElements, typeof(TextUIElement), true);
			if (textElement == null)
				textElement = new TextUIElement(this, text);
			else
				textElement.Text = text;

			// The text starts 4 pixels in. The width is clamped at zero, so a bar narrower than
			// the arrow plus 4 gets an empty text rectangle.
			textElement.Rect = new Rectangle(rect.X + 4, rect.Y, Math.Max(0, rect.Width - arrowWidth - 4), rect.Height);
			this.ChildElements.Add(textElement);
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.isHotTracked = true;
			this.Invalidate();
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isHotTracked = false;
			this.Invalidate();
		}

		protected internal override void OnClick()
		{
			base.OnClick();

			PopupGalleryTool gallery = this.GalleryTool;

			// The filter list opens against this bar's rectangle on its host control. Nothing
			// happens if the element has no control.
			if (gallery != null && this.Control != null)
				gallery.ShowFilterListPopup(this.Control, this.Rect, false);
		}
	}
}
