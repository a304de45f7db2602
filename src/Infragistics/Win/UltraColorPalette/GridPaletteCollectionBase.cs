/*
 * Keeps an ordered list of palette items of type T for an UltraPaletteInfo and turns each change
 * to the list, or to an item in it, into a property-change notification under the subclass's
 * PropertyId. Add and Insert set the item's parent collection and subscribe to its
 * SubObjectPropChanged, and Remove undoes both before taking the item out. Subclasses supply
 * CreateNewItem and PropertyId. The nested GridPaletteItemBase holds the per-item SpacingBefore,
 * SpacingAfter and Tag. Serialization writes a Count entry, each item under its index as key, and
 * Tag. Reading rebuilds the list through Add and re-hooks item events in the deserialization
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Runtime.Serialization;


namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// Base class fot the UltraPaletteInfo subobject collections.
    /// </summary>
    [Serializable()]
    public abstract class GridPaletteCollectionBase<T> : SubObjectsCollectionBase, IList, IList<T>, ISerializable, IDeserializationCallback where T : GridPaletteCollectionBase<T>.GridPaletteItemBase
    {
        #region Private Data Members

        /// <summary>
        /// Set only by Initialize from the internal constructor; items reach it through their
        /// parent collection's PaletteInfo. The deserialization constructor does not call
        /// Initialize, so it stays null there.
        /// </summary>
        private UltraPaletteInfo paletteInfo;
        /// <summary>
        /// Capacity hint reported to the base class through InitialCapacity. After deserialization
        /// it is the larger of its prior value and the stored Count.
        /// </summary>
        private int initialCapacity;

        #endregion // Private Data Members

        #region Base Class Overrides

        #region IsReadOnly

        /// <summary>
        /// Returns true. This collection is always read only.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public override bool IsReadOnly
        {
            get { return true; }
        }

        #endregion // IsReadOnly		

        #region InitialCapacity

        /// <summary>
        /// Returns the initial number of elements this collection was created with.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }

        #endregion // InitialCapacity        

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property on a sub object instance in the collection has 
        /// changed
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change raised by an item is re-raised as a change of this collection's PropertyId,
            // carrying the original change info, and does not reach the base. Changes from any
            // other source take the base path.
            if (propChange.Source is T)
            {
                this.NotifyPropChange(this.PropertyId, propChange);
                return;
            }

            base.OnSubObjectPropChanged(propChange);
        }

        #endregion // OnSubObjectPropChanged

        #endregion // Base Class Overrides

        #region Abstracts

        /// <summary>
        /// Returns a new instance of a T object.
        /// </summary>
        internal abstract T CreateNewItem();

        /// <summary>
        /// Returns the PropertyId associated with the collection.
        /// </summary>
        protected abstract Enum PropertyId { get; }

        #endregion

        #region Private/Internal Methods

        /// <summary>
        /// Constructor for collections built in code. Deserialized collections go through the
        /// SerializationInfo constructor instead, which skips Initialize.
        /// </summary>
        internal GridPaletteCollectionBase(int initialCapacity, UltraPaletteInfo paletteInfo)
        {
            this.Initialize(initialCapacity, paletteInfo);
        }

        private void Initialize(int initialCapacity, UltraPaletteInfo paletteInfo)
        {
            this.initialCapacity = initialCapacity;
            this.paletteInfo = paletteInfo;
        }

        /// <summary>
        /// Replaces the contents with copies of sourceItems. Clear runs first and raises one
        /// notification; then each source item gets a fresh item from Add, whose InitializeFrom
        /// copies the source's values. A null source leaves the collection empty. Passing this
        /// collection itself also ends empty, because Clear runs before the loop. Each Add raises
        /// its own notification, so copying three items raises four.
        /// </summary>
        internal void InitializeFrom(GridPaletteCollectionBase<T> sourceItems)
        {
            this.Clear();

            if (sourceItems == null)
                return;

            foreach (T sourceItem in sourceItems)
            {
                T newItem = this.Add();
                newItem.InitializeFrom(sourceItem);
            }
        }

        #endregion  // Private/Internal Methods

        #region Protected Members

        #region OnDeserialization

        /// <summary>
        /// Called loading this instance has been deserialized.
        /// </summary>
        protected virtual void OnDeserialization()
        {
        }

        #endregion // OnDeserialization

        #region ShouldSerialize

        /// <summary>
        /// True when there is at least one item or a Tag worth writing.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return this.Count > 0 | this.ShouldSerializeTag();
        }

        #endregion // ShouldSerialize

        #region PaletteInfo

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public UltraPaletteInfo PaletteInfo
        {
            get { return this.paletteInfo; }
        }

        #endregion // PaletteInfo

        #region this[ index ]

        /// <summary>
        /// Hides the base indexer with a typed read-only one; the stored object is cast to T.
        /// </summary>
        public new T this[int index]
        {
            get { return (T)this.List[index]; }
        }
        #endregion // this[ index ]

        #region Add

        /// <summary>
        /// Creates a new item and adds it to the collection.
        /// </summary>
        /// <returns>The new item</returns>
        public T Add()
        {
            // CreateNewItem gives the subclass's concrete item type. Going through Add(T) parents
            // and hooks the new item like any other.
            T newItem = this.CreateNewItem();
            this.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Creates a new item and adds it to the collection that has a value specific to the passed in item.
        /// </summary>
        /// <param name="newItem">New Item</param>
        /// <returns>Index in array where item is added.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Add(T newItem)
        {
            // The item is stored first. It is then given this collection as parent and subscribed,
            // so its property changes flow into OnSubObjectPropChanged. Finally one change for
            // PropertyId is raised. The returned index comes from InternalAdd.
            int index = this.InternalAdd(newItem);

            newItem.InitializeParentCollection(this);
            newItem.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            this.NotifyPropChange(this.PropertyId);

            return index;
        }
        #endregion // Add
        
        #region Clear

        /// <summary>
        /// Clears all items from the collection.
        /// </summary>
        public void Clear()
        {
            this.InternalClear();
            // The notification is raised even when the collection was already empty.
            this.NotifyPropChange( this.PropertyId );
        }

        #endregion // Clear

        #region Insert

        public void Insert(int index, T newItem)
        {
            // Same parenting and event hookup as Add, applied after InternalInsert has placed the
            // item at index.
            this.InternalInsert(index, newItem);
            newItem.InitializeParentCollection(this);
            newItem.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

            this.NotifyPropChange(this.PropertyId);
        }

        #endregion // Insert

        #region RemoveAt

        /// <summary>
        /// Remove the item at the specified index.
        /// </summary>
        /// <param name="index">The index where the item is to be removed.</param>
        public void RemoveAt(int index)
        {
            // The item is fetched first so that removal goes through Remove, which unhooks it and
            // raises the notification.
            T item = this[index];
            this.Remove(item);
        }

        #endregion // RemoveAt

        #region Remove

        /// <summary>
        /// Remove the first occurrence of the item in the collection.
        /// </summary>
        /// <returns>True is the item was removed.</returns>
        public bool Remove(T item)
        {
            // An item not in the collection is left untouched, and no notification is raised.
            if (this.Contains(item) == false)
                return false;

            // Unsubscribing with a new delegate over the same method and target removes the
            // earlier subscription, since delegates compare by target and method. The item is
            // detached before InternalRemove, so it stops reporting changes and its Index becomes
            // -1.
            item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            item.InitializeParentCollection(null);
            this.InternalRemove(item);

            this.NotifyPropChange(this.PropertyId);

            return true;
        }

        #endregion // Remove

        #region IList

        #region Add

        int IList.Add(object value)
        {
            // A value that is not a T fails the cast with InvalidCastException before anything is
            // added.
            return this.Add((T)value);
        }
        #endregion // Add

        #region Contains

        bool IList.Contains(object value)
        {
            return this.Contains(value);
        }
        #endregion // Contains

        #region Clear

        void IList.Clear()
        {
            this.Clear();
        }
        #endregion // Clear

        #region IndexOf

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value);
        }
        #endregion // IndexOf

        #region Insert

        void IList.Insert(int index, object value)
        {
            // Only the non-generic insert is refused; IList<T>.Insert and the public Insert add
            // items normally.
            throw new NotSupportedException();
        }
        #endregion // Insert

        #region IsReadOnly

        bool IList.IsReadOnly
        {
            get { return false; }
        }
        #endregion // IsReadOnly

        #region IsFixedSize

        bool IList.IsFixedSize
        {
            get { return false; }
        }
        #endregion // IsFixedSize

        #region IList<T>.Count

        int ICollection<T>.Count
        {
            get { return this.Count; }
        }
        #endregion // IList<T>.Count

        #region IList<T>.IsReadOnly

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }
        #endregion // IList<T>.IsReadOnly

        #region IList<T>.this[ int ]

        T IList<T>.this[int index]
        {
            get { return (T)this.List[index]; }
            // Items cannot be replaced by position through either indexer; remove the item and
            // insert a new one instead.
            set { throw new NotSupportedException(); }
        }
        #endregion // IList<T>.this[ int ]

        #region this[ int ]

        object IList.this[int index]
        {
            get { return this.List[index]; }
            set { throw new NotSupportedException(); }
        }
        #endregion // this[ int ]

        #region Remove

        void IList.Remove(object value)
        {
            // Same cast rule as IList.Add; the bool result of Remove is discarded.
            this.Remove((T)value);
        }
        #endregion // Remove

        #region RemoveAt

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }
        #endregion // RemoveAt

        #endregion // IList

        #region IList<T>

        #region IndexOf

        int IList<T>.IndexOf(T item)
        {
            return this.IndexOf(item);
        }
        #endregion // IndexOf

        #region Insert

        void IList<T>.Insert(int index, T item)
        {
            this.Insert(index, item);
        }
        #endregion // Insert

        #region RemoveAt

        void IList<T>.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }
        #endregion // RemoveAt
        #endregion // IList<T>

        #region ICollection<T>

        #region Add

        void ICollection<T>.Add(T item)
        {
            this.Add(item);
        }
        #endregion // Add

        #region Clear

        void ICollection<T>.Clear()
        {
            this.Clear();
        }
        #endregion // Clear

        #region Contains

        bool ICollection<T>.Contains(T item)
        {
            return this.Contains(item);
        }
        #endregion // Contains

        #region CopyTo

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            // Copies straight from the underlying list, so the array receives the stored items in
            // list order.
            this.List.CopyTo(array, arrayIndex);
        }
        #endregion // CopyTo

        #region Remove

        bool ICollection<T>.Remove(T item)
        {
            return this.Remove(item);
        }
        #endregion // Remove

        #endregion // ICollection<T>

        #region IEnumerable<T>

        #region GetEnumerator

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Enumerates the underlying list and casts each element to T, in list order.
            foreach (T item in this.List)
                yield return item;
        }
        #endregion // GetEnumerator

        #endregion // IEnumerable<T>

        #endregion // Protected Members

        #region Constructors

        #region GridPaletteCollectionBase

        /// <summary>
        /// Rebuilds the collection from entries written by GetObjectData. Entries are told apart by
        /// object type rather than by key. Any entry whose type is T or derived from it is an item
        /// and is appended through Add in enumeration order, so the keys "0", "1" and so on play no
        /// part. Of the other entries, only "Count" and the tag entry are read; unknown names are
        /// ignored.
        /// </summary>
        public GridPaletteCollectionBase(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();
            while (infoEnum.MoveNext())
            {
                SerializationEntry entry = infoEnum.Current;
                if (entry.ObjectType == typeof(T) ||
                     entry.ObjectType.IsSubclassOf(typeof(T)))
                {
                    T item = (T)Utils.DeserializeProperty(entry, typeof(T), null);
                    if (item != null)
                        this.Add(item);
                    continue;
                }

                // Handle non-T items
                string name = entry.Name;
                // "Count" only raises the capacity hint and never lowers it. A stored Count of 5
                // with a current initialCapacity of 0 gives 5. The items themselves come from the
                // typed entries above.
                if (name == "Count")
                    this.initialCapacity = Math.Max(initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), initialCapacity));
                else if (name == TagSerializationName)
                    this.DeserializeTag(entry);
            }
        }
        #endregion // GridPaletteCollectionBase(SerializationInfo...)

        #endregion // Constructors

        #region ISerializable

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Forwards to the protected virtual overload so subclasses can extend what is written.
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Supports the .NET serializer
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Written layout: "Count", then one entry per item keyed by its index as text ("0",
            // "1", ...), then the tag when ShouldSerializeTag allows it. Reading relies on entry
            // types, not on these keys.
            Utils.SerializeProperty(info, "Count", this.Count);
            for (int i = 0; i < this.Count; i++)
            {
                Utils.SerializeProperty(info, i.ToString(), this[i]);
            }
            if (this.ShouldSerializeTag())
                Utils.SerializeProperty(info, TagSerializationName, this.Tag);
        }
        #endregion // ISerializable

        #region IDeserializationCallback

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            foreach (T item in this.List)
            {
                // Ensures each listed item is hooked exactly once; items added in the
                // constructor were already hooked there by Add.
                item.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                item.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
            }
            // Runs once the list's handlers are settled; subclasses add their own fix-up by
            // overriding the virtual OnDeserialization.
            this.OnDeserialization();
        }
        #endregion // IDeserializationCallback

        #region GridPaletteItemBase (inner class)
        /// <summary>
        /// The base class for all the collections in UltraPaletteInfo
        /// </summary>
        [Serializable()]
        public abstract class GridPaletteItemBase : SubObjectBase, ISerializable, IDeserializationCallback
        {
            #region Private Data Members

            /// <summary>
            /// Set by Add and Insert, and cleared to null by Remove. Index and PaletteInfo both
            /// read through it, so a detached item reports -1 and null.
            /// </summary>
            private GridPaletteCollectionBase<T> parentCollection;
            #endregion // Private Data Members

            #region Constructor

            /// <summary>
            /// Instantiates a GridPaletteItemBase.
            /// </summary>
            public GridPaletteItemBase()
            {
            }

            #endregion // Constructor

            #region Protected Members

            #region OnDeserialization

            /// <summary>
            /// Called when the instance has been deserialized
            /// </summary>
            protected virtual void OnDeserialization()
            {
            }

            #endregion // OnDeserialization

            #region Reset

            /// <summary>
            /// Resets the properties of the object to their default values. 
            /// </summary>
            public virtual void Reset()
            {
                // Each reset goes through a property setter, so only a value that actually changes
                // raises a notification.
                this.ResetSpacingAfter();
                this.ResetSpacingBefore();
                this.ResetTag();
            }

            #endregion // Reset

            #region ShouldSerialize

            /// <summary>
            /// Returns true if any property has a value that needs to be serialized.
            /// </summary>
            public virtual bool ShouldSerialize()
            {
                return this.ShouldSerializeHelper(false);
            }

            /// <summary>
            /// The three checks are ORed, so the result is true as soon as Tag, SpacingAfter or
            /// SpacingBefore differs from its default.
            /// </summary>
            internal virtual bool ShouldSerializeHelper(bool typeConverter = false)
            {
                bool willSerialize = false;
                willSerialize |= this.ShouldSerializeTag();
                willSerialize |= this.ShouldSerializeSpacingAfter();
                willSerialize |= this.ShouldSerializeSpacingBefore();                
                return willSerialize;
            }

            #endregion // ShouldSerialize

            #endregion // Protected Members

            #region Internal Members

            /// <summary>
            /// Copies only SpacingBefore and SpacingAfter; Tag is not copied. The assignments go
            /// through the setters, so each value that differs raises a change, which a hooked
            /// parent collection forwards.
            /// </summary>
            internal virtual void InitializeFrom(GridPaletteItemBase sourceItem)
            {
                this.SpacingBefore = sourceItem.SpacingBefore;
                this.SpacingAfter = sourceItem.SpacingAfter;
            }

            #region InitializeParentCollection

            internal void InitializeParentCollection(GridPaletteCollectionBase<T> parentCollection)
            {
                this.parentCollection = parentCollection;
            }
            #endregion // InitializeParentCollection

            #endregion // Internal Members

            #region Public Members

            /// <summary>
            /// Return the index of the collection
            /// </summary>
            [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
            public int Index
            {
                get
                {
                    // Computed on each call from the parent's current order, so it shifts when
                    // earlier items are inserted or removed.
                    return this.parentCollection != null ? this.parentCollection.IndexOf( this ) : -1;
                }
            }

            #region PaletteInfo

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            public UltraPaletteInfo PaletteInfo
            {
                get
                {
                    return this.parentCollection == null ? null : this.parentCollection.PaletteInfo;
                }
            }

            #endregion // PaletteInfo
            #region SpacingAfter

            protected GridPaletteCollectionBase<T> ParentCollection
            {
                get { return this.parentCollection; }
            }

            private const int DEFAULT_SpacingBefore = 0;

            private int spacingBefore;

            public int SpacingAfter
            {
                get
                {
                    return this.spacingAfter;
                }
                set
                {
                    // Assigning the current value returns early with no notification; only a real
                    // change notifies with PaletteInfoPropertyIds.SpacingAfter.
                    if (this.spacingAfter == value)
                        return;

                    this.spacingAfter = value;
                    this.NotifyPropChange(PaletteInfoPropertyIds.SpacingAfter);
                }
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public bool ShouldSerializeSpacingAfter()
            {
                // Compared against a constant of 0, so any non-zero spacing, negative included, is
                // serialized.
                return this.spacingAfter != DEFAULT_SpacingBefore;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public void ResetSpacingAfter()
            {
                this.SpacingAfter = DEFAULT_SpacingBefore;
            }
            #endregion // SpacingAfter

            #region SpacingBefore

            private const int DEFAULT_SpacingAfter = 0;

            private int spacingAfter;

            public int SpacingBefore
            {
                get
                {
                    return this.spacingBefore;
                }
                set
                {
                    if (this.spacingBefore == value)
                        return;

                    this.spacingBefore = value;
                    this.NotifyPropChange(PaletteInfoPropertyIds.SpacingBefore);
                }
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public bool ShouldSerializeSpacingBefore()
            {
                return this.spacingBefore != DEFAULT_SpacingAfter;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public void ResetSpacingBefore()
            {
                this.SpacingBefore = DEFAULT_SpacingAfter;
            }
            #endregion // Spacing

            #endregion // Public Members

            #region ISerializable

            #region GridPaletteItemBase(...)

            /// <summary>
            /// Instantiate a GridPaletteItemBase from serialized data.
            /// </summary>
            public GridPaletteItemBase(SerializationInfo info, StreamingContext context)
            {
                // Reads entries by name. Entries absent from the stream leave the spacings at 0,
                // and unknown names are ignored. Values go through the setters, so a stored
                // non-zero spacing raises a change on this item before any collection has
                // subscribed to it.
                SerializationInfoEnumerator infoEnum = info.GetEnumerator();
                while (infoEnum.MoveNext())
                {
                    SerializationEntry entry = infoEnum.Current;
                    string name = entry.Name;
                    if (name == TagSerializationName)
                        Utils.DeserializeProperty(entry, ref tagValue);
                    else if (name == "SpacingBefore")
                        this.SpacingBefore = Utils.DeserializeProperty<int>(entry, this.SpacingBefore);
                    else if (name == "SpacingAfter")
                        this.SpacingAfter = Utils.DeserializeProperty<int>(entry, this.SpacingAfter);
                }
            }
            #endregion // GridPaletteItemBase(...)

            #region ISerializable.GetObjectData
            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
                this.GetObjectData(info, context);
            }

            /// <summary>
            /// Supports the .NET serializer
            /// </summary>
            [SecurityPermission(SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
            protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // Only non-default values are written; the name-based reader falls back to 0 for
                // absent entries, so the round trip is preserved.
                if (this.ShouldSerializeSpacingBefore())
                    Utils.SerializeProperty(info, "SpacingBefore", this.SpacingBefore);
                if (this.ShouldSerializeSpacingAfter())
                    Utils.SerializeProperty(info, "SpacingAfter", this.SpacingAfter);

                if (this.ShouldSerializeTag())
                    Utils.SerializeProperty(info, TagSerializationName, this.Tag);
            }
            #endregion // ISerializable.GetObjectData

            #region IDeserializationCallback.OnDeserialization
            void IDeserializationCallback.OnDeserialization(object sender)
            {
                // Forwards to the virtual hook, which does nothing in this base class.
                this.OnDeserialization();
            }
            #endregion // IDeserializationCallback.OnDeserialization

            #endregion // ISerializable
        }
        #endregion // GridPaletteItemBase (inner class)
    }
}
