/*
 * Maps button states onto the BUTTON theme class's state ids and draws push buttons, radio buttons
 * and check boxes (parts 1, 2 and 3) through DrawThemeBackground. GetStateOffset gives the base id
 * 1 to 4, and each draw method then shifts it for a pressed, default, checked or indeterminate
 * look.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
	/// <summary>
	/// The BUTTON theme class: push buttons, check boxes and radio buttons (parts and states of the
	/// visual styles API).
	/// </summary>
	public class ThemedButton : ThemeItemBase {
		internal ThemedButton() : base("BUTTON") {
		}

		// Normal 1, hot 2, pressed 3, disabled 4: the order the button parts' states share.
		private static int GetStateOffset(UIElementButtonState buttonState) {
			// Disabled or inactive outranks every mouse flag.
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				return 4;
			// Every bit of MouseDownAndOver must be set for the button to count as pressed.
			if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
				return 3;
			if ((buttonState & (UIElementButtonState.MouseOver | UIElementButtonState.HotTracked)) != 0)
				return 2;
			return 1;
		}

		public bool DrawPushButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, bool isDefault) {
			int stateId = GetStateOffset(buttonState);
			// Normal plus isDefault gives 5, but hot plus isDefault stays 2.
			if ((buttonState & UIElementButtonState.StateButtonDown) != 0 && stateId != 4)
				stateId = 3;
			else if (stateId == 1 && isDefault)
				stateId = 5;
			return this.DrawThemeBackground(ref drawParams, 1, stateId, rect, clipRect);
		}

		public bool DrawRadioButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState) {
			int stateId = GetStateOffset(buttonState);
			// Checked or down adds 4, so a hot 2 becomes 6.
			if ((buttonState & (UIElementButtonState.StateButtonDown | UIElementButtonState.Checked)) != 0)
				stateId += 4;
			return this.DrawThemeBackground(ref drawParams, 2, stateId, rect, clipRect);
		}

		public bool DrawCheckBox(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, CheckState checkState) {
			int stateId = GetStateOffset(buttonState);
			// Indeterminate adds 8, so a disabled indeterminate box is 4 + 8 = 12.
			if (checkState == CheckState.Checked)
				stateId += 4;
			else if (checkState == CheckState.Indeterminate)
				stateId += 8;
			return this.DrawThemeBackground(ref drawParams, 3, stateId, rect, clipRect);
		}

		/// <summary>The border colour of a hot push button.</summary>
		public Color ButtonAccentColor {
			get {
				Color color = this.GetThemeColor(1, 2, ThemeColorProperty.BORDERCOLOR);
				// An empty theme colour falls back to the system highlight.
				return color.IsEmpty ? SystemColors.Highlight : color;
			}
		}
	}
}
