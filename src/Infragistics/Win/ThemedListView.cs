/*
 * Returns the list view group header line color, chosen by the name of the current Windows theme.
 */
namespace Infragistics.Win {
	public class ThemedListView : ThemeItemBase {
		internal ThemedListView() : base("LISTVIEW") {
		}
		public System.Drawing.Color GroupHeaderLineColor {
			get {
				string theme = XPThemes.CurrentMsThemeName;
				// Names are compared exactly and case-sensitively; any name that is not listed,
				// including null, gets the default color.
				switch (theme) {
					case "NormalColor":
						return System.Drawing.Color.FromArgb(61, 149, 255);
					case "HomeStead":
						return System.Drawing.Color.FromArgb(198, 210, 162);
					case "Metallic":
						return System.Drawing.Color.FromArgb(200, 200, 200);
					default:
						// blue
						return System.Drawing.Color.FromArgb(166, 202, 240);
				}
			}
		}
	}
}
