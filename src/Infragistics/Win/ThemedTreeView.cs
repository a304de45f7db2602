using System.Drawing;

namespace Infragistics.Win {
	/// <summary>
	/// The TREEVIEW theme class: the control's background and the expansion glyphs.
	/// </summary>
	public class ThemedTreeView : ThemeItemBase {
		internal ThemedTreeView() : base("TREEVIEW") {
		}

		public bool DrawBackground(bool enabled, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			return this.DrawThemeBackground(ref drawParams, 0, enabled ? 1 : 4, rect, clipRect);
		}

		public bool DrawExpansionIndicator(bool isOpen, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			return this.DrawThemeBackground(ref drawParams, 2, isOpen ? 2 : 1, rect, clipRect);
		}
	}
}
