/*
 * Tracks the vertical and horizontal scroll bars of a scrollable tree control. Each ScrollBarInfo
 * is created on first access, while this class keeps its own visibility flags and cached positions
 * and computes where each bar and their corner square sit inside the control's borders. Showing or
 * hiding one bar changes the room left for the other, so it triggers a recalculation of the other
 * bar. Scroll events from a bar, or requests through ScrollVertical and ScrollHorizontal, go to
 * the control's OnScroll, which may adjust the new position. That position is then stored through
 * the position properties, which limit it and repaint the control. Dispose releases both bars.
 */
using System;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// This class encapsulates data and functionality that is shared by the scrollbars and the scrollable control classes.
    /// </summary>
	public class ScrollbarControl : IDisposable
	{
		/// <summary>
		/// hscrollBar
		/// </summary>
		private ScrollBarInfo hscrollBar;

		/// <summary>
		/// vscrollBar
		/// </summary>
		private ScrollBarInfo vscrollBar;
		
		/// <summary>
		/// control
		/// </summary>
		private IScrollableControl control;

		/// <summary>
		/// dirtyVScrollBar
		/// </summary>
		private bool dirtyVScrollBar = true;
		
		/// <summary>
		/// dirtyHScrollBar
		/// </summary>
		private bool dirtyHScrollBar = true;
		
		/// <summary>
		/// vscrollPos
		/// </summary>
		private int vscrollPos;
		
		/// <summary>
		/// hscrollPos
		/// </summary>
		private int hscrollPos;
		
		/// <summary>
		/// is vertical scrollbar visible
		/// </summary>
		private bool isVScrollBarVisible;
		
		/// <summary>
		/// is horizontal scrollbar visible
		/// </summary>
		private bool isHScrollBarVisible;

		/// <summary>
		/// Colsntructor
		/// </summary>
		/// <param name="control"></param>
		internal ScrollbarControl( IScrollableControl control )
		{
			// The control is required because every other member calls back into it for sizes,
			// scroll handling and repainting.
			if ( control == null )
			{
				throw new ArgumentNullException( );
			}

			this.control = control;
		}

		/// <summary>
		/// Used to show and hide the vertical scroll bar
		/// </summary>
		/// <param name="show"></param>
		internal void ShowVerticalScroll( bool show )
		{
			if ( control == null )
				return;

			// Showing or hiding does its own recalculation, so the pending flag is cleared and
			// VScrollRect will not recalculate again on its next call.
			this.SetVScrollbarDirty( false );

			// When the bar is already in the requested state, nothing happens, including the
			// DirtyControl repaint.
			if ( show == isVScrollBarVisible )
				return;

			if ( show )
			{
				// Reading VerticalScroll creates the bar if needed; the VScrollVisible setter
				// ignores writes while vscrollBar is null.
				if ( this.VerticalScroll != null && !VScrollVisible )
				{					
					this.VScrollVisible = true;
				}

				this.RecalcVScroll( );
			}
			else
			{
				if( vscrollBar != null )
				{
					// The position is reset to 0 before the bar is hidden, so the content is shown
					// from the top while no vertical bar is displayed.
					this.VScrollPosition = 0;
					this.VScrollVisible = false;
				}
			}

			// The horizontal bar's LargeChange depends on whether the vertical bar takes width
			// (see RecalcHScroll), so it is recomputed when the horizontal bar is shown.
			if ( this.HScrollVisible )
				this.RecalcHScroll( );

			control.DirtyControl( );
		}

		/// <summary>
		/// Used to show and hide the horizontal scroll bar
		/// </summary>
		/// <param name="show"></param>
		internal void ShowHorizontalScroll( bool show )
		{

			if ( control == null )
				return;

			this.SetHScrollbarDirty( false );

			if ( show == isHScrollBarVisible )
				return;

			if ( show )
			{
				// RecalcHScroll reads HorizontalScroll, which creates the bar, so the
				// HScrollVisible setter that follows takes effect instead of being ignored.
				this.RecalcHScroll( );			
				this.HScrollVisible = true;
			}
			else
			{
				if( hscrollBar != null )
				{
					this.HScrollPosition = 0;
					this.HScrollVisible = false;
				}
			}

			// The horizontal bar's visibility changes the space available to the vertical bar, so
			// its values from the control are refreshed.
			if ( this.VScrollVisible )
				this.RecalcVScroll( );

			control.DirtyControl( );
		}


		internal ScrollBarInfo VerticalScroll
		{
			get
			{
				if ( vscrollBar == null )
				{
					if ( control != null )
					{
						// The control is cast to both Control and UltraTree here, so only an
						// UltraTree can back these bars.
						vscrollBar = new ScrollBarInfo( (System.Windows.Forms.Control)control, System.Windows.Forms.Orientation.Vertical, ((Infragistics.Win.UltraWinTree.UltraTree)control).Appearances );
						vscrollBar.ScrollBarLook = ((Infragistics.Win.UltraWinTree.UltraTree)control).ScrollBarLook;
						vscrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler( this.OnVerticalScroll );
						vscrollBar.AutoDisable = true;
					}
				}

				return vscrollBar;
			}
		}
				

		internal void OnVerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs arg)
		{
			if( vscrollBar != null && control != null )
			{
				UltraTree tree = control as UltraTree;				

				// If the tree cannot leave edit mode, the scroll is cancelled and NewValue is
				// reset to the bar's current value, so the position stays where it was.
				if( !tree.VerifyEditModeExited())
				{
					arg.NewValue = vscrollBar.Value;
					vscrollBar.CancelScroll();
					return;

				}
				try 
				{
					// IsScrollingVertically stays set only for the duration of OnScroll; the
					// finally block clears it even if the handler throws.
					if ( tree != null ) tree.IsScrollingVertically = true;
				
					int val  = this.VScrollPosition;
					// OnScroll receives the current position by reference and may change it. The
					// result is written back through VScrollPosition, which checks its range and
					// repaints.
					control.OnScroll( ScrollBarType.vertical, arg, ref val );
					this.VScrollPosition = val;
				}
				finally 
				{
					if ( tree != null ) tree.IsScrollingVertically = false;
				}  
			}
		}


		internal ScrollBarInfo HorizontalScroll
		{
			get
			{
				if ( hscrollBar == null )
				{
					if ( control != null )
					{
						hscrollBar = new ScrollBarInfo( (System.Windows.Forms.Control)control, System.Windows.Forms.Orientation.Horizontal, ((Infragistics.Win.UltraWinTree.UltraTree)control).Appearances );
						hscrollBar.ScrollBarLook = ((Infragistics.Win.UltraWinTree.UltraTree)control).ScrollBarLook;
						hscrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler( this.OnHorizontalScroll );
						hscrollBar.AutoDisable = true;
					}
				}

				return hscrollBar;
			}
		}
				
		internal void OnHorizontalScroll(object obj, System.Windows.Forms.ScrollEventArgs arg)
		{
			if ( hscrollBar != null && control != null )
			{	
				UltraTree tree = control as UltraTree;				

				// This mirrors the vertical case, but no scrolling flag is set on the tree.
				if( !tree.VerifyEditModeExited() )
				{
					arg.NewValue = this.hscrollBar.Value;
					hscrollBar.CancelScroll();
					return;

				}

				int val  = HScrollPosition;
				control.OnScroll( ScrollBarType.horizontal, arg, ref val );
				HScrollPosition = val;
			}
		}

		internal void RecalcVScroll( )
		{
			Rectangle recInside = control.RectInsideBorders;

			// Maximum is the control's total vertical extent. The cached position is limited to
			// MaximumDragValue: if that drops to 40 while vscrollPos is 55, vscrollPos becomes 40,
			// and the VScrollPosition getter later pushes 40 to the bar.
			this.VerticalScroll.Maximum = control.MaxSize( ScrollBarType.vertical ); 

			if ( vscrollPos > this.VerticalScroll.MaximumDragValue )
				vscrollPos = this.VerticalScroll.MaximumDragValue;

			int smallChange = control.MinSize( ScrollBarType.vertical );
			int largeChange = control.LargeChange( ScrollBarType.vertical );

			// Both changes are at least 1, so a zero or negative size from the control still lets
			// the bar step.
			VerticalScroll.SmallChange = Math.Max(1, smallChange);
			VerticalScroll.LargeChange = Math.Max(1, largeChange);

		}

		internal void RecalcHScroll( )
		{
			UltraTree tree = control as UltraTree;
			bool bLeftInset = tree.IsViewStyleStandard;
			// With the standard view style, the horizontal range gains a 5 pixel inset and a large
			// change covers 90% of the visible width.
			int nLeftInset = bLeftInset ? 5 : 0;
		
			Rectangle recInside = control.RectInsideBorders;

			this.HorizontalScroll.Maximum = control.MaxSize( ScrollBarType.horizontal ) + nLeftInset;

			UltraTree tmp;
			
			int sbWidth;
			if ( null != (tmp = control as UltraTree))
			{
				ScrollBarLook look = tmp.GetScrollBarLookIfAllocated();

				sbWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(
					tmp,
					look,tmp.ComponentRole);
			}
			else
				sbWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( tmp );

			// The page width is the client width minus the vertical bar's width when that bar
			// exists and is shown. For example, width 300, bar width 17 and standard style give
			// 283, and Convert.ToInt32(254.7f) gives 255 for LargeChange. SmallChange comes from
			// MinSize instead.
			int smallChange  = (this.vscrollBar == null || !isVScrollBarVisible) ? recInside.Width :
					recInside.Width - sbWidth;
			int largeChange = Convert.ToInt32(smallChange * ((tree.IsViewStyleStandard) ? 0.9f : 1.0f));

			this.HorizontalScroll.LargeChange = Math.Max(Convert.ToInt32(largeChange), 0);
			this.HorizontalScroll.SmallChange = control.MinSize( ScrollBarType.horizontal );

		}

		/// <summary>
		/// Sets whether the vertical scrollbar needs to be recalculated.
		/// </summary>
		/// <param name="dirty"></param>
		internal void SetVScrollbarDirty( bool dirty )
		{
			this.dirtyVScrollBar = dirty;
		}

		/// <summary>
		/// Sets whether the horizontal scrollbar needs to be recalculated.
		/// </summary>
		/// <param name="dirty"></param>
		internal void SetHScrollbarDirty( bool dirty )
		{
			this.dirtyHScrollBar = dirty;
		}


		internal bool VScrollVisible
		{
			// This reports false until the bar has been created, whatever the flag holds.
			get { return ( vscrollBar != null ) ? this.isVScrollBarVisible : false; }
			set
			{
				if ( vscrollBar != null )
				{
					if ( value != isVScrollBarVisible )
					{
						this.isVScrollBarVisible = value;

						// The vertical bar's visibility changes the width used for the horizontal
						// LargeChange, so that value is refreshed.
						if ( this.isHScrollBarVisible )
							this.RecalcHScroll( );

						UltraTree tree = control as UltraTree;
						// When column auto-fit resolves to true, a visibility change bumps the
						// tree's metrics version.
						if (tree.ColumnSettings.SettingsResolved.AutoFitColumns)
							tree.BumpMetricsVersion();
					}
				}
			}
		}

		internal bool HScrollVisible
		{
			get { return ( hscrollBar != null ) ? this.isHScrollBarVisible : false; }

			set
			{
				if ( hscrollBar != null )
				{
					if ( value != isHScrollBarVisible )
					{
						this.isHScrollBarVisible = value;

						UltraTree tree = control as UltraTree;
						// The visible nodes manager is told to recompute its maximum top node
						// index, because the horizontal bar's visibility changes the room below
						// the nodes.
						tree.VisibleNodesManager.DirtyMaxTopNodeVisibleIndex();
						if ( this.isVScrollBarVisible )
							this.RecalcVScroll( );

					}
				}
			}

		}

		internal int HScrollPosition
		{
			get { return ( hscrollBar != null ) ? hscrollBar.Value : 0; }

			set
			{
				if ( hscrollBar != null )
				{
					// A write is accepted while the bar is shown, or when horizontal auto-scroll
					// resolves to true even if it is hidden. The value is limited to [Minimum,
					// MaximumDragValue]: with 0 and 200, a value of 250 stores 200.
					if ( isHScrollBarVisible || ( (UltraTree) control ).AutoScrollHorizontalResolved )
					{
						int min = hscrollBar.Minimum;
						int max = hscrollBar.MaximumDragValue;

						int val;

						if ( value < min )
							val = min;
						else
							val = ( value > max ) ? max : value;

						hscrollPos = val;
						hscrollBar.Value = val;

						control.DirtyControl( );
					}
				}
			}

		}

		internal int VScrollPosition
		{
			get 
			{
				// vscrollPos is the value kept here; the getter copies it to the bar if the two
				// differ, for example after RecalcVScroll has lowered vscrollPos.
				if ( vscrollBar != null )
				{
					if ( vscrollPos != vscrollBar.Value )
					{
						vscrollBar.Value = vscrollPos;
					}

					return vscrollBar.Value;
				}

				return 0;
			}

			set
			{
				// A value above MaximumDragValue or equal to the current position is ignored
				// rather than limited, and a negative value becomes 0.
				if ( vscrollBar != null && 
					value <= vscrollBar.MaximumDragValue &&
					vscrollPos != value )
				{	
					if ( value < 0 )
					{
						value = 0;
					}

					vscrollPos = value;
					vscrollBar.Value = value;

					control.DirtyControl( );
				}
			}

		}


		internal Rectangle VScrollRect
		{
			get 
			{ 
				// A hidden bar gets an empty rectangle, and a pending recalculation is done here,
				// before the bar is measured.
				if ( !isVScrollBarVisible ) return new Rectangle( 0, 0, 0, 0 );

				if ( this.dirtyVScrollBar )
				{
					this.SetVScrollbarDirty( false );
					this.RecalcVScroll( );
				}

				Rectangle recScrollbar = control.RectInsideBorders;
				int vscrollWidth, hscrollHeight;

				UltraTree tmp;

				if ( null != ( tmp = control as UltraTree ))
					tmp.GetScrollBarExtents( out vscrollWidth, out hscrollHeight );
				else
				{
					hscrollHeight = ScaledSystemInformation.GetHorizontalScrollBarHeight( tmp );
					vscrollWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( tmp );
				}

				// The bar sits against the right edge and is shortened by the horizontal bar's
				// height when that bar is shown, leaving the corner square free.
				Rectangle value = new Rectangle( recScrollbar.Right - vscrollWidth,
							recScrollbar.Top,
							vscrollWidth,
							isHScrollBarVisible ? recScrollbar.Height - hscrollHeight : recScrollbar.Height );

				return value;
			}
		}

		internal Rectangle HScrollRect
		{
			get 
			{
				if ( !isHScrollBarVisible ) return new Rectangle( 0, 0, 0, 0 );

				if ( this.dirtyHScrollBar )
				{
					this.RecalcHScroll( );
					this.SetHScrollbarDirty( false );
				}

				Rectangle recScrollbar = control.RectInsideBorders;
				int vscrollWidth, hscrollHeight;

				UltraTree tmp;
				
				if ( null != ( tmp = control as UltraTree ))
				{
					ScrollBarLook look = tmp.GetScrollBarLookIfAllocated();

					vscrollWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(
						tmp,
						look,tmp.ComponentRole);

					hscrollHeight = ScrollBarLook.GetHorizontalScrollBarHeightResolved(
						tmp,
						look,tmp.ComponentRole);
				}
				else
				{
					hscrollHeight = ScaledSystemInformation.GetHorizontalScrollBarHeight( tmp );
					vscrollWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( tmp );
				}

				// The bar sits along the bottom and is narrowed by the vertical bar's width when
				// that bar is shown.
				Rectangle value = new Rectangle( recScrollbar.Left,
							recScrollbar.Bottom - hscrollHeight,
							isVScrollBarVisible ? recScrollbar.Width - vscrollWidth : recScrollbar.Width,
							hscrollHeight);

				return value;

			}
		}

		internal void ScrollVertical( System.Windows.Forms.ScrollEventType type )
		{
			// vscrollBar is read directly here, so it must already exist; this method does not
			// create it.
			int newValue = this.CalculateNewScrollBarValue( this.vscrollBar, type );

			if ( newValue != this.vscrollBar.Value )
			{
				System.Windows.Forms.ScrollEventArgs args = 
					new System.Windows.Forms.ScrollEventArgs( type, newValue );
				// Going through OnVerticalScroll applies the same edit-mode check and OnScroll
				// handling as a scroll made with the bar.
				this.OnVerticalScroll( null, args );
			}
		}

		private int CalculateNewScrollBarValue( ScrollBarInfo scrollbar, System.Windows.Forms.ScrollEventType type )
		{
			// Small and large steps are limited to [Minimum, MaximumDragValue]; any other event
			// type returns the current value, so callers see no change and do nothing.
			switch ( type )
			{
				case System.Windows.Forms.ScrollEventType.SmallDecrement:
					return Math.Max( scrollbar.Minimum, scrollbar.Value - scrollbar.SmallChange );

				case System.Windows.Forms.ScrollEventType.SmallIncrement:
					return Math.Min( scrollbar.MaximumDragValue, scrollbar.Value + scrollbar.SmallChange );

				case System.Windows.Forms.ScrollEventType.LargeDecrement:
					return Math.Max( scrollbar.Minimum, scrollbar.Value - scrollbar.LargeChange );

				case System.Windows.Forms.ScrollEventType.LargeIncrement:
					return Math.Min( scrollbar.MaximumDragValue, scrollbar.Value + scrollbar.LargeChange );

				default:
					return scrollbar.Value;
			}
		}

		internal void ScrollHorizontal( System.Windows.Forms.ScrollEventType type )
		{
			int newValue = this.CalculateNewScrollBarValue( this.hscrollBar, type );

			if ( newValue != this.hscrollBar.Value )
			{
				// Unlike the vertical path, the position is written before the handler runs, so
				// OnScroll starts from the new value.
				this.HScrollPosition = newValue;
				System.Windows.Forms.ScrollEventArgs args = 
					new System.Windows.Forms.ScrollEventArgs( type, newValue );
				this.OnHorizontalScroll( null, args );
			}
		}

		internal int LargeVerticalChange
		{
			// This reads vscrollBar directly and needs the bar to exist.
			get { return this.vscrollBar.LargeChange; }
		}

		internal bool ShowIntersectionElement
		{
			get
			{
				// The corner square is shown only when both bars exist and both are visible.
				if ( hscrollBar != null && vscrollBar != null )
				{
					if ( isHScrollBarVisible )
						return isVScrollBarVisible;
				}

				return false;
			}
		}

		internal Rectangle IntersectionElementRect
		{
			get 
			{
				Rectangle value;

				if ( this.ShowIntersectionElement )
				{
					Rectangle recScrollbar = this.control.RectInsideBorders;

					int vscrollWidth, hscrollHeight;

					UltraTree tmp;
					
					if ( null != ( tmp = control as UltraTree ))
					{
						ScrollBarLook look = tmp.GetScrollBarLookIfAllocated();

						vscrollWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved(
							tmp,
							look,tmp.ComponentRole);

						hscrollHeight = ScrollBarLook.GetHorizontalScrollBarHeightResolved(
							tmp,
							look,tmp.ComponentRole);
					}
					else
					{
						hscrollHeight = ScaledSystemInformation.GetHorizontalScrollBarHeight( tmp );
						vscrollWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( tmp );
					}

					// The square fills the bottom right corner: its width is the vertical bar's
					// width and its height is the horizontal bar's height.
					value = new Rectangle( recScrollbar.Right - vscrollWidth,
						recScrollbar.Bottom - hscrollHeight,
						vscrollWidth,
						hscrollHeight );
				}
				else
					value = new Rectangle( 0, 0, 0, 0 );

				return value;
			}
		}

		/// <summary>
		/// calls the dispose method on the 2 scrollbars if not null
		/// </summary>
		public void Dispose()
		{
			// Both bars are released and their fields cleared; a later read of VerticalScroll or
			// HorizontalScroll creates new bars.
			if( hscrollBar != null )
			{
				hscrollBar.Dispose();
				hscrollBar = null;
			}
			if( vscrollBar != null )
			{
				vscrollBar.Dispose();
				vscrollBar = null;
			}
		}

		internal void SetHScrollPosition(int hScrollPosiiton)
		{
			if( null == this.hscrollBar )
				return;

			if( this.control == null )
				return;


			// Unlike the HScrollPosition setter, the value is applied with no range limit and no
			// visibility check.
			this.hscrollPos = hScrollPosiiton;
			this.hscrollBar.Value = hScrollPosiiton;
			this.control.DirtyControl();
		}

	}
}
