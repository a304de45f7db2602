using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The design-time window that shows the manager's mini toolbar so its tools can be dropped and arranged on it.
	/// </summary>
	internal class MiniToolbarDesigner : Form
	{
		private MiniToolbarWindow miniToolbarWindow;

		internal MiniToolbarDesigner( MiniToolbar miniToolbar )
		{
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.Text = miniToolbar.Key;

			this.miniToolbarWindow = new MiniToolbarWindow( miniToolbar );
			this.miniToolbarWindow.TopLevel = false;
			this.miniToolbarWindow.Dock = DockStyle.Fill;
			this.Controls.Add( this.miniToolbarWindow );
			this.miniToolbarWindow.Show();

			this.UpdateDesigner();
		}

		/// <summary>
		/// The window that shows the mini toolbar in the designer.
		/// </summary>
		internal MiniToolbarWindow MiniToolbarWindow
		{
			get { return this.miniToolbarWindow; }
		}

		/// <summary>
		/// Lays the mini toolbar out again after its tools changed and fits the window to it.
		/// </summary>
		internal void UpdateDesigner()
		{
			UltraToolbarsDockArea dockArea = this.miniToolbarWindow.DockArea;

			dockArea.DirtyChildElements();
			this.ClientSize = new System.Drawing.Size( Math.Max( dockArea.Width, 100 ), Math.Max( dockArea.Height, 20 ) );
			this.miniToolbarWindow.Invalidate( true );
		}
	}
}
