using System;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Collection class for UltraListViewSubItem objects.
    /// </summary>
    [ 
		Serializable()
	]
    public class UltraListViewSubItemsCollection : UltraListViewItemsCollectionBase
	{
        // A subitem exists for each column for every item.
        //
        private UltraListViewItem parentItem = null;
        /// <summary>
        /// int.MinValue marks a collection that has not been synchronized yet. Reset puts it back
        /// so the next access rebuilds the slot layout.
        /// </summary>
        private int collectionVersion = int.MinValue;

		internal UltraListViewSubItemsCollection( UltraListViewItem parentItem ) : base() 
		{ 
			this.parentItem = parentItem;
		}

        #region NA 10.1 - CellUpdate
        /// <summary>
        /// Returns a subitem given a subitem column reference.
        /// </summary>
        public UltraListViewSubItem this[UltraListViewSubItemColumn column]
        {
            // Synchronizing first keeps column.Index equal to the slot that holds that column's
            // subitem.
            get
            {
                this.VerifyControl();
				this.SynchronizeWithSubItemColumnsCollection();
				return this.GetSubItem( column.Index );
            }
        }
        #endregion // NA 10.1 - CellUpdate

        /// <summary>
        /// Returns a subitem given a key.
        /// </summary>
        public UltraListViewSubItem this[string key] 
        { 
            get
            {
                UltraListView listView = this.VerifyControl();
                this.SynchronizeWithSubItemColumnsCollection();

                // Keys are resolved through the control's column collection, not this collection,
                // because subitem keys may repeat.
                UltraListViewSubItemColumn column = listView.SubItemColumns[key];
				return this.GetSubItem( column.Index );
            }
        }

        /// <summary>
        /// Returns the subitem at the given index.
        /// </summary>
        public UltraListViewSubItem this[int index] 
        { 
            get
            {
                UltraListView listView = this.VerifyControl();
				this.SynchronizeWithSubItemColumnsCollection();
				
                return this.GetSubItem( index );
            }
        }

        #region VerifyControl

        /// <summary>
        /// Subitems need the control's column collection, so an item not attached to a control
        /// cannot reach them.
        /// </summary>
        private UltraListView VerifyControl()
        {
            UltraListView listView = this.parentItem.Control;

            if (listView == null)
                throw new Exception(Infragistics.Shared.SR.GetString("LER_Exception_CannotAccessSubItemsCollectionWithNoControl"));

            return listView;
        }

        #endregion // VerifyControl
        #region ToString

        /// <summary>
        /// Coerces the collection into a printable string representation.
        /// </summary>
        /// <returns>An empty string.</returns>
        public override string ToString()
        {
            return string.Empty;
        }

        #endregion // ToString

		#region GetEnumerator

		/// <summary>
		/// Returns a type safe UltraListSubViewItemEnumerator.
		/// </summary>
		public UltraListViewSubItemsCollection.UltraListViewSubItemEnumerator GetEnumerator()
		{
			return new UltraListViewSubItemsCollection.UltraListViewSubItemEnumerator(this);
		}

		#endregion GetEnumerator
        #region AddHelper

        internal void AddHelper( UltraListViewSubItemColumn column, bool notify )
        {
            UltraListViewSubItem subItem = new UltraListViewSubItem(this.parentItem, column);
            this.AddHelper(subItem, column, notify);
        }

        internal void AddHelper( UltraListViewSubItem subItem, UltraListViewSubItemColumn column, bool notify )
        {
            this.InternalAdd(subItem);
            subItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            
            subItem.Initialize(this.parentItem, column);

            if (notify)
                this.NotifyPropChange(PropertyIds.SubItems);
        }

        #endregion AddHelper
        #region RemoveHelper

        internal void RemoveHelper( UltraListViewSubItem subItem, bool notify)
        {
            subItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.InternalRemove(subItem);

            if (notify)
                this.NotifyPropChange(PropertyIds.SubItems);
        }

        #endregion RemoveHelper
        #region OnSubObjectPropChanged

        /// <summary>
        /// SubObjectPropChanged virtual method override.
        /// </summary>
        /// <param name="propChangeInfo">Provides information about the change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo) 
        {
            this.NotifyPropChange(PropertyIds.SubItems, propChangeInfo);
        }

		#endregion SubObjectPropChanged
        #region InitParentItem

        internal void InitParentItem(UltraListViewItem parentItem)
        {
            this.parentItem = parentItem;
        }

        #endregion

        // ------------------------------------------------------------------------------------
        #region SynchronizeWithSubItemColumnsCollection

		internal void SynchronizeWithSubItemColumnsCollection()
		{
            // Brings the slot list in line with the control's columns. Afterwards there is exactly
            // one slot per column, and each subitem is moved to the slot matching its column's
            // index, with null placeholders for subitems not yet created.
            UltraListView listView = this.parentItem.Control;

			// While updates are suspended the list is left as it is. The version is not recorded,
			// so the first call after resuming still synchronizes.
			if ( null != listView && listView.versionNumberManager.SuspendCollectionUpdates )
				return;

			// Without a control there are no columns, so no slots are kept.
			if (listView == null)
			{
				this.InternalClear();
				return;
			}

			if ( this.collectionVersion != listView.versionNumberManager.SubItemsCollectionVersion )
			{
				// Recorded before the work, so it is stored even on the early return for zero
				// columns.
				this.collectionVersion = listView.versionNumberManager.SubItemsCollectionVersion;

				UltraListViewSubItemColumnsCollection columns = listView.SubItemColumns;

				int count = columns.Count;
				// This is the live backing list, so inserts and removals on it change the
				// collection directly.
				System.Collections.ArrayList localList = this.List;

				if (count == 0)
				{
					this.InternalClear();
					return;
				}

				// For example, a column inserted at position 0 gives existing subitems a and b
				// column indices 1 and 2. Slot 0 gets a null, then a and b are found at slots 1
				// and 2 and left in place.
				for (int i = 0; i < localList.Count; i++)
				{
					if (localList[i] != null)
					{
						UltraListViewSubItem item = localList[i] as UltraListViewSubItem;
						UltraListViewSubItemColumn column = item.Column;
						int index = column.Index;
						
						// An index below zero means the column was removed, so the slot is
						// dropped. An index below the slot drops the slot before, shifting the
						// subitem left. An index above inserts a null, shifting it right. In each
						// case the loop revisits the subitem at its new position.
						if (index < 0)
						{
							this.InternalRemove(i);
							i--;
						}
						else if (index < i)
						{
							this.InternalRemove(i - 1);
							i -= 2;
						}
						else if (index > i)
							localList.Insert(i, null);
					}
				}

				// Trims surplus slots, or pads with nulls, until there is one slot per column.
				// Padded slots get subitems only when first read.
				if (count < localList.Count)
					localList.RemoveRange(count, localList.Count-count);
				else if (count > localList.Count)
				{
					while (count > localList.Count)
						localList.Add(null);
				}
			}
		}

		#endregion // SynchronizeWithSubItemColumnsCollection
		// ------------------------------------------------------------------------------------
		#region GetSubItem
        
		private UltraListViewSubItem GetSubItem( int index )
        {
            // Callers synchronize first so index is a column index. A null slot gets its subitem
            // created, hooked and stored here, so subitems exist only for cells that were read. An
            // index outside the list throws ArgumentOutOfRangeException from ArrayList.
            UltraListView listView = this.parentItem.Control;
			if (listView == null)
			{
				return null;
			}

            UltraListViewSubItem subItem = this.List[index] as UltraListViewSubItem;
            
            if (subItem == null)
            {
                subItem = new UltraListViewSubItem(this.parentItem, listView.SubItemColumns[index]);
                subItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                this.List[index] = subItem;
            }

            return subItem;
        }

		#endregion // GetSubItem

		// ------------------------------------------------------------------------------------

		#region HasSubItem

		internal bool HasSubItem( UltraListViewSubItemColumn column )
		{
			// Unlike the indexers, this never creates a subitem. It only answers whether one has
			// already been made for the column.
			if ( null == column )
				throw new ArgumentNullException( "column" );

			this.SynchronizeWithSubItemColumnsCollection();
			int index = column.Index;
			if ( index < 0 || index >= this.List.Count )
				return false;

			UltraListViewSubItem subItem = this.List[index] as UltraListViewSubItem;
			return null != subItem;
		}

		#endregion // HasSubItem

		// ------------------------------------------------------------------------------------
        #region GetItem

        /// <summary>
        /// Gets the item at the given index.
        /// </summary>
        /// <param name="index">The index of the item to retrieve.</param>
        /// <returns>The item at the given index position in the listResolution collection.</returns>
		public override object GetItem( int index )
        {
			this.SynchronizeWithSubItemColumnsCollection();
			return this.GetSubItem(index);
        }

        #endregion GetItem

		// ------------------------------------------------------------------------------------
		#region ShouldSerialize

		internal protected override bool ShouldSerialize()
        {
            // Reading each slot through GetItem creates a subitem for every null slot as a side
            // effect.
            if ( this.ShouldSerializeTag() )
                return true;

            if ( this.List.Count > 0 )
            {			
                for ( int i = 0; i < this.List.Count; i++ )
                {
                    UltraListViewSubItem subItem = this.GetItem( i ) as UltraListViewSubItem;
                    if ( subItem.ShouldSerialize( ) )
                        return true;
                }
            }
			
			return false;
		}

		#endregion // ShouldSerialize

        #region GetList

        internal System.Collections.ArrayList GetList()
        {
            return this.List;
        }

        #endregion //GetList

        #region Reset

        internal void Reset()
        {
            // Clears the subitems and the tag and forgets the synchronized version, so the next
            // access rebuilds the slots.
            this.Clear();
            this.ResetTag();
            this.collectionVersion = int.MinValue;
        }

        #endregion //Reset
        #region Clear

        internal void Clear()
        {
            this.Clear(false);
        }

        /// <summary>
        /// Clear collection plus dispose off old ones, but optionally.
        /// </summary>
        /// <param name="dispose">Whether to dispose off old collections or not.</param>
        internal void Clear(bool dispose)
        {
            System.Collections.ArrayList list = this.List;
            int count = list.Count;

            // Clear in reverse to avoid having to shift array elements
            for ( int i = count - 1; i >= 0; i-- )
            {
                UltraListViewSubItem subItem = list[i] as UltraListViewSubItem;
                if ( null != subItem )
                {
                    this.RemoveHelper( subItem, false );

                    if ( dispose )
                        subItem.Dispose( );
                }
            }
        }

        #endregion //Clear
        #region OnDispose
        
        /// <summary>
        /// UltraListViewSubItems collection specific Dispose functionality.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            // Uses the disposing variant, so subitems are disposed as well as removed.
            this.Clear( true );
        }

        #endregion OnDispose

		#region AllowDuplicateKeys

		/// <summary>
		/// The SubItems collection allows duplicate keys because all key lookups are made through the columns collection.
		/// Since every item has all the columns but may not have all the subitems, a null subitem is placed in the
		/// collection in order to keep the index of the column consistent with the index of the subitem.
		/// </summary>
		public override bool AllowDuplicateKeys { get { return true; } }

		#endregion AllowDuplicateKeys
        #region Count
        /// <summary>
        /// Returns the number of subitems.
        /// </summary>
        public override int Count
        {
            get
            {
                // Without a parent item or control there are no columns, so the count is 0.
                // Otherwise synchronizing makes it equal the column count.
                if ( this.parentItem != null && this.parentItem.Control != null )
                {
                    this.SynchronizeWithSubItemColumnsCollection();
                    return base.Count;
                }

                return 0;
            }
        }
        #endregion //Count
        #region NA 9.1 - UltraWinListView MultiColumn Filtering
        /// <summary>
        /// Constructor called during deserialization.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization context</param>
        protected UltraListViewSubItemsCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion NA 9.1 - UltraWinListView MultiColumn Filtering
        #region OnDeserialization
        /// <summary>
        /// Called when the object has been deserialized.
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
        }
        #endregion OnDeserialization
        #region UltraListViewSubItemEnumerator
        /// <summary>
		/// UltraListViewSubItem enumerator class.
		/// </summary>
		public class UltraListViewSubItemEnumerator : DisposableObjectEnumeratorBase
		{
			internal UltraListViewSubItemEnumerator(UltraListViewSubItemsCollection subItems) : base(subItems) { }

			/// <summary>
			/// UltraListViewSubItems indexed property.
			/// </summary>
			public UltraListViewSubItem Current { get { return (UltraListViewSubItem)((System.Collections.IEnumerator)this).Current; } }
		}

		#endregion	// UltraListViewSubItemEnumerator
    }
}
