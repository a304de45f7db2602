using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using DrawingColor = System.Drawing.Color;
namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Represents a collection of <see cref="UltraListViewItem"/> objects in an 
	/// <see cref="UltraListView"/> control.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// To access the items contained in the collection use either the <b>Items</b> or the <b>Rows</b> collection. 
	/// They both reference the same collection object. 
	/// </para>
	/// </remarks>
	/// <seealso cref="UltraListViewItem"/>
	/// <seealso cref="UltraListViewItemsSubsetCollection"/>
	/// <seealso cref="UltraListViewStateSpecificItemsCollectionBase"/>
	/// <seealso cref="UltraListViewSelectedItemsCollection"/>
	/// <seealso cref="UltraListViewGroup"/>
	[Serializable()]
	[Editor("Infragistics.Win.UltraWinListView.Design.UltraListViewItemsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
	public class UltraListViewItemsCollection : UltraListViewItemsCollectionBase, ISerializable, IList, ICollection, IEnumerable
	{
		/// <summary>
		/// The control may be null until InitControl is called; Count then reports zero and sorting
		/// is skipped.
		/// </summary>
		private UltraListView control = null;
		/// <summary>
		/// Created on first use by KeyTable and compared case-insensitively, so "Job" and "job"
		/// count as one key.
		/// </summary>
		private Dictionary<string, UltraListViewItem> keyTable = null;
		private int initialCapacity = 50;
		/// <summary>
		/// Bumped once per real sort, so readers can tell whether the order changed since they last
		/// looked.
		/// </summary>
		private int sortedVersion = 0;
		internal UltraListViewItemsCollection( UltraListView control )
		{
			this.control = control;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected UltraListViewItemsCollection( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#region Public Members

		/// <summary>
		/// Gets the associated <see cref="UltraListView"/>.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public UltraListView Control
		{
			get
			{
				return this.control;
			}
		}

		/// <summary>
		/// Fifty slots are reserved up front, so the first fifty adds do not regrow the backing
		/// list.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected override int InitialCapacity { get { return this.initialCapacity; } }

		/// <summary>
		/// Gets the number of the items in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				// We need to account for any sort status before returning the count
				//
				if ( this.Control == null )
					return 0;

				// Make sure that the collection is sorted
				this.VerifySort( );

				// Return the number of items in the collection
				return base.Count;
			}
		}

		/// <summary>
		/// Gets the <see cref="UltraListViewItem"/> with the specified key from the collection.
		/// </summary>
		/// <param name="key">The unique key of the item.</param>
		public UltraListViewItem this[ string key ]
		{
			get
			{
				// Indexing by key still forces a pending sort first, so any index read from the
				// returned item matches the sorted order.
				this.VerifySort( );
				return this.GetItem( key ) as UltraListViewItem;
			}
		}

		/// <summary>
		/// Returns the <see cref="UltraListViewItem"/> at the specified index from the collection.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		public UltraListViewItem this[ int index ]
		{
			get
			{
				// A pending sort runs before the lookup; without it an index taken before an add
				// would point at a different item.
				this.VerifySort( );
				return this.GetItem( index ) as UltraListViewItem;
			}
		}
		#endregion Public Members

		#region Non-Public Members


		internal Dictionary<string, UltraListViewItem> KeyTable
		{
			get
			{
				// Built lazily, so a collection whose items never carry a key never allocates the
				// dictionary.
				if ( this.keyTable == null )
					this.keyTable = new Dictionary<string, UltraListViewItem>( StringComparer.InvariantCultureIgnoreCase );

				return this.keyTable;
			}
		}

		internal int SortedVersion
		{
			get
			{
				return this.sortedVersion;
			}
		}

		internal void InitControl( UltraListView control )
		{
			this.control = control;
		}

		internal void InitializeSubItemReferences( )
		{
			if ( this.Control == null )
				return;

			// Count and the indexer each call VerifySort, so the items are visited in sorted
			// order.
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraListViewItem item = this[i];
				item.InitializeSubItemReferences( );
			}
		}

		internal int AddHelper( UltraListViewItem item, bool notify )
		{
			// The item goes in at the end, so its index is Count - 1 right after; a later sort can
			// still move it.
			this.InsertHelper( this.Count, item, notify );
			// With notify false the sort is not dirtied here, so this index stays valid until the
			// caller dirties it.
			return this.Count - 1;
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// For more information about how to add items to and UltraListView, refer to 
		/// <see href="ms-help://Infragistics.v13.1.NETAdvantage/WinListView/html/lv_AddingItems.htm">Adding Items</see> topic.
		/// </para>
		/// </remarks>
		public int Add( UltraListViewItem item )
		{
			return this.AddHelper( item, true );
		}

		/// <summary>
		/// Adds a item.
		/// </summary>
		/// <param name="key">The unique key used to access the item.</param>
		/// <returns>An <see cref="UltraListViewItem"/> object.</returns>
		public UltraListViewItem Add( string key )
		{
			UltraListViewItem item = new UltraListViewItem( key );
			this.AddHelper( item, true );
			return item;
		}

		/// <summary>
		/// Adds an item.
		/// </summary>
		/// <param name="key">The unique key used to access the item.</param>
		/// <param name="value">The data value to display.</param>
		/// <returns>An <see cref="UltraListViewItem"/> object.</returns>
		public UltraListViewItem Add( string key, object value )
		{
			UltraListViewItem item = new UltraListViewItem( null, key, value );
			this.AddHelper( item, true );
			return item;
		}

		/// <summary>
		/// Adds a range of items to the collection. This will suspend layout to avoid multiple relayouts.
		/// </summary>
		/// <param name="items">An array of <see cref="UltraListViewItem"/> objects to add to the collection.</param>
		public void AddRange( UltraListViewItem[] items )
		{
			for ( int i = 0; i < items.Length; i++ )
			{
				UltraListViewItem item = items[i];
				// Notification is held back per item so listeners get one ItemAdded and one
				// re-sort for the whole batch.
				this.AddHelper( item, false );
			}

			// A null array throws in the loop before anything is added; a null element fails
			// inside InsertHelper after earlier ones were added.
			this.DirtySort( );
			this.NotifyPropChange( PropertyIds.ItemAdded );
		}

		/// <summary>
		/// Inserts an item at the specified index.
		/// </summary>
		/// <param name="index">The index where the item should be inserted.</param>
		/// <param name="item">The <see cref="UltraListViewItem"/> to insert.</param>
		public void Insert( int index, UltraListViewItem item )
		{
			this.InsertHelper( index, item, true );
		}

		/// <summary>
		/// Removes an item.
		/// </summary>
		/// <param name="value">An <see cref="UltraListViewItem"/> object.</param>
		public void Remove( UltraListViewItem value )
		{
			// The item's own Index is used, so the item must be in this collection for the right
			// row to go.
			this.RemoveHelper( value.Index, true );
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		public void RemoveAt( int index )
		{
			this.RemoveHelper( index, true );
		}

		/// <summary>
		/// Removes all of the items from the collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When all items are cleared from the collection, a new appearance object (ItemAppearance) is allocated for the control (Layout.ItemAppearance).
		/// </para>
		/// </remarks>
		public void Clear( )
		{
			this.ClearHelper( true, false );
		}

		private void ClearHelper( bool notify, bool dispose )
		{
			// The count is read once and the loop runs from the end, so each removal leaves the
			// lower indexes untouched.
			int count = this.Count;
			for ( int i = count - 1; i >= 0; i-- )
			{
				// The item is kept before removal so it can still be disposed after it leaves the
				// list.
				UltraListViewItem item = this[i];
				this.RemoveHelper( i, false );

				if ( dispose )
					item.Dispose( );
			}

			if ( notify )
				this.NotifyPropChange( PropertyIds.ItemsCollectionCleared );
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		/// <returns>An empty string.</returns>
		public override string ToString( )
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns an enumerator that can be used to iterate through the collection.
		/// </summary>
		/// <returns>An <see cref="UltraListViewItem"/> object.</returns>
		public new UltraListViewItemEnumerator GetEnumerator( )
		{
			return new UltraListViewItemEnumerator( this );
		}

		internal void InsertHelper( int index, UltraListViewItem item, bool notify )
		{
			// An item can belong to one collection only; adding it twice here or moving it from
			// another collection throws.
			if ( null != item.ItemsCollection )
			{
				if ( item.ItemsCollection == this )
				{
					if ( this.Contains( item ) )
						throw new Exception( Shared.SR.GetString( "Exception_CannotAddItemToSameCollection" ) );
				}
				else
				{
					throw new Exception( Shared.SR.GetString( "Exception_CannotAddItemToDifferentCollection" ) );
				}
			}

			// Add the item to the collection
			//
			this.InternalInsert( index, item );

			// Register the key if there is one 
			//
			// reference using null _ not using blank for perf
			string key = item.Key;
			// Null and empty keys are never registered, so any number of keyless items can
			// coexist.
			if ( null != key && key.Length > 0 )
			{
				this.RegisterKey( key, null, item );
			}

			// Hook the collection change event 
			//
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The the item collection 
			//
			item.InitCollection( this );

			// If the control is initialized then need to make sure
			// that the new item initializes its subobjects
			//
			if ( this.control != null && this.control.Initializing == false )
				item.InitializeSubItems( );

			// This line reads control with a null check, like the test just above.
			if ( this.control != null )
				this.control.DirtyCheckedItems( );

			if ( notify )
			{
				// mark the sort as dirty else the indexes will change when 
				// accesed later
				//

				this.DirtySort( );

				// Notify listeners 
				//
				this.NotifyPropChange( PropertyIds.ItemAdded );
			}
		}

		internal void RemoveHelper( int index, bool notify )
		{
			// The item is fetched first because its key and its handler are needed after it leaves
			// the list.
			UltraListViewItem item = this[index];
			item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.InternalRemoveAt( index );

			string key = item.Key;
			if ( null != key && key.Length > 0 )
			{
				// Passing the key as oldKey with a null newKey only drops it from the key table.
				this.RegisterKey( null, key, item );
			}

			item.OnRemoved( );

			if ( notify )
			{
				// Notify listeners 
				//
				this.NotifyPropChange( PropertyIds.ItemRemoved );
			}
		}

		#endregion Non-Public Members

		#region Overrides


		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// We need to wrap the items so we know which item changed
			this.NotifyPropChange( PropertyIds.Items, propChangeInfo );
		}

		/// <summary>
		/// Overridden. Called when the deserialization is complete.
		/// </summary>
		protected override void OnDeserialization( object sender )
		{
			// List is walked directly, not through Count or the indexer, so no sort runs while
			// items are being reattached.
			for ( int i = 0; i < this.List.Count; i++ )
			{
				UltraListViewItem item = this.GetItem( i ) as UltraListViewItem;
				item.InitCollection( this );
			}
			base.OnDeserialization( sender );
		}
		#endregion Overrides

		#region Sorting

		internal void VerifySort( )
		{
			UltraListView listView = this.Control;

			// If the collection is not dirty, then there is nothing to do
			if ( null == listView || !this.IsSortDirty )
				return;

			// The dirty flag is cleared before the sort column is checked, so with no sort column
			// the list keeps its insertion order until the next DirtySort.
			this.IsSortDirty = false;

			UltraListViewColumnBase sortColumn = listView.SortColumn;
			if ( null == sortColumn )
				return;

			// Sort the collection
			//
			this.List.Sort( new DefaultItemsCollectionSortComparer( listView ) );
			this.sortedVersion++;
		}

		/// <summary>
		/// Marks the collection as dirty so that it will be resorted the next time it is accessed.
		/// </summary>
		/// <param name="immediate">If true, the collection is resorted immediately</param>
		public void RefreshSort( bool immediate )
		{
			this.DirtySort( );

			// If the sort should be immediate, then verify it
			//
			if ( immediate )
				this.VerifySort( );
		}

		private void DirtySort( )
		{
			// Mark the collection as dirty
			//
			this.IsSortDirty = true;

			// The control's visible list is rebuilt only when a sort column is set, since
			// otherwise the order does not change.
			if (this.Control != null && this.Control.SortColumn != null)
				this.Control.VisibleItems.IsDirty = true;
		}
		#endregion Sorting

		#region Misc Functions

		/// <summary>
		/// Sets the specified check state for all of the items in the collection.
		/// </summary>
		/// <param name="checkState">The check state to apply to all of the items.</param>
		public void SetCheckState( CheckState checkState )
		{
			// Create the array with the actual count so we don't
			// get an exception due to the buffer being too large.
			//
			UltraListViewItem[] items = new UltraListViewItem[this.Count];

			this.CopyTo( items, 0 );

			// Assumes a control is set; CheckedItems throws if any item is not a root-level item.
			this.Control.CheckedItems.SetCheckState( items, checkState );
		}

		/// <summary>
		/// Internal method to make sure the key doesn't exist. This overrides
		/// the base in order to honor the AllowMultipleEmptyKeys as well.
		/// </summary>
		protected internal override void ValidateKeyDoesNotExist( string key, IKeyedSubObject ignoreObject )
		{
			// handle the normal checking if we're not allowing multiple empty keys 
			if ( false == this.AllowMultipleEmptyKeys || this.AllowDuplicateKeys )
			{
				base.ValidateKeyDoesNotExist( key, ignoreObject );
				return;
			}

			// return out immediately if the key is null because we allow multiple
			if ( null == key || key.Length == 0 )
				return;

			UltraListViewItem existingObject = null;
			// The key table folds case, so a key differing only in case from an existing one
			// throws.
			this.KeyTable.TryGetValue( key, out existingObject );

			// The item being re-keyed is ignored so it can keep its own key.
			if ( null != existingObject && existingObject != ignoreObject )
			{
				string msg = Infragistics.Shared.Resources.GetString( "LE_ArgumentException_13" );
				throw new Exception( msg );
			}
		}

		internal void RegisterKey( string newKey, string oldKey, UltraListViewItem item )
		{
			Dictionary<string, UltraListViewItem> keyTable = this.KeyTable;

			// Keys are also lowercased, although the dictionary already ignores case; lookups work
			// either way.
			newKey = (null == newKey) ? newKey : newKey.ToLower( );
			oldKey = (null == oldKey) ? oldKey : oldKey.ToLower( );

			if ( null != oldKey && oldKey.Length > 0 )
			{
				if ( keyTable.ContainsKey( oldKey ) )
				{
					keyTable.Remove( oldKey );
				}
			}

			if ( false == string.IsNullOrEmpty( newKey ) )
			{
				// Add throws on a key already present, so ValidateKeyDoesNotExist should run
				// before a new key is registered.
				keyTable.Add( newKey, item );
			}
		}

		#endregion Misc Functions

		#region IList methods

		int IList.Add( object value )
		{
			UltraListViewItem item = value as UltraListViewItem;

			if ( item == null )
				throw new System.ArgumentNullException( "value" );

			return this.AddHelper( item, true );
		}

		void IList.Insert( int index, object value )
		{
			UltraListViewItem item = value as UltraListViewItem;

			if ( item == null )
				throw new System.ArgumentNullException( "value" );

			this.InsertHelper( index, item, true );
		}

		void IList.Remove( object value )
		{
			UltraListViewItem item = value as UltraListViewItem;

			if ( item == null )
				throw new System.ArgumentNullException( "value" );

			this.RemoveHelper( item.Index, true );
		}

		object IList.this[ int index ]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				// A value that is not an item becomes null here; the old item is still removed
				// before InsertHelper fails on it.
				UltraListViewItem item = value as UltraListViewItem;

				this.RemoveAt( index );

				this.InsertHelper( index, item, true );
			}
		}

		void IList.Clear( )
		{
			this.Clear( );
		}

		void IList.RemoveAt( int index )
		{
			this.RemoveAt( index );
		}

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion IList methods

		#region OnDispose
		/// <summary>
		/// Disposal of held resources 
		/// </summary>
		protected override void OnDispose( )
		{
			base.OnDispose( );
			this.ClearHelper( false, true );
		}
		#endregion OnDispose

		#region ISerializable Members

		[System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written first so a reader knows how many entries keyed "0", "1" and so on
			// follow.
			Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				Shared.Serialization.Utils.SerializeProperty( info, i.ToString( ), this[i] );
			}

			this.SerializeTag( info );
		}

		#endregion

		#region DefaultCompare

		internal static int DefaultCompare( object x, object y )
		{
			// Null and DBNull are treated alike and sort before any value; two of them compare
			// equal.
			if ( x == null || x == System.DBNull.Value )
			{
				if ( y == null || y == System.DBNull.Value )
					return 0;
				else
					return -1;
			}

			if ( y == null || System.DBNull.Value == y )
				return 1;

			IComparable xi = x as IComparable;

			// An IComparable value is compared directly; comparing with a different type may
			// throw.
			if ( xi != null )
				return xi.CompareTo( y );

			int comp = 0;
			Type t = x.GetType( );

			// The typed branches below run only for types that are not IComparable.
			if ( t == typeof( string ) )
				comp = string.Compare( (string)x, (string)y, false, System.Globalization.CultureInfo.CurrentCulture );
			else if ( t == typeof( char ) )
			{
				if ( (char)x < (char)y )
					comp = -1;
				else if ( (char)x > (char)y )
					comp = 1;
			}
			else if ( t == typeof( int ) )
			{
				if ( (int)x < (int)y )
					comp = -1;
				else if ( (int)x > (int)y )
					comp = 1;
			}
			else if ( t == typeof( uint ) )
			{
				if ( (uint)x < (uint)y )
					comp = -1;
				else if ( (uint)x > (uint)y )
					comp = 1;
			}
			else if ( t == typeof( long ) )
			{
				if ( (long)x < (long)y )
					comp = -1;
				else if ( (long)x > (long)y )
					comp = 1;
			}
			else if ( t == typeof( ulong ) )
			{
				if ( (ulong)x < (ulong)y )
					comp = -1;
				else if ( (ulong)x > (ulong)y )
					comp = 1;
			}
			else if ( t == typeof( short ) )
			{
				if ( (short)x < (short)y )
					comp = -1;
				else if ( (short)x > (short)y )
					comp = 1;
			}
			else if ( t == typeof( ushort ) )
			{
				if ( (ushort)x < (ushort)y )
					comp = -1;
				else if ( (ushort)x > (ushort)y )
					comp = 1;
			}
			else if ( t == typeof( double ) )
			{
				if ( (double)x < (double)y )
					comp = -1;
				else if ( (double)x > (double)y )
					comp = 1;
			}
			else if ( t == typeof( float ) )
			{
				if ( (float)x < (float)y )
					comp = -1;
				else if ( (float)x > (float)y )
					comp = 1;
			}
			else if ( t == typeof( decimal ) )
			{
				if ( (decimal)x < (decimal)y )
					comp = -1;
				else if ( (decimal)x > (decimal)y )
					comp = 1;
			}
			else if ( t == typeof( DateTime ) )
			{
				if ( (DateTime)x < (DateTime)y )
					comp = -1;
				else if ( (DateTime)x > (DateTime)y )
					comp = 1;
			}
			else if ( t == typeof( System.DayOfWeek ) )
			{
				if ( (System.DayOfWeek)x < (System.DayOfWeek)y )
					comp = -1;
				else if ( (System.DayOfWeek)x > (System.DayOfWeek)y )
					comp = 1;
			}
			else if ( t == typeof( byte ) )
			{
				if ( (byte)x < (byte)y )
					comp = -1;
				else if ( (byte)x > (byte)y )
					comp = 1;
			}
			else if ( t == typeof( sbyte ) )
			{
				if ( (sbyte)x < (sbyte)y )
					comp = -1;
				else if ( (sbyte)x > (sbyte)y )
					comp = 1;
			}
			else if ( t == typeof( System.Drawing.Color ) )
			{
				// Colors compare by their packed ARGB value, which is signed, so a fully opaque
				// color is negative.
				System.Drawing.Color xColor = (System.Drawing.Color)x;
				int xColorValue = xColor.ToArgb( );
				xColor = (System.Drawing.Color)y;
				int yColorValue = xColor.ToArgb( );
				if ( xColorValue < yColorValue )
					comp = -1;
				else if ( xColorValue > yColorValue )
					comp = 1;
			}
			else
			{
				// Default behavior is to convert both to string & compare
				//
				string sx = x.ToString( );
				// The final fallback compares the ToString text under the current culture, so the
				// order can change with locale.
				string sy = y.ToString( );

				comp = string.Compare( sx, sy, false, System.Globalization.CultureInfo.CurrentCulture );
			}

			return comp;
		}

		#endregion // DefaultCompare

		#region UltraListViewItemEnumerator Class

		/// <summary>
		/// Class used implement a typed enumeration of <see cref="UltraListViewItem"/> objects.
		/// </summary>
		public class UltraListViewItemEnumerator : DisposableObjectEnumeratorBase
		{

			internal UltraListViewItemEnumerator( UltraListViewItemsCollection items )
				: base( items )
			{
			}

			/// <summary>
			/// Gets the current <see cref="UltraListViewItem"/> in the enumeration.
			/// </summary>
			public new UltraListViewItem Current
			{
				get
				{
					return (UltraListViewItem)base.Current;
				}
			}
		}

		#endregion // UltraListViewItemEnumerator Class
	}
}
