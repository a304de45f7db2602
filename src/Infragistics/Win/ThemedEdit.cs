/*
 * Supplies the drawing call and fill and text colors for themed edit boxes, on top of the theme
 * item created for the "EDIT" class. The drawing method paints a plain back color first and then
 * lets the theme paint over it.
 */
namespace Infragistics.Win {
	public class ThemedEdit : ThemeItemBase {
		internal ThemedEdit() : base("EDIT") {
		}
		/// <summary>
		/// The back color is painted over the zoom-adjusted rectangle before the theme background,
		/// so the area is filled even where the theme part leaves gaps. The enum value is passed on
		/// as the theme state id without change, so EditState.Focused sends 5.
		/// </summary>
		public bool DrawEditArea(ThemedEdit.EditState editState, ref UIElementDrawParams drawParams, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect) {
			int partId = 1;
			int stateId = (int)editState;
			drawParams.DrawBackColor(Utilities.GetRectangleForZoomFactor(rect, drawParams.ZoomFactor, false));
			return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect, true);
		}
		public enum EditState : int {
			Normal = 1,
			Hot = 2,
			Selected = 3,
			Disabled = 4,
			Focused = 5,
			ReadOnly = 6,
			Assist = 7,
		}
		public System.Drawing.Color EditFillColor {
			get {
				return System.Drawing.SystemColors.Window;
			}
		}
		public System.Drawing.Color EditFillColorReadOnly {
			get {
				return System.Drawing.SystemColors.Control;
			}
		}
		public System.Drawing.Color EditTextColor {
			get {
				return System.Drawing.SystemColors.WindowText;
			}
		}
		/// <summary>
		/// Read-only text uses the same color as normal text, unlike the fill, which changes to the
		/// control color.
		/// </summary>
		public System.Drawing.Color EditTextColorReadOnly {
			get {
				return this.EditTextColor;
			}
		}
	}
}
