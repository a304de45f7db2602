namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using Infragistics.Win;
	using Infragistics.Win.Layout;
using Infragistics.Win.FormattedLinkLabel;

	#region TileLayoutConstraint

	/// <summary>
	/// Supplies grid cells to the layout manager. A tile that has no owner always maps to cell 0,0.
	/// </summary>
	internal class TileLayoutConstraint : IGridPositionLayoutConstraint
	{
		private UltraTile tile;

		public TileLayoutConstraint( UltraTile tile )
		{
			this.tile = tile;
		}


		#region IGridPositionLayoutConstraint Members

		public int Column
		{
			get
			{
                if (this.tile.Owner == null)
                    return 0;

				// In large mode the normal tiles form a single strip, either a column (vertical)
				// or a row, indexed by their visible order. Large tiles form a strip along the
				// resolved large-tile orientation. Outside large mode, the stored normal-mode
				// position is used.
				switch ( this.tile.State )
				{
					case TileState.Normal:

						// In addition to using the Tiles collection to determine the location
						// of the tile, the LargeTiles collection is used for the large tiles.
						//
						if ( ! this.tile.Owner.IsInLargeMode )
						{
							Point normalModePosition = this.tile.PositionInNormalMode;
							return normalModePosition.X;
						}

						// Tiles stacked vertically all share column 0, and Row supplies their
						// index.
						if ( this.tile.Owner.ShouldArrangeNormalTilesVerticallyInLargeMode )
							return 0;

						return this.tile.Owner.Tiles.GetVisibleIndex( this.tile, TileState.Normal );

					case TileState.Large:

						// In a vertical orientation all large tiles share column 0, and Row gives
						// the visible index instead.
						if ( TileOrientation.Vertical == this.tile.Owner.LargeTileOrientationResolved )
							return 0;

						return this.tile.Owner.LargeTiles.GetVisibleIndex( this.tile );
				}
				
				return 0;
			}
		}

		public int Row
		{
			get
			{
                if (this.tile.Owner == null)
                    return 0;

				switch ( this.tile.State )
				{
					case TileState.Normal:

						// In addition to using the Tiles collection to determine the location
						// of the tile, the LargeTiles collection is used for the large tiles.
						// The rows and columns are computed differently when row and column
						// orientation is different in the normal versus large mode respectively.
						//
						if ( ! this.tile.Owner.IsInLargeMode )
						{
							Point normalModePosition = this.tile.PositionInNormalMode;
							return normalModePosition.Y;
						}

						if ( this.tile.Owner.ShouldArrangeNormalTilesVerticallyInLargeMode )
							return this.tile.Owner.Tiles.GetVisibleIndex( this.tile, TileState.Normal );

						return 0;

					case TileState.Large:

						// This mirrors Column: in a horizontal orientation the row is fixed at 0.
						if ( TileOrientation.Horizontal == this.tile.Owner.LargeTileOrientationResolved )
							return 0;

						return this.tile.Owner.LargeTiles.GetVisibleIndex( this.tile );
				}
				
				return 0;
			}
		}

		#endregion
	}
	
	#endregion // TileLayoutConstraint

	#region TileLayoutItem

	/// <summary>
	/// Adapts a tile to ILayoutItem. An empty PreferredSize leaves the sizing to the layout,
	/// bounded by the panel minimum.
	/// </summary>
	internal class TileLayoutItem : ILayoutItem
	{
		#region Member Variables

		private bool areDraggedTilesVisible;
		private UltraTile tile;

		#endregion // Member Variables

		#region Constructor

		public TileLayoutItem( UltraTile tile )
		{
			this.tile = tile;
		}

		#endregion // Constructor

        #region ILayoutItem Members

		#region IsVisible
		public bool IsVisible
		{
			get
			{
				if ( !this.tile.VisibleInternal )
					return false;

				// Even in tile layout mode, when using "MergeHorizontalBorders", tiles can be dragged over
				// the normal and large containers so we need to allow them to display in such scenarios.
				// 
				if ( this.AreDraggedTilesVisible )
					return true;

				// A tile that is being dragged drops out of the layout unless the dragged tiles
				// have been flagged as visible.
				return !this.tile.IsDragging;
			}
		}
		#endregion IsVisible

		#region MinimumSize
		public Size MinimumSize
		{
			// Reads the owner without a null check, so this is only valid while the tile belongs
			// to a panel.
			get	{ return this.tile.Owner.MinimumTileSizeResolved;}
		}
		#endregion MinimumSize

		#region PreferredSize
		public Size PreferredSize
		{
			get	{ return Size.Empty; }
		}
		#endregion PreferredSize

        #endregion // ILayoutItem Members

        #region Properties

        #region AreDraggedTilesVisible

        /// <summary>
		/// Gets/sets whether the dragging tiles are visible. Dragging tiles are only visible in tile layout when
		/// "MergeHorizontalBorders" is set to true.
		/// </summary>
		public bool AreDraggedTilesVisible
		{
			get { return this.areDraggedTilesVisible; }
			set { this.areDraggedTilesVisible = value; }
		}

		#endregion AreDraggedTilesVisible

		#region Tile

		/// <summary>
		/// Returns the tile.
		/// </summary>
		public UltraTile Tile
		{
			get { return this.tile; }
		} 

		#endregion Tile

        #endregion // Properties
    }

	#endregion // TileLayoutItem
}
