using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The main element of a quick customize tool's popup: the menu's items, laid out below the
	/// bumped tools toolbar when the popup shows one.
	/// </summary>
	public class QuickCustomizePopupControlUIElement : PopupMenuControlUIElement
	{
		internal QuickCustomizePopupControlUIElement(PopupControlBase popupControl)
			: base(popupControl)
		{
		}

		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			QuickCustomizePopupControl popupControl = this.Control as QuickCustomizePopupControl;
			QuickCustomizeAgentBase agent = popupControl != null ? popupControl.QuickCustomizeAgent : null;
			UltraToolbarsDockArea dockArea = agent != null ? agent.BumpedToolsDockArea : null;

			if (dockArea == null)
				return;

			// Everything but the border moves down below the bumped tools.
			int offset = dockArea.Height;

			foreach (UIElement child in this.ChildElements)
			{
				Rectangle rect = child.Rect;
				rect.Y += offset;
				rect.Height = Math.Max(0, Math.Min(rect.Height, this.RectInsideBorders.Bottom - rect.Y));
				child.Rect = rect;
			}
		}
	}
}
