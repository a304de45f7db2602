/*
 * Places each visible, grid-constrained item in a fixed grid cell inside its container, using cell
 * sizes and grid counts stored on the manager rather than worked out during layout.
 * GetCellDimensions derives a cell width and height from the container bounds, the column and row
 * counts, and the largest minimum size among visible items. It returns them through out
 * parameters, and they reach LayoutContainer only once they are stored through ActualColumnWidth
 * and ActualRowHeight. Both methods assume a 10-pixel gap before the first cell and between
 * neighbouring cells on each axis.
 */
using System;
using Infragistics.Win.Layout;
using System.Drawing;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// ILayoutManager for a the tiles in an UltraTilePanel.
    /// </summary>
    class GridLayoutManager : LayoutManagerBase
    {
        /// <summary>
        /// Cell size read by LayoutContainer; this field is changed only through ActualColumnWidth,
        /// since GetCellDimensions writes to same-named out parameters instead.
        /// </summary>
        private double actualColumnWidth;
        private double actualRowHeight;
        /// <summary>
        /// Grid dimensions used only as divisors in GetCellDimensions; LayoutContainer takes each
        /// item's column and row from its constraint and does not check them against these counts.
        /// </summary>
        private int columnCount;
        private int rowCount;

        /// <summary>
        /// Returns the minimum size for the container
        /// </summary>
        /// <param name="container"></param>
        /// <param name="containerContext"></param>
        /// <returns></returns>
        public override Size CalculateMinimumSize( ILayoutContainer container, object containerContext )
        {
            // Reports an empty size, so this manager imposes no minimum on its container.
            return new Size();
        }

        /// <summary>
        /// Returns the preferred size for the container
        /// </summary>
        /// <param name="container"></param>
        /// <param name="containerContext"></param>
        /// <returns></returns>
        public override Size CalculatePreferredSize( ILayoutContainer container, object containerContext )
        {
            return new Size();
        }

        /// <summary>
        /// Lays out <paramref name="container"/>.
        /// </summary>
        /// <param name="container">Layout container</param>
        /// <param name="containerContext">Context associated with container</param>
        public override void LayoutContainer( ILayoutContainer container, object containerContext )
        {
            Rectangle containerBounds = container.GetBounds( containerContext );
            // An empty container rectangle leaves no room to place anything, so no item is
            // positioned at all.
            if ( containerBounds.IsEmpty )
                return;

            int layoutItemCount = this.LayoutItems.Count;
            for ( int i = 0; i < layoutItemCount; i++ )
            {
                ILayoutItem layoutItem = this.LayoutItems[i];

                if ( false == layoutItem.IsVisible )
                    continue;

                IGridPositionLayoutConstraint gridLayoutConstraint = this.LayoutItems.GetConstraint( layoutItem ) as IGridPositionLayoutConstraint;

                // Items without a grid-position constraint are skipped and keep their current
                // bounds.
                if ( null == gridLayoutConstraint )
                    continue;

                int columNumber = gridLayoutConstraint.Column;
                int horizontalOffset = 10 + 10 * columNumber;
                // Example: column 2 with width 100.4 gives an offset of 30 and round(200.8) = 201,
                // so x = X + 231. Rounding the product once keeps rounding error from building up
                // across columns.
                int x = containerBounds.X + horizontalOffset + (int)Math.Round( columNumber * this.actualColumnWidth ); ;

                int rowNumber = gridLayoutConstraint.Row;
                int verticalOffset = 10 + 10 * rowNumber;
                int y = containerBounds.Y + verticalOffset + (int)Math.Round( rowNumber * this.actualRowHeight );

                // Width and height are truncated rather than rounded, so a 100.9-wide cell is
                // placed 100 pixels wide.
                container.PositionItem( layoutItem,
                    new Rectangle( x, y, (int)actualColumnWidth, (int)this.actualRowHeight ),
                    containerContext );
            }
        }

        /// <summary>
        /// Raises an ArgumentException if specified constraint object is not valid for this manager.
        /// </summary>
        /// <param name="constraint">Constraint object to validate</param>
        protected override void ValidateConstraintObject( object constraint )
        {
        }

        internal void GetCellDimensions( Rectangle containerBounds, out double actualColumnWidth, out double actualRowHeight )
        {
            Size preferredMinimumSize = Size.Empty;

            int layoutItemCount = this.LayoutItems.Count;
            for ( int i = 0; i < layoutItemCount; i++ )
            {
                ILayoutItem layoutItem = this.LayoutItems[i];

                TileLayoutItem tileLayoutItem = layoutItem as TileLayoutItem;
                if ( null != tileLayoutItem )
                    tileLayoutItem.AreDraggedTilesVisible = true;

                // AreDraggedTilesVisible is raised only while IsVisible is read, so tiles being
                // dragged count as visible for sizing. The finally block lowers it again even when
                // continue skips the item, so MinimumSize below is read with the flag off.
                try
                {
                    if ( false == layoutItem.IsVisible )
                        continue;
                }
                finally
                {
                    if ( null != tileLayoutItem )
                        tileLayoutItem.AreDraggedTilesVisible = false;
                }

                // Only the widest and tallest minimums are kept, and they need not come from the
                // same item.
                Size size = layoutItem.MinimumSize;
                preferredMinimumSize.Width = Math.Max( preferredMinimumSize.Width, size.Width );
                preferredMinimumSize.Height = Math.Max( preferredMinimumSize.Height, size.Height );
            }


            // Subtract outermost padding that are 10 all around
            int widthDelta = ( this.ColumnCount + 1 ) * 10;
            // Example: with 3 columns and a width of 340, the gaps take 40 and each cell gets 100.
            // If a visible item needs 120, the cell becomes 120 and the grid overruns the
            // container.
            double w = (double)( containerBounds.Width - widthDelta ) / this.ColumnCount;
            actualColumnWidth = Math.Max( w, preferredMinimumSize.Width );

            int heightDelta = ( this.RowCount + 1 ) * 10;
            // Rows follow the same rule: gaps of 10 times (RowCount + 1) come off the height
            // before dividing.
            double h = (double)( containerBounds.Height - heightDelta ) / this.RowCount;
            actualRowHeight = Math.Max( h, preferredMinimumSize.Height );
        }

        public double ActualColumnWidth
        {
            get { return this.actualColumnWidth; }
            set { this.actualColumnWidth = value; }
        }

        public double ActualRowHeight
        {
            get { return this.actualRowHeight; }
            set { this.actualRowHeight = value; }
        }

        public int ColumnCount
        {
            get { return this.columnCount; }
            set { this.columnCount = value; }
        }

        public int RowCount
        {
            get { return this.rowCount; }
            set { this.rowCount = value; }
        }
    }
}
