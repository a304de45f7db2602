using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc.CommonControls
{
	internal class AutoScrollContainerPanelUnsafeHelper
	{
		private bool isAdjustingScrollInfo;
		private AutoScrollContainerPanel panel;
		private IAutoScrollContainerPanelUnsafe panelUnsafe;

		public AutoScrollContainerPanelUnsafeHelper( AutoScrollContainerPanel panel, IAutoScrollContainerPanelUnsafe panelUnsafe )
		{
			this.panel = panel;
			this.panelUnsafe = panelUnsafe;
		}

		internal void AdjustFormScrollbars( bool enable )
		{
			if ( !this.panel.ShouldInterceptAdjustFormScrollbars )
			{
				this.panelUnsafe.InternalAdjustFormScrollbars( enable );
				this.FixupScrollbars(); 
			}
			else
			{
				// Dirty the owner's control element before the scrollbars change so that
				// the recalculation is done up front instead of deferred.
				this.panel.Owner.DirtyControlElement();

				// The handle is only accessed thru the panel's Handle property so that
				// its creation is forced if necessary.
				if ( !this.panel.InternalDesignMode && this.panel.Visible )
					NativeWindowMethods.SendMessage( this.panel.Handle, NativeWindowMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero );

				// The previous flag is saved and restored, not just cleared, so that a nested call
				// made during the adjustment leaves the outer call still marked as adjusting. Only
				// the outermost call reaches the frame refresh and redraw below.
				bool wasAdjustingScrollInfo = this.isAdjustingScrollInfo;
				try
				{
					this.isAdjustingScrollInfo = true;

					this.panelUnsafe.InternalAdjustFormScrollbars( enable );

					// The base adjustment may leave scrollbars displayed when they need not be.
					//
					this.FixupScrollbars();

					// Hide the native scrollbars. Scrolling is performed by the panel itself.
					//
					NativeWindowMethods.ShowScrollBar( this.panel.Handle, NativeWindowMethods.SB_BOTH, false );
				}
				finally
				{
					this.isAdjustingScrollInfo = wasAdjustingScrollInfo;
				}
				// Runs only for the outermost call. SWP_FRAMECHANGED makes the window recalculate
				// its non-client area after the scrollbars change, while the other flags keep its
				// position, size and z-order untouched.
				if ( !wasAdjustingScrollInfo && !this.panel.InternalDesignMode )
				{
					NativeWindowMethods.SetWindowPos( this.panel.Handle.ToInt32(), 
						0, 
						0, 0, 0, 0, 
						NativeWindowMethods.SWP_FRAMECHANGED | 
						NativeWindowMethods.SWP_NOACTIVATE | 
						NativeWindowMethods.SWP_NOMOVE | 
						NativeWindowMethods.SWP_NOOWNERZORDER | 
						NativeWindowMethods.SWP_NOREDRAW | 
						NativeWindowMethods.SWP_NOSENDCHANGING | 
						NativeWindowMethods.SWP_NOSIZE | 
						NativeWindowMethods.SWP_NOZORDER );	
					if ( this.panel.Visible )
					{
						// Redrawing was switched off above only when visible and not in design
						// mode. It is switched back on here under the same visibility test and
						// followed by a full redraw. If this step is skipped, the panel stays
						// frozen.
						NativeWindowMethods.SendMessage( this.panel.Handle, NativeWindowMethods.WM_SETREDRAW, new IntPtr( 1 ), IntPtr.Zero );
						this.RedrawWindow();
					}
				}
			}
		}

		/// <summary>
		/// Copies the native scroll state of one bar into scrollBarInfo. One retry is allowed when
		/// the native state is still empty.
		/// </summary>
		internal void InitializeScrollInfo( bool vertical, UltraWinScrollBar.ScrollBarInfo scrollBarInfo )
		{
			this.InitializeScrollInfo( vertical, scrollBarInfo, true );
		}

		private void InitializeScrollInfo( bool vertical, UltraWinScrollBar.ScrollBarInfo scrollBarInfo, bool allowRecursion )
		{
			// Without a handle there is no native scroll state to read, so scrollBarInfo is left
			// as it was.
			if ( !this.panel.IsHandleCreated )
				return;

			bool scrollbarVisible = vertical ? this.panel.IsVerticalScrollbarVisible : this.panel.IsHorizontalScrollbarVisible;
			if ( !scrollbarVisible )
			{
				// A hidden bar is reported as an empty range of 0 to 0.
				scrollBarInfo.Minimum = scrollBarInfo.Maximum = 0;
				return;
			}

			NativeWindowMethods.SCROLLINFO si = new NativeWindowMethods.SCROLLINFO( );

			si.cbSize = Marshal.SizeOf( typeof( NativeWindowMethods.SCROLLINFO ) );
			si.fMask = NativeWindowMethods.SIF_ALL;
			NativeWindowMethods.GetScrollInfo( this.panel.Handle, vertical ? NativeWindowMethods.SB_VERT : NativeWindowMethods.SB_HORZ, ref si );

			// While the thumb is being dragged, the range and value held by scrollBarInfo win over
			// the native values, so the drag is not reset under the mouse.
			if ( !scrollBarInfo.IsThumbInDrag )
			{
				scrollBarInfo.Minimum = si.nMin;
				scrollBarInfo.Maximum = si.nMax;
				scrollBarInfo.Value = si.nPos;
				scrollBarInfo.LargeChange = si.nPage;
			}

			// If the control doesn't have its scroll info initialized yet, adjust the
			// scroll bars and try once more.
			//
			if ( allowRecursion && 0 == scrollBarInfo.Minimum && 0 == scrollBarInfo.Maximum )
			{
				this.AdjustFormScrollbars( true );
				this.InitializeScrollInfo( vertical, scrollBarInfo, false );
				return;
			}

			scrollBarInfo.Enabled = vertical ? this.panel.VerticalScroll.Enabled : this.panel.HorizontalScroll.Enabled;

			ScrollEventType type = ScrollEventType.EndScroll;
			int newValue = scrollBarInfo.Value;
			// The native position is stored in left to right terms, so it is mirrored here before
			// being shown on a right to left bar. During a drag the value is already in display
			// terms and is left alone.
			if ( !scrollBarInfo.IsThumbInDrag )
			{
				this.AdjustInfoForRightToLeftScrolling( vertical, scrollBarInfo, ref newValue, ref type );
			}

			scrollBarInfo.Value = newValue;
		}

		internal void RedrawWindow()
		{
			NativeWindowMethods.RedrawWindow( this.panel.Handle, IntPtr.Zero, IntPtr.Zero, NativeWindowMethods.RDW_ALLCHILDREN | NativeWindowMethods.RDW_INVALIDATE | NativeWindowMethods.RDW_INTERNALPAINT | NativeWindowMethods.RDW_ERASE | NativeWindowMethods.RDW_FRAME | NativeWindowMethods.RDW_UPDATENOW );
		}

		/// <summary>
		/// The owner element is dirtied before scrolling so its layout reflects the new position.
		/// </summary>
		internal Point ScrollToControl( System.Windows.Forms.Control activeControl )
		{
			this.panel.Owner.DirtyControlElement( );
			
			return this.panelUnsafe.InternalScrollToControl( activeControl );
		}

		internal void UpdateCreateParams( System.Windows.Forms.CreateParams cp )
		{
			cp.Style = this.UpdateStyle( cp.Style );
		}

		/// <summary>
		/// Forwards a scroll made on a drawn scroll bar to the native window as WM_HSCROLL or
		/// WM_VSCROLL, then reads back the resulting state.
		/// </summary>
		internal void UpdateScrollInfo( System.Windows.Forms.ScrollEventArgs e, bool vertical, UltraWinScrollBar.ScrollBarInfo scrollBarInfo )
		{
			if ( !this.panel.IsHandleCreated )
				return;

			// Transform the tracking values for right to left scroll bars.
			// 
			int newValue = e.NewValue;
			System.Windows.Forms.ScrollEventType scrollType = e.Type;
			this.AdjustInfoForRightToLeftScrolling( vertical, scrollBarInfo, ref newValue, ref scrollType );

			// The scroll message carries the position in the high word and the scroll code in the
			// low word, so a value of 5 with ThumbPosition (4) packs to 0x00050004. Positions
			// above 0xFFFF do not fit in the high word.
			IntPtr value = new IntPtr( newValue << 16 | (int)scrollType );

			// For thumb codes the native position is set first, because the base handling of these
			// codes takes the position from the scroll info and not from the message.
			if ( e.Type == System.Windows.Forms.ScrollEventType.ThumbPosition ||
				e.Type == System.Windows.Forms.ScrollEventType.ThumbTrack )
			{
				int bar = vertical ? NativeWindowMethods.SB_VERT : NativeWindowMethods.SB_HORZ;

				NativeWindowMethods.SCROLLINFO si = new NativeWindowMethods.SCROLLINFO();
				si.cbSize = Marshal.SizeOf( si );
				si.fMask = NativeWindowMethods.SIF_POS;
				si.nPos = newValue;

				NativeWindowMethods.SetScrollInfo( this.panel.Handle, bar, ref si, false );
			}

			NativeWindowMethods.SendMessage( this.panel.Handle, vertical ? NativeWindowMethods.WM_VSCROLL : NativeWindowMethods.WM_HSCROLL, value, IntPtr.Zero );

			// While the thumb is tracking, the scroll bar was already updated so no
			// synchronization is needed.
			//
			if ( e.Type != System.Windows.Forms.ScrollEventType.ThumbTrack )
			{
				this.InitializeScrollInfo( vertical, scrollBarInfo );
				e.NewValue = scrollBarInfo.Value;
			}
		}

		/// <summary>
		/// Handles the listed messages and passes anything unhandled, including the messages above
		/// that return false, to the panel's base window procedure.
		/// </summary>
		internal void WndProc( ref System.Windows.Forms.Message m )
		{
			bool processed = false;

			switch ( m.Msg )
			{
				case NativeWindowMethods.WM_HSCROLL:
					processed = this.WmHScroll( ref m );
					break;
				case NativeWindowMethods.WM_MOUSEWHEEL:
					processed = this.WmMouseWheel( ref m ); 
					break;
				case NativeWindowMethods.WM_NCCALCSIZE:
					processed = this.WmNCCalcSize( ref m );
					break;
				case NativeWindowMethods.WM_NCPAINT:
					processed = this.WmNCPaint( ref m );
					break;
				case NativeWindowMethods.WM_VSCROLL:
					processed = this.WmVScroll( ref m );
					break;
				case NativeWindowMethods.WM_STYLECHANGING:
					processed = this.WmStyleChanging( ref m );
					break;
			}

			if ( !processed )
				this.panelUnsafe.InternalWndProc( ref m );
		}

		// Added support for right to left orientation.
		// 
		private void AdjustInfoForRightToLeftScrolling( bool vertical, UltraWinScrollBar.ScrollBarInfo scrollBarInfo,
			ref int newValue, ref System.Windows.Forms.ScrollEventType scrollType )
		{
			// Only horizontal bars are mirrored, and only when the owner is right to left.
			if ( vertical || this.panel.Owner.RightToLeft != RightToLeft.Yes )
				return;

			int minimum = scrollBarInfo.Minimum;
			// MaximumDragValue is used rather than Maximum because it already excludes the thumb
			// size, so the mirrored value stays within the draggable range.
			int maximum = scrollBarInfo.MaximumDragValue;

			// Transform using the minimum, then subtract from the maximum drag value because
			// that value accounts for the thumb size.
			//
			int newMinus = newValue - minimum;
			// Mirrors the position so that dragging from the left reads as the far end. With
			// Minimum 0 and MaximumDragValue 90, a value of 10 becomes 80 and 80 becomes 10.
			newMinus = maximum - newMinus;
			newValue = newMinus + minimum;

			// The direction of each step code is swapped to match the mirrored position. Thumb
			// codes pass through unchanged because the position itself was already mirrored, and
			// EndScroll has no direction.
			switch ( scrollType )
			{
				case System.Windows.Forms.ScrollEventType.SmallDecrement:
					scrollType = System.Windows.Forms.ScrollEventType.SmallIncrement;
					break;
				case System.Windows.Forms.ScrollEventType.SmallIncrement:
					scrollType = System.Windows.Forms.ScrollEventType.SmallDecrement;
					break;
				case System.Windows.Forms.ScrollEventType.LargeDecrement:
					scrollType = System.Windows.Forms.ScrollEventType.LargeIncrement;
					break;
				case System.Windows.Forms.ScrollEventType.LargeIncrement:
					scrollType = System.Windows.Forms.ScrollEventType.LargeDecrement;
					break;
				case System.Windows.Forms.ScrollEventType.ThumbPosition:
				case System.Windows.Forms.ScrollEventType.ThumbTrack:
					break;
				case System.Windows.Forms.ScrollEventType.First:
					scrollType = System.Windows.Forms.ScrollEventType.Last;
					break;
				case System.Windows.Forms.ScrollEventType.Last:
					scrollType = System.Windows.Forms.ScrollEventType.First;
					break;
			}
		}

		/// <summary>
		/// With AutoScroll, a bar is turned off when the display rectangle already fits in the
		/// client rectangle along that axis. For example, a display width of 300 in a client width
		/// of 300 needs no horizontal bar.
		/// </summary>
		private void FixupScrollbars( )
		{
			if ( !this.panel.AutoScroll )
				return;

			System.Drawing.Rectangle clientRect = this.panel.ClientRectangle;
			System.Drawing.Rectangle displayRect = this.panel.DisplayRectangle;

			if ( this.panel.HScrollInternal && displayRect.Width <= clientRect.Width )
			{
				this.panel.HScrollInternal = false;
			}

			if ( this.panel.VScrollInternal && displayRect.Height <= clientRect.Height )
			{
				this.panel.VScrollInternal = false;
			}
		}

		/// <summary>
		/// Lets the base handle a native scroll message with painting suspended, then repaints
		/// once. It returns false, leaving the message to the normal path, while scroll info is
		/// being adjusted, which avoids reentering during AdjustFormScrollbars.
		/// </summary>
		private bool ProcessScrollMessage( ref System.Windows.Forms.Message m )
		{
			if ( this.isAdjustingScrollInfo )
				return false;

			IntPtr param = m.WParam;
			ScrollEventType scrollEvent = (ScrollEventType)( param.ToInt32() & 0xffff );
			bool isVertical = false;
			if ( m.Msg == NativeWindowMethods.WM_HSCROLL )
				isVertical = this.panel.IsHorizontalScrollbarVisible;
			else
				isVertical = this.panel.IsVerticalScrollbarVisible;

			// Thumb tracking on a visible bar is left to the default path and is not wrapped in
			// the redraw suspension.
			if ( scrollEvent == ScrollEventType.ThumbTrack && isVertical)
				return false;

			// Let the base process the message with redrawing suspended.
			//
			NativeWindowMethods.SendMessage( this.panel.Handle, NativeWindowMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero );
			this.panelUnsafe.InternalWndProc( ref m );
			NativeWindowMethods.SendMessage( this.panel.Handle, NativeWindowMethods.WM_SETREDRAW, new System.IntPtr( 1 ), IntPtr.Zero );

			// A pending request to dirty the child elements is applied once and then cleared.
			if ( this.panel.DirtyOnNextScrollMessage )
			{
				this.panel.Owner.ControlElement.DirtyChildElements();
				this.panel.DirtyOnNextScrollMessage = false;
			}

			RedrawWindow();

			return true;
		}

		private int UpdateStyle( int wsStyle ) 
		{
			// Remove the WS_HSCROLL and WS_VSCROLL styles. Scroll bars are turned on / off
			// by the panel itself through ShowScrollBar and SetScrollInfo.
			//
			wsStyle = wsStyle & ~( NativeWindowMethods.WS_HSCROLL | NativeWindowMethods.WS_VSCROLL );

			return wsStyle;
		}

		private bool WmHScroll( ref System.Windows.Forms.Message m )
		{
			return this.ProcessScrollMessage( ref m );
		}

		// Dirty the owner element when scrolling using mouse wheel.
		// 
		private bool WmMouseWheel( ref System.Windows.Forms.Message m )
		{
			// The owner element is dirtied, and the message is still passed on, so the base
			// performs the actual wheel scroll.
			this.panel.DirtyOwnerElement( );
			return false;
		}

		private bool WmStyleChanging( ref System.Windows.Forms.Message m )
		{	
			// Only changes to the basic style are filtered. Extended style changes pass through
			// untouched.
			if ( NativeWindowMethods.GWL_STYLE != m.WParam.ToInt32( ) )
				return false;

			NativeWindowMethods.StyleStruct ss = (NativeWindowMethods.StyleStruct)Marshal.PtrToStructure( m.LParam, typeof( NativeWindowMethods.StyleStruct ) );
			// Strips the scroll styles from any style change, so a later style update cannot bring
			// the native scrollbars back.
			ss.styleNew = this.UpdateStyle( ss.styleNew );
			Marshal.StructureToPtr( ss, m.LParam, true );

			// Returns false so the base still processes the now-modified style change.
			return false;
		}

		private bool WmNCCalcSize( ref System.Windows.Forms.Message m )
		{
			// If the parameter is false, then only the client rectangle is returned in the lparam. 
			// In this case, the base control does this computation.
			//
			if ( m.WParam.ToInt64() != 1L )
				return false;

			NativeWindowMethods.NCCALCSIZE_PARAMS ncsp = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
			NativeWindowMethods.RECT oldProposedRect = ncsp.rectProposed;

			this.panelUnsafe.InternalWndProc( ref m );
			
			// The struct is read again after the base call because the base writes its result to
			// the same lParam memory.
			ncsp = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
			ncsp.rectProposed = oldProposedRect;
			Marshal.StructureToPtr( ncsp, m.LParam, false );

			return true;
		}

		/// <summary>
		/// Non-client painting is swallowed entirely, so the native frame and scrollbars are never
		/// drawn. The scroll bars are drawn as UI elements instead.
		/// </summary>
		private bool WmNCPaint( ref System.Windows.Forms.Message m )
		{
			return true;
		}

		private bool WmVScroll( ref System.Windows.Forms.Message m )
		{
			return this.ProcessScrollMessage( ref m );
		}
	}

    #region AutoScrollControlUIElement
    
    /// <summary>
	/// Abstract base class for control ui elements.
	/// </summary>
	public abstract class AutoScrollControlUIElement : ControlUIElementBase
	{
		internal AutoScrollControlUIElement( System.Windows.Forms.Control control, IUltraControl ultraControl ) : base( control, ultraControl )
		{
		}

		/// <summary>
		/// Places the horizontal bar along the bottom of workRect and shrinks workRect by its
		/// height. Nothing is added when there is no scroll bar info.
		/// </summary>
		internal void PositionHorizontalScrollBar( Infragistics.Win.Misc.CommonControls.AutoScrollContainerPanel container, ref Rectangle workRect, UIElementsCollection oldElements )
		{
			UltraWinScrollBar.ScrollBarInfo scrollBarInfo = container.GetHorizontalScrollbarInfo();

			// If we don't have a ScrollBarInfo object, don't add the horizontal scroller
			if ( scrollBarInfo == null )
				return;

			// Get the scroll bar height using the component role too.
			// 
			// ------------------------------------------------------------------------
			Infragistics.Win.AppStyling.ComponentRole componentRole =	container.Owner.ControlElement != null ? 
				container.Owner.ControlElement.ComponentRole : null;
			UltraWinScrollBar.ScrollBarLook scrollBarLook = scrollBarInfo.GetScrollBarLookIfAllocated( );
			int horizontalScrollBarHeight = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved( container, 
				scrollBarLook, componentRole );
			// ------------------------------------------------------------------------

			// get the current element
			HorizontalScrollBarUIElement hscrollElem = (HorizontalScrollBarUIElement) UIElement.ExtractExistingElement( oldElements, typeof(HorizontalScrollBarUIElement), true);

			// An existing element is reused when one is found in oldElements, so its state carries
			// over between layouts.
			if ( hscrollElem == null )
				hscrollElem = new HorizontalScrollBarUIElement(this, scrollBarInfo);
			else
				hscrollElem.Initialize(scrollBarInfo);

			hscrollElem.Rect = new Rectangle( 
				workRect.X, 
				workRect.Bottom - horizontalScrollBarHeight, 
				workRect.Width, 
				horizontalScrollBarHeight);

			this.ChildElements.Add( hscrollElem );
			workRect.Height -= horizontalScrollBarHeight;
		}

		/// <summary>
		/// The intersection square is placed before the bars are positioned, because it uses the
		/// full workRect corners that the bar steps then shrink.
		/// </summary>
		internal void PositionScrollBars( Infragistics.Win.Misc.CommonControls.AutoScrollContainerPanel container, ref Rectangle workRect,
			bool verticalScrollbarVisible, bool horizontalScrollbarVisible, UIElementsCollection oldElements )
		{
			System.Windows.Forms.Control control = this.Control;

			// If both vertical and horizontal scrollbars are showing, add the intersection element.
			//
			if ( horizontalScrollbarVisible && verticalScrollbarVisible )
			{
				ScrollbarIntersectionUIElement intersectionUIElement = (ScrollbarIntersectionUIElement) UIElement.ExtractExistingElement(oldElements, typeof(ScrollbarIntersectionUIElement), true);
				if( null == intersectionUIElement )
					intersectionUIElement = new ScrollbarIntersectionUIElement(this);

				// Get the scroll bar sizes using the component role too.
				// 
				// ------------------------------------------------------------------------
				UltraWinScrollBar.ScrollBarInfo scrollBarInfo = container != null ? container.GetVerticalScrollbarInfo( ) : null;
				UltraWinScrollBar.ScrollBarLook scrollBarLook = scrollBarInfo != null ? scrollBarInfo.GetScrollBarLookIfAllocated( ) : null;
				Infragistics.Win.AppStyling.ComponentRole componentRole =	container != null && container.Owner.ControlElement != null ? 
					container.Owner.ControlElement.ComponentRole : null;

				// With no container, the system scroll bar sizes scaled for the control are used
				// instead of the look-specific sizes.
				int horizontalScrollBarHeight = container != null ?
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved( 
					control, scrollBarLook, componentRole ) :
					Infragistics.Win.ScaledSystemInformation.GetHorizontalScrollBarHeight( control );
				int verticalScrollBarWidth = container != null ?
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( 
					control, scrollBarLook, componentRole ) :
					Infragistics.Win.ScaledSystemInformation.GetVerticalScrollBarWidth( control );
				// ------------------------------------------------------------------------

				System.Drawing.Rectangle rect = new Rectangle(
					workRect.Right - verticalScrollBarWidth,
					workRect.Bottom - horizontalScrollBarHeight,
					verticalScrollBarWidth,
					horizontalScrollBarHeight );

				intersectionUIElement.Rect = rect;
				this.ChildElements.Add( intersectionUIElement );
			}

			// If Visible is TRUE, position the vscroll bar and adjust workRect accordingly
			//
			if (verticalScrollbarVisible)
				this.PositionVerticalScrollBar( container, ref workRect, horizontalScrollbarVisible, oldElements );


			// If the horizontal scrollbar is visible, add the horizontal scroller
			//
			if ( horizontalScrollbarVisible )
				this.PositionHorizontalScrollBar( container, ref workRect, oldElements );

		}

		/// <summary>
		/// Places the vertical bar on the right, or on the left when right to left, and narrows
		/// workRect by its width. When the horizontal bar is also shown, the vertical bar is
		/// shortened by that bar's height so the two do not overlap.
		/// </summary>
		internal void PositionVerticalScrollBar( Infragistics.Win.Misc.CommonControls.AutoScrollContainerPanel container, 
			ref Rectangle workRect, bool horizontalScrollbarVisible, UIElementsCollection oldElements )
		{
			UltraWinScrollBar.ScrollBarInfo scrollBarInfo = container.GetVerticalScrollbarInfo();

			// If we don't have a ScrollBarInfo object, don't add the vertical scroller
			if ( scrollBarInfo == null )
				return;

			// Get the scroll bar sizes using the component role too.
			// 
			UltraWinScrollBar.ScrollBarLook scrollBarLook = scrollBarInfo.GetScrollBarLookIfAllocated( );
			Infragistics.Win.AppStyling.ComponentRole componentRole = container.Owner.ControlElement.ComponentRole;
			int horizontalScrollBarHeight = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved( container, 
				scrollBarLook, componentRole );
			int verticalScrollBarWidth = Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( container, 
				scrollBarLook, componentRole );


			VeritcalScrollBarUIElement vscrollElem = (VeritcalScrollBarUIElement) UIElement.ExtractExistingElement(oldElements, typeof(VeritcalScrollBarUIElement), true);
			if ( vscrollElem == null )
				vscrollElem = new VeritcalScrollBarUIElement(this, scrollBarInfo);
			else
				vscrollElem.Initialize(scrollBarInfo);

			System.Windows.Forms.Control ctl = this.Control;

			// If the control is in a right to left mode, then position the scroll bar at the left.
			// 
			if ( ctl.RightToLeft != RightToLeft.Yes )
			{
				vscrollElem.Rect = new Rectangle( workRect.Right - verticalScrollBarWidth, workRect.Y, verticalScrollBarWidth, workRect.Height - (horizontalScrollbarVisible ? horizontalScrollBarHeight : 0) );
			}
			else
			{
				// Position the scroll bar at the left and adjust the work rect accordingly.
				// 
				vscrollElem.Rect = new Rectangle( workRect.Left, workRect.Y, verticalScrollBarWidth, workRect.Height - (horizontalScrollbarVisible ? horizontalScrollBarHeight : 0) );
				// In right to left mode the bar occupies the left edge, so the remaining area
				// starts after it. Together with the width reduction below, this removes the bar
				// from workRect.
				workRect.X += verticalScrollBarWidth;
			}

			this.ChildElements.Add( vscrollElem );

			workRect.Width -= verticalScrollBarWidth;
		}
    }
    #endregion //AutoScrollControlUIElement

    #region CommonControlBase
    
    /// <summary>
	/// Base control class for all common controls.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class is provided as the base of all the controls that need custom <see cref="CreateHandle"/> functionality. Namely, the Create handle code calls the InitCommonControls method for all the common control classes.</p>
	/// </remarks>
	[Designer("Infragistics.Win.UltraControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	public abstract class CommonControlBase : System.Windows.Forms.Control
	{
		#region Constructor

		/// <summary>
		/// Constructor for CommonControlBase.
		/// </summary>
		protected CommonControlBase()
		{
			this.SetStyle(ControlStyles.UserPaint, false);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
		}
		#endregion Constructor
		
		#region Events

		/// <summary>
		/// Occurs when the control is redrawn.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		new public event PaintEventHandler Paint
		{
			add	{ base.Paint += value;}
			remove	{ base.Paint -= value;}
		}

		#endregion Events

		#region Protected Properties

		/// <summary>
		/// Gets the common control class that is initialized when the handle is created.
		/// </summary>
		protected abstract CommonControlClasses CommonControlType
		{
			get;
		}
		#endregion Protected Properties

		#region Public Properties

		/// <summary>
		/// Gets or sets the image that is displayed on a CommonControlBase.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		/// <summary>
		/// Gets or sets the layout of the background image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new System.Windows.Forms.ImageLayout BackgroundImageLayout
		{
			get
			{
				return base.BackgroundImageLayout;
			}
			set
			{
				base.BackgroundImageLayout = value;
			}
		}

		/// <summary>
		/// Gets or sets the padding.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new System.Windows.Forms.Padding Padding
		{
			get
			{
				return base.Padding;
			}
			set
			{
				base.Padding = value;
			}
		}

		#endregion Public Properties

		#region Methods

		#region Protected Methods

		/// <summary>
		/// Method called when the handle is created.
		/// </summary>
		/// <remarks>
		/// This method overrides the base class method and adds functionality for the initialization of the common controls.
		/// </remarks>
		protected override void CreateHandle()
		{
			// The common control classes are registered only on the first creation of the handle,
			// not when the handle is recreated.
			if (!this.RecreatingHandle)
			{
				NativeWindowMethods.INITCommonControls ccInit = new NativeWindowMethods.INITCommonControls(this.CommonControlType);

				bool rc = NativeWindowMethods.InitCommonControls(ccInit);
			}
			base.CreateHandle();
		}


		/// <summary>
		/// WndProc
		/// </summary>
		/// <param name="m"></param>
		/// <exception cref="System.Security.SecurityException">Security Permission to access unmanaged code is required to run this method.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected override void WndProc(ref Message m)
		{
			// Messages with any OCM__BASE bit set are treated as reflected from the parent. The
			// base bits are masked off to recover the original message code.
			if ((m.Msg & NativeWindowMethods.OCM__BASE) != 0)
			{
				int reflectedMessage = m.Msg & ~NativeWindowMethods.OCM__BASE;
				this.ProcessReflectedMessage(ref m, reflectedMessage);
			}
			else if (m.Msg == NativeWindowMethods.WM_PARENTNOTIFY)
			{
				IntPtr wParam = m.WParam;
				// For WM_PARENTNOTIFY the low word of wParam holds the child event, which is one
				// of the WmParentNotifyMessage values.
				int notificationCode = NativeWindowMethods.LoWord(wParam.ToInt32());

				this.ProcessParentNotifyMessage(ref m, (CommonControlBase.WmParentNotifyMessage) notificationCode, false);
			}

			// The base always receives the message too, including reflected ones. The overrides
			// only observe messages and do not consume them.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Called when a reflected message is received.
		/// </summary>
		/// <param name="m"></param>
		/// <param name="reflectedMessage"></param>
		/// <exception cref="System.Security.SecurityException">Security Permission to access unmanaged code is required to run this method.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected virtual void ProcessReflectedMessage(ref Message m, int reflectedMessage)
		{
			switch (reflectedMessage)
			{
				case NativeWindowMethods.WM_NOTIFY:
					NativeWindowMethods.NMHDR nmhdr = (NativeWindowMethods.NMHDR)m.GetLParam(typeof(NativeWindowMethods.NMHDR));
					this.ProcessNotifyMessage(ref m, nmhdr.code);
					break;
				case NativeWindowMethods.WM_COMMAND:
					IntPtr wpram = m.WParam;
					// For WM_COMMAND the notification code is the high word of wParam. For
					// WM_NOTIFY it is taken from the NMHDR that lParam points to.
					int notificationCode = NativeWindowMethods.HiWord(wpram.ToInt32() );
					this.ProcessCommandMessage(ref m, notificationCode);
					break;
				case NativeWindowMethods.WM_PARENTNOTIFY:
					IntPtr wParam = m.WParam;
					CommonControlBase.WmParentNotifyMessage notificationType = (CommonControlBase.WmParentNotifyMessage) NativeWindowMethods.LoWord(wParam.ToInt32() );
					this.ProcessParentNotifyMessage(ref m, notificationType, true);
					break;
			}
		}

		/// <summary>
		/// Called when a command message is received from a common control.
		/// </summary>
		/// <param name="m"></param>
		/// <param name="notificationCode"></param>
		/// <exception cref="System.Security.SecurityException">Security Permission to access unmanaged code is required to run this method.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected virtual void ProcessCommandMessage(ref Message m, int notificationCode)
		{
		}

		/// <summary>
		/// Called when notification message is received from a common control.
		/// </summary>
		/// <param name="m"></param>
		/// <param name="notificationCode"></param>
		/// <exception cref="System.Security.SecurityException">Security Permission to access unmanaged code is required to run this method.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected virtual void ProcessNotifyMessage(ref Message m, int notificationCode)
		{
		}
		/// <summary>
		/// Called when a parent notification message is received from a common control.
		/// </summary>
		/// <param name="m"></param>
		/// <param name="notificationType"></param>
		/// <param name="reflected"></param>
		/// <exception cref="System.Security.SecurityException">Security Permission to access unmanaged code is required to run this method.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
		protected virtual void ProcessParentNotifyMessage(ref Message m, CommonControlBase.WmParentNotifyMessage notificationType, bool reflected)
		{
		}

		/// <summary>
		/// Adds a style to be added to the Win32 Window Style.
		/// </summary>
		/// <param name="styleToAdd"></param>
		protected void AddStyle(int styleToAdd)
		{
			// Style changes made before the handle exists are dropped. CreateParams is the only
			// path for those.
			if (!this.IsHandleCreated)
				return;

			int oldStyle = NativeWindowMethods.GetWindowLong(this.Handle,NativeWindowMethods.GWL_STYLE);
			int newStyle = oldStyle | styleToAdd;
			NativeWindowMethods.SetWindowLong(  this.Handle,
												NativeWindowMethods.GWL_STYLE,
												newStyle);		
		}

		/// <summary>
		/// Adds an extended style to the Win32 window style.
		/// </summary>
		/// <param name="styleToAdd"></param>
		protected void AddExStyle(int styleToAdd)
		{
			if (!this.IsHandleCreated)
				return;
			int oldStyle = NativeWindowMethods.GetWindowLong(this.Handle, NativeWindowMethods.GWL_EXSTYLE);
			int newStyle = oldStyle | styleToAdd;

			NativeWindowMethods.SetWindowLong(  this.Handle,
												NativeWindowMethods.GWL_EXSTYLE,
												newStyle);
		}

		/// <summary>
		/// Removes a style from the Win32 window style.
		/// </summary>
		/// <param name="styleToRemove"></param>
		protected void RemoveStyle(int styleToRemove)
		{
			if (!this.IsHandleCreated)
				return;
			int oldStyle = NativeWindowMethods.GetWindowLong(this.Handle, NativeWindowMethods.GWL_STYLE);
			int newStyle = oldStyle & ~styleToRemove;

			NativeWindowMethods.SetWindowLong(  this.Handle,
												NativeWindowMethods.GWL_STYLE,
												newStyle);
		}

		/// <summary>
		/// Removes an extended style from the Win32 window style.
		/// </summary>
		/// <param name="styleToRemove"></param>
		protected void RemoveExStyle(int styleToRemove)
		{
			if (!this.IsHandleCreated)
				return;
			int oldStyle = NativeWindowMethods.GetWindowLong(this.Handle, NativeWindowMethods.GWL_EXSTYLE);
			int newStyle = oldStyle & ~styleToRemove;
			NativeWindowMethods.SetWindowLong(  this.Handle,
												NativeWindowMethods.GWL_EXSTYLE,
												newStyle);
		}
		/// <summary>
		/// Adds the appropriate win32 style to set the border style.
		/// </summary>
		/// <param name="cp"></param>
		/// <param name="borderStyle"></param>
		protected void AddBorderStyle( System.Windows.Forms.CreateParams cp, System.Windows.Forms.BorderStyle borderStyle)
		{
			if (cp == null)
				return;

			int currentStyle = cp.Style;
			int currentExStyle = cp.ExStyle;

			this.AddBorderStyle(ref currentStyle, ref currentExStyle, borderStyle);

			cp.Style = currentStyle;
			cp.ExStyle = currentExStyle;
		}
		/// <summary>
		/// Adds the appropriate win32 styles to specify a border.
		/// </summary>
		/// <param name="currentStyle"></param>
		/// <param name="currentExStyle"></param>
		/// <param name="borderStyle"></param>
		protected void AddBorderStyle( ref int currentStyle, ref int currentExStyle,  System.Windows.Forms.BorderStyle borderStyle)
		{
			// Each border style sets exactly one of WS_BORDER and WS_EX_CLIENTEDGE and clears the
			// other, and None clears both. Values not listed leave the styles as they are.
			switch (borderStyle)
			{
				case BorderStyle.None:
					currentExStyle = currentExStyle & ~NativeWindowMethods.WS_EX_CLIENTEDGE;
					currentStyle = currentStyle & ~NativeWindowMethods.WS_BORDER;
					break;

				case BorderStyle.FixedSingle:
					currentExStyle = currentExStyle & ~NativeWindowMethods.WS_EX_CLIENTEDGE;
					currentStyle = currentStyle |  NativeWindowMethods.WS_BORDER;
					break;

				case BorderStyle.Fixed3D:
					currentExStyle = currentExStyle | NativeWindowMethods.WS_EX_CLIENTEDGE;
					currentStyle = currentStyle & ~NativeWindowMethods.WS_BORDER;
					break;
			}
		}

		/// <summary>
		/// Updates the border style on the underlying win32 window.
		/// </summary>
		/// <param name="borderStyle"></param>
		protected void UpdateBorderStyle( System.Windows.Forms.BorderStyle borderStyle)
		{
			if (!this.IsHandleCreated)
				return;
			int currentStyle = NativeWindowMethods.GetWindowLong(	this.Handle, 
																	NativeWindowMethods.GWL_STYLE);
			int currentExStyle = NativeWindowMethods.GetWindowLong(	this.Handle,
																	NativeWindowMethods.GWL_EXSTYLE);

			this.AddBorderStyle(ref currentStyle, ref currentExStyle, borderStyle);

			// The new styles are written to the window but the frame is not recalculated here, so
			// the border change may not show until the next frame change.
			NativeWindowMethods.SetWindowLong(	this.Handle,
												NativeWindowMethods.GWL_STYLE, 
												currentStyle);

			NativeWindowMethods.SetWindowLong (	this.Handle, 
												NativeWindowMethods.GWL_EXSTYLE,
												currentExStyle);
		}

		/// <summary>
		/// reconstructs the control.
		/// </summary>
		/// <remarks>The implementation simply recreates the window by calling the <see cref="Control.RecreateHandle"/> method.</remarks>
		protected virtual void RecreateControl()
		{
			// Without a handle there is nothing to recreate. The new settings then apply when the
			// handle is first created.
			if (!this.IsHandleCreated)
				return;

			this.RecreateHandle();		
		}

		#endregion Protected Methods

		#endregion Methods

		#region Enums

		/// <summary>
		/// Enumeration of the ParentNotify notification messages.
		/// </summary>
		protected enum WmParentNotifyMessage
		{
			/// <summary>
			/// The value that specifies that a child is being created.
			/// </summary>
			Create      = NativeWindowMethods.WM_CREATE,
			/// <summary>
			/// The value that specifies that a child is being destroyed.
			/// </summary>
			Destroy     = NativeWindowMethods.WM_DESTROY,
			/// <summary>
			/// The value that specifies that the left mouse button has been pressed.
			/// </summary>
			LButtonDown = NativeWindowMethods.WM_LBUTTONDOWN,
			/// <summary>
			/// The value that specifies that the right mouse button has been pressed.
			/// </summary>
			RButtonDown = NativeWindowMethods.WM_RBUTTONDOWN,
			/// <summary>
			/// The value that specifies that the middle mouse button has been pressed.
			/// </summary>
			MButtonDown = NativeWindowMethods.WM_MBUTTONDOWN,
			/// <summary>
			/// The value that specifies that the x mouse button has been pressed.
			/// </summary>
			XButtonDown = NativeWindowMethods.WM_XBUTTONDOWN,
		}
		#endregion Enums
	}
    #endregion //CommonControlBase
}
