using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The form helpers of the form manager: the system's version, a form's menu strips and whether a
	/// form or a form it owns is active.
	/// </summary>
	internal partial class Utilities
	{
		/// <summary>
		/// True on Windows 10 and later.
		/// </summary>
		internal static bool IsWin10OrLater
		{
			get
			{
				OperatingSystem os = Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT && os.Version.Major >= 10;
			}
		}

		/// <summary>
		/// Whether the form shows a menu strip among its own controls.
		/// </summary>
		internal static bool HasVisibleMenuStrip(Form form)
		{
			if (null == form)
				return false;

			foreach (Control control in form.Controls)
			{
				if (control is MenuStrip && control.Visible)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether the active form (<paramref name="activeForm"/>, or the application's when null) is the
		/// form, its active MDI child or a form it owns, directly or through other owned forms.
		/// </summary>
		internal static bool IsFormOrOwnedFormActive(Form form, Form activeForm)
		{
			if (null == form)
				return false;

			Form active = activeForm ?? ActiveForm;

			if (form == active || (null != active && active.IsMdiContainer && active.ActiveMdiChild == form))
				return true;

			for (Form owner = null != active ? active.Owner : null; null != owner; owner = owner.Owner)
			{
				if (owner == form)
					return true;
			}

			return false;
		}
	}
}
