/*
 * Holds one message box area's measured image and text sizes, whether its text is formatted, and
 * the resulting minimum size.
 */
using System.Windows.Forms;
using Infragistics.Shared;
using System.Windows.Forms.Layout;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraMessageBox
{
	internal class MessageBoxAreaInfo
	{
		public bool isFormatted = false;
		public Size imageSize = Size.Empty;
		public Size textSize = Size.Empty;
		public Size minSizeOfArea = Size.Empty;
	}
}
