/*
 * Keeps an ordered list of tiles for one tile panel. On insert it rejects duplicates and tiles
 * owned by another panel, and it calls the derived collection's hook after every insert and
 * removal. Derived classes decide through DisposesRemovedTilesByDefault whether removed tiles are
 * disposed, and supply the property id raised by Clear. Lookups by index, control or name, and
 * visible counts and positions, are linear scans of the same list. Serialization writes tiles
 * under index-string keys plus a tag; the deserializing constructor rebuilds the list without a
 * panel, which Initialize supplies afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Base class for top-level collections.
    /// </summary>
    public abstract class TileCollectionBase : SubObjectBase, ICollection, IEnumerable<UltraTile>, ISerializable
    {
        /// <summary>
        /// Owning panel, used for update batching in Clear and for the owner check in
        /// InternalInsert; it stays null after deserialization until Initialize runs.
        /// </summary>
        private UltraTilePanel tilePanel;
        /// <summary>
        /// Backing list; List and TilesInternal hand out this same instance, so changes made
        /// through them bypass the insert and remove hooks.
        /// </summary>
        private List<UltraTile> tiles = new List<UltraTile>();

        internal TileCollectionBase( UltraTilePanel tilePanel )
        {
            this.tilePanel = tilePanel;
        }

        #region ISerializable_Members

        /// <summary>
        /// Constructor used when a collection is deserialized from a stream.
        /// </summary>
        protected TileCollectionBase( SerializationInfo info, StreamingContext context )
        {
            // Tiles are appended in the order the entries are enumerated; the index-string names
            // written by GetObjectData are not parsed.
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();

            while ( infoEnum.MoveNext() )
            {
                SerializationEntry entry = infoEnum.Current;
                // Entries are sorted by the runtime type of their value: tiles are deserialized,
                // and of the rest only the tag entry is read, the others being ignored.
                if ( entry.Value is UltraTile )
                {
                    UltraTile tile = (UltraTile)Utils.DeserializeProperty( entry, typeof( UltraTile ), null );

                    // A null result is skipped, so the rebuilt list can hold fewer tiles than were
                    // written.
                    if ( tile != null )
                    {
                        // Adds straight to the list, so OnTileInserted does not run during
                        // deserialization.
                        this.List.Add(tile);
                    }
                }
                else
                {
                    string entryName = entry.Name;
                    if ( entryName == TagSerializationName )
                        DeserializeTag( entry );
                }
            }
        }

        void ICollection.CopyTo( Array array, int index )
        {
            ( (ICollection)this.tiles ).CopyTo( array, index );
        }

        bool ICollection.IsSynchronized
        {
            get { return ( (ICollection)this.tiles ).IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            // The inner list serves as the lock object for callers that synchronize on the
            // collection.
            get { return this.tiles; }
        }

        IEnumerator<UltraTile> IEnumerable<UltraTile>.GetEnumerator()
        {
            return ( (IEnumerable<UltraTile>)this.tiles ).GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return this.tiles.GetEnumerator();
        }

        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Keys are "0", "1" and so on in collection order, followed by the tag.
            for ( int i = 0; i < this.Count; ++i )
                Utils.SerializeProperty( info, i.ToString(), this[i] );

            this.SerializeTag( info );
        }

        #endregion //ISerializable_Members	
    
        /// <summary>
        /// Called after the tile is already in the list at index, so overrides see the collection
        /// in its new shape.
        /// </summary>
        internal abstract void OnTileInserted( int index, UltraTile tile );
        /// <summary>
        /// Called after the tile has left the list, with the index it used to occupy, and before
        /// any disposal.
        /// </summary>
        internal abstract void OnTileRemoved( int index, UltraTile tile );

        /// <summary>
        /// Removes all of the tiles from the collection.
        /// </summary>
        public virtual void Clear()
        {
            this.tilePanel.BeginUpdate();

            // Removing from the front until empty calls OnTileRemoved with index 0 each time and
            // disposes each tile when the derived collection's default says so.
            while ( this.Count > 0 )
                this.InternalRemoveAt( 0 );

            // The property change is raised once for the whole clear, while the panel is still
            // inside BeginUpdate.
            this.NotifyPropChange( this.PropertyID );

            this.tilePanel.EndUpdate();
        }

        /// <summary>
        /// Returns true if the tile is in the collection
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public bool Contains( UltraTile tile )
        {
            // Null is rejected with an exception rather than searched for.
            if ( tile == null )
                throw new ArgumentNullException( "tile" );

            return this.tiles.Contains( tile );
        }

        /// <summary>
        /// Returns the index of the specified tile. If the tile is not in the collection -1 is returned
        /// </summary>
        /// <param name="tile"></param>
        /// <returns></returns>
        public int IndexOf( UltraTile tile )
        {
            if ( tile == null )
                throw new ArgumentNullException( "tile" );

            return this.tiles.IndexOf( tile );
        }

        /// <summary>
        /// Returns the tile's position among visible tiles, ignoring hidden tiles that come before
        /// it.
        /// </summary>
        internal int GetVisibleIndex( UltraTile tile )
        {
            return GetVisibleIndexHelper( tile, false, TileState.Normal );
        }

        internal int GetVisibleIndex( UltraTile tile, TileState state )
        {
            return GetVisibleIndexHelper( tile, true, state );
        }

        /// <summary>
        /// Counts the visible tiles before the target, optionally only those in the given state;
        /// the target's own visibility and state are not checked. Example: for [A visible Normal, B
        /// hidden, C visible Large, D], GetVisibleIndex(D) is 2 and GetVisibleIndex(D, Normal) is
        /// 1.
        /// </summary>
        private int GetVisibleIndexHelper( UltraTile tile, bool checkState, TileState state )
        {
            // We need to count the visible tiles so we can return the index of the visible tile.
            //
            int visibleIndex = 0;

            for ( int i = 0; i < this.Count; i++ )
            {
                UltraTile temp = this[i];

                if ( temp == tile )
                    return visibleIndex;
                else if ( temp.VisibleInternal && ( false == checkState || temp.State == state ) )
                    visibleIndex++;
            }

            // The tile was not found so we'll return -1.
            //
            return -1;
        }

        internal int GetVisibleCount()
        {
            return GetVisibleCountHelper( false, TileState.Normal );
        }

        internal int GetVisibleCount( TileState state )
        {
            return GetVisibleCountHelper( true, state );
        }

        /// <summary>
        /// Applies the same visibility and optional state filter as GetVisibleIndexHelper, but to
        /// every tile.
        /// </summary>
        private int GetVisibleCountHelper( bool checkState, TileState state )
        {
            int visibleCount = 0;

            for ( int i = 0; i < this.Count; i++ )
            {
                UltraTile temp = this[i];

                if ( temp.VisibleInternal && ( false == checkState || temp.State == state ) )
                    visibleCount++;
            }

            return visibleCount;
        }

        internal bool HasVisibleTiles()
        {
            for ( int i = 0; i < this.Count; i++ )
            {
                UltraTile temp = this[i];

                if ( temp.VisibleInternal )
                    return true;
            }

            return false;
        }

        internal abstract bool DisposesRemovedTilesByDefault { get; }

        /// <summary>
        /// Sets or replaces the owning panel; collections built by the deserializing constructor
        /// need this before panel-dependent members are used.
        /// </summary>
        internal void Initialize( UltraTilePanel tilePanel )
        {
            this.tilePanel = tilePanel;
        }

        internal void InternalInsert( int index, UltraTile tile )
        {
            if ( tile == null )
                throw new ArgumentNullException( "tile" );
            // The duplicate check runs before the owner check, so inserting a tile already in this
            // collection raises ArgumentException.
            if ( this.tiles.Contains( tile ) )
                throw new ArgumentException( SR.GetString( "TileCollectionBase_ArgumentException_TileAlreadyExists" ), "tile" );
            // A tile with no owner, or one owned by this panel, is accepted; a tile owned by a
            // different panel is refused.
            if ( tile.Owner != null && tile.Owner != this.TilePanel )
                throw new InvalidOperationException( SR.GetString( "TileCollectionBase_InvalidOperationException_TileAlreadyOwned" ) );

            this.tiles.Insert( index, tile );
            this.OnTileInserted( index, tile );
        }

        internal void InternalRemove( UltraTile tile )
        {
            // Whether the removed tile is disposed depends on the derived collection's default.
            this.InternalRemove( tile, this.DisposesRemovedTilesByDefault );
        }

        internal void InternalRemove( UltraTile tile, bool shouldDispose )
        {
            if ( tile == null )
                throw new ArgumentNullException( "tile" );

            int index = this.tiles.IndexOf( tile );

            // Removing a tile that is not in the collection is silently ignored, unlike
            // InternalRemoveAt, which throws on a bad index.
            if ( index < 0 )
                return;

            this.InternalRemoveAt( index, shouldDispose );
        }

        internal void InternalRemoveAt( int index )
        {
            this.InternalRemoveAt( index, this.DisposesRemovedTilesByDefault );
        }

        internal void InternalRemoveAt( int index, bool shouldDispose )
        {
            // Valid indexes run from 0 to Count - 1, so an empty collection rejects every index.
            if ( index < 0 || this.Count <= index )
                throw new ArgumentOutOfRangeException( "index", SR.GetString( "TileCollectionBase_ArgumentOutOfRangeException_InvalidIndex" ) );

            UltraTile tile = this[index];

            // The tile leaves the list before the hook runs, so the hook can renumber the
            // following tiles against their new positions.
            this.tiles.RemoveAt( index );

            this.OnTileRemoved( index, tile );

            // some collections may not have to worry about disposing tiles since they end up in another collection
            if ( shouldDispose )
                tile.Dispose();
        }

        /// <summary>
        /// Returns the number of items in the collection
        /// </summary>
        public int Count
        {
            get { return this.tiles.Count; }
        }

        /// <summary>
        /// Returns the tile which corresponds to a particular <see cref="T:System.Windows.Forms.Control"></see>, if one exists.
        /// </summary>
        public UltraTile this[Control control]
        {
            get
            {
                if ( control == null )
                    throw new ArgumentNullException( "control" );

                // Returns the first tile whose Control is that same instance, or null when none
                // matches.
                for ( int i = 0; i < this.tiles.Count; i++ )
                {
                    UltraTile temp = this.tiles[i];

                    if ( temp.Control == control )
                        return temp;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the tile at a specified index
        /// </summary>
        public UltraTile this[int index]
        {
            // No range check here; an out-of-range index fails inside List.
            get { return this.tiles[index]; }
        }

        /// <summary>
        /// Returns the tile with the specified name
        /// </summary>
        public UltraTile this[string name]
        {
            get
            {
                // Uses string equality, so a null name finds a tile whose Name is null. Returns
                // null when nothing matches.
                for ( int i = 0; i < this.tiles.Count; i++ )
                {
                    UltraTile temp = this.tiles[i];

                    if ( temp.Name == name )
                        return temp;
                }

                return null;
            }
        }

        internal UltraTilePanel TilePanel
        {
            get { return this.tilePanel; }
        }

        internal List<UltraTile> TilesInternal
        {
            get { return this.tiles; }
        }

        internal abstract TilePanelPropertyIds PropertyID { get; }

        /// <summary>
        /// Returns the underlying generic <see cref="T:List&lt;T&gt;"/> of the collection.
        /// </summary>
        protected List<UltraTile> List
        {
            get { return this.tiles; }
        }
    }
}
