using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// A list whose items keep their position in the list as owner data (given by the derived class), so the index
	/// of an item is found without searching while the list is unchanged since it was stored.
	/// </summary>
	public abstract class SparseArray : IEnumerable
	{
		private readonly ArrayList list = new ArrayList( );
		private int version;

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
			this.SetOwnerData( item, new Position( this, this.version, index ) );
			return index;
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

			Position position = this.GetOwnerData( item ) as Position;
			if ( null != position && position.Array == this && position.Version == this.version )
				return position.Index;

			int index = this.list.IndexOf( item );
			if ( index >= 0 )
				this.SetOwnerData( item, new Position( this, this.version, index ) );
			return index;
		}

		/// <summary>Enumerates the items in order.</summary>
		public IEnumerator GetEnumerator( )
		{
			return this.list.GetEnumerator( );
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
