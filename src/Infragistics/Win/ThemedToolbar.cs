/*
 * Draws themed toolbar buttons by turning the button kind and its state flags into theme part and
 * state ids. When right-to-left is on, the drawing runs inside a mirroring pair.
 */
namespace Infragistics.Win {
	public class ThemedToolbar : ThemeItemBase {
		internal ThemedToolbar() : base("TOOLBAR") {
		}
		public bool DrawToolbarButton(bool splitButton, bool dropDownButton, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect) {
			// Part ids by button kind: split drop-down 4, split only 3, drop-down only 2, plain 1.
			int partId;
			if (splitButton && dropDownButton) {
				partId = 4;
			} else if (splitButton && !dropDownButton) {
				partId = 3;
			} else if (!splitButton && dropDownButton) {
				partId = 2;
			} else {
				partId = 1;
			}
			bool checkedState = (buttonState & UIElementButtonState.StateButtonDown) != 0;
			bool active = (buttonState & UIElementButtonState.Inactive) == 0;
			bool hover = (buttonState & UIElementButtonState.MouseOver) != 0;
			bool press = (buttonState & UIElementButtonState.MouseDown) != 0;
			// Order decides the result: inactive comes before everything else, and pressing counts
			// only while hovered. For example, MouseDown|MouseOver gives 3, MouseDown alone gives
			// 1, and StateButtonDown|Inactive gives 5.
			int stateId;
			if (!active && checkedState) {
				stateId = 5;
			} else if (!active) {
				stateId = 4;
			} else if (press && hover) {
				stateId = 3;
			} else if (checkedState && hover) {
				stateId = 6;
			} else if (checkedState && !hover) {
				stateId = 5;
			} else if (hover) {
				stateId = 2;
			} else {
				stateId = 1;
			}
			bool rightToLeft = drawParams.RightToLeft;
			if (rightToLeft) {
				drawParams.BeginMirroringThemes();
			}
			// The finally block ends mirroring even when drawing throws, so later drawing with
			// these draw params is not left mirrored.
			bool ret;
			try {
				ret = this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
			} finally {
				if (rightToLeft) {
					drawParams.EndMirroringThemes();
				}
			}
			return ret;
		}
	}
}
