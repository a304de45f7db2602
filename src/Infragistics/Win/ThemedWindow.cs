using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
	/// <summary>
	/// The WINDOW theme class: captions, frames and caption buttons.
	/// </summary>
	public class ThemedWindow : ThemeItemBase {
		internal ThemedWindow() : base("WINDOW") {
		}

		/// <summary>The state of the window a caption is drawn for.</summary>
		public enum WindowState {
			Normal,
			Minimized,
			Maximized,
		}

		/// <summary>Whether the window is active; the values are the caption state ids.</summary>
		public enum WindowEnabledState : int {
			Active = 1,
			Inactive = 2,
			Disabled = 3,
		}

		/// <summary>The sides of a window frame.</summary>
		public enum FramePart {
			Left,
			Right,
			Bottom,
		}

		/// <summary>The caption buttons; the values are the theme's part ids.</summary>
		public enum SystemButtonType : int {
			Minimize = 15,
			Maximize = 17,
			Close = 18,
			Restore = 21,
			Help = 23,
		}

		public bool DrawWindowCaption(bool smallCaption, WindowState windowState, WindowEnabledState enabledState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			int partId;
			switch (windowState) {
				case WindowState.Minimized: partId = smallCaption ? 4 : 3; break;
				case WindowState.Maximized: partId = smallCaption ? 6 : 5; break;
				default: partId = smallCaption ? 2 : 1; break;
			}
			return this.DrawThemeBackground(ref drawParams, partId, (int)enabledState, rect, clipRect);
		}

		public bool DrawWindowFrame(bool smallFrame, FramePart framePart, bool isActive, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect) {
			int partId = (smallFrame ? 10 : 7) + (int)framePart;
			return this.DrawThemeBackground(ref drawParams, partId, isActive ? 1 : 2, rect, clipRect);
		}

		public bool DrawButton(SystemButtonType buttonType, UIElementButtonState buttonState, bool hotTracking, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool isActive) {
			int partId = (int)buttonType;
			int stateId;
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				stateId = 4;
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
				stateId = 3;
			else if (hotTracking || (buttonState & UIElementButtonState.MouseOver) != 0)
				stateId = 2;
			else
				stateId = 1;
			return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}

		/// <summary>The size of a caption button: the theme's when a theme is on, else the system's.</summary>
		public Size GetCaptionButtonSize(SystemButtonType buttonType, bool smallCaption) {
			if (XPThemes.IsThemeActive) {
				using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero)) {
					Size size = this.GetThemeItemSize(g, (int)buttonType, 1);
					if (!size.IsEmpty)
						return size;
				}
			}
			return smallCaption ? SystemInformation.ToolWindowCaptionButtonSize : SystemInformation.CaptionButtonSize;
		}
	}
}
