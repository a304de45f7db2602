namespace Infragistics.Win.UltraWinTree
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using Infragistics.Shared;
	using System.Security.Permissions;

	using System.Runtime.Serialization;

	/// <summary>
	/// Contains the sorted columns. 
	/// </summary>
	[ Serializable( ) ]
	public class SortedColumnsCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		#region Private Variables

        private UltraTreeColumnSet columnSet;

        /// <summary>
        /// Increased on each RefreshSort so readers can tell a re-sort was requested.
        /// </summary>
        private int sortVersion;

        /// <summary>
        /// Nothing in this file reads or sets this flag.
        /// </summary>
        internal bool inProcessingNewSortedColumns;

        /// <summary>
        /// Deserialization can raise this to the stored count, so the list starts large enough.
        /// </summary>
        private int initialCapacity = 5;

		#endregion // Private Variables
		
		#region Constructor

		internal SortedColumnsCollection( UltraTreeColumnSet columnSet )
		{
			this.columnSet = columnSet;
		}

		#endregion // Constructor

		#region Public Properties

		#region ColumnSet
		/// <summary>
		/// Returns the associated column set
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UltraTreeColumnSet ColumnSet
		{
			get
			{ 
				return this.columnSet;
			}
		}
		#endregion ColumnSet

		#region IsFixedSize

		/// <summary>
		/// Returns true if the collection has a fixed size, otherwise false
		/// </summary>
        public bool IsFixedSize
		{
			get
			{ 
				return false;
			}
		}
		#endregion IsFixedSize

		#region IsReadOnly

		/// <summary>
		/// Returns true if the collection is read only, otherwise false
		/// </summary>
        public override bool IsReadOnly
		{
			get
			{ 
				return false;
			}
		}
		#endregion IsReadOnly

		#region Control
		/// <summary>
		/// Returns the owning control of the columnset object that owns this collection.
		/// </summary>
		internal UltraTree Control
		{
			get
			{
				if ( this.columnSet == null ) 
					return null;
                
				return this.columnSet.Control;
			}
		}
		#endregion Control

		#region SortVersion
		/// <summary>
		/// Returns the current sort version
		/// </summary>
		internal int SortVersion
		{
			get
			{ 
				return this.sortVersion;
			}
		}
        #endregion SortVersion

        #region InitialCapacity (SortedColumns base class override)

        /// <summary>
        /// Initial capacity - default 5
        /// </summary>
        protected override int InitialCapacity
        {
            get { return this.initialCapacity; }
        }

		#endregion // SortedColumns base class override
		
		#region IsClone

		private bool IsClone
		{
			get
			{
				// The column set's own SortedColumns is the live collection; any other instance,
				// or one with no column set, counts as a clone and does not re-sort the tree.
				if ( null != this.columnSet && this.columnSet.SortedColumns == this )
					return false;
				else
					return true;
			}
		}

		#endregion // IsClone
		
		#endregion // Public Properties
		
		#region Indexer

		/// <summary>
		/// Returns a specific column from the sorted columns collection
		/// </summary>
		public UltraTreeNodeColumn this[ int index ] 
		{
			get
			{ 
				return this.GetItem( index ) as UltraTreeNodeColumn;
			}
		}

		/// <summary>
		/// Returns a specific column based on the specified key
		/// </summary>
		public UltraTreeNodeColumn this[ string key ] 
		{
			get
			{
				return this.GetItem( key ) as UltraTreeNodeColumn;
			}
		}
		#endregion Indexer
		
		#region Methods

		#region Private/Internal

		#region VerifyColumns
		internal void VerifyColumns( )
		{
			// Verify that the columns in this object belong to the column set
			int index;
			UltraTreeNodeColumn column;
			// Walks backwards so RemoveAt does not shift indexes still to be visited.
			for ( index = this.Count - 1; index  >= 0; index-- )
			{
				column = this[ index ];

				if ( this.columnSet.Columns.IndexOf( column ) < 0 )
					this.RemoveAt( index );
			}
		}
		#endregion VerifyColumns

		#region AddHelper
        // Wrapper around the InsertHelper method passing in Count as the index.
        // 
        internal int AddHelper(UltraTreeNodeColumn column, bool notify)
        {
            // The notify argument is ignored here; true is always passed on.
            this.InsertHelper( this.Count, column, true );

            // Returns the new Count, one past the inserted column's index.
            return this.Count;
        }
		#endregion AddHelper

		#region InsertHelper
        // Inserts individual columns into the collection without going through the column set's sort.
        // 
        internal void InsertHelper(int index, UltraTreeNodeColumn column, bool notify)
        {
            if (this.Contains(column))
                return;

            string key = column.Key;
            // A column whose non-empty key is already in the collection is skipped, so keys stay
            // unique; an empty or null key is not checked.
            if (null != key && key.Length > 0 && this.Exists(key))
                return;

            // Add the column to the collection
            this.InternalInsert(index, column);
            // The column is tied to this collection's column set and its property changes are
            // relayed from now on.
            column.InitColumnSet( this.ColumnSet );

            // Now subscribe to its PropChanged so we hear when
            // its properties change
            column.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

            if (notify)
                this.NotifyPropChange(PropertyIds.SortedColumns);
        }

		#endregion // InsertHelper

		#region RemoveHelper
        internal void RemoveHelper( UltraTreeNodeColumn column, bool notify )
        {
            // we need to unhook it so we don't get
            // any further notifications
            column.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

            this.InternalRemove( column );

            if ( notify )
                this.NotifyPropChange( PropertyIds.SortedColumns );
        }
		#endregion // RemoveHelper
		
		#region BumpVersion

		internal void BumpVersion( )
		{
			// Set the new sort version
			this.sortVersion++;
		}
		#endregion End of BumpVersion

		#region InternalClear
		internal void InternalClear( )
		{
			// Iterates backwards because each removal shrinks the collection.
			for ( int i = this.Count - 1; i >= 0; i-- )
			{
				this.RemoveHelper( this[ i ], false );
			}
		}
		#endregion InternalClear

        #region InitColumnSet(UltraTreeColumnSet columnSet)
        internal void InitColumnSet(UltraTreeColumnSet columnSet)
        {
            this.columnSet = columnSet;
            for ( int i = 0; i < this.Count; i++ )
            {
                UltraTreeNodeColumn column = this[i];
                column.InitColumnSet(columnSet);
            }
        }
        #endregion // InitColumnSet(UltraTreeColumnSet columnSet)

		#region ISerializable.GetObjectData

		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			// Count is written first and read back in the constructor to size the list.
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString( ), this[i] );

			this.SerializeTag( info );
		}

		#endregion // ISerializable.GetObjectData

		#region Constructor
		//Constructor for serializing. 
		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected SortedColumnsCollection(SerializationInfo info, StreamingContext context)		
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				// Columns added as properties
				if (enumerator.Value is UltraTreeNodeColumn)
				{
                    UltraTreeNodeColumn col = (UltraTreeNodeColumn)Infragistics.Shared.Serialization.Utils.DeserializeProperty( enumerator.Current, typeof( UltraTreeNodeColumn ), null );

                    if (null != col)
                    {
                        this.InternalAdd(col);
                    }

					continue;
				}

				switch (enumerator.Name)
				{
					case "Count":
						// Never lowers the capacity below the default of 5.
						this.initialCapacity = Math.Max(this.initialCapacity, (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(enumerator.Current, typeof(int), this.initialCapacity));
						break;
					case TagSerializationName:
						this.DeserializeTag(info, TagSerializationName);
						break;
				}
			}
		}

		#endregion // Constructor

		#endregion // Private/Internal

		#region Add
        /// <summary>
        /// Adds a UltraTreeNodeColumn to the sorted columns collection which 
        /// will cause the tree to apply and sort of the data based on the operation requested
        /// </summary>
        /// <param name="column">A UltraTreeNodeColumn object</param>
        /// <returns>A zero-based index that indicates the position at which the new column
        /// has been added.</returns>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public int Add( UltraTreeNodeColumn column )
		{
			return this.Add( column, true);
		}
		/// <summary>
		/// This overload allows you to specify if you want the tree to sort
		/// ascending or descending.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="ascending"></param>
		public int Add(UltraTreeNodeColumn column, bool ascending)
		{ 
			// Without a column set nothing is added and -1 is returned.
			if ( this.columnSet == null )
				return -1;

			SortType sortType = ascending ? SortType.Ascending : SortType.Descending;

            // If the collection is a clone then don't call ColumnSet.Sort, but merely add
            // the column and set its sort type.
            // 
            if ( !this.IsClone )
            {
                this.columnSet.Sort( column, sortType, this.columnSet.Control, false );
                return this.IndexOf( column );
            }
            else
            {
                // A clone gets its own copy of the column, so setting its sort type does not touch
                // the live column.
                UltraTreeNodeColumn newColumn = column.Clone( );
                newColumn.SetSortType( sortType, false );
                return this.AddHelper( newColumn, false );
            }
		}
        #endregion AddRelation

		#region Insert
        /// <summary>
        /// Inserts a UltraTreeNodeColumn into the sorted columns collection 
        /// which will cause the tree to apply and sort of the data 
        /// based on the operation requested
        /// </summary>
        /// <param name="column">A UltraTreeNodeColumn object</param>
        /// <param name="index">Index to place the column in the collection</param>
        public void Insert( int index, UltraTreeNodeColumn column )
		{
			this.Insert( index, column, true);
		}

		/// <summary>
		/// This overload allows you to specify if you want the tree to sort
		/// ascending or descending.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="ascending"></param>
		/// <param name="index"></param>
		public void Insert(int index, UltraTreeNodeColumn column, bool ascending)
		{ 
			SortType sortType = ascending ? SortType.Ascending : SortType.Descending;
            
            // If the collection is a clone then don't call ColumnSet.Sort, but merely insert
            // the column and set its sort type.
            // 
            if ( !this.IsClone )
            {
                // The live collection goes through the column set's Sort, which places the column
                // and re-sorts the tree.
                this.columnSet.Sort( column, sortType, index, this.columnSet.Control, false );
                return;
            }
            else
            {
                UltraTreeNodeColumn newColumn = column.Clone( );
                newColumn.SetSortType( sortType, false );
                this.InsertHelper( index, newColumn, false );
                return;
            }
		}
		#endregion AddRelation

		#region Remove
        /// <summary>
        /// Removes the column from the sorted columns collection.
        /// </summary>
        /// <param name="column"></param>
        public void Remove(UltraTreeNodeColumn column)
        {
            // If the collection is a clone then don't call SetSortType which calls
            // into ColumnSet.Sort, but merely remove the column.
            // 
            bool isClone = this.IsClone;
            if ( ! isClone )
                column.SetSortType( SortType.None, true );
            else
            {
                // The clone's sort type is cleared on a copy only; the column itself is removed
                // without notification.
                UltraTreeNodeColumn tmpColumn = column.Clone( );
                tmpColumn.SetSortType( SortType.None, false );
                this.RemoveHelper( column, false );
            }
        }

		/// <summary>
		/// This overload allows you to remove an item from the collection
		/// based on the index location.
		/// </summary>
		/// <param name="index"></param>
		public void Remove(int index) 
		{
			this.Remove( this[ index ] );
		}

		/// <summary>
		/// This overload allows you to remove an item from the collection
		/// based on the key.
		/// </summary>
		/// <param name="key"></param>
		public void Remove(string key) 
		{
			this.Remove(this[key]);
		}

        #endregion Remove

		#region RemoveAt
        /// <summary>
        ///  Removes the column at the specified index
        /// </summary>
        /// <param name="index">A zero-based index that indicates the position of the object to remove.</param>
        public void RemoveAt(int index)
        {
			this.Remove( this[index] );	
        }

		#endregion RemoveAt

		#region Clear
        /// <summary>
        ///  Clears the collection
        /// </summary>
        public void Clear()
        {
			int count = this.Count;
			for ( int i = count - 1; i >= 0; i-- )
			{
                // Live columns notify as their sort is cleared; clones rely on the single
                // notification after the loop.
                bool isClone = this.IsClone;
                // Need to pass in true for notify for the original sorted columns.
                // Clones don't have the ColumnSet.Sort method on the stack and
                // as such will require to explicity cause a refresh.
                //
                this[i].SetSortType( SortType.None, !isClone );
                this.RemoveHelper( this[i], false );
			}

			this.NotifyPropChange( PropertyIds.SortedColumns );
        }

		#endregion InternalClear

		#region Refresh Sort

        /// <summary>
        /// Resorts the sorted columns
        /// </summary>
        public void RefreshSort()
        {
            this.BumpVersion();
        
			// Fire the PropChangeEvent
			this.NotifyPropChange( PropertyIds.SortedColumns );
        }

		#endregion Refresh Sort

		#region ShouldSerialize
		internal bool ShouldSerialize( )
		{
			// If there are any columns in the sorted columns collection, then we'll have
			// to serialize the collection.
			//
			if ( this.Count > 0 )
				return true;
            
			return this.ShouldSerializeTag();
		}
		#endregion // ShouldSerialize

		#region InitializeFrom

		internal void InitializeFrom( SortedColumnsCollection source )
		{
			// Only the live collection of a column set is initialized; clones and null sources are
			// ignored.
			if ( null == source || null == this.columnSet || this != this.columnSet.SortedColumns )
				return;

			// With an empty source the current columns are explicitly unsorted before removal,
			// since InternalClear does not reset their sort type.
			if ( 0 == source.Count )
			{
				for ( int i = 0; i < this.Count; i++ )
					this[i].SetSortType( SortType.None, true );
			}

			this.InternalClear( );
			for ( int i = 0; i < source.Count; i++ )
			{
				// A cloned column maps back to its original, which is re-added and given the
				// clone's sort type.
				UltraTreeNodeColumn column = source[i].ClonedFromColumn;
				if ( null != column )
				{
					this.InternalAdd( column );
					column.SetSortType( source[i].SortType, true );
				}
				else
				{
					UltraTreeNodeColumn sourceColumn = source[i];
					bool found = false;
					// A column without an original is kept only if it is in this column set's
					// Columns, checked by reference.
					for ( int j = 0; j < columnSet.Columns.Count; j++ )
					{
						UltraTreeNodeColumn sourceColumn2 = columnSet.Columns[j];

						if ( sourceColumn == sourceColumn2 )
						{
							found = true;
							break;
						}
					}

					// Add the source column if it was found in the Columns collection.
					//
					if ( found )
						this.InternalAdd( sourceColumn );
				}
			}
		}

		
		#endregion // InitializeFrom

		#region Clone
		internal SortedColumnsCollection Clone( )
		{
			SortedColumnsCollection collection = new SortedColumnsCollection( this.ColumnSet );

			collection.InitColumnSet( this.ColumnSet );

			collection.Tag = this.Tag;

			for ( int i = 0; i < this.Count; i++ )
			{
				// Each column is cloned so the copy's sort settings can change without touching
				// the originals.
				UltraTreeNodeColumn column = this[i].Clone( );
				collection.InternalAdd( column );

				column.InitColumnSet( collection.ColumnSet );
			}

			return collection;
		}
		#endregion // Clone

		#endregion		// Methods

		#region SortedColumnEnumerator

		/// <summary>
		/// Enumerates the sorted columns collection.
		/// </summary>
        public class SortedColumnEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="SortedColumnEnumerator"/> class.
			/// </summary>
			/// <param name="sortedColumns"></param>
			public SortedColumnEnumerator( SortedColumnsCollection sortedColumns ) : base( sortedColumns )
			{
			}

			/// <summary>
			/// Gets the curent UltraTreeNodeColumn in the enumeration.
			/// </summary>
			public UltraTreeNodeColumn Current
			{
                get { return (UltraTreeNodeColumn)((IEnumerator)this).Current; }
			}
		}

		#endregion //SortedColumnEnumerator
	}
}
