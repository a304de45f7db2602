using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// A list whose items keep their position in the list as owner data (given by the derived class), so the index
	/// of an item is found without searching while the list is unchanged since it was stored.
	/// </summary>
	public abstract class SparseArray : IList
	{
		private readonly ArrayList list = new ArrayList( );
		private readonly bool storeOwnerData;
		private int version;

		/// <summary>Creates a list that stores each item's position on it.</summary>
		protected SparseArray( ) : this( true )
		{
		}

		/// <summary>Creates a list; without owner data the index of an item is found by searching.</summary>
		protected SparseArray( bool storeOwnerData )
		{
			this.storeOwnerData = storeOwnerData;
		}

		/// <summary>Stores the owner data on the item.</summary>
		protected abstract void SetOwnerData( object item, object ownerData );

		/// <summary>The owner data stored on the item.</summary>
		protected abstract object GetOwnerData( object item );

		/// <summary>The number of items.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The item at the index.</summary>
		public object this[ int index ]
		{
			get { return this.list[index]; }
			set
			{
				this.list[index] = value;
				this.version++;
			}
		}

		/// <summary>Adds the item at the end.</summary>
		public int Add( object item )
		{
			int index = this.list.Add( item );
			if ( null != item && this.storeOwnerData )
				this.SetOwnerData( item, new Position( this, this.version, index ) );
			return index;
		}

		/// <summary>Adds the items at the end.</summary>
		public void AddRange( ICollection items )
		{
			this.list.AddRange( items );
			this.version++;
		}

		/// <summary>Adds the number of empty slots at the end, for items created when they are first asked for.</summary>
		public void Expand( int count )
		{
			for ( int i = 0; i < count; i++ )
				this.list.Add( null );
			this.version++;
		}

		/// <summary>Sorts the items (empty slots first) with the comparer.</summary>
		public void Sort( IComparer comparer )
		{
			this.list.Sort( comparer );
			this.version++;
		}

		/// <summary>Reverses the order of the items.</summary>
		public void Reverse( )
		{
			this.list.Reverse( );
			this.version++;
		}

		/// <summary>The items, empty slots as null, in an array of the element type.</summary>
		public Array ToArray( Type elementType )
		{
			return this.list.ToArray( elementType );
		}

		/// <summary>Whether the item is in the list.</summary>
		public bool Contains( object item )
		{
			return this.IndexOf( item ) >= 0;
		}

		/// <summary>Copies the items, empty slots as null, to the array from the index on.</summary>
		public void CopyTo( Array array, int index )
		{
			this.list.CopyTo( array, index );
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		/// <summary>The object to lock on to synchronize access to the list.</summary>
		public object SyncRoot
		{
			get { return this.list.SyncRoot; }
		}

		/// <summary>The items that are created, in order.</summary>
		public IEnumerable NonNullItems
		{
			get
			{
				foreach ( object item in this.list.ToArray( ) )
				{
					if ( null != item )
						yield return item;
				}
			}
		}

		/// <summary>Inserts the item at the index.</summary>
		public void Insert( int index, object item )
		{
			this.list.Insert( index, item );
			this.version++;
		}

		/// <summary>Removes the item at the index.</summary>
		public void RemoveAt( int index )
		{
			this.list.RemoveAt( index );
			this.version++;
		}

		/// <summary>Removes the item.</summary>
		public void Remove( object item )
		{
			int index = this.IndexOf( item );
			if ( index >= 0 )
				this.RemoveAt( index );
		}

		/// <summary>Removes all items.</summary>
		public void Clear( )
		{
			this.list.Clear( );
			this.version++;
		}

		/// <summary>The index of the item, -1 when it is not in the list.</summary>
		public int IndexOf( object item )
		{
			if ( null == item )
				return -1;

			Position position = this.storeOwnerData ? this.GetOwnerData( item ) as Position : null;
			if ( null != position && position.Array == this && position.Version == this.version )
				return position.Index;

			int index = this.list.IndexOf( item );
			if ( index >= 0 && this.storeOwnerData )
				this.SetOwnerData( item, new Position( this, this.version, index ) );
			return index;
		}

		/// <summary>Enumerates the items in order.</summary>
		public IEnumerator GetEnumerator( )
		{
			return this.list.GetEnumerator( );
		}

		/// <summary>Enumerates the items in order, the callback creating the item of each empty slot.</summary>
		public IEnumerator GetEnumerator( ICreateItemCallback createItemCallback )
		{
			for ( int i = 0; i < this.list.Count; i++ )
			{
				object item = this.list[i];
				if ( null == item && null != createItemCallback )
					item = createItemCallback.CreateItem( this, i );
				yield return item;
			}
		}

		private sealed class Position
		{
			internal readonly SparseArray Array;
			internal readonly int Version;
			internal readonly int Index;

			internal Position( SparseArray array, int version, int index )
			{
				this.Array = array;
				this.Version = version;
				this.Index = index;
			}
		}
	}
}
