/*
 * Variant of the tile container that hands scrolling, window messages, creation parameters and
 * scroll-position updates to a helper object created on first use. The helper reaches the standard
 * panel behaviour through the explicit interface members, which call the base implementations
 * directly. During a tile drag it stops scroll-info updates and scrollbar adjustment, reads
 * scrollbar visibility from the owning tile panel, and takes drag maximums from the helper's
 * scrollbar information. Starting a drag suspends painting while auto-scroll is switched off at
 * the current position.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc.CommonControls;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Associated control for the 
    /// </summary>
    internal class TileContainerPanelUnsafe : TileContainerPanel, IAutoScrollContainerPanelUnsafe
    {
        /// <summary>
        /// Created on first use by UnsafeHelper; code here goes through that property rather than
        /// the field.
        /// </summary>
        private AutoScrollContainerPanelUnsafeHelper unsafeHelper;

        internal TileContainerPanelUnsafe( UltraTilePanel panel, TileState containerState )
            : base( panel, containerState )
        { }

        #region IAutoScrollContainerPanelUnsafe Members

        /// <summary>
        /// Calling base here bypasses this class's override, which forwards to the helper; calling
        /// the override would route straight back into the helper.
        /// </summary>
        void IAutoScrollContainerPanelUnsafe.InternalAdjustFormScrollbars( bool enable )
        {
            base.AdjustFormScrollbars( enable );
        }

        /// <summary>
        /// Reaches the base ScrollToControl for the same reason, since the override below delegates
        /// to the helper.
        /// </summary>
        Point IAutoScrollContainerPanelUnsafe.InternalScrollToControl( Control activeControl )
        {
            return base.ScrollToControl( activeControl );
        }

        /// <summary>
        /// The only path to the standard window procedure, because WndProc below hands every
        /// message to the helper.
        /// </summary>
        void IAutoScrollContainerPanelUnsafe.InternalWndProc( ref Message m )
        {
            base.WndProc( ref m );
        }

        #endregion

        private AutoScrollContainerPanelUnsafeHelper UnsafeHelper
        {
            get
            {
                // The panel is passed twice: as the control, and as the interface that gives the
                // helper the base behaviour.
                if( unsafeHelper == null )
                    unsafeHelper = new AutoScrollContainerPanelUnsafeHelper( this, this );

                return unsafeHelper;
            }
        }

        #region Base Class Overrides

        protected override void AdjustFormScrollbars( bool enable )
        {
            this.UnsafeHelper.AdjustFormScrollbars( enable );
        }

        internal override bool ShouldUpdateScrollInfo
        {
            get
            {
                // Scroll-info updates are suppressed for the whole drag.
                if ( this.IsInTileDragOperation )
                    return false;

                return base.ShouldUpdateScrollInfo;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parameters = base.CreateParams;
                // The helper edits the base parameters in place before they are returned for
                // window creation.
                this.UnsafeHelper.UpdateCreateParams( parameters );
                return parameters;
            }
        }

        internal override int HorizontalScrollValue
        {
            get
            {
                // Reads from the helper-backed scrollbar info instead of HorizontalScroll, so no
                // right-to-left mirroring applies here. With no info, the getter returns 0 and the
                // setter does nothing.
                UltraWinScrollBar.ScrollBarInfo info = GetHorizontalScrollbarInfo();

                if( info == null )
                    return 0;

                return info.Value;
            }
            set
            {
                UltraWinScrollBar.ScrollBarInfo info = GetHorizontalScrollbarInfo();

                if( info == null )
                    return;

                info.Value = value;
            }
        }

        internal override void InitializeScrollInfo( bool vertical, UltraWinScrollBar.ScrollBarInfo scrollBarInfo )
        {
            this.UnsafeHelper.InitializeScrollInfo( vertical, scrollBarInfo );
        }

        internal override bool ShouldInterceptAdjustFormScrollbars
        {
            get
            {
                // We don't want the tile panel to adjust scrollbars during tile dragging
                // because the maximum will get messed up.
                if ( this.IsInTileDragOperation )
                    return false;

                return base.ShouldInterceptAdjustFormScrollbars;
            }
        }

        /// <summary>
        /// Reported as true for every instance of this variant.
        /// </summary>
        internal override bool IsFullTrust
        {
            get { return true; }
        }

        internal override bool IsHorizontalScrollbarVisible
        {
            get 
            {
                // Outside a drag, the base visibility is used unchanged.
                if ( false == this.IsInTileDragOperation )
                    return base.IsHorizontalScrollbarVisible;

                // AreScrollBarsVisible gives the horizontal flag first, so the first local holds
                // this axis's flag whatever its name.
                bool verticalScrollBarVisible;
                bool horizontalScrollBarVisible;
                this.OwnerTilePanel.AreScrollBarsVisible( this.ContainerState, out verticalScrollBarVisible, out horizontalScrollBarVisible );
                return verticalScrollBarVisible;
            }
        }

        internal override bool IsVerticalScrollbarVisible
        {
            get 
            {
                if ( false == this.IsInTileDragOperation )
                    return base.IsVerticalScrollbarVisible;

                bool verticalScrollBarVisible;
                bool horizontalScrollBarVisible;
                // By the same parameter order, the second out argument carries the vertical flag,
                // and that is the one returned.
                this.OwnerTilePanel.AreScrollBarsVisible( this.ContainerState, out verticalScrollBarVisible, out horizontalScrollBarVisible );
                return horizontalScrollBarVisible;
            }
        }

        /// <summary>
        /// Returns the maximum scroll value when dragging a tile.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal override int MaximumHorizontalScrollValueDuringTileDrag
        {
            get
            {
                UltraWinScrollBar.ScrollBarInfo info = GetHorizontalScrollbarInfo();

                if( info == null )
                    return base.MaximumHorizontalScrollValueDuringTileDrag;

                // Uses the helper's drag maximum less one; the base calculation applies only when
                // no scrollbar info exists.
                return info.MaximumDragValue - 1;
            }
        }

        /// <summary>
        /// Returns the maximum scroll value when dragging a tile.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal override int MaximumVerticalScrollValueDuringTileDrag
        {
            get
            {
                UltraWinScrollBar.ScrollBarInfo info = GetVerticalScrollbarInfo();

                if( info == null )
                    return base.MaximumVerticalScrollValueDuringTileDrag;

                return info.MaximumDragValue - 1;
            }
        }

        internal override void OnTileDragBegin()
        {
            // The base call records the drag flag and display size first, before auto-scroll is
            // changed.
            base.OnTileDragBegin();

            try
            {

                // Turn off painting during the scrolling
                NativeWindowMethods.SendMessage(this.Handle, NativeWindowMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

                // WinForms reports AutoScrollPosition as negative offsets but takes positive ones
                // on assignment, so the saved position is negated to keep the content where it was
                // once auto-scroll is off.
                Point autoScrollPosition = this.AutoScrollPosition;
                InternalSetAutoScroll( false );
                this.AutoScrollPosition = new Point( -autoScrollPosition.X , -autoScrollPosition.Y );
            }
            finally
            {
                // Runs even if the block above throws, so the window is repositioned with the
                // fixed flag set shown and redrawing is always switched back on.
                IntPtr hwnd = this.Handle;
                NativeWindowMethods.SetWindowPos( hwnd.ToInt32(), 0, 0, 0, 0, 0, 0x63F );

                // Turn back on painting 
                NativeWindowMethods.SendMessage(this.Handle, NativeWindowMethods.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                // Repaints at once so nothing suppressed while redraw was off is left undrawn.
                this.UnsafeHelper.RedrawWindow();
            }
        }

        protected override Point ScrollToControl( Control activeControl )
        {
            return this.UnsafeHelper.ScrollToControl( activeControl );
        }

        internal override void UpdateScrollInfo( ScrollEventArgs e, bool vertical,
            UltraWinScrollBar.ScrollBarInfo scrollBarInfo )
        {
            // The helper applies the scroll first, so the tiles below are laid out against the new
            // position.
            this.UnsafeHelper.UpdateScrollInfo( e, vertical, scrollBarInfo );

            UltraTilePanel ownerTilePanel = this.OwnerTilePanel;
            // The previous value is saved and restored in finally, so nested calls and exceptions
            // leave the flag as it was found.
            bool oldPreventDirty = ownerTilePanel.PreventDirtyOfDesignerGlyphs;
            try
            {
                ownerTilePanel.PreventDirtyOfDesignerGlyphs = true;
                ownerTilePanel.LayoutTiles();
            }
            finally
            {
                ownerTilePanel.PreventDirtyOfDesignerGlyphs = oldPreventDirty;
            }
        }

        internal override int VerticalScrollValue
        {
            get
            {
                UltraWinScrollBar.ScrollBarInfo info = GetVerticalScrollbarInfo();

                if( info == null )
                    return 0;

                return info.Value;
            }
            set
            {
                UltraWinScrollBar.ScrollBarInfo info = GetVerticalScrollbarInfo();

                if( info == null )
                    return;

                info.Value = value;
            }
        }

        protected override void WndProc( ref Message m )
        {
            // Every message goes to the helper; the standard handling is reachable only through
            // InternalWndProc.
            this.UnsafeHelper.WndProc( ref m );
        }

        #endregion
    }
}
