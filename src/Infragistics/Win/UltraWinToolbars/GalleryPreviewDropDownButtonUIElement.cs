using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The button that drops down a gallery's full list from its preview.
	/// </summary>
	public class GalleryPreviewDropDownButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewDropDownButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Down; }
		}

		internal override void PerformClick()
		{
			PopupGalleryTool gallery = this.GalleryTool;

			if (gallery != null)
				gallery.DropDown(false);
		}
	}
}
