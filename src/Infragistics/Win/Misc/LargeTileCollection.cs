using Infragistics.Shared;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Represents the ordered collection of large tiles in a tile panel.
    /// </summary>
    /// <seealso cref="UltraTile.State"/>
    /// <seealso cref="UltraTilePanel.LargeTiles"/>
    public class LargeTileCollection : TileCollectionBase
    {
        /// <summary>
        /// Only the owning panel creates this collection, so every tile index stored here refers to
        /// that panel's large tiles.
        /// </summary>
        internal LargeTileCollection( UltraTilePanel tilePanel )
            : base( tilePanel )
        { }

        /// <summary>
        /// Removes all of the tiles from the collection.
        /// </summary>
        public override void Clear()
        {
            // Clearing through the public overload always asks for animation; the overload still
            // drops it when the panel has animations turned off.
            this.Clear( true );
        }

        internal override bool DisposesRemovedTilesByDefault
        {
            // Tiles removed from here are moved to another collection, so they are not disposed on
            // removal.
            get { return false; } // we are the large tile collection, we can't dispose of the removed tiles.
        }

        internal override void OnTileInserted( int index, UltraTile tile )
        {
            // While the panel is updating, a tile that already has an index keeps it;
            // UpdateTileIndexValues can later sort by those indexes and renumber them.
            if ( !this.TilePanel.IsUpdating || tile.IndexInLargeTileCollection < 0 )
                tile.IndexInLargeTileCollection = index;

            // since we are inserting into the collection, we need to update the indexes of the other tiles
            if ( false == this.TilePanel.IsUpdating )
            {
                // Tiles after the insert point move up one slot, so their stored index goes up by
                // one. Inserting at 2 into five tiles changes indexes 2,3,4 into 3,4,5.
                for ( int i = index + 1; i < this.Count; i++ )
                {
                    UltraTile tile2 = this[i];
                    tile2.IndexInLargeTileCollection = tile2.IndexInLargeTileCollection + 1;
                }
            }


            // change the state so it knows which collection it should be displayed in 
            tile.SetStateInternal( TileState.Large );

            // A newly added large tile with no hosted control is hidden here, so the panel decides
            // its visibility in VerifyLargeTileVisibility instead of the tile's own setting.
            if ( !this.TilePanel.IsUpdating && !this.TilePanel.DesignModeInternal && tile.VisibleInternal && tile.Control == null )
            {
                // we want our large tile collection to dictate whether it is visible. that way we can have large tiles 
                // that haven't been specifically set to visible but will be displayed because there's room.
                bool isVerfyingTileVis = this.TilePanel.IsVerifyingTileVisibility;
                try
                {
                    // The flag is raised around the Visible change so the panel can tell this
                    // change apart from a user change; the finally block restores the earlier
                    // value even if the setter throws.
                    this.TilePanel.IsVerifyingTileVisibility = true;
                    tile.Visible = false;
                }
                finally
                {
                    this.TilePanel.IsVerifyingTileVisibility = isVerfyingTileVis;
                }
            }

            // This runs even during an update, so the visible large tiles are always checked again
            // after an insert.
            this.TilePanel.VerifyLargeTileVisibility();
        }

        internal override void OnTileRemoved( int index, UltraTile tile )
        {
            // An index of -1 means the tile was not in the list, so no indexes are shifted and the
            // state is left unchanged.
            if ( index == -1 ) 
                return;

            tile.IndexInLargeTileCollection = -1;

            if ( false == this.TilePanel.IsUpdating )
            {
                
            // The removed slot is already gone from the list, so the loop starts at the same index
            // and moves every later tile down by one.
            for ( int i = index; i < this.Count; i++ )
            {
                UltraTile tile2 = this[i];
                tile2.IndexInLargeTileCollection = tile2.IndexInLargeTileCollection - 1;
            } 
            }   

            tile.SetStateInternal( TileState.Normal );

            this.TilePanel.VerifyLargeTileVisibility();
        }

        internal override TilePanelPropertyIds PropertyID
        {
            get { return TilePanelPropertyIds.LargeTiles; }
        }

        /// <summary>
        /// Removes all of the tiles from the collection.
        /// </summary>
        /// <param name="shouldAnimate">Whether the tiles should be animated.</param>
        public void Clear( bool shouldAnimate )
        {
            // Animation is only allowed when the panel resolves animations as enabled.
            if ( shouldAnimate && false == this.TilePanel.AnimationsEnabledResolved )
                shouldAnimate = false;

            try
            {
                // BeginUpdate stops the insert and remove handlers from renumbering while tiles
                // change state; the finally block always calls EndUpdate.
                this.TilePanel.BeginUpdate();

                List<UltraTile> changedTiles = new List<UltraTile>();

                // fire tile state changing on each in the collection, potentially preventing the change and likewise not animating
                for ( int i = 0; i < this.Count; i++ )
                {
                    UltraTile tile = this[i];
                    TileStateChangingEventArgs c = new TileStateChangingEventArgs( tile, TileState.Normal, UIActionNotification.UIAction.None );
                    c.ShouldAnimate = shouldAnimate;

                    // A handler can cancel the change for a tile, which keeps it large. Any
                    // handler that turns off ShouldAnimate turns off animation for the whole
                    // clear.
                    tile.FireEvent( TilePanelEventID.TileStateChanging, c );

                    if ( false == c.Cancel )
                    {
                        changedTiles.Add( tile );

                        if ( false == c.ShouldAnimate )
                            shouldAnimate = false;
                    }
                }

                // A mode change happens only when no handler cancelled, so every large tile
                // returns to normal. If one tile stays large, only a tile state change is
                // animated.
                bool isGoingNormal = this.Count == changedTiles.Count;
                AnimationType animationType = AnimationType.TileStateChange;

                if ( isGoingNormal )
                {
                    animationType = AnimationType.ModeChange;
                    this.TilePanel.PrepareForModeChange( shouldAnimate );
                } 

                // The animation context must be opened before the tiles change state and are laid
                // out, so that their starting positions are captured.
                if ( shouldAnimate )
                    this.TilePanel.OpenAnimationContext( animationType );

                for ( int i = 0; i < changedTiles.Count; i++ )
                {
                    UltraTile tile = changedTiles[i];

                    tile.BeforeChangeToNormalState( this, isGoingNormal, shouldAnimate );
                }

                // Tiles are laid out before AfterStateChange so that events and animation see
                // their final positions.
                this.TilePanel.LayoutTiles( false, false );

                TileEventGroup events = new TileEventGroup();

                for ( int i = 0; i < changedTiles.Count; i++ )
                {
                    changedTiles[i].AfterStateChange( events, TileState.Large, UIActionNotification.UIAction.None );
                }

                // With animation, the grouped events go to the animation context when it closes;
                // without animation they fire at once.
                if ( shouldAnimate )
                    this.TilePanel.CloseAnimationContext( events );
                else
                    events.FireEvents();

                this.NotifyPropChange( this.PropertyID );
            }
            finally
            {
                this.TilePanel.EndUpdate();
            }
        }

        /// <summary>
        /// Sorts the list by the stored index and then renumbers from 0, which closes gaps and
        /// clears duplicates left from updates. Stored 5,2,9 becomes the order 2,5,9 with indexes
        /// 0,1,2.
        /// </summary>
        internal void UpdateTileIndexValues()
        {
            // SortMergeGeneric is a merge sort, so tiles with the same stored index keep their
            // current order.
            Infragistics.Win.Utilities.SortMergeGeneric<UltraTile>( this.List, LargeTileCollection.IndexInLargeTileCollectionComparer.Instance );

            for ( int i = 0; i < this.Count; i++ )
                this[i].IndexInLargeTileCollection = i;
        }

        private class IndexInLargeTileCollectionComparer : IComparer<UltraTile>
        {
            public static readonly IndexInLargeTileCollectionComparer Instance = new IndexInLargeTileCollectionComparer();

            private IndexInLargeTileCollectionComparer() { }
            /// <summary>
            /// The subtraction assumes indexes are small non-negative numbers or -1, far from int
            /// overflow.
            /// </summary>
            int IComparer<UltraTile>.Compare( UltraTile x, UltraTile y ) { return x.IndexInLargeTileCollection - y.IndexInLargeTileCollection; }
        }

    }
}
