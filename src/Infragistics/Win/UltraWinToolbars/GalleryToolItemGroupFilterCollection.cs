using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A collection of GalleryToolItemGroupFilter objects.
	/// </summary>
	/// <remarks>
    /// <p class="body">The GalleryToolItemGroupFilterCollection object is a collection of GalleryToolItemGroupFilter objects which are used to cycle through various GalleryToolItemGroup filters.</p>
	/// </remarks>
	[Serializable]
	[ListBindable(false)]
	[Editor("Infragistics.Win.UltraWinToolbars.GalleryToolItemGroupFilterCollectionUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
	public class GalleryToolItemGroupFilterCollection : KeyedSubObjectsCollectionBase, ISerializable, IList
	{
		#region Private Vars		

		private PopupGalleryTool owningGallery;
		/// <summary>
		/// Holds filters read from a stream until Initialize adds them, since the owning gallery is
		/// not known during deserialization.
		/// </summary>
		private List<GalleryToolItemGroupFilter> deserializedFilters;
        
        // This is used by the filter button to manage highlighting the drop-down.
        // When the filter is changed, this is incremented, which then has the drop
        // button redraw itself to ensure that it is not still highlighted.
        private int version;
        
		// default size of list - don't want to skip around
		private int initialCapacity = 5;

		#endregion Private Vars

		#region Constructors

		/// <summary>
		/// Initializes an instance of a GalleryToolItemGroup collection
		/// </summary>
		/// <param name="owningGallery">The owning galleryTool</param>
		public GalleryToolItemGroupFilterCollection( PopupGalleryTool owningGallery )
		{
			this.owningGallery = owningGallery;
		}

        #endregion //Constructors

		#region Deserialization Constructor

		/// <summary>
		/// Constructor called by .NET runtime during deserialization
		/// </summary>
		/// <param name="info">SerializationInfo instance.</param>
		/// <param name="context">StreamingContext isntance</param>
		protected GalleryToolItemGroupFilterCollection( SerializationInfo info, StreamingContext context )
		{
			SerializationInfoEnumerator siEnum = info.GetEnumerator();

			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;

				// Filters are stored under their index as name, so they are recognised by value
				// type rather than by entry name.
				if ( entry.Value is GalleryToolItemGroupFilter )
				{
					GalleryToolItemGroupFilter filter = (GalleryToolItemGroupFilter)Utils.DeserializeProperty(entry, typeof(GalleryToolItemGroupFilter), null);

					if ( null != filter )
						this.DeserializedFilters.Add( filter );
				}
				else switch ( entry.Name )
				{
					case "Count":
					{
						// The capacity only grows, never below the default of 5.
						int count = (int)Utils.DeserializeProperty( entry, typeof(int), this.initialCapacity );
						this.initialCapacity = Math.Max( this.initialCapacity, count );

						if ( count > 0 )
						{
							// Preallocating is only a size hint; a Count entry read after some
							// filters replaces the list and drops those filters already read.
							this.deserializedFilters = new List<GalleryToolItemGroupFilter>( count );						
						}

						break;
					}
					default:
					{
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
					}
				}
			}
		}
		#endregion //Deserialization Constructor

		#region ISerializable Members
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Count is written first so the reader can size its list before the filters are read.
			Utils.SerializeProperty( info, "Count", this.Count );
			
			for ( int i = 0; i < this.Count; i++ )
			{
				// Each filter is stored under its position as name, so the order is kept on
				// reading.
				Utils.SerializeProperty( info, i.ToString(),  this[i] );
			}

			this.SerializeTag( info );
		}
		#endregion //ISerializable Members
        
		#region Base Class Overrides

		#region AllowDuplicateKeys

		/// <summary>
		/// Determines whether the collection allows duplicate keys
		/// </summary>
        public override bool AllowDuplicateKeys
        {
            get { return false; }
        }

		#endregion //AllowDuplicateKeys

		#region AllowEmptyKeys

		/// <summary>
		/// Determines whether the collection allows empty keys
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		#endregion //AllowEmptyKeys

		#region InitialCapacity
		/// <summary>
		/// Indicates the initial number of items
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
		#endregion //InitialCapacity		

		#region IsReadOnly

		/// <summary>
		/// Determines whether the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}
		#endregion //IsReadOnly

		#region OnDispose
		/// <summary>
		/// Called by Dispose() to perform actual cleanup.
		/// </summary>
		protected override void OnDispose()
		{
			// Filters are disposed along with the collection, and no change notice is raised
			// during disposal.
			this.InternalClear(true);
			this.owningGallery = null;
			base.OnDispose();
		}
		#endregion //OnDispose

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property on a sub object has changed.
		/// </summary>
		/// <param name="propChange">PropChangeInfo object which describes the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
            // Bumping the version on any child change makes the filter drop button redraw and drop
            // a stale highlight.
            this.version++;
            
            this.NotifyPropChange( PropertyIds.Filters, propChange );
			
			base.OnSubObjectPropChanged(propChange);
		}
		#endregion //OnSubObjectPropChanged

		#region PreventSerialization

		/// <summary>
		/// Returns whether this object requires serialization. If this returns false, the object is not serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override bool PreventSerialization
		{
			// An empty collection is not serialized at all, even if it has a tag.
			get { return this.Count == 0; }
		}
		#endregion //PreventSerialization

		#endregion //Base Class Overrides

		#region Methods

        #region Methods Public

        #region Add
        /// <summary>
        /// Adds a filter.
        /// </summary>
        /// <param name="filter">The filter to add.</param>
        public int Add(GalleryToolItemGroupFilter filter)
        {
            int index = this.Count;

            this.InternalAdd(index, filter);

            return index;
        }

        /// <summary>
        /// Adds a filter.
        /// </summary>
        /// <param name="key">The key of the filter to add.</param>
        public GalleryToolItemGroupFilter Add(string key)
        {
            GalleryToolItemGroupFilter filter = new GalleryToolItemGroupFilter(key);
            this.Add(filter);
            return filter;
        }

        /// <summary>
        /// Adds a range of filters.
        /// </summary>
        /// <param name="filters">The array of filters to add.</param>
        public void AddRange(GalleryToolItemGroupFilter[] filters)
        {
            foreach (GalleryToolItemGroupFilter filter in filters)
                this.Add(filter);
        }
        #endregion //Add

        #region Clear
        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            this.InternalClear(false);
        }
        #endregion //Clear

        #region Insert
        /// <summary>
        /// Inserts a filter in the collection.
        /// </summary>
        /// <param name="index">Position of filter within the collection.</param>
        /// <param name="filter">The filter to insert.</param>
        public void Insert(int index, GalleryToolItemGroupFilter filter)
        {
            this.InternalAdd(index, filter);
        }

        /// <summary>
        /// Inserts a filter in the collection.
        /// </summary>
        /// <param name="index">Position of filter within the collection.</param>
        /// <param name="key">The key of the filter to insert.</param>
        public GalleryToolItemGroupFilter Insert(int index, string key)
        {
            GalleryToolItemGroupFilter filter = new GalleryToolItemGroupFilter(key);
            this.Insert(index, filter);
            return filter;
        }
        #endregion //Insert

        #region Remove
        /// <summary>
        /// Removes a filter from the collection.
        /// </summary>
        /// <param name="filter">The filter to remove.</param>
        public void Remove(GalleryToolItemGroupFilter filter)
        {
            this.InternalRemove(filter);
        }
        #endregion //Remove

        #region RemoveAt
        /// <summary>
        /// Removes a filter from the collection.
        /// </summary>
        /// <param name="index">Position of the filter in the collection that will be removed.</param>
        public void RemoveAt(int index)
        {
            // Indexing out of range is left to the base GetItem.
            GalleryToolItemGroupFilter filter = this[index];
            if (filter != null)
                this.InternalRemove(filter);
        }
        #endregion //RemoveAt

        #region Reset
        /// <summary>
        /// Resets the collection to its default state
        /// </summary>
        public void Reset()
        {
            this.ResetTag();
            // Clear unhooks the filters but does not dispose them, so callers still holding them
            // can add them elsewhere.
            this.Clear();
        }
        #endregion //Reset

        #region ShouldSerialize
        /// <summary>
        /// Returns true if there are items in the collection
        /// </summary>
        /// <returns>True if there are items in the collection</returns>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeTag() || this.Count > 0;
		}
		#endregion //ShouldSerialize

		#endregion Methods Public

		#region Methods Internal

			#region Clone

		internal GalleryToolItemGroupFilterCollection Clone(PopupGalleryTool newOwner)
		{
			GalleryToolItemGroupFilterCollection newCollection = new GalleryToolItemGroupFilterCollection( newOwner );

			foreach(GalleryToolItemGroupFilter filter in this)
			{
				// Each filter is cloned, so the new collection owns copies and the originals stay
				// in this one.
				newCollection.Add( filter.Clone() );
			}

			return newCollection;
		}

			#endregion Clone

			#region HookupAllSubObjects
		internal void HookupAllSubObjects()
		{
			foreach(GalleryToolItemGroupFilter filter in this)
			{
				filter.HookupAllSubObjects();
			}
		}
			#endregion HookupAllSubObjects

			#region Initialize

		internal void Initialize(PopupGalleryTool galleryTool)
		{
			this.owningGallery = galleryTool;

			// Reading DeserializedFilters creates an empty list if nothing was deserialized, so
			// this is also a no-op on a fresh collection.
			foreach( GalleryToolItemGroupFilter filter in this.DeserializedFilters )
			{
				// The indexed InternalAdd hooks up change notices, which the base class
				// InternalAdd(filter) overload does not.
				this.InternalAdd( this.Count, filter );
			}
		}
			#endregion Initialize

			#region InternalAdd

		internal void InternalAdd(int index, GalleryToolItemGroupFilter filter )
		{
			if ( null == filter )
				throw new ArgumentNullException( "filter" );

			filter.VerifyNotDisposed();

			// A filter already in a collection throws before any state is changed, so a failed add
			// leaves both collections untouched.
			filter.VerifyNotOwned();

            this.version++;
			
			// The handler is attached before insertion so changes raised while inserting and
			// hooking up are already seen.
			filter.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// call the base class method
			this.InternalInsert(index, filter);

			filter.HookupAllSubObjects();

			this.NotifyPropChange( PropertyIds.GroupFilters );
		}


			#endregion InternalAdd

			#region InternalClear
		/// <summary>
		/// isDisposing true disposes each filter and skips the change notice; false only detaches
		/// and unhooks them so they can be reused.
		/// </summary>
		internal void InternalClear( bool isDisposing )
		{
            this.version++;
            
			foreach(GalleryToolItemGroupFilter filter in this)
			{
				filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				if (!isDisposing)
				{
					filter.UnhookAllSubObjects();
				}
				else
				{
					filter.Dispose();
				}
			}

			// call the base class method
			this.InternalClear();

			// No notice is raised while disposing, since listeners may already be gone.
			if ( false == isDisposing )
				this.NotifyPropChange( PropertyIds.GroupFilters );
		}
			#endregion InternalClear

			#region InternalRemove
		internal void InternalRemove(GalleryToolItemGroupFilter filter)
		{
			// A null filter is ignored rather than throwing, unlike InternalAdd.
			if ( null == filter )
				return;

            this.version++;

			// call the base class method
			base.InternalRemove(filter);

			// The handler is removed after the base removal, so OnRemovedFromCollection clearing
			// the groups still raises notices through this collection.
			filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			filter.UnhookAllSubObjects();					

			this.NotifyPropChange( PropertyIds.GroupFilters );
		}			
			#endregion InternalRemove

		#endregion Methods Internal
        		
		#endregion Methods

		#region Properties
		
		#region Properties Public

        #region Indexer
        /// <summary>
        /// Indexer property 
        /// </summary>
        public GalleryToolItemGroupFilter this[int index]
        {
            get { return (GalleryToolItemGroupFilter)this.GetItem( index ); }
        }

        /// <summary>
        /// Indexer property based on <see cref="GalleryToolItemGroupFilter.Key"/>
        /// </summary>
        public GalleryToolItemGroupFilter this[string key]
        {
            get { return (GalleryToolItemGroupFilter)this.GetItem(key); }
        }
		#endregion // Indexer

		#region ToolbarsManager
		/// <summary>
		/// Returns a reference to the UltraToolbarsManager.
		/// </summary>
		public UltraToolbarsManager ToolbarsManager { get { return this.owningGallery.ToolbarsManager; } }
		#endregion // ToolbarsManager

		#endregion //Properties Public

		#region Properties Protected
			#region GalleryTool

		internal PopupGalleryTool GalleryTool
		{
			get{ return this.owningGallery; }
		}
			#endregion GalleryTool

            #region Version
            internal int Version
            {
                get { return this.version; }
            }
            #endregion //Version

			#region DeserializedFilters

            private List<GalleryToolItemGroupFilter> DeserializedFilters
            {
                get
                {
                    if ( null == this.deserializedFilters )
                        this.deserializedFilters = new List<GalleryToolItemGroupFilter>(this.InitialCapacity);

                    return this.deserializedFilters;
                }
            }
            #endregion //DeserializedFilters
		#endregion Properties Protected
 
		#endregion Properties

        #region IList Members

        int IList.Add(object value)
        {
            if ( null == value )
                throw new ArgumentNullException( "value",  "Can't add a null value to a GroupFilters collection" );

            GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;

            if ( null == filter )
                throw new ArgumentException( string.Format("Can't add a '{0}' object to a GroupFilters collection", value.GetType().Name) );

            return this.Add( filter );
        }

        void IList.Insert(int index, object value)
        {
            if (null == value)
                throw new ArgumentNullException("value", "Can't insert a null value into a GroupFilters collection");

            GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;

            if (null == filter)
                throw new ArgumentException(string.Format("Can't insert a '{0}' object to a GroupFilters collection", value.GetType().Name));

            this.Insert(index, filter);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        void IList.Remove(object value)
        {
            if (null == value)
                throw new ArgumentNullException("Can't remove a null value from a GroupFilters collection");

            GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;

            if (null == filter)
                throw new ArgumentException(string.Format("Can't remove a '{0}' object from a GroupFilters collection", value.GetType().Name));

            this.Remove(filter);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
				// Replacing items by index is not supported; callers must Remove and Insert
				// instead.
				throw new NotSupportedException( "Set not supported in GroupFilters collection" );
            }
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value);
        }
        #endregion

	}
}
