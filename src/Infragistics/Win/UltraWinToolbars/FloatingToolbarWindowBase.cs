using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The window of a floating toolbar: a borderless form whose element draws the caption and the resize border,
	/// with a floating <see cref="UltraToolbarsDockArea"/> under the caption that holds the toolbar. This window
	/// needs no unmanaged code; <see cref="FloatingToolbarWindow"/> adds what does.
	/// </summary>
	public class FloatingToolbarWindowBase : Form
	{
		/// <summary>
		/// The width of the resize border around the dock area.
		/// </summary>
		private const int BorderWidth = 3;

		/// <summary>
		/// The opacity a faded window keeps, and the step it fades by at each tick of the fade timer.
		/// </summary>
		private const double FadedOpacity = 0.5;
		private const double FadeStep = 0.1;

		private UltraToolbar toolbar;
		private UltraToolbarsDockArea dockArea;
		private FloatingToolbarUIElement uiElement;
		private bool isMouseOver;
		private DateTime lastMouseLeave = DateTime.Now;

		internal FloatingToolbarWindowBase( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;

			this.FormBorderStyle = FormBorderStyle.None;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = toolbar.Text;

			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true );

			UltraToolbarsManager manager = toolbar.ToolbarsManager;

			this.dockArea = new UltraToolbarsDockArea( DockStyle.None );
			this.dockArea.ToolbarsManager = manager;
			this.Controls.Add( this.dockArea );

			if ( manager != null )
			{
				Form ownerForm = manager.FindForm();
				if ( ownerForm != null && !ownerForm.IsMdiChild )
					this.Owner = ownerForm;

				this.Location = manager.GetFloatingWindowLocation( toolbar );
			}

			this.SetWindowSize();
		}

		/// <summary>
		/// The toolbar the window floats.
		/// </summary>
		internal UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}

		/// <summary>
		/// The floating dock area that holds the toolbar.
		/// </summary>
		internal UltraToolbarsDockArea DockArea
		{
			get { return this.dockArea; }
		}

		/// <summary>
		/// The element that draws the window's caption and border.
		/// </summary>
		internal FloatingToolbarUIElement UIElement
		{
			get
			{
				if ( this.uiElement == null )
					this.uiElement = new FloatingToolbarUIElement( this );

				return this.uiElement;
			}
		}

		/// <summary>
		/// Sizes the window to its toolbar and places the dock area under the caption, inside the border.
		/// </summary>
		internal void SetWindowSize()
		{
			Size size = this.toolbar.CalculateFloatingWindowSize();
			if ( size.Width > 0 && size.Height > 0 )
				this.Size = size;

			this.PositionDockArea();
			this.DirtyChildElements();
		}

		/// <summary>
		/// Has the window's element and the dock area's elements positioned again and redrawn.
		/// </summary>
		internal void DirtyChildElements()
		{
			if ( this.uiElement != null )
				this.uiElement.DirtyChildElements();

			this.dockArea.DirtyChildElements();
			this.Invalidate();
		}

		/// <summary>
		/// Shows the window without taking the activation from the form.
		/// </summary>
		internal virtual void ShowNoActivate()
		{
			if ( !this.Visible )
				this.Show();
		}

		/// <summary>
		/// Fades the window out a step while the fade timer of the manager runs and the mouse has been away from the
		/// window for the manager's fade delay; shows it fully otherwise.
		/// </summary>
		internal virtual void OnFloatingToolbarFadeTimer()
		{
			UltraToolbarsManager manager = this.toolbar.ToolbarsManager;

			bool fade = manager != null &&
				manager.FloatingToolbarFadeTimer.Enabled &&
				!this.isMouseOver &&
				manager.FloatingWindowBeingDragged != this &&
				!this.Bounds.Contains( Cursor.Position ) &&
				( DateTime.Now - this.lastMouseLeave ).TotalMilliseconds >= manager.FloatingToolbarFadeDelay;

			if ( fade )
				this.SetOpacity( Math.Max( FadedOpacity, this.Opacity - FadeStep ) );
			else
				this.SetOpacity( 1.0 );
		}

		internal void OnControlElementMouseEnter()
		{
			this.isMouseOver = true;
			this.SetOpacity( 1.0 );
		}

		internal void OnControlElementMouseLeave()
		{
			this.isMouseOver = false;
			this.lastMouseLeave = DateTime.Now;
		}

		internal void ForwardMouseEnter( EventArgs e )
		{
			this.OnControlElementMouseEnter();
		}

		internal void ForwardMouseLeave( EventArgs e )
		{
			this.OnControlElementMouseLeave();
		}

		/// <summary>
		/// Hands a mouse down seen by the manager's mouse hook (in the window's client coordinates) to the window's
		/// element.
		/// </summary>
		internal void ForwardMouseDownMessage( MouseEventArgs e )
		{
			this.UIElement.ProcessMouseDown( this, e );
		}

		internal void ForwardMouseUpMessage( MouseEventArgs e )
		{
			this.UIElement.ProcessMouseUp( this, e );
		}

		internal void ForwardMouseMoveMessage( MouseEventArgs e )
		{
			this.UIElement.ProcessMouseMove( this, e );
		}

		/// <summary>
		/// Sets the window's opacity where the window supports it.
		/// </summary>
		protected virtual void SetOpacity( double opacity )
		{
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			this.UIElement.Draw( e.Graphics, e.ClipRectangle, true, AlphaBlendMode.Optimized );
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );

			if ( this.dockArea != null )
			{
				this.PositionDockArea();
				this.DirtyChildElements();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.uiElement != null )
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.Dispose( disposing );
		}

		private void PositionDockArea()
		{
			Rectangle rect = this.ClientRectangle;
			rect.Inflate( -BorderWidth, -BorderWidth );

			UltraToolbarsManager manager = this.toolbar.ToolbarsManager;
			if ( this.toolbar.ShowFloatingWindowCaption && manager != null )
			{
				int captionHeight = manager.FloatingToolbarCaptionHeight;
				rect.Y += captionHeight;
				rect.Height -= captionHeight;
			}

			this.dockArea.Bounds = new Rectangle( rect.Location, new Size( Math.Max( 0, rect.Width ), Math.Max( 0, rect.Height ) ) );
		}
	}
}
