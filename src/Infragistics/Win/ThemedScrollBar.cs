/*
 * Draws SCROLLBAR arrow buttons, thumbs, grippers and tracks through DrawThemeBackground, and all
 * of them share GetState's states 1 to 4 (normal, hot, pressed, disabled). Arrow buttons pack four
 * directions into the state ids of part 1, while thumbs, grippers and tracks choose their part by
 * orientation.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
	/// <summary>
	/// The SCROLLBAR theme class: arrow buttons, thumbs and tracks.
	/// </summary>
	public class ThemedScrollBar : ThemeItemBase {
		internal ThemedScrollBar() : base("SCROLLBAR") {
		}

		private static int GetState(UIElementButtonState buttonState) {
			// Disabled or inactive outranks a press or hover.
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				return 4;
			if ((buttonState & UIElementButtonState.MouseDown) != 0)
				return 3;
			if ((buttonState & (UIElementButtonState.MouseOver | UIElementButtonState.HotTracked)) != 0)
				return 2;
			return 1;
		}

		public bool DrawScrollButton(ScrollButton button, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState) {
			// Up 1-4, down 5-8, left 9-12, right 13-16.
			int offset;
			// The state id is the direction's block offset plus the state, so a pressed Right
			// arrow is 12 + 3 = 15. Up and any other value use offset 0.
			switch (button) {
				case ScrollButton.Down: offset = 4; break;
				case ScrollButton.Left: offset = 8; break;
				case ScrollButton.Right: offset = 12; break;
				default: offset = 0; break;
			}
			return this.DrawThemeBackground(ref drawParams, 1, offset + GetState(buttonState), rect, clipRect);
		}

		/// <summary>Draws the thumb with its gripper.</summary>
		public bool DrawScrollThumb(Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState)
		{
			// The short overload always draws the gripper.
			return this.DrawScrollThumb(orientation, ref drawParams, rect, clipRect, buttonState, true);
		}

		public bool DrawScrollThumb(Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, bool drawGripper) {
			int stateId = GetState(buttonState);
			bool horizontal = orientation == Orientation.Horizontal;
			bool ret = this.DrawThemeBackground(ref drawParams, horizontal ? 2 : 3, stateId, rect, clipRect);
			// The gripper is drawn over the thumb only if the thumb drew, and its own result is
			// ignored.
			if (ret && drawGripper)
				this.DrawThemeBackground(ref drawParams, horizontal ? 8 : 9, stateId, rect, clipRect);
			return ret;
		}

		public bool DrawScrollTrack(Orientation orientation, bool lowerTrack, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState) {
			// Horizontal tracks are parts 4 and 5 and vertical tracks 6 and 7, with lowerTrack
			// picking the first of each pair.
			int partId = orientation == Orientation.Horizontal ? (lowerTrack ? 4 : 5) : (lowerTrack ? 6 : 7);
			return this.DrawThemeBackground(ref drawParams, partId, GetState(buttonState), rect, clipRect);
		}
	}
}
