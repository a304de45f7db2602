using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public partial class DrawCache
	{
		/// <summary>
		/// How far the image of a button moves in its state, or, with <paramref name="asPressed"/>, as if it were
		/// pressed (the room a button's content needs for its pressed position).
		/// </summary>
		public static Size GetButtonImageOffset(UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool asPressed)
		{
			if (asPressed)
				buttonState |= UIElementButtonState.MouseDownAndOver;

			return GetButtonImageOffset(buttonState, buttonStyle, buttonType);
		}

		/// <summary>
		/// How far the text of a button moves in its state, or, with <paramref name="asPressed"/>, as if it were
		/// pressed.
		/// </summary>
		public static Size GetButtonTextOffset(UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool asPressed)
		{
			if (asPressed)
				buttonState |= UIElementButtonState.MouseDownAndOver;

			return GetButtonTextOffset(buttonState, buttonStyle, buttonType);
		}

		/// <summary>
		/// Fills the rectangle with the appearance's back colour (see <see cref="DrawUtility.DrawBackColor(Control, Graphics, ref AppearanceData, Rectangle, Rectangle, bool, AlphaBlendMode, bool)"/>).
		/// </summary>
		public void DrawBackColor(Control control, Graphics graphics, ref AppearanceData appearanceData, Rectangle rect, Rectangle invalidRect, bool enabled, AlphaBlendMode alphaBlendMode, bool isPrint)
		{
			DrawUtility.DrawBackColor(control, graphics, ref appearanceData, rect, invalidRect, enabled, alphaBlendMode, isPrint);
		}
	}
}
