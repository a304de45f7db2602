using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		private partial class FormSubClasser
		{
			/// <summary>
			/// The messages of the form the manager's toolbars dock in: its creation, its activation (which closes
			/// the manager's popups and leaves its active tool when the form is no longer active), its minimum
			/// size (no smaller than its docked controls, the dock areas among them), its restoring from
			/// minimized and its destruction (which ends a delayed deactivation).
			/// </summary>
			private void WndProcImpl(ref Message m)
			{
				const int WM_CREATE = 0x0001;
				const int WM_DESTROY = 0x0002;
				const int WM_ACTIVATE = 0x0006;
				const int WM_NCACTIVATE = 0x0086;

				if (!this.active)
				{
					base.WndProc(ref m);
					return;
				}

				switch (m.Msg)
				{
					case WM_CREATE:
						this.inWMCreate = true;
						try
						{
							base.WndProc(ref m);
						}
						finally
						{
							this.inWMCreate = false;
						}
						return;

					case WM_ACTIVATE:
					case WM_NCACTIVATE:
						base.WndProc(ref m);
						this.toolbarsManager.CheckActiveForm();
						return;

					case NativeWindowMethods.WM_GETMINMAXINFO:
						base.WndProc(ref m);
						if (this.form.WindowState != FormWindowState.Minimized && m.LParam != IntPtr.Zero)
						{
							Size minSize = this.CalculateMinSize();
							minSize += this.GetNonClientSize(minSize);

							NativeWindowMethods.MINMAXINFO info = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(NativeWindowMethods.MINMAXINFO));
							info.ptMinTrackSize.x = Math.Max(info.ptMinTrackSize.x, minSize.Width);
							info.ptMinTrackSize.y = Math.Max(info.ptMinTrackSize.y, minSize.Height);
							Marshal.StructureToPtr(info, m.LParam, false);
						}
						return;

					case NativeWindowMethods.WM_SIZE:
						base.WndProc(ref m);
						if (this.needsLayoutWhenRestored && this.form.WindowState != FormWindowState.Minimized)
						{
							this.needsLayoutWhenRestored = false;
							this.form.PerformLayout();
						}
						else if (this.form.WindowState == FormWindowState.Minimized)
							this.needsLayoutWhenRestored = true;
						return;

					case WM_DESTROY:
						base.WndProc(ref m);
						if (this.delayDeactiveUntilDestroyed)
						{
							this.active = false;
							this.delayDeactiveUntilDestroyed = false;
						}
						return;
				}

				base.WndProc(ref m);
			}
		}
	}
}
