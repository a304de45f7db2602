/*
 * Draws the COMBOBOX drop-down button as part 1, choosing state 4 for disabled or inactive, 3 for
 * any mouse-down, 2 for hover or hot tracking, and 1 otherwise. Unlike the push button, mouse-down
 * alone counts as pressed.
 */
using System.Drawing;

namespace Infragistics.Win {
	/// <summary>
	/// The COMBOBOX theme class: the drop down button.
	/// </summary>
	public class ThemedComboBox : ThemeItemBase {
		internal ThemedComboBox() : base("COMBOBOX") {
		}

		public bool DrawComboButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState) {
			int stateId;
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				stateId = 4;
			else if ((buttonState & UIElementButtonState.MouseDown) != 0)
				stateId = 3;
			else if ((buttonState & (UIElementButtonState.MouseOver | UIElementButtonState.HotTracked)) != 0)
				stateId = 2;
			else
				stateId = 1;
			return this.DrawThemeBackground(ref drawParams, 1, stateId, rect, clipRect);
		}
	}
}
