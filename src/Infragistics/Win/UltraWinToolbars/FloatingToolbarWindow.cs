using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The floating toolbar window that uses the Windows API: a tool window that is shown without being activated
	/// and fades when the manager asks for it.
	/// </summary>
	public class FloatingToolbarWindow : FloatingToolbarWindowBase
	{
		private const int SW_SHOWNOACTIVATE = 4;

		internal FloatingToolbarWindow( UltraToolbar toolbar ) : base( toolbar )
		{
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams p = base.CreateParams;
				p.ExStyle |= NativeWindowMethods.WS_EX_TOOLWINDOW;
				return p;
			}
		}

		internal override void ShowNoActivate()
		{
			if ( this.Visible )
				return;

			NativeWindowMethods.ShowWindow( this.Handle, SW_SHOWNOACTIVATE );
			this.Visible = true;
		}

		protected override void SetOpacity( double opacity )
		{
			if ( this.Opacity != opacity )
				this.Opacity = opacity;
		}
	}
}
