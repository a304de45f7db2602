/*
 * Draws one SPIN control button through DrawThemeBackground. The direction chooses the part (up 1,
 * down 2, right 3, left 4, any other value up), and the button state chooses states 1 to 4.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
	/// <summary>
	/// The SPIN theme class: the up, down, left and right buttons of a spin control.
	/// </summary>
	public class ThemedSpinButton : ThemeItemBase {
		internal ThemedSpinButton() : base("SPIN") {
		}

		public bool DrawSpinButton(ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState) {
			int partId;
			switch (direction) {
				case ScrollButton.Down: partId = 2; break;
				case ScrollButton.Right: partId = 3; break;
				case ScrollButton.Left: partId = 4; break;
				default: partId = 1; break;
			}
			int stateId;
			// Disabled or inactive outranks mouse-down, which outranks hover, so pressed and hot
			// gives 3.
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				stateId = 4;
			else if ((buttonState & UIElementButtonState.MouseDown) != 0)
				stateId = 3;
			else if ((buttonState & (UIElementButtonState.MouseOver | UIElementButtonState.HotTracked)) != 0)
				stateId = 2;
			else
				stateId = 1;
			return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}
	}
}
