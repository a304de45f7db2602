using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A button that shows a drop down: it draws the down arrow in its area inside the borders,
	/// pressed or not by its button state, enabled or not by the element.
	/// </summary>
	public class DropDownButtonUIElement : ButtonUIElementBase
	{
		/// <summary>Creates the button.</summary>
		public DropDownButtonUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>Draws the down arrow.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			drawParams.DrawArrowIndicator(ScrollButton.Down, rect, rect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType, true, true);
		}
	}
}
