/*
 * Draws a toolbar's grab handle and turns a left-button press on it into a toolbar drag run by the
 * toolbars manager. The press captures the mouse and starts the drag; moves continue it while this
 * element holds the capture, and a release or an aborted capture ends it. The manager is reached
 * through the toolbar, so with no toolbar nothing is drawn or dragged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The grab handle at the start of a docked toolbar: drawn in the toolbar's grab handle style, it drags the
	/// toolbar to another place or off the dock area.
	/// </summary>
	public class GrabHandleUIElement : UIElement
	{
		private UltraToolbar toolbar;
		private UltraToolbarsDockArea dockArea;

		internal GrabHandleUIElement( ToolbarUIElement parent, UltraToolbar toolbar, UltraToolbarsDockArea dockArea ) : base( parent )
		{
			this.toolbar = toolbar;
			this.dockArea = dockArea;
		}

		internal void InitializeElement( UltraToolbar toolbar )
		{
			this.toolbar = toolbar;
		}

		/// <summary>
		/// The toolbar the handle drags.
		/// </summary>
		internal UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}

		private UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbar != null ? this.toolbar.ToolbarsManager : null; }
		}

		public override Cursor Cursor
		{
			get { return Cursors.SizeAll; }
		}

		/// <summary>
		/// Left empty so no background is filled; only the grip marks are drawn.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the handle across the toolbar: a column of dots for the Office 2003 style, two lines for Office
		/// 2000, one line otherwise.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( this.toolbar == null )
				return;

			GrabHandleStyle style = this.toolbar.SettingsResolved.GrabHandleStyleResolved;
			if ( style == GrabHandleStyle.None )
				return;

			Rectangle rect = this.Rect;
			bool vertical = this.toolbar.IsVertical;
			Graphics graphics = drawParams.Graphics;

			// For a horizontal toolbar with a handle rect at X 0, Y 0, 6 wide and 20 high: center
			// is 3, start 2 and end 17, so the marks run down from Y 2 toward Y 17 near X 3.
			int center = vertical ? rect.Y + rect.Height / 2 : rect.X + rect.Width / 2;
			int start = ( vertical ? rect.X : rect.Y ) + 2;
			int end = ( vertical ? rect.Right : rect.Bottom ) - 3;

			if ( style == GrabHandleStyle.Office2003 )
			{
				// With that rect, dots start at 2, 6, 10 and 14; each light square is drawn one
				// pixel right and down first, then the dark square over it, leaving a light edge.
				for ( int position = start; position < end; position += 4 )
				{
					Rectangle dot = vertical ? new Rectangle( position, center - 1, 2, 2 ) : new Rectangle( center - 1, position, 2, 2 );
					graphics.FillRectangle( SystemBrushes.ControlLightLight, dot.X + 1, dot.Y + 1, 2, 2 );
					graphics.FillRectangle( SystemBrushes.ControlDark, dot );
				}

				return;
			}

			int lines = style == GrabHandleStyle.Office2000 ? 2 : 1;

			for ( int line = 0; line < lines; line++ )
			{
				// With center 3, one line sits at 1, and the two Office2000 lines sit at -1 and 2;
				// each is drawn light, then dark one pixel right and down.
				int offset = center - lines * 2 + line * 3;
				Point from = vertical ? new Point( start, offset ) : new Point( offset, start );
				Point to = vertical ? new Point( end, offset ) : new Point( offset, end );

				graphics.DrawLine( SystemPens.ControlLightLight, from, to );
				from.Offset( 1, 1 );
				to.Offset( 1, 1 );
				graphics.DrawLine( SystemPens.ControlDark, from, to );
			}
		}

		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( ( e.Button & MouseButtons.Left ) == 0 || manager == null || this.dockArea == null )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// Capturing here sends the following moves and the release to this element; the drag
			// starts at the cursor in the dock area's coordinates.
			captureMouseForElement = this;
			manager.OnDragToolbarBegin( this.toolbar, this.dockArea.PointToClient( Control.MousePosition ) );
			return true;
		}

		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null && manager.IsToolbarBeingDragged( this.toolbar ) )
			{
				// If another element took the capture mid-drag, the drag ends on this move.
				if ( this.ControlElement.ElementWithMouseCapture == this )
					manager.OnDragToolbarMove();
				else
					manager.OnDragToolbarEnd();
			}
		}

		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null && manager.IsToolbarBeingDragged( this.toolbar ) )
				manager.OnDragToolbarEnd();

			return base.OnMouseUp( e );
		}

		protected internal override void OnCaptureAborted()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager != null && manager.IsToolbarBeingDragged( this.toolbar ) )
				manager.OnDragToolbarEnd();

			base.OnCaptureAborted();
		}
	}
}
