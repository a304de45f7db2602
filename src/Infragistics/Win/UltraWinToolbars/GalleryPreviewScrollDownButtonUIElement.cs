/*
 * Scrolls a gallery's preview down one row when clicked. It is enabled only while rows remain
 * below the ones shown.
 */
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The button that scrolls a gallery's preview down a row.
	/// </summary>
	public class GalleryPreviewScrollDownButtonUIElement : GalleryPreviewButtonUIElement
	{
		internal GalleryPreviewScrollDownButtonUIElement(UIElement parent)
			: base(parent)
		{
		}

		internal override ArrowUIElement.ArrowOrientation ArrowOrientation
		{
			get { return ArrowUIElement.ArrowOrientation.Down; }
		}

		internal override bool CanPerformClick
		{
			get { return this.GalleryTool != null && this.GalleryTool.PreviewInfo.CanScrollDown; }
		}

		internal override void PerformClick()
		{
			// The CurrentRow setter clamps the row to TotalRows minus VisibleRows, so the last
			// rows still fill the preview.
			if (this.CanPerformClick)
				this.GalleryTool.PreviewInfo.CurrentRow++;
		}
	}
}
