using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colours of the group box, desktop alert, navigation pane and its peek popup, main menu bar and pager buttons (neutral system
	/// colours, as the rest of the table).
	/// </summary>
	public partial class MicrosoftColorTable
	{
		public virtual Color GroupBoxBorderColorDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color GroupBoxBorderColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color MainMenuBarGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OfficeNavBarPeekBackColor
		{
			get { return SystemColors.Window; }
		}

		public virtual Color OfficeNavBarPeekBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookDesktopAlertGripAreaGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookDesktopAlertGripAreaGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookDesktopAlertWindowBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookDesktopAlertWindowGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookDesktopAlertWindowGradientLight
		{
			get { return SystemColors.Window; }
		}

		public virtual Color PagerButtonBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PagerButtonHotTrackedBorderColor
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color PagerButtonPressedBorderColor
		{
			get { return SystemColors.ControlDarkDark; }
		}
	}
}
