using System;
using System.Runtime.Serialization;
using System.Drawing.Text;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Text;
using Infragistics.Win;
using Infragistics.Shared;
using System.Runtime.InteropServices;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A collection of <see cref="UltraTile"/> objects exposed by the <see cref="UltraTilePanel"/>.
	/// </summary>
	[ Editor( "Infragistics.Win.Misc.TileCollectionUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) ),           
	Serializable ]
	#region class TileCollection
	public class TileCollection : TileCollectionBase, IList, ICollection, IEnumerable
	{
		#region Private Vars

		private EventHandler tileDisposedHandler;
		private EventHandler tileParentChangedHandler;
		private PropertyChangedEventHandler tilePropertyChangedHandler;

		#endregion Private Vars

		#region Constructor

		internal TileCollection( UltraTilePanel tilePanel )
			: base( tilePanel )
		{
		}

		/// <summary>
		/// Initializes a new <b>TileCollection</b> instance.
		/// </summary>
		/// <param name="info">deserialization info</param>
		/// <param name="context">the streaming context</param>
		protected TileCollection( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#endregion Constructor

		#region Base class overridess

		internal override bool DisposesRemovedTilesByDefault
		{
			get
			{
				// At design-time, we do not want the tile to be destroyed when removed. 
				// It interferes with Undo/Redo support, which restore the tile using
				// the serialized content
				//
				if ( this.TilePanel.DesignModeInternal )
					return false;

				return true;
			}
		}

		internal override void OnTileInserted( int index, UltraTile tile )
		{
			// The handlers are cached delegate instances, so the unsubscription in OnTileRemoved
			// matches exactly what was subscribed here.
			tile.Disposed += this.TileDisposedHandler;
			tile.ParentChanged += this.TileParentChangedHandler;
			tile.PropertyChanged += this.TilePropertyChangedHandler;

			// We need to make sure the tile knows its owner.
			//
			tile.Owner = this.TilePanel;
		}

		internal override void OnTileRemoved( int index, UltraTile tile )
		{
			// Unsubscribing before the owner is cleared keeps the later removal steps from
			// re-entering this collection through ParentChanged or Disposed.
			tile.Disposed -= this.TileDisposedHandler;
			tile.ParentChanged -= this.TileParentChangedHandler;
			tile.PropertyChanged -= this.TilePropertyChangedHandler;

			try
			{
				// BeginUpdate and EndUpdate pause adding tiles to the internal collections
				// while we are removing from the external or the other way around.
				//
				this.TilePanel.BeginUpdate( );

				// Clearing the owner happens inside the update batch, so the internal tile lists
				// are not re-synchronised midway.
				tile.Owner = null;

				// Keeps LargeTiles consistent: a tile that has left Tiles must not remain among
				// the large tiles, and the large count is verified afterwards.
				if ( !this.TilePanel.ShouldSuspendLargeTileCollectionSynchronization )
				{
					this.TilePanel.LargeTiles.InternalRemove( tile );

					// Removing the tile from the large tiles may try to add it to the tile containers
					// or Tiles again while the panel is being torn down, which would make this function
					// recurse. Bail out when the panel is disposing or disposed.
					//
					// NOTE - This is the same check we have in InternalRemove inside the DeferredInternalDelete
					// section.
					//
					if ( this.TilePanel.Disposing || this.TilePanel.IsDisposed )
						return;

					// The out result is not needed here; the call is made only for its side
					// effects.
					bool foo;
					this.TilePanel.VerifyLargeTileCount( out foo );
				}
			}
			finally
			{
				// Runs even on the early return taken during disposal, so every BeginUpdate is
				// balanced.
				this.TilePanel.EndUpdate( );
			}
		}

		internal override TilePanelPropertyIds PropertyID
		{
			get { return TilePanelPropertyIds.Tiles; }
		}

		#endregion Base class overridess

        #region IList implementation / Wrapper methods

		int IList.Add( object value )
		{
			UltraTile tile = value as UltraTile;

			if ( tile == null )
				throw new ArgumentException( SR.GetString( "TileCollection_ArgumentException_OnlyContainsUltraTiles" ) );

			return this.Add( tile );
		}

		bool IList.Contains( object value )
		{
			UltraTile tile = value as UltraTile;

			if ( tile == null )
				throw new ArgumentException( SR.GetString( "TileCollection_ArgumentException_OnlyContainsUltraTiles" ) );

			return Contains( tile );
		}

		/// <summary>
		/// Determines the index of a specific item in the TileCollection
		/// </summary>
		/// <param name="value">Item to retrieve</param>
		/// <returns>The index of value if found in the list; otherwise, -1.</returns>
		int IList.IndexOf( object value )
		{
			UltraTile tile = value as UltraTile;

			if ( tile == null )
				throw new ArgumentException( SR.GetString( "TileCollection_ArgumentException_OnlyContainsUltraTiles" ) );

			return this.IndexOf( tile );
		}


		void IList.Insert( int index, object value )
		{
			UltraTile tile = value as UltraTile;

			if ( tile == null )
				throw new ArgumentException( SR.GetString( "TileCollection_ArgumentException_OnlyContainsUltraTiles" ) );

			this.Insert( index, tile );
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		void IList.Remove( object value )
		{
			UltraTile tile = value as UltraTile;

			if ( tile == null )
				throw new ArgumentException( SR.GetString( "TileCollection_ArgumentException_OnlyContainsUltraTiles" ) );

			this.Remove( tile );
		}

		object IList.this[ int index ]
		{
			get
			{
				return this[ index ];
			}
			set
			{
				throw new InvalidOperationException( SR.GetString( "TileCollection_InvalidOperationException_CannotSetTilesWithIndexer" ) );
			}
		}

		#endregion IList implementation / Wrapper methods

		#region Wrapper methods

		/// <summary>
		/// Adds an <see cref="UltraTile"/> to the collection.
		/// </summary>
		/// <param name="tile">The <see cref="UltraTile"/> to add</param>
		/// <returns>The index in the collection at which the tile was added</returns>
		public int Add( UltraTile tile )
		{
			// Appending at Count always passes Insert's range check, and the returned index is
			// where the tile lands.
			int index = this.Count;

			this.Insert( index, tile );

			return index;
		}

		/// <summary>
		/// Inserts an <see cref="UltraTile"/> into the collection at the specified location.
		/// </summary>
		/// <param name="index">Index where item should be inserted</param>
		/// <param name="tile">The <see cref="UltraTile"/> to insert</param>
		public void Insert( int index, UltraTile tile )
		{
			// Index equal to Count is allowed and means append.
			if ( index < 0 || index > this.Count )
				throw new ArgumentOutOfRangeException( "index", index, SR.GetString( "TileCollection_ArgumentOutOfRangeException_InsertOutOfRange" ) );

			this.InternalInsert( index, tile );

			this.NotifyPropChange( this.PropertyID );
		}

		/// <summary>
		/// Removes an item from the collection. This method will cause the tile to be destroyed.
		/// </summary>
		/// <param name="tile">The tile to remove.</param>
		public void Remove( UltraTile tile )
		{
			// At design time this keeps removed tiles alive; at run time they are disposed.
			this.Remove( tile, this.DisposesRemovedTilesByDefault );
		}

		/// <summary>
		/// Removes an item from the collection. This method will cause the tile to be destroyed.
		/// </summary>
		/// <param name="tile">The tile to remove.</param>
		/// <param name="shouldDispose">Specifies whether the tile will be disposed or not.</param>
		public void Remove( UltraTile tile, bool shouldDispose )
		{
			this.InternalRemove( tile, shouldDispose );

			this.NotifyPropChange( this.PropertyID );
		}

		/// <summary>
		/// Removes the item in the list at the specified index. This method will cause the tile to be destroyed.
		/// </summary>
		/// <param name="index">The index of item to remove</param>
		public void RemoveAt( int index )
		{
			this.RemoveAt( index, this.DisposesRemovedTilesByDefault );
		}

		/// <summary>
		/// Removes the item in the list at the specified index. This method will cause the tile to be destroyed.
		/// </summary>
		/// <param name="index">The index of item to remove</param>
		/// <param name="shouldDispose">Specifies whether the tile will be disposed or not.</param>
		public void RemoveAt( int index, bool shouldDispose )
		{
			this.InternalRemoveAt( index, shouldDispose );

			this.NotifyPropChange( this.PropertyID );
		}

		#endregion Wrapper methods

		#region Methods

		#region Internal methods

		/// <summary>
		/// Reconciles this collection with a template collection instead of replacing it. Existing
		/// tile instances are reused so their identity survives, and only the settings are copied
		/// from the template.
		/// </summary>
		internal void InitializeFrom( TileCollection tileCollection )
		{
			// We should use the DeserializaedControlName to see if there is a tile 
			// that previously existed in another instance of the group grid.
			//
			Dictionary<string, UltraTile> oldTilesLookup = new Dictionary<string, UltraTile>(this.TilesInternal.Count);
			List<UltraTile> oldTilesWithoutDeserializedName = new List<UltraTile>();

			foreach ( UltraTile tile in this.TilesInternal )
			{
				string deserializedName = tile.DeserializaedControlName;

				// If two old tiles share a name, the later one overwrites the earlier one in the
				// lookup. The overwritten tile is then never reused or disposed here.
				if (!string.IsNullOrEmpty(deserializedName))
					oldTilesLookup[deserializedName] = tile;
				else
					oldTilesWithoutDeserializedName.Add(tile);
			}

			// The internal list is cleared directly, so no removal callbacks run. Old tiles keep
			// their handlers until they are either reused or go through OnTileRemoved below.
			this.TilesInternal.Clear();

			if ( null != tileCollection )
			{
				foreach ( UltraTile tile in tileCollection.TilesInternal )
				{
					string deserializedName = tile.DeserializaedControlName;

					// A new tile with a name that is not found here can still take an unnamed old
					// tile, so the count of live tiles is preserved wherever possible.
					UltraTile oldTile = null;
					// If we were unable to find it by DeserializedControlName then use the unnamed tiles
					bool foundByName = !string.IsNullOrEmpty(deserializedName) && oldTilesLookup.TryGetValue(deserializedName, out oldTile);
					if (foundByName)
					{
						// Remove them from the lookup so that when were done, we can effectively perform a Removal of 
						// those tiles which no longer are associated with any new tiles.
						oldTilesLookup.Remove(deserializedName);
					}
					else
					{
						// Tiles that had names are not associated with new tiles that don't have matching names.
						//
						if (oldTilesWithoutDeserializedName.Count > 0)
						{
							// The tile could have been given a deserialized name while being transferred
							// between two tile collections. In such a case the tile is cloned but the old
							// tile in the cloned collection has a deserialized name and yet we should treat
							// it as a new tile in the old collection.
							//
							oldTile = oldTilesWithoutDeserializedName[0];
							// Unnamed old tiles are handed out in their original order, first
							// come, first taken.
							oldTilesWithoutDeserializedName.RemoveAt(0);
						}
						else
						{
							// A fresh tile is created only once the unnamed spares have run out.
							oldTile = new UltraTile();
						}
					}

					// now that we've gotten our hands on the old tile, copy the settings from the new tile
					oldTile.InitializeFrom( tile );
					// A reused tile still carries the handlers from its earlier insertion; detach them
					// so the insertion below subscribes them only once.
					oldTile.Disposed -= this.TileDisposedHandler;
					oldTile.ParentChanged -= this.TileParentChangedHandler;
					oldTile.PropertyChanged -= this.TilePropertyChangedHandler;
					// Appending in template order makes the final order follow tileCollection, not
					// the previous contents.
					this.InternalInsert( this.Count, oldTile );
				}
			}

			// Now dispose any tiles that no longer are part of the collection.
			//
			foreach ( UltraTile tile in oldTilesLookup.Values )
				oldTilesWithoutDeserializedName.Add(tile);
			
			// Every old tile that was not reused is unhooked and disposed here. A -1 index marks a
			// removal without a position. A null tileCollection disposes all the old tiles.
			foreach (UltraTile tile in oldTilesWithoutDeserializedName)
			{
				this.OnTileRemoved(-1, tile);
				// The Disposed handler was detached just before this, so disposing the tile does
				// not call Remove on this collection again.
				tile.Dispose();
			}

			this.tagValue = null != tileCollection ? tileCollection.tagValue : null;
		}

		#endregion // Internal methods

		#region Private methods

		private void OnTileDisposed( object sender, EventArgs e )
		{
			UltraTile tile = sender as UltraTile;

			if ( null == tile )
				return;

			// remove the disposed tile from the collection
			this.Remove( tile );
		}

		private void OnTileParentChanged( object sender, EventArgs e )
		{
			UltraTile tile = sender as UltraTile;

			if ( null == tile )
				return;

			Control newParent = Utilities.GetParent( tile );

			// A null parent means the tile has been detached. It is left in the collection,
			// because only reparenting to a foreign control removes it.
			if ( null == newParent )
				return;

			// If the new parent is neither the ultra tile panel nor one of its tile
			// containers, the tile doesn't belong to us, so remove it from the collection.
			//
			if ( newParent != this.TilePanel && 
				newParent != this.TilePanel.TileContainerNormal && newParent != this.TilePanel.TileContainerLarge )
			{
				this.Remove( tile );
			}
		}

		private void OnTilePropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Forwards the tile's change info under the Tiles property id, so listeners on the
			// panel see changes nested inside the tiles.
			this.NotifyPropChange( TilePanelPropertyIds.Tiles, e.ChangeInfo );
		}

		#endregion Private methods

		#endregion Methods

		#region Properties

		#region TileDisposedHandler

		private EventHandler TileDisposedHandler
		{
			get
			{
				// Created lazily and kept, so the same delegate instance is used for both += and
				// -=.
				if ( null == this.tileDisposedHandler )
					this.tileDisposedHandler = new EventHandler( this.OnTileDisposed );

				return this.tileDisposedHandler;
			}
		}

		#endregion TileDisposedHandler

		#region TileParentChangedHandler

		private EventHandler TileParentChangedHandler
		{
			get
			{
				if ( null == this.tileParentChangedHandler )
					this.tileParentChangedHandler = new EventHandler( this.OnTileParentChanged );

				return this.tileParentChangedHandler;
			}
		}

		#endregion TileParentChangedHandler

		#region TilePropertyChangedHandler

		private PropertyChangedEventHandler TilePropertyChangedHandler
		{
			get
			{
				if ( null == this.tilePropertyChangedHandler )
					this.tilePropertyChangedHandler = new PropertyChangedEventHandler( this.OnTilePropertyChanged );

				return this.tilePropertyChangedHandler;
			}
		}

		#endregion TilePropertyChangedHandler

		#endregion Properties
    }
	#endregion // TileCollection
}
