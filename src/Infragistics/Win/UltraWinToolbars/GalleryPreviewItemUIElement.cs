/*
 * Shows one item in a gallery's ribbon preview. It finds its gallery through its parent item area
 * and always reports the preview as its location, with no group.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A gallery item in the gallery's ribbon preview.
	/// </summary>
	public class GalleryPreviewItemUIElement : GalleryItemUIElementBase
	{
		internal GalleryPreviewItemUIElement(UIElement parent, GalleryToolItem item)
			: base(parent, item)
		{
		}

		protected internal override PopupGalleryTool GalleryTool
		{
			get
			{
				// Under any parent other than a preview item area the gallery is null, so
				// activation does nothing.
				GalleryPreviewItemAreaUIElement area = this.Parent as GalleryPreviewItemAreaUIElement;
				return area != null ? area.GalleryTool : null;
			}
		}

		/// <summary>
		/// Preview items belong to no group.
		/// </summary>
		protected internal override GalleryToolItemGroup Group
		{
			get { return null; }
		}

		public override GalleryArea ItemLocation
		{
			get { return GalleryArea.Preview; }
		}

		internal override bool ShowText
		{
			// Text is shown only while the gallery turns on item text in the preview.
			get { return this.GalleryTool != null && this.GalleryTool.ShowItemTextInPreview; }
		}

		public override UIRole UIRole
		{
			get { return this.Item != null ? this.Item.PreviewUIRole : null; }
		}

		protected override void ActivateItem()
		{
			PopupGalleryTool gallery = this.GalleryTool;

			if (gallery != null && this.CanActivate)
			{
				gallery.SetActiveItemInternal(this.Item, GalleryArea.Preview);
				// The area's children are marked dirty so they are laid out and drawn again with
				// the new active item.
				this.Parent.DirtyChildElements();
			}
		}
	}
}
