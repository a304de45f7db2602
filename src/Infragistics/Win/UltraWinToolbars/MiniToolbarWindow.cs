using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The window of a mini toolbar: a borderless tool window holding a dock area with the mini toolbar. While it is
	/// not attached to a context menu it fades as the mouse moves away from it, and hides once the mouse is far away.
	/// </summary>
	public class MiniToolbarWindow : Form
	{
		/// <summary>
		/// How far (in pixels) past <see cref="ZeroDistance"/> the mouse may go before the window is hidden.
		/// </summary>
		private const int FadeDistance = 100;

		private MiniToolbar miniToolbar;
		private UltraToolbarsDockArea dockArea;
		private PopupControlBase associatedPopup;
		private int zeroDistance;
		private Timer fadeTimer;

		internal MiniToolbarWindow( MiniToolbar miniToolbar )
		{
			this.miniToolbar = miniToolbar;

			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ControlBox = false;

			this.dockArea = new UltraToolbarsDockArea( DockStyle.Fill );
			this.dockArea.ToolbarsManager = miniToolbar.ToolbarsManager;
			this.dockArea.AddToolbar( miniToolbar, 0, 0 );
			this.Controls.Add( this.dockArea );

			this.fadeTimer = new Timer();
			this.fadeTimer.Interval = 50;
			this.fadeTimer.Tick += new EventHandler( this.OnFadeTimerTick );
		}

		/// <summary>
		/// The mini toolbar the window shows.
		/// </summary>
		internal MiniToolbar MiniToolbar
		{
			get { return this.miniToolbar; }
		}

		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		/// <summary>
		/// The element of the window's content.
		/// </summary>
		internal UIElement UIElement
		{
			get { return this.dockArea.ControlElement; }
		}

		/// <summary>
		/// The context menu the window was shown with; while there is one the window does not fade.
		/// </summary>
		internal PopupControlBase AssociatedPopup
		{
			get { return this.associatedPopup; }
			set
			{
				this.associatedPopup = value;
				this.Opacity = 1.0;
			}
		}

		/// <summary>
		/// The distance of the mouse from the window at which it is fully shown; it fades beyond it.
		/// </summary>
		internal int ZeroDistance
		{
			get { return this.zeroDistance; }
			set { this.zeroDistance = value; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams p = base.CreateParams;
				p.ExStyle |= NativeWindowMethods.WS_EX_TOOLWINDOW | NativeWindowMethods.WS_EX_NOACTIVATE;
				return p;
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
			this.fadeTimer.Enabled = this.Visible;

			if ( this.Visible )
				this.Opacity = 1.0;
		}

		private void OnFadeTimerTick( object sender, EventArgs e )
		{
			if ( this.associatedPopup != null || this.Bounds.Contains( Cursor.Position ) )
			{
				this.Opacity = 1.0;
				return;
			}

			int distance = ToolbarsManagerUtilities.CalculateDistanceFromRect( this.Bounds, Cursor.Position ) - this.zeroDistance;

			if ( distance >= FadeDistance )
			{
				this.Hide();
				return;
			}

			this.Opacity = distance <= 0 ? 1.0 : 1.0 - (double)distance / FadeDistance;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.fadeTimer != null )
			{
				this.fadeTimer.Dispose();
				this.fadeTimer = null;
			}

			base.Dispose( disposing );
		}
	}
}
