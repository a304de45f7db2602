using System.Drawing;

namespace Infragistics.Win {
	/// <summary>
	/// The STATUS theme class: panes and the size gripper.
	/// </summary>
	public class ThemedStatusBar : ThemeItemBase {
		internal ThemedStatusBar() : base("STATUS") {
		}

		/// <summary>
		/// The parts of a status bar; the values are the theme's part ids.
		/// </summary>
		public enum StatusBarItem : int {
			Pane = 1,
			GripperPane = 2,
			Gripper = 3,
		}

		public bool DrawStatusBarItem(StatusBarItem item, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			return this.DrawThemeBackground(ref drawParams, (int)item, 1, rect, clipRect);
		}
	}
}
