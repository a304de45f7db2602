namespace Infragistics.Win.UltraWinExplorerBar 
{
	using System;
	using System.Collections;
	using System.Text;
	using System.ComponentModel;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.UIAutomation.Stubs;
	using System.Windows.Automation;

	/// <summary>
	/// The collection of all Items in a Group of the ExplorerBar.
	/// </summary>
	[Serializable()]
	public class UltraExplorerBarItemsCollection : KeyedSubObjectsCollectionBase, IList, ICollection, IEnumerable, ISerializable, IComparer
	{
		#region Private Members
		
		// Hold onto parent
		private UltraExplorerBarGroup group = null;
		// Used when sorting 
		private System.Int32 sortGroupSettingVersion = 0;
		// Used when sorting 
		private System.Int32 sortControlSettingVersion = 0;
		// Used when sorting 
		private System.Int32 sortItemsVersion			= 0;	
		// Used when sorting 
		private System.Int32 itemsVersion = 0;
		// Used when sorting 
		private System.Int32 sortCollectionVersion = 0;
		// Use when re-sorting is needed
		private System.Int32 collectionVersion = 0;

        /// <summary>
        /// A stub representing the element when using the UIA.
        /// </summary>
        private ItemsCollectionUiaProviderStub itemsCollectionUiaProviderStub;

		// Initial capacity setting member
		private int initialCapacity = 10;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor. Creates a new instance of the Collection class
		/// </summary>
		/// <param name="group">The UltraExplorerBarGroup that this collection belongs to</param>
		public UltraExplorerBarItemsCollection( UltraExplorerBarGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// Constructor used for serialization purposes
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		protected UltraExplorerBarItemsCollection(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by type and name rather than read in a fixed order. Item entries
			// are the ones whose type is an item or a subclass of one.
			SerializationInfoEnumerator en = info.GetEnumerator();

			while ( en.MoveNext( ) )
			{
				SerializationEntry entry = en.Current;

				if ( entry.ObjectType == typeof(UltraExplorerBarItem) ||
					entry.ObjectType.IsSubclassOf(typeof(UltraExplorerBarItem) ))
				{
					UltraExplorerBarItem item = (UltraExplorerBarItem)Utils.DeserializeProperty( entry, typeof(UltraExplorerBarItem), null );

					// An item that fails to deserialize is dropped, so the restored list can be
					// shorter than the saved Count.
					if ( item != null )
						this.List.Add( item );
					
					continue;
				}

				if ( entry.Name == "Count" )
				{
					// Set the initial size of the any internal arrays, etc,
					// to optimize performance. Note: This is only a hint.
					this.initialCapacity = Math.Max( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof(int), this.initialCapacity ) );
				}
				else if ( entry.Name == TagSerializationName )
				{
					this.DeserializeTag( entry );
				}
			}
		}

		#endregion Constructor

		#region ISerializable Members

		[SecurityPermission( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Count is written together with the items. The reading constructor uses it only as a
			// capacity hint and rebuilds the list from the item entries.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				// Each item is stored under its position as a string. The sorted indexer is used,
				// so the saved order is the sorted order.
				Utils.SerializeProperty( info, i.ToString(), this[i] );
			}

			this.SerializeTag( info );
			// Derived classes can implement this
			//
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Called while serializing so derived classes can add their own data.
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		[SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter = true )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion

		#region Base Class Overrides

        /// <summary>
        /// Gets the initial capacity of the collection.
        /// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable( false ) ]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#region AllowDuplicateKeys

		/// <summary>
		/// Returns true since duplicate keys are allowed.
		/// </summary>
		/// <returns></returns>
		public override bool AllowDuplicateKeys
		{
			get
			{
				return true;
			}
		}
		#endregion AllowDuplicateKeys

		#region AllowEmptyKeys

		/// <summary>
		/// Returns true since empty keys are allowed.
		/// </summary>
		/// <returns></returns>
		public override bool AllowEmptyKeys
		{
			get
			{
				return true;
			}
		}

		#endregion AllowEmptyKeys

		#region IsReadOnly

		/// <summary>
		/// Returns false since the collection can be modified.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion IsReadOnly

		#endregion Base Class Overrides

		#region Public Properties

		/// <summary>
		/// Indicates the ExplorerBar that this collection belongs to.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get
			{
				if ( this.group == null )
					return null;

				return this.group.ExplorerBar;
			}
		}

		/// <summary>
		/// Indicates the Group that this collection belongs to.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get
			{
				return this.group;
			}
		}

		/// <summary>
		/// Indexer. Allows indexing a Collection by index
		/// </summary>
		/// <param name="index">Index of Item to return.</param>
		/// <returns>The UltraExplorerBarItem found in the given index</returns>
		public UltraExplorerBarItem this[ int index ]
		{
			get
			{
				// Reading by index sorts first, so an index is only meaningful under the current
				// sort order. A change in text or settings can move an item to a different index
				// between two reads.
				this.Sort( );

				return this.GetItem(  index ) as UltraExplorerBarItem;
			}
		}

		/// <summary>
		/// Indexer. Allows indexing a Collection by Item Key
		/// </summary>
		/// <param name="key">Key of Item to return.</param>
		/// <returns>The UltraExplorerBarItem with the given key</returns>
		public UltraExplorerBarItem this[ string key ]
		{
			get
			{
				// Sorting happens before the key lookup. Duplicate keys are allowed, so the match
				// found can depend on the current sort order.
				this.Sort();

				return this.GetItem(  key ) as UltraExplorerBarItem;
			}
		}			

		#endregion Public Properties

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new UltraExplorerBarItem object to the UltraExplorerBarItemsCollection. Returns
		/// a reference to the newly created UltraExplorerBarItem.
		/// </summary>
		/// <returns></returns>
		public UltraExplorerBarItem Add()
		{
			return this.Add( string.Empty );
		}

		/// <summary>
		/// Adds a new UltraExplorerBarItem object to the UltraExplorerBarItemsCollection
		/// </summary>
		/// <param name="item"></param>
		public int Add( UltraExplorerBarItem item )
		{
			if (item == null)
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_14"));

			// Add the new item to the list
			return this.AddHelper( item );
		}

		/// <summary>
		/// Adds a new UltraExplorerBarItem object to the UltraExplorerBarItemsCollection. Returns
		/// a reference to the newly created UltraExplorerBarItem.
		/// </summary>
		/// <param name="key"></param>
		public UltraExplorerBarItem Add( string key )
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem( key );   

			// Add the new item to the list
			int idx = this.AddHelper( item );

			// A result of -1 from AddHelper means the Adding event was cancelled, so null is
			// returned instead of an item that is not in the list.
			if ( idx > -1 )
				return item;
			else
				return null;
		}

		/// <summary>
		/// Adds a new UltraExplorerBarItem object with the given key and display text. Returns
		/// a reference to the newly created UltraExplorerBarItem.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="text"></param>
		public UltraExplorerBarItem Add( string key, string text )
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem( key );   
			item.Text = text;

			// Add the new item to the list
			int idx = this.AddHelper( item );

			if ( idx > -1 )
				return item;
			else
				return null;
		}

		#endregion Add

		#region AddRange

		/// <summary>
		/// Adds multiple UltraExplorerBarItem objects to the Collection
		/// </summary>
		/// <param name="items"></param>
		public void AddRange( UltraExplorerBarItem[] items )
		{
			try
			{
				// Sets this flag so that the VisibleGroups Collection is not recalculated each time an item
				// is added
				if ( null != this.ExplorerBar )
					this.ExplorerBar.VisibleGroupsManager.SuspendVisibleGroupVerification = true;

				// Null entries are skipped silently. A null array throws before anything is
				// suspended.
				for ( int i = 0; i < items.Length; i ++ )
				{
					if ( null != items[ i ] ) 
						this.AddHelper( items[i] );
				}
			}
			finally
			{ 
				// Re-enables calculation of the VisibleGroups collection
				if ( null != this.ExplorerBar )
				{
					this.ExplorerBar.VisibleGroupsManager.SuspendVisibleGroupVerification = false;
				
					// Mark the collection caches dirty so the visible groups and the
					// activateable groups and items are recalculated.
					//
					this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty		= true;
					this.ExplorerBar.ActivateableGroupsAndItemsDirty		= true;
					this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();	//Verify additions immediately

					// Send the Item's changed message
					this.NotifyPropChange( PropertyIds.Items );
				}
			}

		}

		#endregion AddRange

		#region Clear

		/// <summary>
		/// Removes all UltraExplorerBarItem objects from the Collection
		/// </summary>
		public void Clear()
		{
			// Listeners are detached from every item before the list is emptied, so that cleared
			// items cannot raise notifications through this collection.
			UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator enumerator = this.GetEnumerator();

			// Unhook Event Listeners
			//
			try	
			{
				while ( enumerator.MoveNext() )
				{
					UltraExplorerBarItem item = enumerator.Current;
					item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}
			finally	
			{
				IDisposable disposable = enumerator;
				if ( null != disposable )
					disposable.Dispose ();
			}

			this.InternalClear();

			// Send the Item's changed message
			this.NotifyPropChange( PropertyIds.Items );
		}

		#endregion Clear

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator for the UltraExplorerBarItemsCollection
		/// </summary>
		/// <returns></returns>
		public UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator GetEnumerator()
		{
			// We need to sort before allowing enumeration.
			//
			this.Sort( );

			return new UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator( this );
		}

		#endregion GetEnumerator

		#region Insert

		/// <summary>
		/// Inserts an UltraExplorerBarItem at the given location. 
		/// </summary>
		/// <param name="index">Zero based Index where the item will be inserted. If an empty collection, index should equal zero.</param>
		public UltraExplorerBarItem Insert( int index )
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem();   

			// Add the new item to the list
			index = this.InsertHelper( item, index );

			// A result of -1 from InsertHelper means the Adding event was cancelled, so null is
			// returned instead of an item that is not in the list.
			if ( index > -1 )
				return item;
			else
				return null;
		}

		/// <summary>
		/// Inserts an UltraExplorerBarItem at the given location where the "key" parameter will
		/// be used as the Item's Key value.
		/// </summary>
		/// <param name="index">Zero based Index where the item will be inserted. If an empty collection, index should equal zero.</param>
		/// <param name="key"></param>
		public UltraExplorerBarItem Insert( int index, string key )
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem( key );   

			// Add the new item to the list
			index = this.InsertHelper( item, index );

			if ( index > -1 )
				return item;
			else
				return null;
		}

		/// <summary>
		/// Inserts an UltraExplorerBarItem at the given location where the "key" parameter will
		/// be used as the Item's Key value within the collection and the "text" parameter will
		/// be used as the Item's display text.
		/// </summary>
		/// <param name="index">Zero based Index where the item will be inserted. If an empty collection, index should equal zero.</param>
		/// <param name="key"></param>
		/// <param name="text"></param>
		public UltraExplorerBarItem Insert( int index, string key, string text )
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem( key );   
			item.Text = text;

			// Add the new item to the list
			index = this.InsertHelper( item, index );

			if ( index > -1 )
				return item;
			else
				return null;
		}

		/// <summary>
		/// Inserts an UltraExplorerBarItem object at the specified index
		/// </summary>
		/// <param name="index">Zero based Index where the item will be inserted. If an empty collection, index should equal zero.</param>
		/// <param name="item"></param>
		public void Insert( int index, UltraExplorerBarItem item )
		{
			if ( item == null )
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_15") );

			// Add the new item to the list
			this.InsertHelper( item, index );
		}

		#endregion Insert

		#region Remove

		/// <summary>
		/// Removes a specific UltraExplorerBarItem from the Collection
		/// </summary>
		/// <param name="item"></param>
		public void Remove( UltraExplorerBarItem item )
		{
			if ( item == null )
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_16") );

			// Remove the item
			this.RemoveHelper( item );
		}

		/// <summary>
		/// Removes the UltraExplorerBarItem object at the specifed index in the Collection
		/// </summary>
		/// <param name="index">Zero based index of the UltraExplorerBarItem to remove from the Collection</param>
		public void RemoveAt( int index )
		{
			// Validate the index
			//
			if ( index < 0 || index > this.Count - 1 )
			{
				throw new System.ArgumentException(Shared.SR.GetString("LE_V2_Exception_17") );
			}
                
			// Find the Item at that index
			//
			UltraExplorerBarItem item = this.GetItem( index ) as UltraExplorerBarItem;

			if ( item == null )
				throw new System.ArgumentException(Shared.SR.GetString("LE_V2_Exception_18") );

			// Remove the item
			this.RemoveHelper( item );
		}

		#endregion Remove

		#endregion Public Methods

		#region Internal Helper Methods

		internal int AddHelper( UltraExplorerBarItem item )
		{
			CancelableItemEventArgs e = new CancelableItemEventArgs( item, false );

			// Items being repositioned are moved without raising Adding or Added, so a move is not
			// reported as a new item. A Cancel in the Adding handler makes the method return -1
			// and leaves the list unchanged.
			if ( this.ExplorerBar != null && item != null && !item.IsBeingRepositioned )
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemAdding, e );
                        
			// Go ahead and add the item if the Adding event wasn't cancelled
			//
			if ( !e.Cancel )
			{
				// If the item was checked, we need to uncheck another item.
				//
				if ( item.Checked && item.Group != null && item.ExplorerBar != null )
				{
					UltraExplorerBarItem itemToUncheck = item.ExplorerBar.GetItemToUncheck(this.Group);

					if (itemToUncheck != null)
						item.ExplorerBar.CheckItem(itemToUncheck, false, false);
				}

				// Add the new item to the list.
				//
				int retVal = this.InternalAdd( item );
                        
				// Notify the explorer bar of the item adding 
				//
				if ( this.ExplorerBar != null && item != null && !item.IsBeingRepositioned )
					this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemAdded, 
						new ItemEventArgs( item ) );

				// Track subobj changes
				item.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

				// Raising collectionVersion is what makes the next indexed read or enumeration
				// re-sort.
				this.collectionVersion++;
				// Send the Item's changed message
				this.NotifyPropChange( PropertyIds.Items );
                        
				// Return the index of the item within the collection.
				//
				return retVal;
			}

			return -1;
		}

		internal void ChangeIndexOf( UltraExplorerBarItem item, int newIndex )
		{
			// The position is read before the argument checks. A null item therefore gets an index
			// of -1 and is rejected by the same check.
			int oldIndex = this.IndexOf(item);

			if (item == null || oldIndex == -1)
				throw new ArgumentException("Can't reposition item - item not in collection!");

			if (newIndex < 0)
				throw new ArgumentException("Can't reposition item - invalid index specified");

			// With a single item every valid position is the same, so the method returns without
			// sending a notification.
			if ( this.Count == 1 )
				return;

			if (oldIndex != newIndex )
			{
				// Removing and then inserting shifts the items in between by one. For example,
				// moving index 0 to index 2 in a list of 4 leaves the item at index 2, and the
				// former items 1 and 2 move to 0 and 1.
				this.InternalRemoveAt(oldIndex);
				this.InternalInsert(newIndex, item);
			}

			this.NotifyPropChange( PropertyIds.Items );
		}

		/// <summary>
		/// Internal method used to initialize the internal members of the 
		/// UltraExplorerBarItemsCollection.
		/// </summary>
		/// <param name="group">UltraExplorerBarGroup object that owns this collection.</param>
		internal void Initialize( UltraExplorerBarGroup group )
		{
			this.group = group;

			// Initialize the child items
			//
			UltraExplorerBarItemsCollection.UltraExplorerBarItemEnumerator enumerator = this.GetEnumerator();

			try
			{
				while ( enumerator.MoveNext() )
				{
					UltraExplorerBarItem item = enumerator.Current;

					item.Initialize( this );
					item.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}
			finally
			{
				IDisposable disposable = enumerator;

				if ( disposable != null )
					disposable.Dispose ();
			}
		}

		/// <summary>
		/// Inserts an item at the specified index.
		/// </summary>
		/// <param name="item">Item to insert</param>
		/// <param name="index">Index where the item should be inserted.</param>
		internal int InsertHelper( UltraExplorerBarItem item, int index )
		{
			CancelableItemEventArgs e = new CancelableItemEventArgs( item, false );

			if ( this.ExplorerBar != null && item != null && !item.IsBeingRepositioned )
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemAdding, e );
                        
			// Go ahead and add the item if the Adding event wasn't cancelled
			//
			if ( !e.Cancel )
			{
				// If the item was checked, we need to uncheck another item.
				//
				if ( item.Checked && item.Group != null && item.ExplorerBar != null )
				{
					UltraExplorerBarItem itemToUncheck = item.ExplorerBar.GetItemToUncheck(this.Group);

					if (itemToUncheck != null)
						item.ExplorerBar.CheckItem(itemToUncheck, false, false);
				}

				// The index is not clamped here. Its range is enforced by InternalInsert.
				this.InternalInsert( index, item );

				// Notify the explorer bar of the item adding 
				//
				if ( this.ExplorerBar != null && item != null && !item.IsBeingRepositioned )
					this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemAdded, 
						new ItemEventArgs( item ) );

				// Track subobj changes
				item.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

				this.collectionVersion++;
				// Send the Item's changed message
				this.NotifyPropChange( PropertyIds.Items );
                        
				// The requested index is returned. After a later sort the item may sit elsewhere.
				return index;
			}

			return -1;
			
		}

		/// <summary>
		/// Removes an item from the collection
		/// </summary>
		/// <param name="item">Item to be removed</param>
		internal void RemoveHelper( UltraExplorerBarItem item )
		{
			CancelableItemEventArgs e = new CancelableItemEventArgs( item, false );

			// A cancelled Removing event leaves the item, its listeners and the version untouched.
			if ( item != null && !item.IsBeingRepositioned && this.ExplorerBar != null )
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemRemoving, e );
                        
			if ( e.Cancel )
				return;

			// An active item is deactivated before removal, except during an item drag, so that
			// the control does not keep pointing at an item that is gone.
			if ( this.ExplorerBar != null && !this.ExplorerBar.IsItemDragging && item.Active )
				item.Active = false;

			this.InternalRemove( item );

			// Notify the explorer bar of the item removal 
			//
			if ( item != null && !item.IsBeingRepositioned && this.ExplorerBar != null )
				this.ExplorerBar.FireEvent( UltraExplorerBarEventIds.ItemRemoved,
					new ItemEventArgs( item ) );

			// Unhook Event Listeners
			//
			item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.collectionVersion++;
			// Send the Item's changed message
			this.NotifyPropChange( PropertyIds.Items );
		}
		#endregion //Internal Helper Methods

		#region Base Class Overrides

		/// <summary>
		/// Called when a subobject notifies a property change
		/// </summary>
		/// <param name="propChangeInfo">The propChangeInfo containing details about the property change</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// When the Text of an item changes the collection needs to be re-sorted.
			// 
			if ( null != propChangeInfo.FindPropId( PropertyIds.Text ) )
				this.sortItemsVersion++;

			this.NotifyPropChange( PropertyIds.Items, propChangeInfo );
		}
		#endregion //Base Class Overrides

		#region UltraExplorerBarItemEnumerator class
		/// <summary>
		/// Class used to enumerate UltraExplorerBarItem objects. Does not allow modification of underlying list
		/// </summary>
		public class  UltraExplorerBarItemEnumerator  : Infragistics.Shared.DisposableObjectEnumeratorBase 
		{
			/// <summary>Constructor</summary>
			/// <param name="items">Collection to be enumerated</param>
			public UltraExplorerBarItemEnumerator( UltraExplorerBarItemsCollection items ) : base( items )
			{
			}

			/// <summary>Current property</summary>
			public UltraExplorerBarItem Current 
			{
				get
				{
					return (UltraExplorerBarItem)((System.Collections.IEnumerator)this).Current;
				}
			}		
		}
		#endregion UltraExplorerBarItemEnumerator class

		#region Private/Internal Methods

		#region Sort

		private void Sort( )
		{
			// With no control or no group settings there is nothing to compare against, so an
			// unattached collection keeps insertion order.
			if ( null == this.ExplorerBar )
				return;

			if ( ItemSortType.None == this.Group.SettingsResolved.ItemSort )
				return;			

			// An empty collection leaves the recorded versions untouched, so the first add still
			// counts as a change.
			if ( this.Count > 0 )
			{
				// Re-sorting happens only when one of four version pairs differs: items added or
				// removed, item text changed, or the sort setting changed on the group or on the
				// control. Otherwise the list is left in its current order.
				if ( this.sortCollectionVersion != this.collectionVersion
					|| this.sortItemsVersion != this.itemsVersion
					|| this.sortGroupSettingVersion != this.Group.ItemSortVersion
					|| this.sortControlSettingVersion != this.ExplorerBar.ItemSortVersion )
				{
					// The collection passes itself as the comparer, so the order comes from
					// IComparer.Compare below, which reads the group's resolved sort settings on
					// every comparison.
					this.List.Sort( this );

					this.Group.OnItemsCollectionSorted( );

					// The versions are recorded only after the sort and the group notification
					// finish. If either one throws, the next access will try to sort again.
					this.sortCollectionVersion			= this.collectionVersion;
					this.sortItemsVersion				= this.itemsVersion;
					this.sortGroupSettingVersion		= this.Group.ItemSortVersion;
					this.sortControlSettingVersion	= this.ExplorerBar.ItemSortVersion;
				}
			}
		}

		#endregion // Sort

		#endregion // Private/Internal Methods

		#region IList members

		int System.Collections.IList.Add( object value )
		{
			if ( value == null )
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_14"));

			UltraExplorerBarItem item = value as UltraExplorerBarItem;

			if (item == null)
				throw new System.ArgumentException( Shared.SR.GetString( "LER_Exception_4", value.GetType().Name ) );

			return Add( item );
		}

		void System.Collections.IList.Insert( int index, object value )
		{
			if ( value == null )
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_19") );

			UltraExplorerBarItem item = value as UltraExplorerBarItem;

			if ( item == null )
				throw new System.ArgumentException( Shared.SR.GetString( "LER_Exception_5", value.GetType().Name ) );

			this.InsertHelper( item, index );
		}
		
		/// <summary>
		/// IList.IsFixedSize
		/// </summary>
		bool System.Collections.IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		void System.Collections.IList.Remove( object value )
		{
			if ( null == value )
				throw new System.ArgumentException( Shared.SR.GetString("LE_V2_Exception_16") );

			UltraExplorerBarItem item = value as UltraExplorerBarItem;
			if ( item == null )
				throw new System.ArgumentException( Shared.SR.GetString( "LER_Exception_6", value.GetType().Name ) );

			this.Remove( item );
		}
		
		/// <summary>
		/// IList.this[int]
		/// </summary>
		object System.Collections.IList.this[int index]
		{
			get
			{
				// Reading through IList does not sort first, unlike the typed indexer.
				return this.GetItem( index );
			}
			set
			{
				// Setting an entry through IList is not supported. Entries change only through the
				// add, insert and remove methods.
				throw new System.NotSupportedException( Shared.SR.GetString("LE_V2_Exception_20") );
			}
		}

		bool System.Collections.IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion // IList members

		#region IComparer Members

		int IComparer.Compare( object x, object y )
		{
			int retVal = 0;
			// A comparer supplied by the settings takes full precedence over the text comparison.
			// Its result is still negated below for descending order.
			IComparer itemComparer = this.Group.SettingsResolved.ItemSortComparer;

			if ( null != itemComparer )
			{
				retVal = itemComparer.Compare( x, y );
			}
			else
			{
				UltraExplorerBarItem xi = x as UltraExplorerBarItem;
				UltraExplorerBarItem yi = y as UltraExplorerBarItem;

				// Non-items and identical references compare as equal. This keeps a mixed or
				// self-comparing sort from throwing.
				if ( null == xi || null == yi || xi == yi )
					return 0;

				// The comparison is case sensitive and uses the current culture, so the order can
				// differ between machines with different regional settings.
				retVal = string.Compare( xi.Text, yi.Text, false, CultureInfo.CurrentCulture );
			}

			// Descending order is produced by negating the ascending result. For example, "A" vs
			// "B" gives -1 ascending and 1 descending.
			if ( ItemSortType.Descending == this.Group.SettingsResolved.ItemSort )
				return -retVal;

			return retVal;
		}

		#endregion // IComparer Members

		#region Uia

		internal ItemsCollectionUiaProviderStub GetUiaProviderStub()
		{
			return this.GetUiaProviderStub( true );
		}

		internal ItemsCollectionUiaProviderStub GetUiaProviderStub( bool createIfNeeded )
		{
			// The stub is created lazily and then reused. Passing false returns null when no stub
			// has been created yet.
			if ( null == this.itemsCollectionUiaProviderStub && createIfNeeded )
				this.itemsCollectionUiaProviderStub = new ItemsCollectionUiaProviderStub( this );

			return this.itemsCollectionUiaProviderStub;
		}

		#region ItemsCollectionUiaProviderStub

		/// <summary>
		/// This provider gives UI Automation access to the collection, with the group as its parent
		/// and the visible items as its children.
		/// </summary>
		internal class ItemsCollectionUiaProviderStub : FragmentUIAProviderStub
		{
			#region Constructor

			internal ItemsCollectionUiaProviderStub( UltraExplorerBarItemsCollection items )
				: base( items )
			{
			}

			#endregion // Constructor

			#region Items

			public UltraExplorerBarItemsCollection Items
			{
				get
				{
					return this.Context as UltraExplorerBarItemsCollection;
				}
			}

			#endregion // Items

			#region GetRelatedVisibleItem

			private UltraExplorerBarItem GetRelatedVisibleItem( UltraExplorerBarItem startingItem, bool forward )
			{
				UltraExplorerBarItem rItem = null;

				// With no starting item the search starts just outside the list, at -1 going
				// forward or at Count going backward, so the first step lands on the first or last
				// index.
				int idx = startingItem != null ? startingItem.Index : forward ? -1 : this.Items.Count;
				int plus = forward ? 1 : -1;

				// The loop stops at the first item whose resolved visibility is true.
				for ( int i = idx + plus; i >= 0 && i < this.Items.Count; i = i + plus )
				{
					rItem = this.Items[i];

					if ( rItem.VisibleResolved )
						break;
				}

				if (rItem != null && rItem.VisibleResolved)
					return rItem;
				return null;
			}

			#endregion // GetRelatedVisibleItem

			#region base overrides

			/// <summary>
			/// The collection acts as a delegating UI Automation element with an empty bounding
			/// rectangle, exposed as a List control type.
			/// </summary>
			public override bool IsDelegatingProvider { get { return true; } }

			public override System.Drawing.Rectangle GetBoundingRectangle()
			{
				return System.Drawing.Rectangle.Empty;
			}

			public override ControlType GetControlType()
			{
				return ControlType.List;
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
			{
				if ( this.Items.Count == 0 )
					return null;

				// Use the item that fits the requirements
				UltraExplorerBarItem rItem = this.GetRelatedVisibleItem( null, true );

				if ( rItem != null )
					return rItem.GetUiaProviderStub().Provider;

				return null;
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
			{
				if ( this.Items.Count == 0 )
					return null;

				UltraExplorerBarItem rItem = this.GetRelatedVisibleItem( null, false );

				if ( rItem != null )
					return rItem.GetUiaProviderStub().Provider;

				return null;
			}
			
			public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				UltraExplorerBar explorerBar = this.Items.ExplorerBar;

				if ( explorerBar == null )
					return null;

				// Cast to object first because this raises a SecurityException in the VS Designer
				return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)(object)explorerBar.UIAutomationProvider;
			}

			protected override bool GetIsEnabled()
			{
				return true;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return this.Items.ExplorerBar;
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
			{
				UltraExplorerBarGroup group = this.Items.Group;

				if ( group != null )
				{
					// In the navigation pane style with the flyout open, the items are parented to
					// the group flyout rather than the group.
					if ( group.ExplorerBar.IsOutlookNavigationPaneStyle && group.ExplorerBar.IsNavigationPaneFlyoutVisible )
						return group.GetGroupFlyoutUiaProviderStub().Provider;

					return group.GetUiaProviderStub().Provider;
				}

				return null;
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				// Children that are not item providers are handed back to the base navigation.
				UltraExplorerBarItem.ItemUiaProviderStub itemStub = childStub as UltraExplorerBarItem.ItemUiaProviderStub;

				if (null == itemStub)
					return base.NavigateChildren(childStub, forward);

				UltraExplorerBarItem item = itemStub.Item;

				UltraExplorerBarItem rItem = this.GetRelatedVisibleItem( item, forward );

				if ( rItem != null )
					return rItem.GetUiaProviderStub().Provider;

				return null;
			}

			#endregion // base class overrides		
		}

		#endregion // ItemsCollectionUiaProviderStub

		#endregion // Uia
	}
}
