using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The window state a form manager's dock areas were laid out for: taken from the form when the
	/// manager hooks it, or a state kept to restore.
	/// </summary>
	internal class DockAreaState
	{
		private DockAreaRestoreState restoreState;

		internal DockAreaState(DockAreaRestoreState restoreState)
		{
			this.restoreState = restoreState;
		}

		internal DockAreaState(Form form)
		{
			this.restoreState = DockAreaRestoreState.None;

			if (null == form)
				return;

			switch (form.WindowState)
			{
				case FormWindowState.Maximized:
					this.restoreState = DockAreaRestoreState.Maximized;
					break;
				case FormWindowState.Minimized:
					this.restoreState = DockAreaRestoreState.Minimized;
					break;
				default:
					this.restoreState = DockAreaRestoreState.Normal;
					break;
			}
		}
	}
}
