/*
 * Keeps the ordered, key-addressable list of UltraListViewSubItemColumn objects for an
 * UltraListView. The public add, insert, remove, clear and IList members all go through
 * InsertHelper or RemoveHelper. These pair each list change with hooking or unhooking the column's
 * SubObjectPropChanged event and pointing the column at this collection or at null, then
 * optionally raise a notification. AddRange and Clear suppress the per-column notification and
 * raise a single one at the end. Binary serialization writes a Count entry, each column and the
 * tag; the deserialization constructor only stores the columns, and
 * IDeserializationCallback.OnDeserialization later attaches them to this collection.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing.Design;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Collection class for UltraListViewSubItemColumn objects.
    /// </summary>
    [Editor("Infragistics.Win.UltraWinListView.Design.UltraListViewSubItemColumnsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
    [Serializable()]
	[ListBindable(false)]
    public class UltraListViewSubItemColumnsCollection : KeyedSubObjectsCollectionBase, 
                                                         System.Collections.IList, 
                                                         System.Runtime.Serialization.ISerializable,
                                                         System.Runtime.Serialization.IDeserializationCallback
    {
        /// <summary>
        /// Owning list view; InitControl can replace it after construction, so the Control property
        /// returns whichever reference was set last.
        /// </summary>
        private UltraListView control;
        /// <summary>
        /// Capacity reported through InitialCapacity; deserialization can only raise it, so it
        /// never drops below 5.
        /// </summary>
        private int initialCapacity = 5;

        internal UltraListViewSubItemColumnsCollection( UltraListView control ) : base()
		{
			this.control = control; 
		}

        #region NA 9.1 - UltraWinListView MultiColumn Filtering
        /// <summary>
        /// Constructor called during deserialization.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Serialization context</param>
        protected UltraListViewSubItemColumnsCollection(SerializationInfo info, StreamingContext context)
        {
            // Entries are visited in the order the SerializationInfo enumerates them, and columns
            // are appended in that same order.
            SerializationInfoEnumerator e = info.GetEnumerator();

            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;

                // Column entries are recognised by the type of their value, not by their name, so
                // the index names written by GetObjectData play no part in reading.
                if (entry.Value is UltraListViewSubItemColumn)
                {
                    // A column added here is only stored; its collection reference and change
                    // handler are set later in OnDeserialization, once the whole object graph
                    // exists. A null result is skipped.
                    UltraListViewSubItemColumn column = (UltraListViewSubItemColumn)Utils.DeserializeProperty(entry, typeof(UltraListViewSubItemColumn), null);

                    if (column != null)
                        this.InternalAdd(column);
                }
                else
                {
                    switch (entry.Name)
                    {
                        case "Count":
                            // A stored Count of 12 raises the capacity to 12, while a stored Count
                            // of 3 leaves it at 5.
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
                            break;
                        // Restores the generic tag that GetObjectData writes through SerializeTag.
                        case TagSerializationName:
                            this.DeserializeTag(info, TagSerializationName);
                            break;
                    }
                }
            }
        }
        #endregion //NA 9.1 - UltraWinListView MultiColumn Filtering

        #region SetObjectData

        /// <summary>
        /// Writes Count first, then each column under its index as a string ("0", "1", ...), then
        /// the tag. The deserialization constructor reads this layout back.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Utils.SerializeProperty(info, "Count", this.Count);

            for (int i = 0; i < this.Count; i++)
            {
                UltraListViewSubItemColumn column = this.GetItem(i) as UltraListViewSubItemColumn;
                // The index name only keeps entries distinct within the SerializationInfo; the
                // reader identifies columns by their type.
                Utils.SerializeProperty(info, i.ToString(), column);
            }

            // serialize the generic tag object associated with the UltraListViewSubItemColumnsCollection
            this.SerializeTag(info);
        }

		#endregion //SetObjectData

        #region IsFixedSize
        /// <summary>
        /// Indicates whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize { get { return false; } }
        #endregion IsFixedSize
        #region InitialCapacity

        /// <summary>
        /// Hidden from the designer and the property grid; its value comes from the field, which
        /// deserialization may have raised.
        /// </summary>
        [
         DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
         Browsable( false ),
        ]
        protected override int InitialCapacity { get { return this.initialCapacity; } }

        #endregion InitialCapacity
        #region IsReadOnly

        /// <summary>
        /// Indicates if the collection is read-only.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public override bool IsReadOnly { get { return false; } }
        #endregion IsReadOnly
		#region Control

		internal UltraListView Control { get { return this.control; } }

		#endregion Control

        #region AddHelper
        
        /// <summary>
        /// Appending is an insert at Count. For example, with 3 columns the new column lands at
        /// index 3, and 3 is returned.
        /// </summary>
        internal int AddHelper( UltraListViewSubItemColumn column, bool notify)
        {
            this.InsertHelper(this.Count, column, notify);
            return this.Count - 1;
        }

        #endregion AddHelper
        #region InsertHelper

        internal void InsertHelper(int index, UltraListViewSubItemColumn column, bool notify)
        {
            // The column's change event is hooked so that its edits reach OnSubObjectPropChanged.
            // With notify false the caller must raise its own notification, as AddRange does.
            this.InternalInsert(index, column);
            column.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            column.InitCollection(this);
            
            if (notify)
                this.NotifyPropChange(PropertyIds.SubItemColumnAdded);
        }

        #endregion InsertHelper
        #region RemoveHelper

        internal void RemoveHelper(UltraListViewSubItemColumn column, bool notify)
        {
            // Mirrors InsertHelper in reverse order: the handler is unhooked first so the removed
            // column no longer routes changes here, and the column is then detached by giving it a
            // null collection.
            column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.InternalRemove(column);
            column.InitCollection(null);

            if (notify)
                this.NotifyPropChange(PropertyIds.SubItemColumnRemoved);
        }

        #endregion RemoveHelper
        #region AddRange

        /// <summary>
        /// Adds the given UltraListViewSubItemColumn objects to the collection.
        /// </summary>
        /// <param name="columns">The UltraListViewSubItemColumn objects to add to the collection.</param>
        public void AddRange( UltraListViewSubItemColumn[] columns )
		{
            // A null array throws at columns.Length. Each column is added without notification,
            // and one SubItemColumnAdded follows, even when the array is empty.
            for (int i = 0; i < columns.Length; ++i)
            {
                UltraListViewSubItemColumn item = columns[i];
                this.AddHelper(item, false);
            }

            this.NotifyPropChange(PropertyIds.SubItemColumnAdded);
		}

		#endregion AddRange
		#region Add

		/// <summary>
		/// Adds an UltraListViewColumn to the collection.
		/// </summary>
		/// <param name="column">The UltraListViewSubItemColumm to add to the collection.</param>
		public int Add( UltraListViewSubItemColumn column )
		{
            return this.AddHelper(column, true);
		}
		
		/// <summary>
		/// Creates a new UltraListViewSubItemColumn given a key and adds it to the collection.
		/// </summary>
		/// <param name="key">The key of the new UltraListViewSubItemColumn object.</param>
		public UltraListViewSubItemColumn Add( string key )
		{
            // The new column gets this collection in its constructor and again through
            // InitCollection inside AddHelper.
            UltraListViewSubItemColumn column = new UltraListViewSubItemColumn(this, key);
            this.AddHelper(column, true);
            return column;
		}

		#endregion Add
		#region Insert

		/// <summary>
		/// Inserts the UltraListViewSubItemColumn into the collection at the given index.
		/// </summary>
		/// <param name="index">The index at which to insert the UltraListViewSubItemColumn</param>
		/// <param name="column">The UltraListViewSubItemColumn to insert.</param>
		public void Insert( int index, UltraListViewSubItemColumn column )
		{
            // Raises SubItemColumnAdded for the single column, unlike AddRange.
            this.InsertHelper(index, column, true);
		}

		#endregion Insert
		#region Remove

		/// <summary>
		/// Removes the UltraListViewSubItemColumn from the collection.
		/// </summary>
		/// <param name="column">The UltraListViewSubItemColumn object to remove.</param>
		public void Remove( UltraListViewSubItemColumn column )
		{
            this.RemoveHelper(column, true);
		}

		#endregion Remove
		#region RemoveAt

		/// <summary>
		/// Removes the UltraListViewSubItemColumn at the given index.
		/// </summary>
		/// <param name="index">The index of the UltraListViewSubItemColumn to remove.</param>
		public void RemoveAt( int index )
		{
			// The column is found through the int indexer and then removed by reference with
			// RemoveHelper.
			this.RemoveHelper(this[index], true);
		}

		#endregion RemoveAt
		#region Clear

		/// <summary>
		/// Removes all UltraListViewSubItemColumn objects from the collection.
		/// </summary>
		public void Clear()
		{
            // Walks from the last index down so that each removal never shifts the entries still
            // to be visited. Every removal is silent, and a single SubItemColumnsCollectionCleared
            // is raised afterwards, even if the collection was already empty.
            for (int i = this.Count - 1; i >= 0; --i)
            {
                this.RemoveHelper(this[i], false);
            }

			this.NotifyPropChange( PropertyIds.SubItemColumnsCollectionCleared );
		}

		#endregion Clear
        #region ShouldSerialize

        internal bool ShouldSerialize()
        {
            // True when there is at least one column or the tag needs serializing.
            return (this.Count > 0 || this.ShouldSerializeTag());
        }

        #endregion ShouldSerialize
        #region GetColumnFromKey

        internal UltraListViewSubItemColumn GetColumnFromKey( string key )
        {
        	// Performs the same lookup as the string indexer.
        	return this.GetItem( key ) as UltraListViewSubItemColumn;
        }

        #endregion //GetColumnFromKey

        #region InitControl
        
        /// <summary>
        /// Replaces only the owner reference; the columns and their hooks are left as they are.
        /// </summary>
        internal void InitControl( UltraListView control )
		{
			this.control = control;
		}

		#endregion InitControl

		#region OnSubObjectPropChanged

		/// <summary>
		/// SubObjectPropChanged virtual method override.
		/// </summary>
		/// <param name="propChangeInfo">Provides information about the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo) 
		{
			// A column's change is passed on under SubItemColumns, with the column's own
			// PropChangeInfo nested inside it.
			this.NotifyPropChange( PropertyIds.SubItemColumns, propChangeInfo );
       }

		#endregion SubObjectPropChanged
		#region Indexer

		/// <summary>
		/// UltraListViewColumn indexed property by key.
		/// </summary>
		public UltraListViewSubItemColumn this[ string key ] { get { return this.GetItem(key) as UltraListViewSubItemColumn; } }

		/// <summary>
		/// UltraListViewSubItemColumn indexed property by index.
		/// </summary>
		public UltraListViewSubItemColumn this[ int index ] { get { return this.GetItem(index) as UltraListViewSubItemColumn; } }

		#endregion Indexer
        #region IDeserializationCallback

        /// <summary>
        /// Finishes what the deserialization constructor left out: each stored column gets this
        /// collection and the same change handler that InsertHelper would give it, and then the
        /// virtual hook runs for derived types.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {    
            // initialize each column and hook its change notifications
            int count = this.Count;
            for (int i = 0; i < count; ++i)
            {
                UltraListViewSubItemColumn column = this.GetItem(i) as UltraListViewSubItemColumn;
                column.InitCollection(this);
                column.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            this.OnDeserialization(sender);
        }

        /// <summary>
        /// Called when the object has been deserialized.
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void OnDeserialization(object sender)
        {
        }
        #endregion IDeserializationCallback
        #region OnDispose

        /// <summary>
        /// UltraListViewSubItemColumns collection specific Dispose functionality.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
        }

        #endregion OnDispose

        #region IList Members - Explcitly implemented

        /// <summary>
        /// Any value that is not an UltraListViewSubItemColumn, including null, raises
        /// ArgumentNullException.
        /// </summary>
        int System.Collections.IList.Add( object value )
        {
            UltraListViewSubItemColumn column = value as UltraListViewSubItemColumn;

            if (column == null)
                throw new ArgumentNullException("value");
            return this.AddHelper(column, true );
        }

        void System.Collections.IList.Insert( int index, object value )
        {
            UltraListViewSubItemColumn column = value as UltraListViewSubItemColumn;

            if (column == null)
                throw new ArgumentNullException("value");

            this.InsertHelper(index, column, true );
        }

        void System.Collections.IList.Remove( object value )
        {
            UltraListViewSubItemColumn column = value as UltraListViewSubItemColumn;

            if (column == null)
                throw new ArgumentNullException("value");

            this.RemoveHelper(column, true);
        }

        /// <summary>
        /// The getter returns the stored object without a cast, unlike the typed int indexer.
        /// </summary>
        object System.Collections.IList.this[int index]
        {
            get
            {
                return this.GetItem(index);
            }
            set
            {
                UltraListViewSubItemColumn column = value as UltraListViewSubItemColumn;

                if (column == null)
                    throw new ArgumentNullException("value");

                // Replacement removes the old column silently and inserts the new one at the same
                // index with SubItemColumnAdded, so only one notification is raised and the count
                // stays the same, for example 4 before and after setting index 2.
                RemoveHelper(this[index], false);
                InsertHelper(index, column, true);
            }
        }

        /// <summary>
        /// Routes to the public Clear, so the single cleared notification applies here too.
        /// </summary>
        void System.Collections.IList.Clear()
        {
            this.Clear();
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

		#endregion IList Members - Explcitly implemented

        #region Overrides

        /// <summary>
        /// Coerces the collection into a printable string representation.
        /// </summary>
        /// <returns>Coerces the collection into a printable string representation.</returns>
        public override string ToString()
        {
            return string.Empty;
        }

        #region IList.Contains
        /// <summary>
        /// Delegates to the base membership check without any type test.
        /// </summary>
        bool System.Collections.IList.Contains(object value)
        {
            return base.Contains(value);
        }
        #endregion //IList.Contains

        #endregion Overrides

        #region UltraListViewSubItemColumnsEnumerator
        /// <summary>
        /// UltraListViewSubItemColumn enumerator class.
        /// </summary>
        public class UltraListViewSubItemColumnsEnumerator : DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Current casts each element to UltraListViewSubItemColumn.
            /// </summary>
            internal UltraListViewSubItemColumnsEnumerator(UltraListViewSubItemColumnsCollection columns) : base(columns) { }

            /// <summary>
            /// UltraListViewSubItemColumn indexed property.
            /// </summary>
            public UltraListViewSubItemColumn Current { get { return (UltraListViewSubItemColumn)((System.Collections.IEnumerator)this).Current; } }
        }
        #endregion // UltraListViewSubItemColumnsEnumerator
    }
}
