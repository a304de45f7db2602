/*
 * Lays out one group of a gallery's drop-down as an optional header above the area for its items.
 * The group is held as the primary context so the parent area can find and reuse this element for
 * the same group on a later layout, calling Initialize instead of building a new one.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A group of a gallery's drop down: its header, when the group shows one, above the area
	/// of its items.
	/// </summary>
	public class PopupGalleryGroupUIElement : UIElement
	{
		private PopupGalleryTool galleryTool;

		internal PopupGalleryGroupUIElement(UIElement parent, PopupGalleryTool galleryTool, GalleryToolItemGroup group)
			: base(parent)
		{
			this.Initialize(galleryTool, group);
		}

		/// <summary>
		/// Shared by the constructor and by the parent area when it reuses this element for a
		/// group.
		/// </summary>
		internal void Initialize(PopupGalleryTool galleryTool, GalleryToolItemGroup group)
		{
			this.galleryTool = galleryTool;
			this.PrimaryContext = group;
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.galleryTool; }
		}

		internal GalleryToolItemGroup Group
		{
			get { return this.PrimaryContext as GalleryToolItemGroup; }
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			GalleryToolItemGroup group = this.Group;
			if (group == null || this.galleryTool == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			// The header is clamped to the element's height. A group 15 pixels tall with a
			// 20-pixel header gets a 15-pixel header and an item area of height 0.
			int headerHeight = group.ShowHeaderResolved ? Math.Min(rect.Height, group.HeaderHeight) : 0;

			if (headerHeight > 0)
			{
				PopupGalleryGroupHeaderUIElement header = (PopupGalleryGroupHeaderUIElement)ExtractExistingElement(oldElements, typeof(PopupGalleryGroupHeaderUIElement), true);
				if (header == null)
					header = new PopupGalleryGroupHeaderUIElement(this);

				header.Rect = new Rectangle(rect.X, rect.Y, rect.Width, headerHeight);
				this.ChildElements.Add(header);
			}

			PopupGalleryGroupItemAreaUIElement itemArea = (PopupGalleryGroupItemAreaUIElement)ExtractExistingElement(oldElements, typeof(PopupGalleryGroupItemAreaUIElement), true);
			if (itemArea == null)
				itemArea = new PopupGalleryGroupItemAreaUIElement(this);

			// The item area always gets the space below the header, even when that is zero.
			itemArea.Rect = new Rectangle(rect.X, rect.Y + headerHeight, rect.Width, rect.Height - headerHeight);
			this.ChildElements.Add(itemArea);
		}
	}
}
