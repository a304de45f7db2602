using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The gesture manager of a system with touch support: it listens to the control's window
	/// (through <see cref="GestureNativeWindow"/>), pans the scroll bars of the gesture info the
	/// consumer gives for a touch that drags, scrolls on flicks (through an
	/// <see cref="AsyncFlickScroller"/>) and asks the consumer which gestures a point supports.
	/// </summary>
	internal sealed class GestureManagerUnsafe : GestureManager
	{
		#region Private Members

		private const int GID_BEGIN = 1;
		private const int GID_END = 2;
		private const int GID_PAN = 4;

		private GestureNativeWindow nativeWindow;
		private AsyncFlickScroller flickScroller;
		private bool flickCanceled;
		private Point origin;
		private GestureInfo panInfo;
		private bool panning;

		#endregion // Private Members

		#region Constructor

		private GestureManagerUnsafe( Control control ) : base( control )
		{
			control.HandleCreated += new EventHandler( this.OnHandleCreated );
			control.HandleDestroyed += new EventHandler( this.OnHandleDestroyed );

			if ( control.IsHandleCreated )
				this.AttachWindow( control.Handle );
		}

		#endregion // Constructor

		#region Create

		/// <summary>
		/// The touch manager of the control.
		/// </summary>
		internal static new GestureManager Create( Control control )
		{
			return new GestureManagerUnsafe( control );
		}

		#endregion // Create

		#region Window

		private void AttachWindow( IntPtr handle )
		{
			this.ReleaseWindow( );
			this.nativeWindow = new GestureNativeWindow( handle, this );
		}

		private void ReleaseWindow( )
		{
			if ( null != this.nativeWindow )
			{
				this.nativeWindow.ReleaseHandle( );
				this.nativeWindow = null;
			}
		}

		private void OnHandleCreated( object sender, EventArgs e )
		{
			this.AttachWindow( ( (Control)sender ).Handle );
		}

		private void OnHandleDestroyed( object sender, EventArgs e )
		{
			this.ReleaseWindow( );
		}

		#endregion // Window

		#region Properties

		/// <summary>
		/// Where the last touch went down (client coordinates).
		/// </summary>
		internal Point Origin
		{
			get { return this.origin; }
		}

		#endregion // Properties

		#region Panning

		internal bool OnSimulatedMouseDown( Point point )
		{
			this.CancelFlick( );
			this.origin = point;
			this.panning = false;

			IGestureConsumer consumer = this.Consumer;
			this.panInfo = null != consumer ? consumer.GetGestureInfo( point ) : null;

			if ( null != this.panInfo && ( this.panInfo.SupportedModes & GestureModes.Pan ) == 0 )
				this.panInfo = null;

			return false;
		}

		internal bool OnSimulatedMouseMove( Point point )
		{
			if ( null == this.panInfo )
				return false;

			int dx = point.X - this.origin.X;
			int dy = point.Y - this.origin.Y;

			if ( !this.panning && Math.Abs( dx ) < GestureInfo.DragSize.Width && Math.Abs( dy ) < GestureInfo.DragSize.Height )
				return false;

			this.panning = true;
			this.origin = point;
			this.Pan( dx, dy );

			return true;
		}

		internal bool OnSimulatedMouseUp( Point point )
		{
			bool wasPanning = this.panning;

			this.panning = false;
			this.panInfo = null;

			return wasPanning;
		}

		/// <summary>
		/// Moves the content with the finger: the scroll bars go the other way by the distance in
		/// scroll units.
		/// </summary>
		private void Pan( int dx, int dy )
		{
			IGestureConsumer consumer = this.Consumer;

			if ( null == consumer || null == this.panInfo )
				return;

			UIElement container = this.panInfo.ContainerElement;

			if ( dy != 0 && null != this.panInfo.VerticalScrollBar )
				Scroll( this.panInfo.VerticalScrollBar, new GestureInfo.PanDelta( -consumer.ConvertPixelsToScrollUnits( container, Orientation.Vertical, dy ) ) );

			if ( dx != 0 && null != this.panInfo.HorizontalScrollBar )
				Scroll( this.panInfo.HorizontalScrollBar, new GestureInfo.PanDelta( -consumer.ConvertPixelsToScrollUnits( container, Orientation.Horizontal, dx ) ) );
		}

		/// <summary>
		/// Moves the scroll bar's value by the delta, within its range.
		/// </summary>
		internal static void Scroll( ScrollBarInfo scrollBar, GestureInfo.PanDelta delta )
		{
			if ( null == scrollBar || null == delta || delta.Delta == 0 )
				return;

			int value = scrollBar.Value + delta.Delta;

			scrollBar.Value = Math.Max( scrollBar.Minimum, Math.Min( scrollBar.MaximumDragValue, value ) );
		}

		#endregion // Panning

		#region Flicks

		internal bool ProcessFlick( ref TouchSupport.FlickData flickData )
		{
			Control control = this.Control;
			IGestureConsumer consumer = this.Consumer;

			if ( null == control || null == consumer )
				return false;

			GestureInfo info = consumer.GetGestureInfo( control.PointToClient( flickData.Location ) );

			if ( null == info )
				return false;

			ScrollBarInfo scrollBar;

			switch ( flickData.Direction )
			{
				case TouchSupport.FlickDirection.Up:
				case TouchSupport.FlickDirection.Down:
					scrollBar = info.VerticalScrollBar;
					break;
				case TouchSupport.FlickDirection.Left:
				case TouchSupport.FlickDirection.Right:
					scrollBar = info.HorizontalScrollBar;
					break;
				default:
					scrollBar = null;
					break;
			}

			if ( null == scrollBar )
				return false;

			this.CancelFlick( );
			this.flickCanceled = false;
			this.flickScroller = new AsyncFlickScroller( control, scrollBar, flickData.Direction, new AsyncFlickScroller.ScrollProgressHandler( this.OnFlickProgress ) );

			return true;
		}

		private bool OnFlickProgress( bool complete )
		{
			if ( complete )
				this.flickScroller = null;

			return this.flickCanceled;
		}

		/// <summary>
		/// Stops a flick in progress (at its next step).
		/// </summary>
		internal void CancelFlick( )
		{
			if ( null != this.flickScroller )
				this.flickCanceled = true;
		}

		internal void OnLostFocus( )
		{
			this.CancelFlick( );
			this.panning = false;
			this.panInfo = null;
		}

		#endregion // Flicks

		#region Gestures

		/// <summary>
		/// Asks the consumer (through its GestureQueryStatus event) which gestures the point supports;
		/// true when there are any.
		/// </summary>
		internal bool GestureQueryStatus( Point screenPos, out GestureQueryStatusEventArgs queryArgs, bool raiseOnly )
		{
			queryArgs = null;

			Control control = this.Control;
			IGestureConsumer consumer = this.Consumer;

			if ( null == control || null == consumer || !consumer.GesturesEnabled )
				return false;

			Point clientPos = control.PointToClient( screenPos );
			GestureInfo info = consumer.GetGestureInfo( clientPos );
			GestureModes modes = null != info ? info.SupportedModes : GestureModes.None;

			queryArgs = new GestureQueryStatusEventArgs( clientPos, modes );
			consumer.RaiseEvent( GestureEventIds.GestureQueryStatus, queryArgs );

			return queryArgs.Mode != GestureModes.None;
		}

		/// <summary>
		/// A pan gesture of the system moves the content as a dragging touch does.
		/// </summary>
		internal bool ProcessGesture( ref TouchSupport.GESTUREINFO info, bool raiseOnly )
		{
			Control control = this.Control;

			if ( null == control )
				return false;

			Point point = control.PointToClient( new Point( info.ptsLocationX, info.ptsLocationY ) );

			switch ( (int)info.dwID )
			{
				case GID_BEGIN:
					this.OnSimulatedMouseDown( point );
					return false;
				case GID_END:
					return this.OnSimulatedMouseUp( point );
				case GID_PAN:
					return this.OnSimulatedMouseMove( point );
			}

			return false;
		}

		#endregion // Gestures

		#region Dispose

		public override void Dispose( )
		{
			Control control = this.Control;

			if ( null != control )
			{
				control.HandleCreated -= new EventHandler( this.OnHandleCreated );
				control.HandleDestroyed -= new EventHandler( this.OnHandleDestroyed );
			}

			this.CancelFlick( );
			this.ReleaseWindow( );

			base.Dispose( );
		}

		#endregion // Dispose
	}
}
