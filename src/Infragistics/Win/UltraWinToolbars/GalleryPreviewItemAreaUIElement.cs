/*
 * Lays out the items of a gallery's ribbon preview as a grid of cells of the preview item size.
 * The column count comes from the area's own width, and the first item shown comes from the
 * preview info's scrolled row. Cells are added row by row until one starts at or below the area's
 * bottom. An item keeps its element across layouts, and children are clipped to the area.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The area of a gallery's ribbon preview that shows its items: the rows of the preview's
	/// items from the scrolled row on, laid out at the preview item size.
	/// </summary>
	public class GalleryPreviewItemAreaUIElement : UIElement
	{
		internal GalleryPreviewItemAreaUIElement(UIElement parent, PopupGalleryTool galleryTool)
			: base(parent)
		{
			this.PrimaryContext = galleryTool;
		}

		internal PopupGalleryTool GalleryTool
		{
			get { return this.PrimaryContext as PopupGalleryTool; }
		}

		protected override bool ClipChildren
		{
			get { return true; }
		}

		public override UIRole UIRole
		{
			get
			{
				PopupGalleryTool gallery = this.GalleryTool;
				return gallery != null && gallery.ToolbarsManager != null ? StyleUtils.GetRole(gallery.ToolbarsManager, StyleUtils.Role.PopupGalleryPreviewArea) : null;
			}
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			PopupGalleryTool gallery = this.GalleryTool;

			if (gallery != null)
				gallery.ResolvePreviewItemAreaAppearance(ref appearance, ref requestedProps, this.UIRole);
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			// The old children are kept aside so ExtractExistingElement can hand back each item's
			// element instead of creating a new one.
			this.childElementsCollection = null;

			PopupGalleryTool gallery = this.GalleryTool;
			if (gallery == null)
				return;

			GalleryPreviewInfo previewInfo = gallery.PreviewInfo;
			GalleryToolItemKeysCollection items = previewInfo.Items;
			Rectangle rect = this.RectInsideBorders;
			Size itemSize = gallery.ItemSizeInPreviewResolved;

			// A zero or negative item size would divide by zero below, so the area is left with no
			// children.
			if (itemSize.Width <= 0 || itemSize.Height <= 0)
				return;

			// The columns come from this area's width, not from the preview info. For example, a
			// width of 200 and an item width of 64 give 3 columns, and a current row of 2 gives a
			// first index of 6.
			int columns = Math.Max(1, rect.Width / itemSize.Width);
			int first = previewInfo.CurrentRow * columns;

			for (int i = first; i < items.Count; i++)
			{
				// Continuing the example, index 7 falls in row 0, column 1, so its cell is at
				// rect.X + 64.
				int row = (i - first) / columns;
				int column = (i - first) % columns;
				Rectangle itemRect = new Rectangle(rect.X + column * itemSize.Width, rect.Y + row * itemSize.Height, itemSize.Width, itemSize.Height);

				// Items come in row order, so once a cell starts at or below the bottom, every
				// later one does too; partly shown rows are kept and clipped.
				if (itemRect.Top >= rect.Bottom)
					break;

				GalleryToolItem item = items[i];
				// The item is passed as the context, so an element is reused only for the same
				// item.
				GalleryPreviewItemUIElement element = (GalleryPreviewItemUIElement)ExtractExistingElement(oldElements, typeof(GalleryPreviewItemUIElement), true, item);

				if (element == null)
					element = new GalleryPreviewItemUIElement(this, item);

				element.Rect = itemRect;
				this.ChildElements.Add(element);
			}
		}
	}
}
