/*
 * Hosts at most one child control and scrolls it by moving the child's Location to a negative
 * offset along the orientation axis. Changing the orientation, the position or the child triggers
 * a layout. OnLayout derives the largest allowed offset from the child's size minus the client
 * size, clamps Position into that range, aligns the child on the other axis and moves it. Internal
 * events report changes and are raised only when a value actually differs. The background is
 * painted by having the parent paint itself beneath this control.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.InteropServices;



using System.Drawing.Drawing2D;
using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Win.Pager
{
	/// <summary>
	/// Represents a <see cref="Control"/> that hosts and scrolls a single child control.
	/// </summary>
	[ToolboxItem( false )]
	[Designer("Infragistics.Win.UltraWinToolbars.UltraPagerContentControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class UltraPagerContentControl : Control, ISupportInitialize
	{
		#region Constants

		private const Orientation   OrientationDefault      = Orientation.Vertical;
		private const int           PositionDefault         = 0;

		#endregion // Constants

		#region Fields

		private             Orientation orientation     = Orientation.Vertical;
		/// <summary>
		/// Scroll offset in pixels along the orientation axis; OnLayout writes back a clamped
		/// value.
		/// </summary>
		private             int         position;
		private             Control     controlToScroll;
		/// <summary>
		/// Cached during layout by SetMaxScrollPosition; it is never negative.
		/// </summary>
		private             int         maxScrollPosition;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraPagerContentControl"/> class.
		/// </summary>
		public UltraPagerContentControl( )
		{
			// Allow transparent background support.
			ControlStyles flags = 
				ControlStyles.ContainerControl |
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer;
			this.SetStyle( flags, true );
			this.SetStyle( ControlStyles.Selectable, false );
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		#region Orientation

		/// <summary>
		/// Gets/sets the pager's orientation.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				// An unchanged value does nothing. Otherwise the child is re-laid out before
				// OrientationChanged is raised.
				if (value == this.orientation)
					return;
				
				this.orientation = value;

				// This will force a layout which will cause us to update
				// the control position.
				//
				this.PerformLayout();

				this.OnOrientationChanged( EventArgs.Empty );
			}
		}

		#endregion // Orientation

		#region Position

		/// <summary>
		/// Gets or sets the position of the controls when scrolling.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int Position
		{
			get
			{
				return this.position;
			}
			set
			{
				// No range check is done here; the layout this triggers clamps the value and may
				// assign it again.
				if ( value == this.position )
					return;

				this.position = value;
				this.PerformLayout();
				this.OnPositionChanged( EventArgs.Empty );
			}
		}

		#endregion // Position
        
		#region MaxScrollPosition
        
		/// <summary>
		/// Returns the max value that position can be set to.
		/// </summary>
		public int MaxScrollPosition
		{
			get
			{
				// With no child the result is 0, whatever value remains cached.
				if ( !this.HasChildren )
					return 0;

				return this.maxScrollPosition;
			}
		}

		#endregion // MaxScrollPosition
        
        #region ControlToScroll
        /// <summary>
		/// Returns the control that is being scrolled.
		/// </summary>
		internal Control ControlToScroll
		{
			get { return this.controlToScroll; }
		}
		#endregion // ControlToScroll
        
		#endregion // Public Properties

		#region Private Properties

		#endregion // Private Properties

		#endregion // Properties

		#region Methods

		#region Private Methods

		#region PaintTransparentBackground

		/// <summary>
		/// Draws the parent's background and then its foreground into this control. The clip
		/// rectangle is shifted into parent coordinates and the transform is translated by
		/// -Left,-Top so the parent draws at the matching offset. The saved transform is restored
		/// after each call so that the second translation does not stack on the first.
		/// </summary>
		private void PaintTransparentBackground( Graphics g, Rectangle clipRectangle )
		{
			Matrix oldMatrix = g.Transform;

			Rectangle adjustedClipRect = clipRectangle;
			adjustedClipRect.X += this.Left;
			adjustedClipRect.Y += this.Top;

			PaintEventArgs args = new PaintEventArgs( g, adjustedClipRect );

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaintBackground( this.Parent, args );
			g.Transform = oldMatrix;

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaint( this.Parent, args );
			g.Transform = oldMatrix;

			oldMatrix.Dispose();
		}

		#endregion // PaintTransparentBackground

		#endregion // Private Methods

		#region Internal Methods

		#region GetMaxScrollPosition

		/// <summary>
		/// Computes the largest offset for any control without caching it. For example, vertical
		/// with a control height of 500 and a client height of 200 gives 300; a control smaller
		/// than the client gives 0.
		/// </summary>
		internal int GetMaxScrollPosition( Control control )
		{
			// Guard against NullReference exceptions
			//
			if ( control == null )
				return 0;

			bool isVertical = this.Orientation == Orientation.Vertical;
			int scrollableExtent = isVertical ? control.Height : control.Width;

			return isVertical 
				? Math.Max( 0, scrollableExtent - this.ClientSize.Height )
				: Math.Max( 0, scrollableExtent - this.ClientSize.Width );
		}

		#endregion // GetMaxScrollPosition

		#region SetControlToScroll
		private void SetControlToScroll( Control ctrl )
		{
			if (this.controlToScroll == ctrl)
				return;

			this.controlToScroll = ctrl;

			this.OnControlToScrollChanged( EventArgs.Empty );
		}
		#endregion  // SetControlToScroll 
        
        #region SetMaxScrollExtent
        
		private void SetMaxScrollPosition( int maxScrollPosition )
		{
			// don't let it be below zero
			maxScrollPosition = Math.Max( 0, maxScrollPosition );

			if ( maxScrollPosition == this.maxScrollPosition )
				return;

			this.maxScrollPosition = maxScrollPosition;
			this.OnMaxScrollPositionChanged( EventArgs.Empty );
		}

		#endregion // SetMaxScrollExtent

		#endregion // Internal Methods

		#region Protected/Public Methods

		#endregion // Protected/Public Methods

		#endregion // Methods

		#region Events

		internal event EventHandler PositionChanged;
		internal event EventHandler OrientationChanged;
		internal event EventHandler ControlToScrollChanged;
		internal event EventHandler MaxScrollPositionChanged;

		internal void OnPositionChanged( EventArgs e )
		{
			// Handlers always receive EventArgs.Empty, not the argument passed in.
			if ( this.PositionChanged != null )
				this.PositionChanged( this, EventArgs.Empty );
		}

		internal void OnOrientationChanged( EventArgs e )
		{
			if ( this.OrientationChanged != null )
				this.OrientationChanged( this, EventArgs.Empty );
		}

		internal void OnControlToScrollChanged( EventArgs e )
		{
			if ( this.ControlToScrollChanged != null )
				this.ControlToScrollChanged( this, EventArgs.Empty );
		}

		internal void OnMaxScrollPositionChanged( EventArgs e )
		{
			if ( this.MaxScrollPositionChanged != null )
				this.MaxScrollPositionChanged( this, EventArgs.Empty );
		}

		#endregion // Events

		#region Overrides

		#region CreateControlsInstance

		/// <summary>
		///  Creates an instance of <see cref="Control.ControlCollection"/> that is then used as the 
		///  value of the <see cref="Control.Controls"/> property.  <see cref="UltraPagerContentControl"/>
		///  is a 'single child' control meaning that it can only contain 1 child control so
		///  the <see cref="Control.ControlCollection.Add"/> is overridden.
		/// </summary>
		protected override Control.ControlCollection CreateControlsInstance( )
		{
			// The returned collection rejects a second child, which lets OnLayout rely on
			// Controls[0].
			return new UltraPagerContentControlCollection( this );
		}

		#endregion // CreateControlsInstance

		#region OnControlAdded

		/// <summary>
		/// See <see cref="Control.OnControlAdded"/> for details.
		/// </summary>
		protected override void OnControlAdded( ControlEventArgs e )
		{
			// The new child is recorded before base raises ControlAdded, so handlers already see
			// it as ControlToScroll.
			this.SetControlToScroll( e.Control );
			base.OnControlAdded( e );
		}

		#endregion // OnControlAdded

		#region OnControlRemoved

		/// <summary>
		/// See <see cref="Control.OnControlRemoved"/> for details.
		/// </summary>
		protected override void OnControlRemoved( ControlEventArgs e )
		{
			this.SetControlToScroll( null );
			// Resetting to 0 goes through the property, so it triggers a layout and
			// PositionChanged if the offset was nonzero.
			this.Position = 0;
			base.OnControlRemoved( e );
		}

		#endregion // OnControlRemoved
        
		#region OnLayout

		/// <summary>
		/// See <see cref="Control.OnLayout"/> for details.
		/// </summary>
		protected override void OnLayout( LayoutEventArgs e )
		{
			// Runs only with a child and a created handle; otherwise only the base layout runs.
			if ( this.HasChildren && this.IsHandleCreated )
			{
				Control scrollControl = this.ControlToScroll;

				if ( scrollControl == null && !this.HasChildren )
					return;

				// The collection permits only one child, so Controls[0] is the control being
				// scrolled.
				scrollControl = this.Controls[0];

				bool isVertical     = this.Orientation == Orientation.Vertical;
				Size clientSize     = this.ClientSize;
				Size childSize      = scrollControl.Size;
				int scrollableExtent = isVertical ? childSize.Height : childSize.Width;
				Rectangle scrollRect = new Rectangle( Point.Empty, childSize );

				if ( isVertical )
				{
					// For example, with child height 500, client height 200 and position 350, the
					// maximum is 300 and Y becomes -300. A child 150 tall gives a maximum of 0 and
					// Y of 0.
					this.SetMaxScrollPosition( scrollableExtent - clientSize.Height );
					scrollRect.Y = -Math.Max( 0, Math.Min( this.position, scrollableExtent - clientSize.Height ) );
				}
				else
				{
					this.SetMaxScrollPosition( scrollableExtent - clientSize.Width );
					scrollRect.X = -Math.Max( 0, Math.Min( this.position, scrollableExtent - clientSize.Width ) );
				}

				// The child is aligned within DisplayRectangle on the axis that is not scrolled.
				if ( isVertical )
					DrawUtility.AdjustHAlign( HAlign.Center, ref scrollRect, this.DisplayRectangle );
				else
					DrawUtility.AdjustVAlign( VAlign.Middle, ref scrollRect, this.DisplayRectangle );

				// The clamped offset is written back. If it changed, the property lays out again
				// and raises PositionChanged; that nested pass computes the same offset and stops.
				if ( isVertical )
					this.Position = Math.Max( 0, -scrollRect.Y );
				else
					this.Position = Math.Max( 0, -scrollRect.X );

				scrollControl.Location = scrollRect.Location;

				// Records the child if OnControlAdded has not already set it.
				if ( this.ControlToScroll == null )
					this.SetControlToScroll( scrollControl );
			}

			base.OnLayout( e );
		}

		#endregion // OnLayout

		#region OnPaint

		/// <summary>
		/// See <see cref="Control.OnPaint"/> for details.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			// The parent's image is drawn first so that base painting goes on top of it.
			this.PaintTransparentBackground( e.Graphics, e.ClipRectangle );

			base.OnPaint(e);
		}

		#endregion // OnPaint

		#region Dispose

		
		/// <summary>
		/// See <see cref="IDisposable.Dispose"/> for details.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#endregion // Dispose
        
        #endregion // Overrides

		#region Inner Classes

		#region UltraPagerContentControlCollection

		[ComVisible(false)]
		private class UltraPagerContentControlCollection : Control.ControlCollection
		{
			public UltraPagerContentControlCollection( UltraPagerContentControl owner )
				: base(owner)
			{
			}

			public override void Add(Control value)
			{
				// A second Add throws, which keeps the single-child rule.
				if (this.Count > 0)
					throw new ArgumentException( "Only 1 control can be contained." );

				base.Add (value);
			}


			public override void Remove(Control value)
			{
				base.Remove (value);
			}
		}

		#endregion // UltraPagerContentControlCollection

		#endregion // Inner Classes

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
		}

		/// <summary>
		/// BeginInit does nothing; EndInit runs one final layout.
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			// One last layout so that any autosizing controls will be sized properly.
			this.PerformLayout();
		}

		#endregion //ISupportInitialize Members
        
    }
}
