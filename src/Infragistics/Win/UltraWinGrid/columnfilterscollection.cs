using System;
using System.Text;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using System.Collections.Generic;
using System.Runtime.Serialization;

#region Infragistics Source Cleanup (Region)

#pragma warning disable 1591

namespace Infragistics.Win.UltraWinGrid
{
    #region ColumnFiltersCollection Class
	/// <summary>
	/// A collection contain information about the column filters used for a <see cref="UltraGridBand"/>
	/// </summary>
    /// <seealso cref="ColumnFilter"/>
    /// <seealso cref="Infragistics.Win.UltraWinGrid.UltraGrid.EventRowFilters"/>
    /// <seealso cref="Infragistics.Win.UltraWinGrid.UltraGrid.ClearAllFilters()"/>
    /// <seealso cref="ClearAllFilters"/>
	[ Serializable() ]
	public class ColumnFiltersCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase, ISerializable
	{

		private UltraGridBand				band;
        private bool inSynchronizeWithColumnsColection = false;
        private int columnsCollectionVersion = -1;
        private FilterLogicalOperator logicalOperator = FilterLogicalOperator.And;


		internal ColumnFiltersCollection( UltraGridBand band )
        {
            if (band == null)
                throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_104"), Shared.SR.GetString("LE_ArgumentNullException_319"));

            this.band = band;
        }

        // This protected constructor is needed to support deserialization
        // of an object that derives from this type. If a class derived from this type does not
        // provide one then the compiler will provide a public one that ends
        // up calling the base class' parameterless constructor which would
        // cause the serializer to wipe out state that was deserialized
        // by the base class and would result in a corrupt object.
        //
        /// <summary>
        /// Initializes a new instance of the <see cref=" ColumnFiltersCollection"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object containing the information required to deserialize the <see cref=" ColumnFiltersCollection"/> object.</param>
        /// <param name="context">The destination for this serialization</param>
        protected ColumnFiltersCollection(SerializationInfo info, StreamingContext context)
        {
            // Entries are recognised by type rather than by name, because filters are stored under
            // their slot numbers. The Tag entry is the only one matched by name. The band field
            // stays null on this path.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                if (entry.ObjectType == typeof(ColumnFilter))
                {
                    // A filter restored here may not be tied to a live column yet. InitializeFrom
                    // later matches it by its serialized column key, or through CanInitializeFrom.
                    ColumnFilter filter = (ColumnFilter)Utils.DeserializeProperty(entry, typeof(ColumnFilter), null);
                    if (filter != null)
                        this.InternalAdd(filter);
                }
                else if (entry.Name == ColumnFiltersCollection.TagSerializationName)
                {
                    this.DeserializeTag(entry);
                }
            }
        }



        /// <summary>
        /// Returns the initial capacity of this collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                // Sizes the list to the band's column count, because the collection holds one slot
                // per column. The fallback of 10 applies only when no band or columns are
                // available.
                if (null != this.Band && null != this.Band.Columns)
                    return this.Band.Columns.Count;

                return 10;
            }
        }

		#region All
		/// <summary> Gets or sets an array that contains all the items in the collection. </summary>
        /// <value>An object array that contains all the member's of this <see cref="ColumnFiltersCollection">collection</see></value>
		public override Object[] All 
		{
			get 
			{
                this.SynchronizeWithColumnsColection();

				Object[] ret_val = new Object[ Count ];

				for ( int i = 0; i < Count; i++ )
					ret_val[ i ] = GetItem( i );

				return ret_val;
			}
			set
			{
				// The array is a snapshot built through GetItem, so reading All creates a filter
				// for every column. Replacing the contents through this property is not supported.
				throw new System.NotSupportedException();
			}
		}

		#endregion All

		#region IsReadOnly


        /// <summary>
        /// Indicates whether the collection can be modified through its public methods or properties.
        /// </summary>
        public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
		#endregion IsReadOnly

		#region Band

        private UltraGridBand Band
		{
			get
			{
				return this.band;
			}
		}

		#endregion Band

        #region InternalClearHelper
        /// <summary>
        /// Handlers are detached before the list is cleared, so that discarded filters cannot keep
        /// notifying this collection.
        /// </summary>
        private void InternalClearHelper()
        {
			// We need to unhook from ColumnFilter's SubObjectPropChanged event.
			// 
			for ( int i = 0; i < this.List.Count; i++ )
			{
				ColumnFilter column_filter = this.List[ i ] as ColumnFilter;

				if ( null != column_filter )
					column_filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

            this.List.Clear();
        }
        #endregion //InternalClearHelper

        #region InternalRemoveHelper
		/// <summary>
		/// Detaches the handler before the slot is removed. The base removal shifts all later slots
		/// down by one.
		/// </summary>
		private void InternalRemoveHelper( int index )
        {
			// We need to unhook from ColumnFilter's SubObjectPropChanged event.
			// 
			ColumnFilter column_filter = this.List[ index ] as ColumnFilter;

			if ( null != column_filter )
				column_filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

            base.InternalRemove( index );
        }
        #endregion //InternalRemoveHelper

        #region SynchronizeWithColumnsColection
        /// <summary>
        /// Keeps the list one slot per band column, in column order, with null slots for columns
        /// whose filter has not been created yet. Every public read path calls this first, so the
        /// list is rebuilt lazily whenever the column count or the band's ColumnsVersion changes.
        /// </summary>
        private void SynchronizeWithColumnsColection()
        {
            // Guards against re-entry, since reading column state during the sync could reach
            // Count or GetItem and start another sync on a half-built list.
            if (this.inSynchronizeWithColumnsColection)
                return;

            this.inSynchronizeWithColumnsColection = true;

            try
            {
                ColumnsCollection bandCols = this.Band.Columns;
                int bandColsCount = bandCols.Count;

                // Skipped only when both the count and the version match. A matching count alone
                // is not enough, because a column may have been removed and another inserted.
                if (bandColsCount == this.List.Count && this.columnsCollectionVersion == this.Band.ColumnsVersion)
                {
                    return;
                }
                else if (bandColsCount == 0)
                {
                    // A band with no columns has no filters, so all slots are dropped and their
                    // handlers detached. The version is not recorded on this path, so the next
                    // call syncs again.
                    this.InternalClearHelper();
                    return;
                }
                else
                {
                    // Trims spare capacity before the walk below inserts and removes slots.
                    this.List.Capacity = this.List.Count;

                    // compare each existing item to see if its column source is valid
                    //
                    for (int i = 0; i < this.List.Count; i++)
                    {
                        // Null slots are placeholders and are left as they are. Only created
                        // filters carry a column index to check.
                        if (this.List[i] != null)
                        {
                            // Each filter's column index is compared with its slot. For example,
                            // if the filter in slot 2 now reports column index 3, one column was
                            // inserted before it, so a null is inserted at slot 2 and the filter
                            // moves to slot 3.
                            int index = ((ColumnFilter)this.List[i]).Column.Index;

                            // if its column's index is < 0 then the column has been removed so
                            // we need to remove the item in this position too
                            //
                            if (index < 0)
                            {
                                // Stepping i back one makes the loop revisit the slot that has
                                // just shifted down into position i.
                                this.InternalRemoveHelper(i);
                                i--;
                            }
                            else if (index < i)
                            {
                                // This removes the slot before i, not slot i itself. Stepping back
                                // two re-examines the item now at i - 1.
                                this.InternalRemoveHelper(i - 1);
                                i = i - 2;
                            }
                            else if (index > i)
                            {
                                // if its column's index is greater than this item's index
                                // then a column has been inserted so insert a place holder
                                // in this position
                                //
                                this.List.Insert(i, null);
                            }
                        }
                    }

                    // if there are more existing items than there are columns,
                    // remove the extra items
                    //
                    if (bandColsCount < this.List.Count)
                    {
                        // We need to unhook from ColumnFilter's SubObjectPropChanged event.
                        // 
						for ( int i = this.List.Count - 1; i >= bandColsCount; i-- )
						{
							ColumnFilter column_filter = this.List[ i ] as ColumnFilter;

							if ( null != column_filter )
								column_filter.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
						}

                        this.List.RemoveRange(bandColsCount, this.List.Count - bandColsCount);
                    }
                    else
                    {
                        // otherwise if there are less items than there are columns
                        // add place holders until the counts are equal
                        //
                        while (bandColsCount > this.List.Count)
                        {
                            this.List.Add(null);
                        }
                    }
                }

                // The version is recorded only after the list has been reshaped, so a return on
                // the early paths above never marks a stale list as current.
                this.columnsCollectionVersion = this.Band.ColumnsVersion;
            }
            finally
            {
                this.inSynchronizeWithColumnsColection = false;
            }
        }
        #endregion //SynchronizeWithColumnsColection

        #region IndexOf
        /// <summary>
        /// Returns the zero-based index of a member of the collection given the key identifier.
        /// </summary>
        /// <param name="key">The case-sensitive key of the member whose index is sought.</param>
        /// <returns>The index of the of the member in this collection, or –1 if no member matches the <paramref name="key"/> that is passed in.</returns>
        /// <seealso cref="ColumnFilter.Column"/>
        /// <seealso cref="UltraGridBand.Columns"/>
        /// <seealso cref="GridUtils.NullableOrdinalCompare(string, string)"/>
        /// <seealso cref="ColumnFiltersCollection"/>
        public override int IndexOf(string key)
		{
            // Instead of touching all unresolved items (as in accessing the Column.Key), call
            // the IndexOf on the underlying columns collection.
            // 
            if ( null != this.Band )
                return this.Band.Columns.IndexOf( key );

            return base.IndexOf( key );
        }
        #endregion //IndexOf

        #region GetItem
		/// <summary>
		/// Returns the item in the collection with the specified key value
		/// </summary>
		/// <param name="key">Case-sensitive key of the item to retrieve</param>
		/// <returns><see cref="ColumnFilter"/> with the given key</returns>
		protected override Infragistics.Shared.IKeyedSubObject GetItem( string key )
		{
            this.SynchronizeWithColumnsColection();

            // Resolves the key through the band's columns rather than through the filters, so null
            // slots are not turned into filters just to read their keys.
            int index = this.IndexOf(key);
            if (index < 0)
                throw new System.ArgumentException(Shared.SR.GetString("LE_ArgumentException_106"), Shared.SR.GetString("LE_ArgumentException_320"));

            return (Infragistics.Shared.IKeyedSubObject)this.GetItem( index );
		}


        /// <summary>
        /// Returns the item in the collection with the specified index.
        /// </summary>
        /// <value>Item in the collection with index <paramref name="index">index</paramref></value>
        /// <seealso cref="ColumnFilter"/>
        /// <seealso cref="ColumnFiltersCollection"/>
		public override Object GetItem( int index )
		{
            this.SynchronizeWithColumnsColection();

			// A null slot means no filter has been requested for that column yet. The filter is
			// created here on first access and subscribed, so any later condition change raises
			// the ColumnFilters notification.
			ColumnFilter cf = (ColumnFilter)this.List[ index ];

			if ( cf == null )
			{
				// Creating the filter relies on the slot index equalling the column index, which
				// the sync above has just ensured.
				cf = new ColumnFilter( this.Band.Columns[index] );

				// subscribe to its events if it was just created
				//
				cf.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.List[ index ] = cf;
			}
			
			return cf;

        }
        #endregion //GetItem

        #region Count
        /// <summary>
        /// Gets the number of members in the collection
        /// </summary>
        /// <value>Integer indicating the number of members in the collection</value>
        /// <seealso cref="ColumnFiltersCollection"/>
        public override int Count
        {
            get
            {
                this.SynchronizeWithColumnsColection();

                return base.Count;
            }
        }
        #endregion //Count

		#region Indexers

		/// <summary>
		/// Returns the ColumnFilter object at the specified index
		/// </summary>
		/// <param name="index">Integer indicating item to retrieve</param>
		/// <value>ColumnFilter object at the specified index</value>
        /// <seealso cref="ColumnFiltersCollection">ColumnFiltersCollection Overview</seealso>
		public ColumnFilter this[ int index ]
		{
			get
			{
                this.SynchronizeWithColumnsColection();

				return (ColumnFilter)this.GetItem( index );
			}
		}
		
		/// <summary>
		/// Returns the ColumnFilter object with by the column's key
		/// </summary>
		/// <param name="columnKey">The key of the column whose filter is to be retreived.</param>
		/// <value>ColumnFilter object at the specified index</value>
        /// <seealso cref="ColumnFiltersCollection">ColumnFiltersCollection Overview</seealso>
		public ColumnFilter this[ string columnKey ]
		{
			get
			{
                this.SynchronizeWithColumnsColection();

				return (ColumnFilter)this.GetItem( columnKey );
			}
		}

		/// <summary>
		/// Returns the ColumnFilter object with by the column that it is for
		/// </summary>
		/// <param name="column">The column object whose filter is to be retreived.</param>
		/// <value>ColumnFilter object at the specified index</value>
        /// <seealso cref="ColumnFiltersCollection">ColumnFiltersCollection Overview</seealso>
		public ColumnFilter this[ UltraGridColumn column ]
		{
			get
			{
                this.SynchronizeWithColumnsColection();

				return (ColumnFilter)this.GetItem( column.Index );
			}
		}
		#endregion Indexers

        #region HasColumnFilter(s)
        internal bool HasColumnFilter(int index)
        {
            SynchronizeWithColumnsColection();
            // Reads the raw slot so that checking for a filter never creates one, unlike the
            // indexers, which call GetItem.
            return null != this.List[index];
        }

        internal bool HasColumnFilter(string columnKey)
        {
            this.SynchronizeWithColumnsColection();

            int index = this.IndexOf(columnKey);

            if (index < 0)
                return false;

            return null != this.List[index];
        }

        internal bool HasColumnFilter(UltraGridColumn column)
        {
            // Syncs only through HasColumnFilter(int), and only when the column belongs to this
            // band. A column that is not in the band gives false without a sync.
            int index = this.Band.Columns.IndexOf(column);

            if (index >= 0)
                return this.HasColumnFilter(index);

            return false;
        }
        #endregion HasColumnFilter(s)

        #region ClearAllFilters
        /// <summary>
        /// Clears the filter conditions of all the column filters in this collection.
        /// </summary>
        public void ClearAllFilters()
        {
            // Walks the raw list without syncing, so only filters that already exist are cleared.
            // No placeholders are turned into filters.
            for (int i = 0; i < this.List.Count; i++)
            {
                ColumnFilter filter = this.List[i] as ColumnFilter;
                if (filter != null)
                    filter.ClearFilterConditions();
            }
        }
        #endregion //ClearAllFilters

        #region OnSubObjectPropChanged

		/// <summary>
		/// Called when the subobject has notified of a property change
		/// </summary>
		/// <param name="propChange">Information regarding the change.</param>
		/// <remarks>
		/// <p class="body">This method is called when a subobject has fired a PropChange 
		/// notification. An override can examine the <paramref name="propChange"/> information
		/// to determine the action that needs to be taken in response to the change.</p>
		/// </remarks>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.ColumnFilters );
		}

        #endregion OnSubObjectPropChanged

        #region DoesRowPassFilters
        internal bool DoesRowPassFilters( UltraGridRow row )
        {
            return this.DoesRowPassFilters( row, null );
        }

        /// <summary>
        /// Rows from another band, or rows when there is no band, always pass. Filters that are
        /// uncreated, have no conditions, or belong to ignoreFiltersForColumn are skipped, so a row
        /// with no active filters passes even under Or.
        /// </summary>
        internal bool DoesRowPassFilters( UltraGridRow row, UltraGridColumn ignoreFiltersForColumn )
        {
            UltraGridBand row_band = this.Band;
            if ( null == row_band )
                return true;
            
            if ( row.Band != row_band )
                return true;

            this.SynchronizeWithColumnsColection();

            bool ret_val = true;
            for ( int i = 0; i < this.Count; i++ )
            {
                if ( !this.HasColumnFilter( i ) )
                    continue;

                ColumnFilter filter = this[i];
                
                if ( ignoreFiltersForColumn == filter.Column )
                    continue;
                
                if ( !filter.HasFilterConditions )
                    continue;

                // Stops at the first result that decides the outcome: a false under And, or a true
                // under Or. With Or, the result is the last filter's result, so if every filter
                // fails, the row fails.
                ret_val = filter.DoesRowPassFilters( row );
                if ( !ret_val && FilterLogicalOperator.And == this.LogicalOperator
                    || ret_val && FilterLogicalOperator.Or == this.LogicalOperator )
                {
                    break;
                }
            }

			// Take into account the common filter condition that is stored off the layout
			// and is passed through ApplyAllFilters method of the filters collection.
			//
			FilterCondition commonFilter = band != null && band.Layout != null ? band.Layout.AutoCompleteFilterCondition : null;
			if ( null != commonFilter )
				ret_val = ret_val && commonFilter.MeetsCriteria( row );

            return ret_val;
        }
        #endregion // DoesRowPassFilters

        #region IsAnyColumnFilterActive

        internal bool IsAnyColumnFilterActive
        {
            get
            {
                // Also reads the raw list. Null placeholders can never be active, so there is no
                // need to create them.
                for (int i = 0; i < this.List.Count; i++)
                {
                    ColumnFilter filter = (ColumnFilter)this.List[i];
                    if (filter != null)
                        if (filter.HasFilterConditions)
                            return true;
                }

                return false;
            }
        }
        #endregion  //IsAnyColumnFilterActive

		#region GetObjectData

		/// <summary>
		/// Used internally to serialize collection
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		/// <exclude />
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			this.SerializeTag( info );

            // Only created filters are written, each under its slot index as the entry name.
            // Placeholders leave no entry, so the gaps in numbering are expected.
            if (this.List.Count > 0)
            {
                // loop through the list writing out only the column filters that have been resolved
                //
                for (int i = 0; i < this.List.Count; i++)
                {
                    ColumnFilter filter = this.List[i] as ColumnFilter;

                    if (filter != null)
                        Utils.SerializeProperty(info, i.ToString(), filter);
                }
            }
        }

		#endregion // GetObjectData



		#region InitializeFrom

		internal void InitializeFrom( ColumnFiltersCollection source, PropertyCategories categories )
		{
			// If the caller doesn't care about this type of property, then skip.
			// 
			if ( 0 == ( (PropertyCategories)4100 & categories ) )
				return;

			// The tag is copied only when the source would serialize it. Otherwise this collection
			// keeps its own tag.
			if ( source.ShouldSerializeTag( ) )
				this.tagValue = source.tagValue;

			// First clear all filters.
			this.ClearAllFilters( );

			Dictionary<string, ColumnFilter> sourceDict = new Dictionary<string,ColumnFilter>( source.List.Count );

			// First generate the dictionary table compiled from the source collection.
			//
			for ( int i = 0; i < source.List.Count; i++ )
			{
				ColumnFilter sourceCF = source.List[i] as ColumnFilter;
				if ( null != sourceCF )
				{
					// A serialized column key is preferred because a deserialized filter may not
					// have a live column yet. If two source filters share a key, the later one
					// wins.
					if ( null != sourceCF.serializedColumnId && ! string.IsNullOrEmpty( sourceCF.serializedColumnId.Key ) )
						sourceDict[sourceCF.serializedColumnId.Key] = sourceCF;
					else
					{
						UltraGridColumn col = sourceCF.Column;
                        // There can be ColumnFilters that are not yet resolved.
                        // 
                        if (null != col)
                            sourceDict[col.Key] = sourceCF;
                    }
				}
			}
			
			// Apply filters based on the dictionary.
			for ( int i = 0; i < this.Count; i++ )
			{
				// Indexing here creates a filter for every column of this band, so after a copy no
				// slot is left null.
				ColumnFilter cf = this[i];

				// Match the filter to a source filter by its column's key.
				if ( null != cf.Column )
				{
					string columnKey = cf.Column.Key;

                    ColumnFilter srcCF;
                    
                    bool b = sourceDict.TryGetValue(columnKey, out srcCF);
                    if ( b )
                    {
						cf.InitializeFrom( srcCF );
						// Each matched key is removed so that only unmatched source filters go on
						// to the CanInitializeFrom pass.
						sourceDict.Remove( columnKey );
                    }
				}
			}

			// Then loop over the unmatched columnfilters in the source and apply them to 
			// the right columns in this using CanInitializeFrom method.
			//
			List<ColumnFilter> unresolvedFilters = new List<ColumnFilter>( sourceDict.Values );
			if ( unresolvedFilters.Count > 0 )
			{
				for ( int i = 0; i < this.Count; i++ )
				{
					ColumnFilter cf = this[i];

					// Each target column takes the first unresolved source filter it accepts. A
					// source filter is applied to one column at most.
					for ( int j = 0; j < unresolvedFilters.Count; j++ )
					{
						ColumnFilter unresolved =  unresolvedFilters[j];
						if ( null != unresolved && cf.CanInitializeFrom( unresolved ) )
						{
							cf.InitializeFrom( unresolved );
							unresolvedFilters[j] = null;
							break;
						}
					}
				}
			}

			//Also copy the LogicalOperator value set on the ColumnFilters collection
			this.logicalOperator = source.logicalOperator;
		}

		/// <summary>
		/// Copies the properties from the specified ColumnFiltersCollection object.
		/// </summary>
		/// <param name="source">ColumnFiltersCollection object to copy from</param>
		public void CopyFrom( ColumnFiltersCollection source )
		{
            this.InitializeFrom(source, PropertyCategories.All );
		}

		#endregion // InitializeFrom
        
        #region InternalShouldSerialize

        internal bool InternalShouldSerialize()
        {
            // Indexing forces every slot to be created before ShouldSerialize is asked, so
            // checking for changes also fills in the placeholders.
            for ( int i = 0; i < this.Count; i++ )
				if ( this[ i ].ShouldSerialize( ) )
					return true;

			//New property added - the LogicalOperator for the ColumnFilterscollection
			// The ColumnFilters collection should be marked as dirty if this property
			// is not set to the default value
			if ( this.ShouldSerializeLogicalOperator() )
				return true;

            return false;
        }
        #endregion //InternalShouldSerialize

		#region LogicalOperator

		/// <summary>
		/// Gets or sets the <see cref="FilterLogicalOperator"/> value for combining the column filters.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is used to specify whether both the filter conditions on the ColumnFilter objects
		/// in this collection should be evaluated as a conjunction or as a disjunction. When this property
		/// is set to <b>FilterLogicalOperator.And</b> the records in the grid will be filtered based on the
		/// condition that all or none of the ColumnFilter objects in this collection meet the filter
		/// conditions on them. When this property is set to <b>FilterLogicalOperator.Or</b>, the records
		/// in the grid will be filtered based on the condition that none or some of the ColumnFilter objects
		/// meet their filter conditions.
		/// </para>
		/// <para class="body">
		/// The default value for this property is <b>FilterLogicalOperator.And</b>.
		/// </para>
		/// </remarks>
		/// <seealso cref="ColumnFilter.FilterConditions"/>
		/// <seealso cref="FilterCondition"/>
		public FilterLogicalOperator LogicalOperator 
		{
			get
			{
				return this.logicalOperator;		
			}
			set
			{
				if ( this.logicalOperator != value )
				{
					// Validation runs only when the value differs, so assigning the current value
					// never throws, even if it is out of range.
					GridUtils.ValidateEnum( "LogicalOperator",
						typeof( FilterLogicalOperator ), value );

					this.logicalOperator = value;
					this.NotifyPropChange(PropertyIds.LogicalOperator);
				}
			}
		}
		
		/// <summary>
		/// Method that determines whether to serialize the <see cref="LogicalOperator"/> property.
		/// </summary>
		/// <returns>Returns true, if the <b>LogicalOperator</b> property needs to be serialized, else returns false</returns>
		protected bool ShouldSerializeLogicalOperator()
		{
			return this.logicalOperator != FilterLogicalOperator.And;
		}

		/// <summary>
		/// Resets the <see cref="LogicalOperator"/> property to its default value.
		/// </summary>
		public void ResetLogicalOperator()
		{
			this.LogicalOperator = FilterLogicalOperator.And;
		}

		#endregion // LogicalOperator
	}

	#endregion // ColumnFiltersCollection Class
}
#pragma warning restore 1591

#endregion Infragistics Source Cleanup (Region)
