using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Collection of ultra-navigation bar locations.
    /// </summary>
    public class NavigationBarLocationsCollection : KeyedSubObjectsCollectionBase, ISerializable, IList
    {
        #region Private Members

        /// <summary>
        /// Starting capacity of the backing list when no serialized value raises it;
        /// deserialization keeps the larger of this and the stored count.
        /// </summary>
        private const int DefaultInitialCapacity = 5;
        /// <summary>
        /// The "Count" entry written by GetObjectData is read back here as a capacity hint, so a
        /// stream with 12 locations starts with room for 12.
        /// </summary>
        private const string InitialCapacitySerializationName = "Count";
        private int initialCapacity = DefaultInitialCapacity;
        
        private UltraNavigationBarLocation parentLocation;
        private bool isInitialized;

        /// <summary>
        /// Incremented by OnCollectionChanged on every insert and remove. Holders of an older value
        /// can tell the contents have changed since they last looked.
        /// </summary>
        private int collectionVersion = 0;

        // VisibleMembers logic.
        //
        private VisibleLocationsCollection visibleMembers;

        #endregion Private Members

        #region  Constructor

        /// <summary>
        /// Creates a new collection class for ultra navigation bar locations.
        /// </summary>
        /// <param name="parentLocation">Null if this is the root location.</param>
        internal NavigationBarLocationsCollection(UltraNavigationBarLocation parentLocation)
        {
            // The parent may be null for the root collection. NavigationBar is then null, so
            // Initialize never fires InitializeLocations for it.
            this.InitParent(parentLocation);
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="NavigationBarLocationsCollection"/> class with
        /// the specified serialization information
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> instance to use</param>
        /// <param name="context">The <see cref="StreamingContext"/> instance to use</param>
		protected NavigationBarLocationsCollection(SerializationInfo info, StreamingContext context)
		{
			// Entries are read in stream order. Location entries are added in that order, and
			// non-location entries are matched by name.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;
                // Locations are recognised by value type rather than by name, because
                // GetObjectData names them only by their index ("0", "1", ...).
                if (entry.Value is UltraNavigationBarLocation)
                {
                    // A location that deserializes to null is skipped, so the collection can end
                    // up shorter than the stored count.
                    UltraNavigationBarLocation location = Utils.DeserializeProperty(entry, typeof(UltraNavigationBarLocation), null) as UltraNavigationBarLocation;

                    if (location != null)
                        this.AddHelper(this.NavigationBar, location, false);
                }
                else
                {
                    // Math.Max means a stored count smaller than the default still leaves the
                    // default capacity of 5 in place.
                    if (entry.Name == InitialCapacitySerializationName)
                        this.initialCapacity = System.Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
                    else if (entry.Name == TagSerializationName)
                        this.DeserializeTag(info, TagSerializationName);
                }
			}

		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{

            // The current count is written under the capacity name so the reader can size its list
            // before adding the locations.
            Utils.SerializeProperty(info, InitialCapacitySerializationName, this.Count);

            //  Serialize list of contributing objects.
            //
            for (int i = 0; i < this.Count; i++)
            {
                // Reads through GetItem directly, but the Count used by the loop runs Initialize
                // first. Serializing can therefore fire InitializeLocations and write the
                // locations that event adds.
                UltraNavigationBarLocation location = this.GetItem(i) as UltraNavigationBarLocation;

                // The key is the index as text; the reader identifies locations by value type, so
                // these names only need to be unique.
                Utils.SerializeProperty(info, i.ToString(), location);
            }

            //  Serialize the tag.
            //
            this.SerializeTag(info);
        }

        #endregion  Constructor

        #region IList Collection Overrides

        /// <summary>
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        #endregion  // IList Collection Overrides

        #region KeyedSubObjectsCollectionBase Overrides

        /// <summary>
        /// Gets the initial capacity of the collection. This is typically the value with which
        /// the internal array is initialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int InitialCapacity 
        {
            get { return this.initialCapacity; }
        }

        /// <summary>
        /// Returns a boolean indicating if this collection is read-only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion // KeyedSubObjectsCollectionBase Overrides 

        #region Properties

        #region Public Properties


        /// <summary>
        /// The location that this collection of locations belongs to.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(false)]
        public UltraNavigationBarLocation Parent
        {
            get { return this.parentLocation; }
        }

        internal void InitParent(UltraNavigationBarLocation parentLocation)
        {
            this.parentLocation = parentLocation;
        }

        /// <summary>
        /// The navigation bar control that this items belongs to.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(false)]
        public UltraNavigationBar NavigationBar
        {
            get
            {
                if (this.parentLocation == null)
                    return null;

                return this.parentLocation.NavigationBar;
            }
        }

        /// <summary>
        /// Returns the number of elements in the collection
        /// </summary>
        public override int Count
        {
            get
            {
                // Reading Count triggers lazy population. Code that only needs the raw stored
                // count without firing InitializeLocations must use base.Count.
                this.Initialize();
                return base.Count;
            }
        }

        /// <summary>
        /// Wraps to 0 before reaching int.MaxValue, so compare values only for equality and never
        /// for ordering.
        /// </summary>
        internal int Version 
        {
            get
        {
                return this.collectionVersion;
            }
        }

        #endregion // Public Properties

        #region Private Properties

        /// <summary>
        /// Built lazily and kept for the life of the collection. Its contents are rebuilt after
        /// each reset, but the object reference stays the same.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public VisibleLocationsCollection VisibleMembers
        {
            get
            {
                if ( visibleMembers == null )
                    visibleMembers = new VisibleLocationsCollection( this );

                return visibleMembers;
            }
        }

        /// <summary>
        /// Called after every structural change so that the next visible-list access rebuilds,
        /// refilters and resorts from the current contents.
        /// </summary>
        internal void ResetVisibleMembers()
        {
            // Reset the cached visible locations.
            //
            this.VisibleMembers.Reset();
        }

        /// <summary>
        /// The Count check lets an empty collection return 0 without creating the visible list.
        /// That check still fires Initialize.
        /// </summary>
        internal int VisibleCount
        {
            get
            {
                if (this.Count == 0)
                    return 0;

                return this.VisibleMembers.Count;
            }
        }

        /// <summary>
        /// the visible locations for use in adding the dropdown entries
        /// </summary>
        internal int VisibleCountForDropDownList
        {
            // For children of the root location, the drop-down also lists the selected locations
            // that are not visible, so its count can exceed VisibleCount.
            get
            {
                UltraNavigationBarLocation parent = this.parentLocation;

                if (parent != null && 
                    parent.IsRootLocation)
                    return this.VisibleMembers.VisibleMembersForDropDownList.Count;

                return this.VisibleCount;
            }
        }

        #endregion // Private Properties

        #endregion // Properties

        #region Indexers

        /// <summary>
        /// Gets the location with the specified key
        /// </summary>
		/// <param name="key">The unique key of the location to return</param>
		/// <returns>NavigationBarLocation or null if invalid key</returns>
        public UltraNavigationBarLocation this[string key] 
        {
            get
            {
                // Lookups by key also trigger lazy population, so a key added by an
                // InitializeLocations handler is found on first access.
                this.Initialize();
                return this.GetItem(key) as UltraNavigationBarLocation;
            }
        }

        /// <summary>
        /// Gets the location at the specified index
        /// </summary>
		/// <param name="index">index of the location to return</param>
		/// <returns>NavigationBarLocation</returns>
        public UltraNavigationBarLocation this[int index] 
        {
            get
            {
                this.Initialize();
                return this.GetItem(index) as UltraNavigationBarLocation;
            }
        }

        #endregion Indexers 

        #region Methods

        #region Private Methods

        /// <summary>
        /// Runs at most once per collection, unless Reset(true) clears the flag. The flag is set
        /// before the event fires, so a handler that reads Count or the indexers does not fire the
        /// event again.
        /// </summary>
        private void Initialize()
        {
            if (!this.isInitialized)
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // Without a navigation bar the flag stays false, so the event still fires the
                // first time the collection is read after it gains a bar.
                if (null != navigationBar)
                {
                    this.isInitialized = true;

                    // Fire the InitializeLocations event when
                    // we're about to enumerate or iterate a collection
                    // of locations.
                    //
                    UltraWinNavigationBar.InitializeLocationsEventArgs e = new UltraWinNavigationBar.InitializeLocationsEventArgs(this.parentLocation);

                    navigationBar.EventManager.FireEvent(UltraNavigationBarEventIds.InitializeLocations, 
                        e);
                }
            }
        } 

		/// <summary>
		/// Called by the Serialization process to determine which persistence method should be used
		/// </summary>
		/// <returns>True if property should be serialized</returns>
		protected internal virtual bool ShouldSerialize()
		{
            // Reading Count here can fire InitializeLocations during designer serialization.
            if (this.Count > 0)
                return true;

            return this.ShouldSerializeTag();
        }

        #endregion//Private Methods

        #region Internal Methods

        /// <summary>
        /// Returns the index of the new last item. It is computed after insertion because Count may
        /// have run Initialize before the insert.
        /// </summary>
        internal int AddHelper(UltraNavigationBar navigationBar, UltraNavigationBarLocation location, bool notify)
        {
            // The Count passed as the index is read before the insert, so the location is placed
            // after any items that Initialize added.
            this.InsertHelper(navigationBar, this.Count, location, notify);

            return this.Count - 1;
        }

        /// <summary>
        /// The order matters. Validation runs first, so a rejected location leaves the collection,
        /// the version and the events untouched. The parent collection is set only after the item
        /// is stored. The change notification fires last, once the item is fully attached.
        /// </summary>
        internal void InsertHelper(UltraNavigationBar navigationBar, int index, UltraNavigationBarLocation location, bool notify)
        {
            // Throws for null, for a root location, and for a location already owned by this or
            // another collection.
            this.VerifyLocationCanBelongToCollection(location);

            // Verify the text against the path separator.
            if (navigationBar != null)
                NavigationBarLocationsCollection.VerifyAgainstPathSeparator(location, navigationBar);

            this.InternalInsert(index, location);
            // Subscribing here lets property changes on a child bubble up as a Locations change on
            // this collection.
            location.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            location.InitParentCollection(this);

            this.OnCollectionChanged();

            if (notify)
                this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);

        } //InsertHelper

        /// <summary>
        /// This is the mirror of InsertHelper. The handler is detached before the item is removed,
        /// so a change raised while the location detaches is not forwarded. OnRemovedFromCollection
        /// runs after the item has left the list.
        /// </summary>
        internal void RemoveHelper(int index, bool notify)
        {
            // Goes through the indexer, which runs Initialize and throws for an index out of range
            // before any state is changed.
            UltraNavigationBarLocation location = this[index];
            location.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.InternalRemoveAt(index);
            location.OnRemovedFromCollection();

            this.OnCollectionChanged();

            if (notify)
                this.NotifyPropChange(NavigationBarPropertyIds.ItemRemoved);
        }

        #endregion Internal Methods 


        /// <summary>
        /// A location whose ParentCollection is already this but which Contains reports missing is
        /// allowed through, so it can be re-added to its own collection.
        /// </summary>
        private void VerifyLocationCanBelongToCollection(UltraNavigationBarLocation location)
        {
            if ( location == null )
                throw new ArgumentNullException("location");

            // A root location heads the hierarchy and cannot be the child of any collection.
            if (location.IsRootLocation)
                throw new Exception(SR.GetString("NavigationBarLocationsCollection_Exception_CannotAddRootLocationToCollection"));

            NavigationBarLocationsCollection locationsCollection = location.ParentCollection;

            if (locationsCollection != null)
            {
                if ( locationsCollection == this )
                {
                    if ( this.Contains(location) )
                        throw new Exception(SR.GetString("NavigationBarLocationsCollection_Exception_CannotAddToSameCollection"));
                }
                else
                    throw new Exception(SR.GetString("NavigationBarLocationsCollection_Exception_CannotAddToDifferentCollection"));
            }
        }

        #region Add, Insert, Remove, Clear

        /// <summary>
        /// Add a location.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <returns>Location collection index</returns>
        public int Add( UltraNavigationBarLocation location )
        {
            return this.AddHelper(this.NavigationBar, location, true);
        }

		/// <summary>
		/// Add location with specified key.
		/// </summary>
		/// <param name="key">Unique key for the location.</param>
		/// <returns>Returns the new location</returns>
        public UltraNavigationBarLocation Add( string key )
		{
            UltraNavigationBarLocation location = new UltraNavigationBarLocation(key);

            this.AddHelper(this.NavigationBar, location, true);

            return location;
		}

		/// <summary>
		/// Add location with specified key and text.
		/// </summary>
		/// <param name="key">Unique key of the location</param>
		/// <param name="text">Text of the location</param>
		/// <returns>Returns the new location</returns>
        public UltraNavigationBarLocation Add( string key, string text )
		{
            UltraNavigationBarLocation location = new UltraNavigationBarLocation(key, text);

            this.AddHelper(this.NavigationBar, location, true);

            return location;
        }

        /// <summary>
        /// Add an array of locations
        /// </summary>
        /// <param name="locations">The locations to add.</param>
        public void AddRange(UltraNavigationBarLocation[] locations)
        {
            // The bar is looked up once for the whole range. Each item is added without
            // notification, and a single ItemAdded is raised at the end, even for an empty array.
            UltraNavigationBar navBar = this.NavigationBar;

            // An exception partway through leaves the earlier items added and raises no ItemAdded
            // for them.
            for (int i = 0; i < locations.Length; i++)
            {
                UltraNavigationBarLocation location = locations[i];

                this.AddHelper(navBar, location, false);
            }

            this.NotifyPropChange(NavigationBarPropertyIds.ItemAdded);
        }

		/// <summary>
		/// Insert a location.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="location">The location to insert.</param>
        public void Insert(int index, UltraNavigationBarLocation location)
        {
            this.InsertHelper(this.NavigationBar, index, location, true);
        }

        /// <summary>
        /// Removes the specified location.
        /// </summary>
        /// <param name="value"></param>
        public void Remove(UltraNavigationBarLocation value)
        {
            // Uses the location's own Index, so the location must belong to this collection.
            this.RemoveHelper(value.Index, true);
        }

        /// <summary>
        /// Removes the specified location.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            this.RemoveHelper(index, true);
        }

        /// <summary>
        /// Clears all locations from this collection.
        /// </summary>
        public void Clear()
        {
            this.ClearHelper(true, false);
        }

        /// <summary>
        /// Removes from the end down to 0 so the indexes still to visit stay valid.
        /// CollectionCleared fires only if something was removed.
        /// </summary>
        private void ClearHelper(bool notify, bool dispose)
        {
            int count = this.Count;

            for (int i = count - 1; i >= 0; i--)
            {
                UltraNavigationBarLocation location = this[i];

                // The location is read before removal because RemoveHelper detaches it. When
                // dispose is true, it is disposed only after it has left the collection.
                this.RemoveHelper(i, false);

                if (dispose)
                    location.Dispose();
            }

            if (notify && count > 0)
                this.NotifyPropChange(NavigationBarPropertyIds.CollectionCleared);
        }
        #endregion // Add, Insert, Remove, Clear 

        /// <summary>
        /// Called by the ObjectCollectionBase base class when a 
        /// subobject within the collection notifies of a property
        /// change.
        /// </summary>
        /// <param name="propChange">Notification information about the change</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Child property changes are forwarded under the Locations id with the original change
            // nested inside, so listeners can see which child changed.
            this.NotifyPropChange(NavigationBarPropertyIds.Locations, propChange);
        }

        internal void OnCollectionChanged()
        {
            // Bumping the version and dropping the visible cache must happen together, or readers
            // of the visible list would see stale contents.
            this.collectionVersion++;

            // check for overflow
            if (collectionVersion == int.MaxValue)
                this.collectionVersion = 0;

            this.ResetVisibleMembers();
        }

        /// <summary>
		/// Clears and optionally initializes the contents of this collection.
        /// </summary>
        /// <param name="reInitialize">Indicates if the contents of the collection should be initialized on next access</param>
        public void Reset(bool reInitialize)
		{
            // Clear raises CollectionCleared if there were items. With reInitialize true, the next
            // read fires InitializeLocations again so the collection can be repopulated.
            this.Clear();
            if ( reInitialize )
                this.isInitialized = false;
        }

        #region NavigationBar Locations Sorting

        /// <summary>
        /// Sorts the locations using the specified sorting order.
        /// </summary>
        /// <param name="sortOrder"></param>
        public void Sort( SortOrder sortOrder )
        {
            // SortOrder.None is a no-op here rather than an error.
            if (sortOrder != SortOrder.None)
            {
                IComparer<UltraNavigationBarLocation> comparer = new DefaultSortComparer(sortOrder);
                this.Sort(comparer);
            }
        }

        /// <summary>
        /// Sorts the locations using the specified comparer implementation.
        /// </summary>
        /// <param name="sortComparer"></param>
        public void Sort( IComparer<UltraNavigationBarLocation> sortComparer )
        {
            this.SortHelper(sortComparer.Compare);
        } 

        /// <summary>
        /// Sorts the locations using the specified comparer implementation.
        /// </summary>
        /// <param name="sortComparer"></param>
        public void Sort( IComparer sortComparer )
        {
            this.SortHelper(delegate(UltraNavigationBarLocation x, UltraNavigationBarLocation y) { return sortComparer.Compare(x, y); });
        } 

        private void SortHelper(Comparison<UltraNavigationBarLocation> comparison)
        {
            int count = this.Count;
            List<UltraNavigationBarLocation> list = new List<UltraNavigationBarLocation>(count);
            for (int i = 0; i < count; i++)
                list.Add(this[i]);
            list.Sort(comparison);
            for (int i = count - 1; i >= 0; i--)
                this.InternalRemoveAt(i);
            for (int i = 0; i < count; i++)
                this.InternalInsert(i, list[i]);
            this.OnCollectionChanged();
        }

        #endregion // Nav Bar Locations Sorting 

        #region IndexChange

        /// <summary>
        /// Recurses through every descendant. Reading each child's Count can fire
        /// InitializeLocations on that subtree.
        /// </summary>
        internal static void VerifyAgainstPathSeparator(UltraNavigationBarLocation location, UltraNavigationBar navigationBar)
        {
            if (location != null && navigationBar != null)
            {
                location.VerifyTextAgainstPathSeparator(navigationBar);

                // If there are child locations, verify them too
                if (location.HasLocations)
                {
                    // HasLocations is checked first so that Locations is not read on a location
                    // without children.
                    NavigationBarLocationsCollection locations = location.Locations;
                    int locationCount = locations.Count;

                    for (int i = 0; i < locationCount; i++)
                    {
                        UltraNavigationBarLocation childLocation = locations[i];
                        VerifyAgainstPathSeparator(childLocation, navigationBar);
                    }
                }
            }
        }
        #endregion IndexChange 

        #region IList Implementation

        #region IList.Add

        /// <summary>
        /// Null and values of another type both end up in the ArgumentNullException.
        /// </summary>
        int IList.Add(object value)
        {
            UltraNavigationBarLocation location = value as UltraNavigationBarLocation;

            if (location == null)
                throw new ArgumentNullException("location");

            return this.AddHelper(this.NavigationBar, location, true);
        }

        #endregion //IList.Add

        #region IList.Insert

        void IList.Insert(int index, object value)
        {
            UltraNavigationBarLocation location = value as UltraNavigationBarLocation;

            if (location == null)
                throw new ArgumentNullException("value");

            this.InsertHelper(this.NavigationBar, index, location, true);
        }

        #endregion //IList.Insert

        #region IList.Remove

        void IList.Remove(object value)
        {
            UltraNavigationBarLocation location = value as UltraNavigationBarLocation;

            if (location == null)
                throw new ArgumentNullException("location");

            // As with Remove, the location's own Index decides which item is removed.
            this.RemoveHelper(location.Index, true);
        }

        #endregion //IList.Remove

        #region IList.Contains

        bool IList.Contains( object value )
        {
            return this.Contains( value );
        }

        #endregion //IList.Contains

        #region IList.this

        object IList.this[ int index ] 
        {
            get 
            {
                // Reads through base.GetItem, so unlike the typed indexer this does not run
                // Initialize.
                return base.GetItem( index );
            }

            set 
            {
                // The setter is a remove followed by an insert at the same index, so listeners see
                // ItemRemoved and then ItemAdded.
                UltraNavigationBarLocation location = value as UltraNavigationBarLocation;
                this.RemoveAt(index);
                this.InsertHelper(this.NavigationBar, index, location, true);
            }
        }

        #endregion //IList.this

        #region IList.Clear

        void IList.Clear()
        {
            this.Clear();
        }

        #endregion //IList.Clear

        #region IList.RemoveAt

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        #endregion //IList.RemoveAt

        #endregion IList Implementation

        #region Disposable Overrides

        /// <summary>
        /// Method for releasing resources owned by the derived class.
        /// </summary>
        protected override void OnDispose()
        {
            // Clears without notifications and disposes each child. The children are owned by this
            // collection.
            base.OnDispose();

            // clear without notifications and dispose the locations
            this.ClearHelper(false, true);
        }
        #endregion // Disposable Overrides

        /// <summary>
        /// Null sorts before any location in ascending order. The Descending factor then reverses
        /// only the text comparison; the null ordering does not change with the sort order.
        /// </summary>
        private static int CompareLocations( System.Windows.Forms.SortOrder sortOrder, UltraNavigationBarLocation locationX, UltraNavigationBarLocation locationY )
        {
            if ( locationX == locationY )
                return 0;

            if ( locationX == null )
                return -1;

            if ( locationY == null )
                return 1;

            // Text is compared with string.CompareTo, which is culture-sensitive.
            int c = locationX.TextResolved.CompareTo( locationY.TextResolved );

            // For example, a comparison result of 1 becomes -1 when the sort order is Descending.
            c = c * ( sortOrder == SortOrder.Descending ? -1 : 1 );

            return c;
        }
        #endregion // Methods

        #region UltraNavigationBarLocationEnumerator

        /// <summary>
        /// Enumerator for the locations of a <see cref="NavigationBarLocationsCollection"/>.
        /// </summary>
        public class UltraNavigationBarLocationEnumerator : DisposableObjectEnumeratorBase
        {
            internal UltraNavigationBarLocationEnumerator(NavigationBarLocationsCollection items) : base(items)
            {
            }

            /// <summary>
            /// Gets the current location.
            /// </summary>
            public UltraNavigationBarLocation Current
            {
                get { return (UltraNavigationBarLocation)((IEnumerator)this).Current; }
            }
        }

        #endregion // UltraNavigationBarLocationEnumerator

        #region DefaultSortComparer

        /// <summary>
        /// Compares locations by their resolved text using a sort order.
        /// </summary>
        public class DefaultSortComparer : IComparer<UltraNavigationBarLocation>, IComparer
        {
            private SortOrder sortOrder;

            /// <summary>
            /// Creates a comparer for the specified sort order.
            /// </summary>
            /// <param name="sortOrder">The sort order.</param>
            public DefaultSortComparer(SortOrder sortOrder)
            {
                this.sortOrder = sortOrder;
            }

            int IComparer<UltraNavigationBarLocation>.Compare(UltraNavigationBarLocation locationX, UltraNavigationBarLocation locationY)
            {
                // With None, every pair compares equal, so List.Sort leaves no defined order.
                if (this.sortOrder == SortOrder.None)
                    return 0;

                return NavigationBarLocationsCollection.CompareLocations(this.sortOrder, locationX, locationY);
            }

            int IComparer.Compare(object x, object y)
            {
                if (this.sortOrder == SortOrder.None)
                    return 0;

                UltraNavigationBarLocation locationX = x as UltraNavigationBarLocation;
                UltraNavigationBarLocation locationY = y as UltraNavigationBarLocation;

                return NavigationBarLocationsCollection.CompareLocations(this.sortOrder, locationX, locationY);
            }
        }

        /// <summary>
        /// This is a non-generic-only version of DefaultSortComparer with the same rules.
        /// </summary>
        internal class InternalDefaultSortComparer : IComparer
        {
            private SortOrder sortOrder;

            public InternalDefaultSortComparer(SortOrder sortOrder)
            {
                this.sortOrder = sortOrder;
            }

            int IComparer.Compare(object x, object y)
            {
                if (this.sortOrder == SortOrder.None)
                    return 0;

                UltraNavigationBarLocation locationX = x as UltraNavigationBarLocation;
                UltraNavigationBarLocation locationY = y as UltraNavigationBarLocation;

                return NavigationBarLocationsCollection.CompareLocations(this.sortOrder, locationX, locationY);
            }
        }

        #endregion // DefaultSortComparer

        #region VisibleLocationsCollection

        /// <summary>
        /// Read-only collection of the visible locations of a <see cref="NavigationBarLocationsCollection"/>.
        /// </summary>
        public class VisibleLocationsCollection : ReadOnlyCollectionBase
        {
            /// <summary>
            /// Null means "rebuild on next access". Reset sets it to null, and VerifyCollection
            /// fills it.
            /// </summary>
            private List<UltraNavigationBarLocation> visibleMembers;
            private NavigationBarLocationsCollection locationsCollection;
            /// <summary>
            /// Records the order the cached list was last sorted in, so repeating the same sort
            /// does nothing. It goes back to None on Reset or after a custom comparer is used.
            /// </summary>
            private SortOrder lastSortOrder;

            internal VisibleLocationsCollection(NavigationBarLocationsCollection locationsCollection)
            {
                this.locationsCollection = locationsCollection;
            }

            /// <summary>
            /// Returns the number of visible locations.
            /// </summary>
            public override int Count
            {
                get
                {
                    this.VerifyCollection();
                    return this.visibleMembers.Count;
                }
            }

            /// <summary>
            /// Gets the visible location at the specified index.
            /// </summary>
            /// <param name="index">Index of the visible location.</param>
            public UltraNavigationBarLocation this[int index]
            {
                get
                {
                    this.VerifyCollection();
                    return this.visibleMembers[index];
                }
            }

            /// <summary>
            /// Hidden locations and null slots are excluded. The list is always sorted ascending by
            /// text on rebuild, whatever order the owning collection holds.
            /// </summary>
            private void VerifyCollection()
            {
                if (this.visibleMembers == null)
                {
                    // Count on the owner runs Initialize, so building the visible list can fire
                    // InitializeLocations.
                    int count = this.locationsCollection.Count;

                    this.visibleMembers = new List<UltraNavigationBarLocation>(count);

                    for (int i = 0; i < count; i++)
                    {
                        UltraNavigationBarLocation location = this.locationsCollection[i];

                        if (location != null && location.Visible)
                            this.visibleMembers.Add(location);
                    }

                    this.visibleMembers.Sort(new DefaultSortComparer(SortOrder.Ascending));
                }
            }

            internal void Reset()
            {
                this.visibleMembers = null;
                // A new list is sorted ascending while lastSortOrder is None, so a later
                // Sort(Ascending) sorts once more before it starts being skipped.
                this.lastSortOrder = SortOrder.None;
            }

            internal int IndexOf(UltraNavigationBarLocation location)
            {
                this.VerifyCollection();
                return this.visibleMembers.IndexOf(location);
            }

            /// <summary>
            /// Sorts the visible locations using the specified sorting order.
            /// </summary>
            /// <param name="sortOrder"></param>
            public void Sort(SortOrder sortOrder)
            {
                // If the list is rebuilt after a sort, the next call with the same order still
                // takes effect, because Reset also returned lastSortOrder to None.
                if (sortOrder != SortOrder.None && sortOrder != this.lastSortOrder)
                {
                    this.lastSortOrder = sortOrder;
                    this.VerifyCollection();
                    this.visibleMembers.Sort(new DefaultSortComparer(sortOrder));
                }
            }

            /// <summary>
            /// Sorts the visible locations using the specified comparer implementation.
            /// </summary>
            /// <param name="sortComparer"></param>
            public void Sort(IComparer<UltraNavigationBarLocation> sortComparer)
            {
                this.VerifyCollection();
                // After a custom comparer the remembered order is unknown, so the next
                // Sort(SortOrder) always resorts.
                this.lastSortOrder = SortOrder.None;
                this.visibleMembers.Sort(sortComparer);
            }

            /// <summary>
            /// Returns an enumerator over the visible locations.
            /// </summary>
            public override IEnumerator GetEnumerator()
            {
                // Each caller gets its own enumerator, starting before the first location.
                return new VisibleLocationsEnumerator(this);
            }

            /// <summary>
            /// Outside the root this is the cached list itself, not a copy. For the root with
            /// non-visible selected locations, it is a new list with those first and then the
            /// visible ones, for example 2 hidden and 5 visible make 7 entries.
            /// </summary>
            internal List<UltraNavigationBarLocation> VisibleMembersForDropDownList
            {
                get
                {
                    this.VerifyCollection();

                    UltraNavigationBarLocation parent = this.locationsCollection == null ? null : this.locationsCollection.Parent;
                    bool isRoot = parent != null ? parent.IsRootLocation : false;

                    if (!isRoot)
                        return this.visibleMembers;

                    // A root parent is assumed to have a navigation bar here; the shown code does
                    // not check it for null.
                    UltraNavigationBar navigationBar = parent.NavigationBar;
                    List<UltraNavigationBarLocation> nonVisibleSelected = navigationBar.Metrics.NonVisibleSelectedLocations;

                    if (nonVisibleSelected == null || nonVisibleSelected.Count == 0)
                        return this.visibleMembers;

                    List<UltraNavigationBarLocation> list = new List<UltraNavigationBarLocation>(nonVisibleSelected.Count + this.visibleMembers.Count);
                    list.AddRange(nonVisibleSelected);
                    list.AddRange(this.visibleMembers);

                    return list;
                }
            }

            private class VisibleLocationsEnumerator : IEnumerator
            {
                private VisibleLocationsCollection collection;
                private int position = -1;

                internal VisibleLocationsEnumerator(VisibleLocationsCollection collection)
                {
                    this.collection = collection;
                }

                bool IEnumerator.MoveNext()
                {
                    // Count is read on every call, so a reset while enumerating rebuilds the list
                    // and the bound moves with it.
                    if (this.position < this.collection.Count - 1)
                    {
                        this.position++;
                        return true;
                    }

                    return false;
                }

                void IEnumerator.Reset()
                {
                    this.position = -1;
                }

                object IEnumerator.Current
                {
                    get
                    {
                        // Returns null before the first MoveNext rather than throwing.
                        if (this.position < 0)
                            return null;

                        return this.collection[this.position];
                    }
                }
            }
        }

        #endregion // VisibleLocationsCollection

    }
}
