using System;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Layout container for the tiles of one state (normal or large); it turns layout rectangles
    /// into tile bounds, empty-area bounds and the drop-area bounds on the panel.
    /// </summary>
    class TileLayoutContainer : ILayoutContainer
    {
        private TileState state;
        private UltraTilePanel tilePanel;

        public TileLayoutContainer(UltraTilePanel tilePanel, TileState state)
        {
            this.tilePanel = tilePanel;
            this.state = state;
        }
		#region New Code

        #region ILayoutContainer Members

        Rectangle ILayoutContainer.GetBounds(Object containerContext)
        {
            TileContainerPanel tileContainer = this.tilePanel.GetTileContainer(state);

            // Since UltraTilePanel embeds the scrollbars in the real tile container panel
            // we need to use the explicitly defined client area of the tile container.
            Rectangle clientRect = tileContainer.DisplayRectangle;
            // The location comes from DisplayRectangle, which moves with scrolling, while the size
            // is the client size.
            return new Rectangle(clientRect.Location, tileContainer.ClientSize);
        }

        void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, Object containerContext)
        {
            // Empty-area items only record their bounds on the panel and never set tile bounds.
            EmptyTileAreaLayoutItem emptyTileAreaLayoutItem = item as EmptyTileAreaLayoutItem;

            if (emptyTileAreaLayoutItem != null)
            {
                // We need a special drop area in 'No empty slots' layout mode
                if (emptyTileAreaLayoutItem.IsDropArea)
                    this.tilePanel.DropAreaBounds = rect;
                else
                    this.tilePanel.EmptyTileAreasBounds.Add(rect);

                return;
            }

            TileLayoutItem tileItem = item as TileLayoutItem;

            if (tileItem == null)
                return;

            // Records the full cell size before it is shrunk for MaximumSize, so the panel sees
            // the cell and not the tile.
            this.tilePanel.LogicalCellSize = rect.Size;

            // Adjust the rect bounds for MaximumSize before setting the tile bounds.
            Size tileMaximumSize = tileItem.Tile.SettingsResolved.MaximumSize;

            // A maximum of zero or less means no limit in that direction. A smaller maximum
            // centres the tile in its cell: a 300-wide cell with a maximum of 200 gives X += 50
            // and Width = 200.
            if (0 < tileMaximumSize.Width && tileMaximumSize.Width < rect.Width)
            {
                rect.X += (rect.Width - tileMaximumSize.Width) / 2;
                rect.Width = tileMaximumSize.Width;
            }

            // The same centring applies vertically; integer division drops an odd pixel, so a gap
            // of 101 gives a top offset of 50.
            if (0 < tileMaximumSize.Height && tileMaximumSize.Height < rect.Height)
            {
                rect.Y += (rect.Height - tileMaximumSize.Height) / 2;
                rect.Height = tileMaximumSize.Height;
            }

            this.tilePanel.SetTileBounds(tileItem.Tile, rect);
        }

        #endregion //ILayoutContainer Members

        #endregion // New Code
    }
}
