/*
 * Scrolls a gallery's preview up one row when clicked. It is enabled only while the top row is
 * past row 0.
 */
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The button that scrolls a gallery's preview up a row.
	/// </summary>
	public class GalleryPreviewScrollUpButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewScrollUpButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Up; }
		}

		internal override bool CanPerformClick
		{
			get { return this.GalleryTool != null && this.GalleryTool.PreviewInfo.CanScrollUp; }
		}

		internal override void PerformClick()
		{
			// The CurrentRow setter clamps the row at 0; the check here also guards against a null
			// gallery.
			if (this.CanPerformClick)
				this.GalleryTool.PreviewInfo.CurrentRow--;
		}
	}
}
