using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
	/// <summary>
	/// The PROGRESS theme class: the bar and its fill.
	/// </summary>
	public class ThemedProgressBar : ThemeItemBase {
		internal ThemedProgressBar() : base("PROGRESS") {
		}

		public bool DrawProgressBarBorder(Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			return this.DrawThemeBackground(ref drawParams, orientation == Orientation.Horizontal ? 1 : 2, 1, rect, clipRect);
		}

		/// <summary>
		/// Draws the filled part of the bar: the part of the rectangle the percentage covers, from
		/// the left (horizontal) or the bottom (vertical); as chunks or as a continuous fill.
		/// </summary>
		public bool DrawProgressBarFill(Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, int percent, bool continuous) {
			percent = System.Math.Max(0, System.Math.Min(100, percent));
			Rectangle fill = rect;
			if (orientation == Orientation.Horizontal)
				fill.Width = rect.Width * percent / 100;
			else {
				fill.Height = rect.Height * percent / 100;
				fill.Y = rect.Bottom - fill.Height;
			}
			if (fill.Width <= 0 || fill.Height <= 0)
				return true;
			int partId = orientation == Orientation.Horizontal ? (continuous ? 5 : 3) : (continuous ? 6 : 4);
			return this.DrawThemeBackground(ref drawParams, partId, 1, fill, clipRect);
		}
	}
}
