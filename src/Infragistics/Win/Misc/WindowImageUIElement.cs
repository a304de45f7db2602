using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinDesktopAlert;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// UI element that is used to display the bitmap of the <see cref="UltraDesktopAlertWindow"/> as it is moved around the screen as a result of the animation manager.
	/// </summary>
	public class WindowImageUIElement : DesktopAlertImageUIElementBase
	{
		/// <summary>
		/// Draws the captured window bitmap at the given size while the window is being animated.
		/// </summary>
		internal WindowImageUIElement(UltraDesktopAlertWindowUIElement controlElement, Bitmap windowImage, Size imageSize)
			: base(controlElement, windowImage, imageSize)
		{
		}
	}
}
