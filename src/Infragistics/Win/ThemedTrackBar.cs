/*
 * Draws the thumb and the track of a themed track bar, picking part ids from the orientation.
 * Thumb state comes from the button flags in priority order. Only a vertical thumb in
 * right-to-left layout is drawn mirrored.
 */
using System.Windows.Forms;

namespace Infragistics.Win {
	public class ThemedTrackBar : ThemeItemBase {
		internal ThemedTrackBar() : base("TRACKBAR") {
		}
		public bool DrawThumb(Orientation orientation, ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect, UIElementButtonState buttonState) {
			// Priority is Inactive, then MouseDown, then MouseOver. For example,
			// Inactive|MouseDown gives 5, not 3.
			int stateId;
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive) {
				stateId = 5;
			} else if ((buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown) {
				stateId = 3;
			} else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver) {
				stateId = 2;
			} else {
				stateId = 1;
			}
			int partId;
			if (orientation == Orientation.Horizontal) {
				partId = 4;
			}
			 else // if vertical 
			{
				partId = 8;
			}
			// A horizontal thumb is not mirrored, even in right-to-left.
			bool mirror = drawParams.RightToLeft && orientation == Orientation.Vertical;
			if (mirror) {
				drawParams.BeginMirroringThemes();
			}
			bool ret;
			try {
				ret = this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
			} finally {
				if (mirror) {
					drawParams.EndMirroringThemes();
				}
			}
			return ret;
		}
		/// <summary>
		/// The track always uses state 1 and is never mirrored, whatever the button state or layout
		/// direction.
		/// </summary>
		public bool DrawTrack(Orientation orientation, ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect) {
			int partId;
			if (orientation == Orientation.Horizontal) {
				partId = 1;
			}
			 else // if vertical 
			{
				partId = 2;
			}
			int stateId = 1;
			return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}
	}
}
