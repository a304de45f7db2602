#region Using directives

using System;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms.Design;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryToolItemCollection

    [Serializable()]
    [ListBindable(false)]
    [System.ComponentModel.Editor("Infragistics.Win.UltraWinToolbars.GalleryToolItemCollectionUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public class GalleryToolItemCollection : KeyedSubObjectsCollectionBase, System.Runtime.Serialization.ISerializable, IList, ICollection, IEnumerable
    {
        private PopupGalleryTool owner;
        private List<GalleryToolItem> deserializedItems;
        private int version;
        private int initialCapacity = 5;

        public GalleryToolItemCollection(PopupGalleryTool owner)
        {
            this.owner = owner;
        }

        #region Serialization

        #region Constructor

        /// <summary><b><i>[ Serialization ]</i></b></summary>
        /// <param name="info">The serialization information object.</param>
        /// <param name="context">The serialization context object.</param>
        protected GalleryToolItemCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // get a serialization enumerator
            System.Runtime.Serialization.SerializationInfoEnumerator info_enumerator = info.GetEnumerator();
            System.Runtime.Serialization.SerializationEntry info_entry;

            while (info_enumerator.MoveNext())
            {
                info_entry = info_enumerator.Current;

                // Entries are matched by value type, not by name, so every GalleryToolItem entry
                // is collected, whatever its key. Items are added in the order the enumerator
                // returns them.
                if (info_entry.Value is GalleryToolItem)
                {
                    GalleryToolItem newInst 
                        = (GalleryToolItem)Utils.DeserializeProperty(info_entry, typeof(GalleryToolItem), null);
                    
                    if (newInst != null)
                        this.DeserializedItems.Add(newInst);
                }
                else if (info_entry.Name == "Count")
                {
                    // The stored count is used only to size the list that holds deserialized
                    // items. It is never treated as the real number of entries, because entries
                    // that fail to deserialize to a non-null item are skipped.
                    int deserializedCount = (int)Utils.DeserializeProperty(info_entry, typeof(int), this.initialCapacity);

                    // The capacity can only grow. A stored count of 0 or less leaves the default
                    // of 5 in place.
                    this.initialCapacity = Math.Max(this.initialCapacity, deserializedCount);

                    // The list is pre-sized only if no item entry has already created it. The
                    // enumerator may return "Count" after some items, and replacing the list then
                    // would lose them.
                    if (deserializedCount > 0 && null == this.deserializedItems)
                        this.deserializedItems = new List<GalleryToolItem>(deserializedCount);
                }
                else if (info_entry.Name == TagSerializationName)
                {
                    this.DeserializeTag(info_entry);
                }
            }
        }

        #endregion Constructor

		#region GetObjectData

        /// <summary>
        /// Retrieves the serialization data.
        /// </summary>
        /// <param name="info">The serialization information object.</param>
        /// <param name="context">The serialization context object.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Save count so we can get the right size when deserializing.
            //
            Utils.SerializeProperty (info, "Count", this.Count);

            // Each item is written under its index as a decimal string. "Count" is written first,
            // so the reader can size its list.
            for (int i = 0 ; i < this.Count ; ++i )
            {
                Utils.SerializeProperty( info, i.ToString(), this[i] );
            }

            this.SerializeTag(info);
        }

        #endregion GetObjectData

        #endregion Serialization

        #region Base Class Overrides

		#region AllowDuplicateKeys

		/// <summary>
		/// Returns false since this collection does not allow duplicate keys.
		/// </summary>
		public override bool AllowDuplicateKeys { get { return false; } }

		#endregion //AllowDuplicateKeys

		#region AllowEmptyKeys

		/// <summary>
		/// Returns false since this collection does not allow empty string keys.
		/// </summary>
		public override bool AllowEmptyKeys { get { return false; } }

		#endregion //AllowEmptyKeys

        #region InitialCapacity

        /// <summary>
        /// Returns the initial list capacity.
        /// </summary>
        protected override int InitialCapacity { get { return this.initialCapacity; } }

        #endregion InitialCapacity

        #region IsReadOnly

        /// <summary>
        /// Returns false indicating that the collection is not read only.
        /// </summary>
        public override bool IsReadOnly { get { return false; } }

        #endregion IsReadOnly

        #region OnDispose

        /// <summary>
        /// Invoked when disposing the collection.
        /// </summary>
        protected override void OnDispose()
        {
            // Clearing with isDisposing set disposes each item and skips the change notification.
            // It must run before the base disposal.
            this.InternalClear(true);

            base.OnDispose();
        }

        #endregion // OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Invoked when a property has been changed on a subobject.
        /// </summary>
        /// <param name="propChange">Information about the property that was changed.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Any change inside an item bumps the version and is passed on under the
            // GalleryToolItem id. Code that caches by Version sees this as a change to the
            // collection.
            this.version++;

            this.NotifyPropChange(PropertyIds.GalleryToolItem, propChange);
            
            base.OnSubObjectPropChanged(propChange);
        }

        #endregion //OnSubObjectPropChanged	

        #region PreventSerialization

        /// <summary>
        /// Indicates whether the collection should be serialized.
        /// </summary>
        /// <remarks><p class="note"><b>Note:</b> This member is intended for use by the property serialization infrastructure and is not intended to be used directly from your code.</p></remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override bool PreventSerialization { get { return this.Count == 0; } }

        #endregion PreventSerialization

        #endregion Base Class Overrides

        #region Methods

        #region Add

        /// <summary>
        /// Adds a <see cref="GalleryToolItem"/> object to the Items collection.
        /// </summary>
        /// <param name="item">A <see cref="GalleryToolItem"/> object representing the Item to add to the collection.</param>
        public int Add(GalleryToolItem item)
        {
            // The new item always goes at the end, and its index is returned.
            int index = this.Count;

            this.InternalAdd(index, item);

            return index;
        }

        #endregion // Add

        #region Add (string)

        /// <summary>
        /// Adds a <see cref="GalleryToolItem"/> to the Items collection.
        /// </summary>
        /// <param name="key">An object representing the key of the <see cref="GalleryToolItem"/> to add</param>
        /// <returns>A <see cref="GalleryToolItem"/> object representing the newly added <see cref="GalleryToolItem"/>.</returns>
        public GalleryToolItem Add(string key)
        {
            // The item is created with the key and then added. Duplicate or empty keys are refused
            // by the base collection, because both Allow properties return false.
            GalleryToolItem instance = new GalleryToolItem(key);
            this.Add(instance);
            return instance;
        }

        #endregion // Add (string)

        #region AddRange

        /// <summary>
        /// Adds a <see cref="GalleryToolItem[]"/> to the Items collection.
        /// </summary>
        /// <param name="items"><see cref="GalleryToolItem[]"/> to add</param>
        public void AddRange(GalleryToolItem[] items)
        {
            // Items are added one at a time. If one fails, the items before it stay added.
            if (items == null)
                throw new ArgumentNullException("items");

            foreach (GalleryToolItem item in items)
            {
                this.Add(item);
            }
        }

        #endregion // AddRange

        #region Clear

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            this.InternalClear(false);
        }

        #endregion // Clear

        #region Insert

        /// <summary>
        /// Adds a <see cref="GalleryToolItem"/> object to the Items collection.
        /// </summary>
        /// <param name="index">A numeric value representing index of the <see cref="GalleryToolItem"/> to access.</param>
        /// <param name="item">A <see cref="GalleryToolItem"/> object to insert into the collection.</param>
        public void Insert(int index, GalleryToolItem item)
        {
            this.InternalAdd(index, item);
        }

        #endregion // Insert

        #region Insert(string)

        /// <summary>
        /// Adds a <see cref="GalleryToolItem"/> object to the Items collection.
        /// </summary>
        /// <param name="index">A numeric value representing index of the <see cref="GalleryToolItem"/> to access.</param>
        /// <param name="key">A numeric value representing the key of the <see cref="GalleryToolItem"/> to access.</param>
        /// <returns>A reference to the newly added <see cref="GalleryToolItem"/></returns>
        public GalleryToolItem Insert(int index, string key)
        {
            GalleryToolItem instance = new GalleryToolItem(key);
            this.Insert(index, instance);
            return instance;
        }

        #endregion // Insert(string)

        #region Remove

        /// <summary>
        /// Removes a <see cref="GalleryToolItem"/> from the Items collection.
        /// </summary>
        /// <param name="item"><see cref="GalleryToolItem"/> to remove.</param>
        public void Remove(GalleryToolItem item)
        {
            this.InternalRemove(item);
        }

        #endregion // Remove

        #region RemoveAt

        /// <summary>
        /// Removes a <see cref="GalleryToolItem"/> from the Items collection.
        /// </summary>
        /// <param name="index">A numeric value representing index of the <see cref="GalleryToolItem"/> to access.</param>
        public void RemoveAt(int index)
        {
            // The item is looked up by index first, so an invalid index fails in the indexer
            // before anything changes.
            GalleryToolItem item = this[index];
            if (null != item)
                this.InternalRemove(item);
        }

        #endregion // RemoveAt

        #region Reset

        /// <summary>
        /// Resets the collection to its default state.
        /// </summary>
        public void Reset()
        {
            // The Tag is reset before the items are cleared. Clear raises the Items notification.
            this.ResetTag();
            this.Clear();
        }

        #endregion Reset

        #region ShouldSerialize

        /// <summary>
        /// Determines if the collection needs to be serialized.
        /// </summary>
        /// <returns>True if the collection needs to be serialized.</returns>
        public bool ShouldSerialize()
        {
			// True when a Tag or at least one item is present.
			return this.ShouldSerializeTag() || this.Count > 0;
        }

        #endregion // ShouldSerialize

        #region Clone

        /// <summary>
        /// Each item is cloned, because InternalAdd refuses items that already have an owner. The
        /// Tag is not copied.
        /// </summary>
        internal GalleryToolItemCollection Clone(PopupGalleryTool newOwner)
        {
            GalleryToolItemCollection clone = new GalleryToolItemCollection(newOwner);
	
	        foreach ( GalleryToolItem item in this )
	            clone.Add( item.Clone() );

	        return clone;
        }

        #endregion //Clone	

        #endregion Methods

        #region Internal Methods

		#region Initialize

		/// <summary>
        /// Invoked at the completion of a deserialization so the collection can be initialized.
        /// </summary>
        internal void Initialize(PopupGalleryTool galleryTool)
        {
			// store the reference
            this.owner = galleryTool;

			// Re-adds the items kept by the serialization constructor now that an owner is known.
			// Before this runs, the deserialized items are not in the collection and have no
			// change handler attached.
			foreach (GalleryToolItem item in this.DeserializedItems)
                this.InternalAdd(item);
        }

		#endregion Initialize

		#region InternalAdd

		/// <summary>
		/// Every add and insert goes through here. It rejects null and disposed items and items
		/// that already belong to a collection. It then bumps the version, subscribes to the item's
		/// changes, and only then places the item and raises the Items notification.
		/// </summary>
		internal void InternalAdd(int index, GalleryToolItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            item.VerifyNotDisposed();
            item.VerifyNotOwned();

            this.version++;

            // The handler is attached before the insert. Any change raised by the item from that
            // point on reaches OnSubObjectPropChanged.
            item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.InternalInsert(index, item);

            this.NotifyPropChange(PropertyIds.Items);
        }

		#endregion InternalAdd

		#region InternalClear

		/// <summary>
		/// Clears the gallery's active preview item before detaching the items, so the owner is not
		/// left pointing at a removed item. Items are disposed only when the collection itself is
		/// being disposed. A plain Clear leaves them alive and raises the Items notification.
		/// </summary>
		internal void InternalClear(bool isDisposing)
		{
			this.version++;

			if (this.owner != null)
				this.owner.ClearActiveItem(false, GalleryArea.Preview);

			foreach ( GalleryToolItem item in this )
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				if (isDisposing)
					item.Dispose();
			}

			this.InternalClear();

			// No notification is raised during disposal.
			if ( !isDisposing )
				this.NotifyPropChange( PropertyIds.Items );
		}

		#endregion InternalClear

		#region InternalRemove

		/// <summary>
		/// Null is ignored silently. The owner's active item is cleared only if it is the item
		/// being removed. A removed item is always disposed, so it cannot be added again, because
		/// InternalAdd checks VerifyNotDisposed.
		/// </summary>
		internal void InternalRemove(GalleryToolItem item)
        {
            if (null == item)
                return;

            this.version++;

            // This runs before the base removal, so the owner drops its reference while the item
            // is still in the collection.
            if (this.owner != null && this.owner.ActiveItem == item)
                this.owner.ClearActiveItem(false, GalleryArea.Preview);

            base.InternalRemove(item);

            // Detaching after the base removal means no further change events from this item reach
            // the collection before it is disposed.
            item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            item.Dispose();

            this.NotifyPropChange(PropertyIds.Items);
        }

		#endregion InternalRemove

        #endregion // Internal Methods

        #region Properties

        #region this[int] indexer

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="index">The index of the <see cref="GalleryToolItem"/> to return.</param>
        /// <returns>A reference to the Item at the specified index.</returns>
        public GalleryToolItem this[int index] { get { return (GalleryToolItem)this.GetItem(index); } }

        #endregion // this[int] indexer

        #region this[string] indexer

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="key">The key of the Item to return.</param>
        /// <returns>A reference to the <see cref="GalleryToolItem"/> with the specified key.</returns>
        public GalleryToolItem this[string key] { get { return (GalleryToolItem)this.GetItem(key); } }

        #endregion // this[string] indexer

        #region ToolbarsManager (public)

        /// <summary>
        /// Returns the associated <see cref="UltraToolbarsManager"/> instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraToolbarsManager ToolbarsManager { get { return this.owner.ToolbarsManager; } }

        #endregion // ToolbarsManager (public)

        #region Internal Properties

        #region GalleryTool

        internal PopupGalleryTool GalleryTool { get { return this.owner; } }

        #endregion //GalleryTool

        #region Version

        /// <summary>
        /// Goes up on every add, remove, clear and sub-object change. Callers compare it to tell
        /// whether the contents have changed.
        /// </summary>
        internal int Version { get { return this.version; } }

        #endregion //Version	
    
        #region DeserializedItems

        /// <summary>
        /// Created on first use, with InitialCapacity, which may already have been raised by the
        /// stored count.
        /// </summary>
        private List<GalleryToolItem> DeserializedItems
        {
        	get 
	        { 
		        if ( this.deserializedItems == null ) 
			        this.deserializedItems = new List<GalleryToolItem>(this.InitialCapacity);

		        return this.deserializedItems; 
	        }
        }

        #endregion //DeserializedItems	

        #endregion // Internal Properties

        #endregion Properties

        #region IList Members

        /// <summary>
        /// The untyped add accepts only GalleryToolItem instances.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
			if (value == null) { throw new ArgumentNullException("value", "Can't add a null value to a Items collection"); }

            GalleryToolItem item = value as GalleryToolItem;

			if (item == null) { throw new ArgumentException(string.Format("Can't add a '{0}' object to a Items collection", value.GetType().Name)); }

			return this.Add(item);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
			if (value == null) { throw new ArgumentNullException("value", "Can't insert a null value into a Items collection"); }

			GalleryToolItem item = value as GalleryToolItem;

			if (item == null) { throw new ArgumentException(string.Format("Can't insert a '{0}' object to a Items collection", value.GetType().Name)); }

			this.Insert(index, item);
        }

        bool System.Collections.IList.IsFixedSize
        { 
            get { return false; } 
        }

        void System.Collections.IList.Remove(object value)
        {
            if (value == null) { throw new ArgumentNullException("Can't remove a null value from a Items collection"); }
			GalleryToolItem item = value as GalleryToolItem;

			if ( item == null ) { throw new ArgumentException(string.Format("Can't remove a '{0}' object from a Items collection", value.GetType().Name)); }

			this.Remove(item);
        }

        object System.Collections.IList.this[int index]
        {
            get { return this[index]; }
            // Items cannot be replaced by index. Use Remove and Insert instead.
            set { throw new NotSupportedException("Set not supported in Items collection"); }
        }

        bool System.Collections.IList.Contains(object value)
        {
            return base.Contains(value);
        }
        #endregion

    }

    #endregion GalleryToolItemCollection

    #region GalleryToolItemGroupCollection

    [Serializable()]
    [ListBindable(false)]
    [System.ComponentModel.Editor("Infragistics.Win.UltraWinToolbars.GalleryToolItemGroupCollectionUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
    public class GalleryToolItemGroupCollection : KeyedSubObjectsCollectionBase, System.Runtime.Serialization.ISerializable, IList, ICollection, IEnumerable, IEnumerable<GalleryToolItemGroup>
    {
        private PopupGalleryTool owningGallery;
        private List<GalleryToolItemGroup> deserializedGroups;
        private int version;
        private int initialCapacity = 5;

        public GalleryToolItemGroupCollection(PopupGalleryTool owner)
        {
            this.owningGallery = owner;
        }

        #region Serialization

        #region Constructor

        /// <summary><b><i>[ Serialization ]</i></b></summary>
        /// <param name="info">The serialization information object.</param>
        /// <param name="context">The serialization context object.</param>
        protected GalleryToolItemGroupCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // get a serialization enumerator
            System.Runtime.Serialization.SerializationInfoEnumerator info_enumerator = info.GetEnumerator();
            System.Runtime.Serialization.SerializationEntry info_entry;

            while (info_enumerator.MoveNext())
            {
                info_entry = info_enumerator.Current;

                // Groups are matched by value type, not by entry name. They are kept in the order
                // the enumerator returns them.
                if (info_entry.Value is GalleryToolItemGroup)
                {
                    GalleryToolItemGroup newInst
                        = (GalleryToolItemGroup)Utils.DeserializeProperty(info_entry, typeof(GalleryToolItemGroup), null);

                    if (newInst != null)
                        this.DeserializedGroups.Add(newInst);
                }
                else if (info_entry.Name == "Count")
                {
                    // Same as in the item collection: the stored count only sizes the deserialized
                    // list, and the capacity never drops below 5.
                    int deserializedCount = (int)Utils.DeserializeProperty(info_entry, typeof(int), this.initialCapacity);

                    this.initialCapacity = Math.Max(this.initialCapacity, deserializedCount);

                    // A positive count always creates a new list, without checking whether one
                    // already exists.
                    if (deserializedCount > 0)
                        this.deserializedGroups = new List<GalleryToolItemGroup>(deserializedCount);
                }
                else if (info_entry.Name == TagSerializationName)
                {
                    this.DeserializeTag(info_entry);
                }
            }
        }

        #endregion Constructor

        #region GetObjectData

        /// <summary>
        /// Retrieves the serialization data.
        /// </summary>
        /// <param name="info">The serialization information object.</param>
        /// <param name="context">The serialization context object.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Save count so we can get the right size when deserializing.
            //
            Utils.SerializeProperty(info, "Count", this.Count);

            // Each group is written under its index as a decimal string, after "Count".
            for (int i = 0; i < this.Count; ++i)
            {
                Utils.SerializeProperty(info, i.ToString(), this[i]);
            }

            this.SerializeTag(info);
        }

        #endregion GetObjectData

        #endregion Serialization

		#region Base Overrides

		#region AllowDuplicateKeys

		/// <summary>
		/// Returns false since this collection does not allow duplicate keys.
		/// </summary>
		public override bool AllowDuplicateKeys { get { return false; } }

		#endregion //AllowDuplicateKeys

		#region AllowEmptyKeys

		/// <summary>
		/// Returns false since this collection does not allow empty string keys.
		/// </summary>
		public override bool AllowEmptyKeys { get { return false; } }

		#endregion //AllowEmptyKeys

        #region InitialCapacity

        /// <summary>
        /// Returns the initial list capacity.
        /// </summary>
        protected override int InitialCapacity { get { return this.initialCapacity; } }

        #endregion InitialCapacity

        #region IsReadOnly

        /// <summary>
        /// Returns false indicating that the collection is not read only.
        /// </summary>
        public override bool IsReadOnly { get { return false; } }

        #endregion IsReadOnly

        #region OnDispose

        /// <summary>
        /// Invoked when disposing the collection.
        /// </summary>
        protected override void OnDispose()
        {
            // Disposes every group and skips the notification, before the base disposal.
            this.InternalClear(true);

            base.OnDispose();
        }

        #endregion // OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Invoked when a property has been changed on a subobject.
        /// </summary>
        /// <param name="propChange">Information about the property that was changed.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change inside any group bumps the version and is forwarded under the Groups id.
            this.version++;

            this.NotifyPropChange(PropertyIds.Groups, propChange);
            
            base.OnSubObjectPropChanged(propChange);
        }

        #endregion //OnSubObjectPropChanged	

        #region PreventSerialization

        /// <summary>
        /// Indicates whether the collection should be serialized.
        /// </summary>
        /// <remarks><p class="note"><b>Note:</b> This member is intended for use by the property serialization infrastructure and is not intended to be used directly from your code.</p></remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
	    protected internal override bool PreventSerialization { get { return this.Count == 0; } }

        #endregion PreventSerialization

        #endregion Base Overrides

        #region Public Methods

            #region Add

            /// <summary>
            /// Adds a <see cref="GalleryToolItemGroup"/> object to the collection.
            /// </summary>
            /// <param name="group">An <see cref="GalleryToolItemGroup"/> object to add to the collection</param>
            public int Add(GalleryToolItemGroup group)
            {
                int index = this.Count;

                this.InternalAdd(index, group);

                return index;
            }

            #endregion // Add

            #region Add (string)

            /// <summary>
            /// Adds a <see cref="GalleryToolItemGroup"/> object to the collection.
            /// </summary>
            /// <param name="key">An object representing the key of the <see cref="GalleryToolItemGroup"/> item to create.</param>
            /// <returns>A reference to the created group instance.</returns>
            public GalleryToolItemGroup Add(string key)
            {
                GalleryToolItemGroup instance = new GalleryToolItemGroup(key);
                this.Add(instance);
                return instance;
            }

            #endregion // Add (string)

            #region AddRange

            /// <summary>
            /// Adds multiple <see cref="GalleryToolItemGroup"/>[] objects to the collection.
            /// </summary>
            /// <param name="groups"><see cref="GalleryToolItemGroup"/>[] Objects to add to the collection</param>
            public void AddRange(GalleryToolItemGroup[] groups)
            {
                // Groups are added one at a time. A failure leaves the earlier groups in place.
                if (groups == null)
                    throw new ArgumentNullException("groups");

                foreach (GalleryToolItemGroup group in groups)
                {
                    this.Add(group);
                }
            }

            #endregion // AddRange

            #region Clear

            /// <summary>
            /// Removes all groups from the collection.
            /// </summary>
            public void Clear()
            {
                this.InternalClear(false);
            }

            #endregion // Clear

            #region Insert

            /// <summary>
            /// Inserts a <see cref="GalleryToolItemGroup"/> object to the collection.
            /// </summary>
            /// <param name="group">An <see cref="GalleryToolItemGroup"/> object to insert into collection.</param>
            /// <param name="index">A numeric value representing the index of the <see cref="GalleryToolItemGroup"/> to insert.</param>
            public void Insert(int index, GalleryToolItemGroup group)
            {
                this.InternalAdd(index, group);
            }

            #endregion // Insert

            #region Insert (string)

            /// <summary>
            /// Inserts a <see cref="GalleryToolItemGroup"/> object to the collection.
            /// </summary>
            /// <param name="index">A numeric value representing the index of the <see cref="GalleryToolItemGroup"/> to insert.</param>
            /// <param name="key">The key of the <see cref="GalleryToolItemGroup"/> to add to the collection</param>
            /// <returns>A reference to the newly inserted <see cref="GalleryToolItemGroup"/>.</returns>
            public GalleryToolItemGroup Insert(int index, string key)
            {
                GalleryToolItemGroup instance = new GalleryToolItemGroup(key);
                this.Insert(index, instance);
                return instance;
            }

            #endregion // Insert (string)

            #region Remove

            /// <summary>
            /// Removes a <see cref="GalleryToolItemGroup"/> from the collection.
            /// </summary>
            /// <param name="group">An <see cref="GalleryToolItemGroup"/> object to remove from the collection.</param>
            public void Remove(GalleryToolItemGroup group)
            {
                this.InternalRemove(group);
            }

            #endregion // Remove

            #region RemoveAt

            /// <summary>
            /// Removes a <see cref="GalleryToolItemGroup"/> object from the collection.
            /// </summary>
            /// <param name="index">A numeric value representing index of the <see cref="GalleryToolItemGroup"/> to remove.</param>
            public void RemoveAt(int index)
            {
                // Looks up by index first, so an invalid index fails before the collection
                // changes.
                GalleryToolItemGroup toolbar = this[index];
                if (null != toolbar)
                    this.InternalRemove(toolbar);
            }

            #endregion // RemoveAt

            #region Reset

            /// <summary>
            /// Resets the collection to its default state
            /// </summary>
            public void Reset()
            {
                // The Tag is reset, then Clear raises the Groups notification.
                this.ResetTag();
                this.Clear();
            }

            #endregion Reset

            #region ShouldSerialize

            /// <summary>
            /// Determines if the collection needs to be serialized.
            /// </summary>
            /// <returns>True if the collection needs to be serialized.</returns>
            public bool ShouldSerialize()
            {
			    return this.ShouldSerializeTag() || this.Count > 0;
            }

        #endregion // ShouldSerialize

        #region Clone

        /// <summary>
        /// Groups are cloned so they can be owned by the new collection. The Tag is not copied.
        /// </summary>
        internal GalleryToolItemGroupCollection Clone(PopupGalleryTool newOwner)
        {
            GalleryToolItemGroupCollection clone = new GalleryToolItemGroupCollection(newOwner);

            foreach (GalleryToolItemGroup group in this)
                clone.Add(group.Clone());

            return clone;
        }

        #endregion //Clone	

        #endregion Public Methods

        #region Internal Methods

        #region FindFirstGroup

        internal GalleryToolItemGroup FindFirstGroup(bool mustBeFilteredIn, bool mustHaveItems)
        {
            // Starts at index 0 and walks forward.
            return this.FindGroup(0, 1, mustBeFilteredIn, mustHaveItems);
        }

        #endregion //FindFirstGroup	
    
        #region FindGroup

        /// <summary>
        /// Walks from startIndex by increment and returns the first group that passes both filters,
        /// or null when the walk leaves the range. The loop checks both bounds, so a negative
        /// increment stops below zero and a positive one stops at Count. For example, with Count 4,
        /// a start of 3 and an increment of -1, it visits 3, 2, 1, 0. A zero increment is rejected
        /// because the index would never change.
        /// </summary>
        internal GalleryToolItemGroup FindGroup(int startIndex, int increment, bool mustBeFilteredIn, bool mustHaveItems)
        {
            if (0 == increment)
                throw new ArgumentException("The search will never terminate with a zero increment", "increment");

            // With no groups, the gallery's DefaultGroup stands in as the only group, at position
            // 0. mustBeFilteredIn is not checked for it, while mustHaveItems still is.
            if (this.Count == 0)
            {
                if (null == this.GalleryTool.DefaultGroup)
                    return null;

                if (mustHaveItems && this.GalleryTool.DefaultGroup.Items.Count == 0)
                    return null;

                // The default group counts only as index 0, so a search that starts anywhere else
                // finds nothing. FindLastGroup passes Count - 1, which is -1 here, and so gets
                // null.
                if (startIndex != 0)
                    return null;

                return this.GalleryTool.DefaultGroup;
            }

            // The 0 <= i test also ends a backward walk from an empty range. When FindLastGroup
            // runs on a non-empty collection, the first index is always valid.
            for (int i = startIndex; 0 <= i && i < this.Count; i+= increment)
            {
                GalleryToolItemGroup group = this[i];

                if (mustBeFilteredIn && !group.IsFilteredIn)
                    continue;

                if (mustHaveItems && group.Items.Count == 0)
                    continue;

                return group;
            }

            return null;
        }

        #endregion //FindGroup	
    
        #region FindLastGroup

        internal GalleryToolItemGroup FindLastGroup(bool mustBeFilteredIn, bool mustHaveItems)
        {
            // Starts at the last index and walks backward.
            return this.FindGroup(this.Count - 1, -1, mustBeFilteredIn, mustHaveItems);
        }

        #endregion //FindLastGroup	

        #region HookupAllSubObjects

        /// <summary>
        /// Hooks up the sub-objects of every group already in the collection.
        /// </summary>
        internal void HookupAllSubObjects()
        {
            foreach (GalleryToolItemGroup group in this)
                group.HookupAllSubObjects();
        }

        #endregion //HookupAllSubObjects

		#region Initialize

		/// <summary>
        /// Invoked at the completion of a deserialization so the collection can be initialized.
        /// </summary>
        internal void Initialize(PopupGalleryTool galleryTool)
        {
			// store the reference
            this.owningGallery = galleryTool;

			// Re-adds the groups kept during deserialization once the owning gallery is known.
			foreach (GalleryToolItemGroup group in this.DeserializedGroups)
                this.InternalAdd(group);
        }

		#endregion Initialize

		#region InternalAdd

		/// <summary>
		/// Works like the item version, but also hooks up the group's sub-objects after the group
		/// is placed.
		/// </summary>
		internal void InternalAdd(int index, GalleryToolItemGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            group.VerifyNotDisposed();
            group.VerifyNotOwned();

            this.version++;

            group.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.InternalInsert(index, group);

            // Hook-up runs after InternalInsert, so the group is already in this collection when
            // its sub-objects are wired.
            group.HookupAllSubObjects();

            this.NotifyPropChange(PropertyIds.Groups);
        }

		#endregion InternalAdd

		#region InternalClear

		/// <summary>
		/// Groups are disposed only during disposal. Otherwise their sub-objects are unhooked, so a
		/// cleared group can be added again later.
		/// </summary>
		internal void InternalClear(bool isDisposing)
		{
			this.version++;

			foreach ( GalleryToolItemGroup group in this )
			{
				group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				if (isDisposing)
					group.Dispose();
				else
					group.UnhookAllSubObjects();
			}

			this.InternalClear();

			if ( !isDisposing )
				this.NotifyPropChange( PropertyIds.Groups );
		}

		#endregion InternalClear

		#region InternalRemove

		/// <summary>
		/// Unlike items, a removed group is only unhooked and not disposed, so it stays usable.
		/// </summary>
		internal void InternalRemove(GalleryToolItemGroup group)
        {
            if (null == group)
                return;

            this.version++;

            base.InternalRemove(group);

            group.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            group.UnhookAllSubObjects();

            this.NotifyPropChange(PropertyIds.Groups);
        }

		#endregion InternalRemove

        #endregion // Internal Methods

        #region Properties

            #region this[int] indexer

            /// <summary>
            /// Indexer
            /// </summary>
            /// <param name="index">The index of the <see cref="GalleryToolItemGroup"/> to return.</param>
            /// <returns>A reference to the group at the specified index.</returns>
            public GalleryToolItemGroup this[int index] { get { return (GalleryToolItemGroup)this.GetItem(index); } }

            #endregion // this[int] indexer

            #region this[string] indexer

            /// <summary>
            /// Indexer
            /// </summary>
            /// <param name="key">The key of the <see cref="GalleryToolItemGroup"/> to return.</param>
            /// <returns>A reference to the <see cref="GalleryToolItemGroup"/> with the specified key.</returns>
            public GalleryToolItemGroup this[string key] { get { return (GalleryToolItemGroup)this.GetItem(key); } }

            #endregion // this[string] indexer

            #region ToolbarsManager (public)

            /// <summary>
            /// Returns the associated <see cref="UltraToolbarsManager"/> instance.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public UltraToolbarsManager ToolbarsManager { get { return this.owningGallery.ToolbarsManager; } }

            #endregion // ToolbarsManager (public)

        #region Internal Properties

        #region GalleryTool

        internal PopupGalleryTool GalleryTool { get { return this.owningGallery; } }

        #endregion //GalleryTool

        #region Version

        /// <summary>
        /// Goes up on every add, remove, clear and group change.
        /// </summary>
        internal int Version { get { return this.version; } }

        #endregion //Version	
    
        #region DeserializedGroups

        /// <summary>
        /// Created on first use, with the current InitialCapacity.
        /// </summary>
        private List<GalleryToolItemGroup> DeserializedGroups
        {
        	get 
	        { 
		        if ( this.deserializedGroups == null ) 
			        this.deserializedGroups = new List<GalleryToolItemGroup>(this.InitialCapacity);

		        return this.deserializedGroups; 
	        }
        }

        #endregion //DeserializedGroups	

        #endregion // Internal Properties

        #endregion Properties

        #region IList Members

        /// <summary>
        /// The untyped add accepts only GalleryToolItemGroup instances.
        /// </summary>
        int System.Collections.IList.Add(object value)
        {
			if (value == null) { throw new ArgumentNullException("value", "Can't add a null value to a Groups collection"); }

            GalleryToolItemGroup group = value as GalleryToolItemGroup;

			if (group == null) { throw new ArgumentException(string.Format("Can't add a '{0}' object to a Groups collection", value.GetType().Name)); }

			return this.Add(group);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
			if (value == null) { throw new ArgumentNullException("value", "Can't insert a null value into a Groups collection"); }

			GalleryToolItemGroup group = value as GalleryToolItemGroup;

			if (group == null) { throw new ArgumentException(string.Format("Can't insert a '{0}' object to a Groups collection", value.GetType().Name)); }

			this.Insert(index, group);
        }

        bool System.Collections.IList.IsFixedSize
        { 
            get { return false; } 
        }

        void System.Collections.IList.Remove(object value)
        {
            if (value == null) { throw new ArgumentNullException("Can't remove a null value from a Groups collection"); }
			GalleryToolItemGroup group = value as GalleryToolItemGroup;

			if ( group == null ) { throw new ArgumentException(string.Format("Can't remove a '{0}' object from a Groups collection", value.GetType().Name)); }

			this.Remove(group);
        }

        object System.Collections.IList.this[int index]
        {
            get { return this[index]; }
            // Groups cannot be replaced by index.
            set { throw new NotSupportedException("Set not supported in Groups collection"); }
        }

        bool System.Collections.IList.Contains(object value)
        {
            return base.Contains(value);
        }
        #endregion

        #region IEnumerable<GalleryToolItemGroup> Members

        /// <summary>
        /// Yields by index. Changing the collection during the walk can skip or repeat groups,
        /// because there is no version check.
        /// </summary>
        IEnumerator<GalleryToolItemGroup> IEnumerable<GalleryToolItemGroup>.GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }

        #endregion
    }

    #endregion GalleryToolItemGroupCollection
}
