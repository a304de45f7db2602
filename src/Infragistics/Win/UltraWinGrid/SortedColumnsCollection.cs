namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.Collections;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;

    /// <summary>
    /// A collection of grid columns that are used for sorting.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>SortedColumnsCollection</b> is a collection of <see cref="UltraGridColumn"/> objects that are used to sort the contents of an <see cref="UltraGridBand"/>. Each <see cref="UltraGridBand"/> object has a <see cref="Infragistics.Win.UltraWinGrid.UltraGridBand.SortedColumns"/> collection that holds zero or more <see cref="UltraGridColumn"/> objects. If the <see cref="SortComparisons"/> value is <b>Multiple</b>, then the <see cref="UltraGridColumn"/> at the first index position of the SortedColumnsCollection determines the primary level of sorting. The <see cref="UltraGridColumn"/> at the second index position of the <b>SortedColumnsCollection</b> determines the secondary level of sorting, and so on.</p>
    /// </remarks>
    [Serializable()]
    public class SortedColumnsCollection : KeyedSubObjectsCollectionBase, ISerializable
    {
        #region Infragistics Source Cleaned Non-ASCII Characters

        private UltraGridBand band = null;

        private bool firingBeforeSortChange = false;

        private bool isClone = false;

        private int sortVersion = 0;

        SerializedColumnID[] serializedColumnIDs;

		internal bool inProcessingNewSortedColumns;

		private int initialCapacity = 5;

        /// <summary>
        /// Constructor.
        /// </summary>
		/// <param name="band">The <see cref="UltraGridBand"/> for which this collection holds the columns used for sorting.</param>
        public SortedColumnsCollection( UltraGridBand band )
        {
            this.band = band;
        }

        /// <summary>
        /// Returns the <see cref="UltraGridBand"/> associated with this instance.
        /// </summary>
        /// <value>
        /// The <see cref="UltraGridBand"/> associated with this instance.
        /// </value>
        public UltraGridBand Band
        {
            get { return this.band; }
        }

        /// <summary>
        /// Returns the <see cref="UltraGridLayout"/> associated with this instance.
        /// </summary>
        /// <value>
        /// The <see cref="UltraGridLayout"/> associated with this instance.
        /// </value>
        internal UltraGridLayout Layout
        {
            get{ return this.band.Layout; }
        }

        // Verifies that all the sorted columns
        // are still valid
        //
        internal void VerifyColumns()
        {
            for ( int i = 0; i < this.Count; i++ )
            {
                if ( this.band.Columns.IndexOf( this[i] ) < 0 )
                {
                    int countBefore = this.Count;
                    this.RemoveAt(i);
                    // The index is stepped back after a removal so the column that shifted into
                    // slot i is checked too.
                    if ( this.Count < countBefore )
                        i--;
                }
            }
        }
        
        /// <summary>
        /// Returns the sort version. The value is incremented each time the sorting is changed.
        /// </summary>
        internal int SortVersion
        {
            get{ return this.sortVersion; }
        }

        /// <summary>
        /// Returns true if there are serialized column IDs pending initialization
        /// </summary>
        internal bool HasSerializedColumnIDs
        {
            get	
			{ 
				return this.serializedColumnIDs != null && 
					this.serializedColumnIDs.Length != 0; 
			}
        }

		/// <summary>
		/// Gets the value of the initial capacity to be sent to the base-class to be used in the constructor that requires the initial capabity number.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#endregion Infragistics Source Cleaned Non-ASCII Characters

		#region Infragistics Source Cleaned Base Class Overrides

			#region Indexer

		/// <summary>
		/// The <see cref="UltraGridColumn"/> at the specified index position within the collection.
		/// </summary>
		/// <value>The <see cref="UltraGridColumn"/> at the specified index position within the collection.</value>
		/// <remarks>
        /// <p class="body">The index of the <see cref="UltraGridColumn"/> specifies its order in sorting, listed from primary (index position 0) in descending order. When multiple levels of sorting are allowed, the <see cref="UltraGridColumn"/> at index 1 is used to break ties of the <see cref="UltraGridColumn"/> at index position 0 and so on.</p>
        /// <p class="body">The Item property - also the indexer property - takes an Integer index as a parameter to determine which column in the collection should be referenced. The column at index 0 referenced with sortedColumns(0) has the highest sorting priority, and the column at the last index position has the lowest sorting priority. The index - or its range - can depend on whether the column is a group-by column or a sort column. </p>
        /// <p class="body">Group-by columns have the highest precedence and are sorted before the non-grouped-by columns. Within the group-by columns or the non-group-by columns the precedence is determined by the order in which they were added whereby later added columns will be a lower priority than the columns added before it, i.e. the columns added later get added to the end of collection as compared to the columns added before it. You can get the last index of the group-by columns from LastGroupByColIndex poperty and the count of group-by columns from GroupBySortColumnsCount.</p>
		/// <p></p>
		/// <p class="body">The following example gets the name of the sorted column at the third index position.</p>
		/// <pre>MsgBox ultraGrid1.DisplayLayout.Bands(0).SortedColumns(2).Key</pre>
		/// <p class="body">The column at the specified index position is defined by the <see cref="UltraGridColumn"/> class.</p>
		/// </remarks>
        public new UltraGridColumn this[ int index ]
		{
			get	{ return (UltraGridColumn)GetItem(index); }
		}
			#endregion //Indexer

			#region this[string]

		/// <summary>
		/// The <see cref="UltraGridColumn"/> with the specified key.
		/// </summary>
		/// <value>The <see cref="UltraGridColumn"/> with the specified key.</value>
		/// <remarks>
        /// <p class="body">The index of the <see cref="UltraGridColumn"/> specifies its order in sorting, listed from primary (index position 0) in descending order. When multiple levels of sorting are allowed, the <see cref="UltraGridColumn"/> at index 1 is used to break ties of the <see cref="UltraGridColumn"/> at index position 0 and so on.</p>
        /// <p class="body">The Item property - also the indexer property - takes an Integer index as a parameter to determine which column in the collection should be referenced. The column at index 0 referenced with sortedColumns(0) has the highest sorting priority, and the column at the last index position has the lowest sorting priority. The index - or its range - can depend on whether the column is a group-by column or a sort column. </p>
        /// <p class="body">Group-by columns have the highest precedence and are sorted before the non-grouped-by columns. Within the group-by columns or the non-group-by columns the precedence is determined by the order in which they were added whereby later added columns will be a lower priority than the columns added before it, i.e. the columns added later get added to the end of collection as compared to the columns added before it. You can get the last index of the group-by columns from LastGroupByColIndex poperty and the count of group-by columns from GroupBySortColumnsCount.</p>
        /// <p class="body">An <see cref="UltraGridColumn"/> object can also be referenced by its <b>Key</b> value instead of as a numerical index by using the column's <b>Key</b> and not the numeric index value.</p>
		/// <p></p>
		/// <p class="body">The following example gets the name of the sorted column with the key "Name".</p>
		/// <pre>MsgBox ultraGrid1.DisplayLayout.Bands(0).SortedColumns("Name").Key</pre>
		/// <p class="body">The column with the specified key is defined by the <see cref="UltraGridColumn"/> class.</p>
		/// </remarks>
        public new UltraGridColumn this[ string key ]
		{
			get	{ return (UltraGridColumn)GetItem(key); }
		}

			#endregion this[string]

			#region GetEnumerator

		/// <summary>
		/// Returns a type-safe enumerator of the sorted columns.
		/// </summary>
		public SortedColumnEnumerator GetEnumerator( )
		{
			return new SortedColumnEnumerator( this );
		}

			#endregion GetEnumerator

			#region AddSortedColHelper

		/// <summary>
		/// Adds a <see cref="UltraGridColumn"/> to the <see cref="UltraGridBand"/> sorting collection.
		/// </summary>
		/// <param name="column">The <see cref="UltraGridColumn"/> to add to the collection.</param>
		/// <returns>The index where the <see cref="UltraGridColumn"/> was inserted.</returns>
		internal int AddSortedColHelper( UltraGridColumn column )
		{
			// Subscribe to events on the new sortedColumn
			//
            column.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			
			return this.InternalAdd( column );
		}

			#endregion // AddSortedColHelper

		#region Infragistics Source Cleaned Implement ISerializable

        /// <summary>
        /// Called when this instance is serialized.
        /// </summary>
		/// <param name="info">Stores the contents of the object that is being serialized.</param>
        /// <param name="context">Describes the source and destination of a given serialized stream, and provides an additional caller-defined context.</param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
			SerializeTag(info);

			// The IDs read at load time are still pending because no band has resolved them yet.
			// They are written back out unchanged, so saving before InitBand does not lose the
			// sort. Null slots are left out of the count but keep their original index as the
			// entry name.
			if (this.HasSerializedColumnIDs && this.Count == 0 )
			{
				int c = 0;

				for ( int i = 0; i < this.serializedColumnIDs.Length; i++ )
				{
					SerializedColumnID colID = this.serializedColumnIDs[i];

					if ( colID != null )
						c++;
				}
				
				Utils.SerializeProperty( info, "Count", c );

				for ( int i = 0; i < this.serializedColumnIDs.Length; i++ )
				{
					SerializedColumnID colID = this.serializedColumnIDs[i];

					if ( colID != null )
						Utils.SerializeProperty( info, (i).ToString(), colID );
				}

				return;
			}


            Utils.SerializeProperty( info, "Count", this.Count );

            for ( int i = 0; i < this.Count; i++ )
            {
                // The position is stored relative to the column's own kind. Unbound columns are
                // counted from the end of the bound columns. For example, with 4 bound columns an
                // unbound column at Index 6 is written as 2, and ProcessSerializedColumnIDs adds
                // the 4 back on load.
                int relativeIndex = this[i].Index;

                if ( !this[i].IsBound )
                    relativeIndex -= this.Band.Columns.BoundColumnsCount;
                    
                SerializedColumnID colID = new SerializedColumnID( 
					relativeIndex, 
					this[i].IsBound, 
					this[i].SortIndicator, 
					this[i].IsGroupByColumn,
					this[i].Key );

				Utils.SerializeProperty( info, (i).ToString(), colID );
            }
        }

        /// <summary>
        /// Constructor used when deserializing.</summary>
		/// <param name="info">Stores the contents of the object that is being serialized.</param>
        /// <param name="context">Describes the source and destination of a given serialized stream, and provides an additional caller-defined context.
        /// </param>
        protected SortedColumnsCollection(System.Runtime.Serialization.SerializationInfo info, 
                                          System.Runtime.Serialization.StreamingContext context )
        {
            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				if ( entry.ObjectType == typeof( SerializedColumnID ) )
				{
					// Entries are named by their position in the sort order. A position outside
					// the array sized by "Count" is dropped rather than growing the array.
					int index = int.Parse( entry.Name );
					SerializedColumnID colID = (SerializedColumnID)Utils.DeserializeProperty( entry, typeof( SerializedColumnID ), null );

					if ( colID != null )
					{
						if ( index >= 0 && index < this.serializedColumnIDs.Length )
							this.serializedColumnIDs[index] = colID;
					}
				}
				else
				{
					switch ( entry.Name )
					{
						case "Count":
						{
							int count = (int)Utils.DeserializeProperty( entry, typeof( int ), 0 );

							// 5 is a pretty good base-dimensionality for this collection.
							// Remember the larger value since it is used to initialize the collection.
							//
							this.initialCapacity = Math.Max( this.initialCapacity, count );
                    
							this.serializedColumnIDs = new SerializedColumnID[count];

							break;
						}

						case TagSerializationName:
						{
							this.DeserializeTag(entry);
							break;
						}

					}
				}
            }
        }

		#endregion //Infragistics Source Cleaned Implement ISerializable

		#region Infragistics Source Cleaned Code
		
		/// <summary>
		/// Removes the specified column from the sorting collection.
		/// </summary>
		/// <param name="column">The column to remove.</param>
		public void Remove( UltraGridColumn column )
		{
			// If the collection is a clone, bypass all the logic which causes
			// the sort to get re-applied. If we don't do this, we end up in
			// a redundant sorting loop.
			//
			if ( this.isClone )
				this.InternalRemove( column );
			else
				this.SetSortedColumn( column, SortIndicator.None, column.IsGroupByColumn, false, true );
		}

		#endregion Infragistics Source Cleaned Code

		#region Infragistics Source Cleaned IX_InsertGroupByRowOverride1

		/// <summary>
		/// Returns false since the collection does not have a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}
	
		/// <summary>
		/// Inserts a column into the sorting collection at the specified index.
		/// </summary>
		/// <param name="insertIndex">The index at which the column is inserted.</param>
		/// <param name="column">The column to insert.</param>
		/// <param name="groupBy">Whether the column is a group-by column.</param>
		public void Insert( int insertIndex, UltraGridColumn column, bool groupBy )
		{
			// Inserting is allowed only inside the group-by block or directly after it. The
			// highest accepted index is LastGroupByColIndex + 1, which is 0 when there are no
			// group-by columns.
			if ( insertIndex > this.LastGroupByColIndex + 1 )
				throw new ArgumentOutOfRangeException( SR.GetString("LER_Exception_334") );

			// We need to check for this because changing the sort
			// from SortIndicator.Disabled to ascending or descending
			// will force a SortIndicatorChanged event to get
			// thrown and that isn't always desireable.
			//
			if ( column != null && SortIndicator.Disabled == column.SortIndicator )
				throw new InvalidOperationException( SR.GetString("LER_Exception_335") );

			if ( column == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_268") );

			if ( column.Band != this.band )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_262") );

			// When grouping by a non-groupby column, we should throw an exception if the column
			// doesn't allow grouping by.
			//
			if ( groupBy && DefaultableBoolean.False == column.AllowGroupByResolved )
				throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_263") );

			if ( this.firingBeforeSortChange )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_264" ) );
		
			// A column that is not Disabled has already passed the check above, so this return
			// does not trigger for any column that reaches it.
			if ( column.SortIndicator == SortIndicator.Disabled)
				return;

			// ok; if we have 'none" we want to convert that to ascending
			SortIndicator si = column.SortIndicator == SortIndicator.None ? SortIndicator.Ascending : column.SortIndicator;
			
			// A clone is only a working copy used while events fire. It is edited directly, with
			// no events and no re-sort, and only the Temp values are recorded for
			// ApplyNewSortedColumns to use later.
			if ( this.isClone )
			{
				column.TempSortIndicator  = si;
				column.TempIsGroupByColumn = groupBy;

				if ( this.Contains( column ) )
					this.InternalRemove( column );

				if ( groupBy )
				{
					// Both branches clamp a group-by insert so it cannot land after the last
					// existing group-by column. This keeps the group-by block contiguous.
					if ( insertIndex > 1 + this.LastGroupByColIndex )
						insertIndex = 1 + this.LastGroupByColIndex;
					else
						insertIndex = Math.Min( insertIndex, 1 + this.LastGroupByColIndex );

					this.InternalInsert( insertIndex, column );
				}
				else
				{
					this.InternalInsert( insertIndex, column );
				}
				return;
			}

			//Use a clone during the event so if users cancel or reject we aren't committed yet
			SortedColumnsCollection newSortedColumns = this.Clone();				

			//On a clone we mark the ones that are there currently as clones so we can tell
			//when recreating events that the 'before' ones were actually cloned during and
			//event so the may not have all of their properties
			//
			foreach ( UltraGridColumn c in newSortedColumns )
				c.isCloneForEvents = true;
										
			UltraGridColumn sameColumnClonedForNew = column.Clone();

			sameColumnClonedForNew.isCloneForEvents = true;

			//Before doing anything to this new collection assign the sort indicator property
			column.TempSortIndicator = si;

			//  When grouping by a column that already exists in the SortedColumns collection, we need to bump the
			//  GroupByHierarchyVersion of the column preceeding the column being moved or bump the band's version
			//  number if the column was at the beginning.
			//  
			if ( groupBy && newSortedColumns.GetColumnIndex ( column ) >= 0 )
			{
				int columnIndex = newSortedColumns.GetColumnIndex ( column );
				if ( columnIndex - 1 >=0 )
				{
					// The index was found in the clone but is used to read this collection. The
					// two hold their columns in the same order until the clone is edited below.
					// The original the column was cloned from is bumped as well, so both copies
					// agree.
					UltraGridColumn prevColumn = this[columnIndex - 1];
					prevColumn.BumpGroupByHierarchyVersion();
					
					if ( prevColumn.ClonedFromColumn != null )
						prevColumn.ClonedFromColumn.BumpGroupByHierarchyVersion();
				}
				else
					this.Band.BumpGroupByHierarchyVersion();
			}

			// Remove it from there before adding it to the new position.
			// If the column didn't exist in the new list, we will still
			// add a cloned version.
			//
			try
			{	
				if ( newSortedColumns.GetColumnIndex( column ) >= 0 )
				{
					int tempIndex = newSortedColumns.GetColumnIndex( column );
					
					// Adjust the position of the index if it  is before the new insert point.
					//
					if ( tempIndex < insertIndex )
						insertIndex--;
					
					if ( tempIndex >= 0 )
					{
						int valueIndex = tempIndex;
						
						newSortedColumns.Remove( valueIndex );
					}

				}
										
	 		}
			catch ( Exception )
			{
				// ignore exceptions
			}
			switch( si )
			{
				 case  SortIndicator.None:
				 case  SortIndicator.Disabled:
					break;
				default: // ascending and descending
				{
					if ( sameColumnClonedForNew != null )
					{
						sameColumnClonedForNew.InitSortIndicator ( si );

						sameColumnClonedForNew.TempSortIndicator  = si;
						sameColumnClonedForNew.TempIsGroupByColumn = groupBy;

						if ( groupBy )
						{
							//Insert new one at new sort position				
							newSortedColumns.InternalInsert( insertIndex, sameColumnClonedForNew );

							// A new group-by level changes the grouping of the level above it.
							// This bumps that column, or the band when the column becomes the
							// outermost level.
							if ( insertIndex - 1 >= 0 )
								newSortedColumns[insertIndex - 1].BumpGroupByHierarchyVersion();
							else
								this.Band.BumpGroupByHierarchyVersion();
						}
						else
						{
							//Add them to the new list to sorted + and will be sorted in new order
							newSortedColumns.InternalAdd( sameColumnClonedForNew );
						}
					}
					break;
				}
			}

			this.ProcessNewSortedColumnsHelper( newSortedColumns, true, groupBy );
		}       

		/// <summary>
		/// Returns the index into the sorted columns.
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		internal int GetColumnIndex( UltraGridColumn column )
		{
			// A lookup by key comes first. The fallbacks match clones against originals, either by
			// reference or by their Index in the band, because the working copies hold clones
			// rather than the band's own columns.
			int index = this.IndexOf( column.Key );

			// If the column key wasn't found then try
			// to find the column's cloned from column
			//
			if ( index < 0 )
			{
				index = this.IndexOf( column );

				if ( index < 0 && column.ClonedFromColumn != null )
					index = this.IndexOf( column.ClonedFromColumn );

				if ( index < 0 )
				{
					int colIndex = column.Index;
					if ( colIndex < 0 && column.ClonedFromColumn != null )
						colIndex = column.ClonedFromColumn.Index;

					if ( colIndex >= 0 )
					{
						for ( int i = 0; i < this.Count; i++ )
						{
							UltraGridColumn existingCol = this[i];

							// Index values are only comparable within one band, so columns from
							// other bands are skipped.
							if ( column.Band == existingCol.Band )
							{
								if ( existingCol.Index == colIndex || 
									(existingCol.ClonedFromColumn != null && existingCol.ClonedFromColumn.Index == colIndex ) )
								{
									index = i;
									break;
								}
							}
						}
					}
				}
			}

			return index;
		}
		
		/// <summary>
		/// Insert a value.
		/// </summary>
		public void Insert(int index, object value)
		{
			if ( value == null )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_265") );

			UltraGridColumn sortedCol = value as UltraGridColumn;

			if ( sortedCol == null )
				throw new ArgumentException(  SR.GetString("LER_Exception_323", value.GetType().Name ) );

			// The handler is attached on every Insert call, including for a column that is already
			// listed.
			sortedCol.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			
			// An index inside the group-by block turns the column into a group-by column. Any
			// earlier entry for it is removed first so the column is not listed twice.
			if ( index <= this.LastGroupByColIndex )
			{
				sortedCol.SetGroupByColumnStatus( true );

				try
				{
					int valueIndex = this.GetColumnIndex( sortedCol );
					if ( valueIndex >= 0 )
						this.Remove( valueIndex );
				}
				catch (Exception)
				{
					// ignore exceptions
				}

				this.InternalInsert( index, sortedCol );
			}
			else
				this.InternalInsert( index, sortedCol );
		}
                		
		#endregion Infragistics Source Cleaned IX_InsertGroupByRowOverride1

		#region Infragistics Source Cleaned IX_ConvertToBand
		
		/// <summary>
		/// Returns false since the collection is not read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the last index of a groupby column. -1 if there are no groupby columns.
		/// </summary>
		internal int LastGroupByColIndex
		{
			get
			{
				int i = 0;
				// This relies on the group-by columns always being contiguous at the front of the
				// list, so the first non-group-by column ends the scan. Examples: [G,G,S] gives 1,
				// [G,G] gives 1, [S,S] gives -1, and an empty list gives -1.
				for ( ; i < this.Count; i++ )
				{
					UltraGridColumn column = this[i];

					if ( !column.IsGroupByColumn )
						return i - 1;
				}

				// If all the columns were group by columns, we need to check to
				// make sure that the last index is >= 0, and if so, return it
				//
				if ( ( i - 1 ) >= 0 && this[i-1].IsGroupByColumn )
					return i - 1;

				return -1;
			}
		}

		/// <summary>
		/// returns the last groupby column
		/// </summary>
		internal UltraGridColumn LastGroupByColumn
		{
			get
			{
				int index = this.LastGroupByColIndex;

				if ( index >= 0 )
					return this[index];

				return null;
			}
		}

		/// <summary>
		/// Clears all group-by columns.
		/// </summary>
		internal void ClearGroupByColumns()
		{
			for (int i = 0; i < this.Count; i++)
			{
				UltraGridColumn column = this[i];

				if ( column.IsGroupByColumn )
				{
					// The flag is reset before removal. Without this, the column would still
					// report itself as group-by after leaving the collection.
					column.InternalSetIsGroupByColumn( false );
					this.RemoveAt( i );
					// The index is stepped back because removal shifts the next column into slot
					// i. Without this, that column would be skipped.
					i--;
				}
			}

			this.Band.BumpGroupByHierarchyVersion( );
		}

		#endregion Infragistics Source Cleaned IX_ConvertToBand

		#region Infragistics Source Cleaned Non-IX Methods


		#region Add


		/// <summary>
		/// Adds a <see cref="UltraGridColumn"/> to the <see cref="UltraGridBand"/> sorting collection.
		/// </summary>
		/// <param name="column">The <see cref="UltraGridColumn"/> to add to the SortedColumns collection.</param>
		/// <param name="groupBy">A boolean indicating if the specified column is a group-by column. If this is not set to False and the <see cref="SortedColumns"/> already contains a column that is sort column, the new column will have all the sort columns appended to it.</param>
		/// <param name="descending">A boolean indicating whether the specified column should be sorted in descending order (true) or ascending order (false).</param>
		/// <remarks>
        /// <p class="body">Using the <b>Add</b> method only sorts the contents of the grid on the client and does not send an SQL call to the database to request fresh data.</p>
		/// <p></p>
        /// <p class="note"><b>Note</b> The list of columns in the <b>SortedColumns</b> collection of each <see cref="UltraGridBand"/> object determines the order in which data is displayed. Generally, only one <see cref="UltraGridColumn"/> can be added to the <b>SortedColumns</b> collection at a time.</p>
        /// <p></p>
		/// <p class="body">The <see cref="SortComparisons"/>(Layout property of the <see cref="UltraGridLayout"/> object) setting defines whether sorting occurs on one or more columns. (Multiple sorting occurs on more than one column.)</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> Before you sort a data column using multiple columns, you must set the <see cref="SortComparisons"/> property to <b>Multiple</b>(the default is <b>Single</b> which sorts the contents of the grid by one column at a time).</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> If the SortedColumns collection already contains a <see cref="UltraGridColumn"/> with the specified key, then iteslf the <see cref="SortIndicator"/> will be set and the the _SortIndicatorChange event will be fired.</p>
        /// <p></p>
		/// <p class="body">The example below adds the Contact Name column in the Customers band to the <b>SortedColumns</b> collection.</p>
		/// <pre>ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns("Contact Name")</pre>
		/// </remarks>
		public int Add(UltraGridColumn column, bool descending, bool groupBy )
		{
			if ( column == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_266") );

			if ( column.Band != this.band )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_267") );

			SortIndicator si = descending ? SortIndicator.Descending : SortIndicator.Ascending;

			// On a clone the column is edited in place without events. A group-by column goes
			// right after the current group-by block and a plain sort column goes at the end. The
			// return value is the slot it was put in.
			if ( this.isClone )
			{
				column.TempSortIndicator  = si;
				column.TempIsGroupByColumn = groupBy;

				if ( this.Contains( column ) )
					this.InternalRemove( column );

				if ( groupBy )
				{
					int index = 1 + this.LastGroupByColIndex;
					this.InternalInsert( index, column );
					return index;
				}
				else
					return this.InternalAdd( column );
				
			}
			
			this.SetSortedColumn( column, 
				descending ? SortIndicator.Descending : SortIndicator.Ascending,
				groupBy,
				false, true );
			
			// The column can be absent after SetSortedColumn when a BeforeSortChange handler
			// cancelled the change, in which case -1 is returned.
			if ( this.Contains( column ) )
				return this.IndexOf( column );

			return -1;
		}
		
		/// <summary>
		/// Adds a <see cref="UltraGridColumn"/> to the <see cref="UltraGridBand"/> sorting collection.
		/// </summary>
		/// <param name="column">The <see cref="UltraGridColumn"/> to add to the SortedColumns collection.</param>
		/// <param name="descending">A boolean indicating whether the specified column should be sorted in descending order (true) or ascending order (false).</param>
		/// <remarks>
        /// <p class="body">Using the <b>Add</b> method only sorts the contents of the grid on the client and does not send an SQL call to the database to request fresh data.</p>
		/// <p></p>
        /// <p class="note"><b>Note</b> The list of columns in the <b>SortedColumns</b> collection of each <see cref="UltraGridBand"/> object determines the order in which data is displayed. Generally, only one <see cref="UltraGridColumn"/> can be added to the <b>SortedColumns</b> collection at a time.</p>
        /// <p></p>
		/// <p class="body">The <see cref="SortComparisons"/>(Layout property of the <see cref="UltraGridLayout"/> object) setting defines whether sorting occurs on one or more columns. (Multiple sorting occurs on more than one column.)</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> Before you sort a data column using multiple columns, you must set the <see cref="SortComparisons"/> property to <b>Multiple</b>(the default is <b>Single</b> which sorts the contents of the grid by one column at a time).</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> If the SortedColumns collection already contains a <see cref="UltraGridColumn"/> with the specified key, then iteslf the <see cref="SortIndicator"/> will be set and the the _SortIndicatorChange event will be fired.</p>
        /// <p></p>
		/// <p class="body">The example below adds the Contact Name column in the Customers band to the <b>SortedColumns</b> collection.</p>
		/// <pre>ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns("Contact Name")</pre>
		/// </remarks>
		public int Add(UltraGridColumn column, bool descending )
		{
			return this.Add( column, descending, false );
		}
	
		/// <summary>
		/// Adds the <see cref="UltraGridColumn"/> with the specified key to the <see cref="UltraGridBand"/> sorting collection.
		/// </summary>
		/// <param name="key">The key of the <see cref="UltraGridColumn"/> to add to the collection.</param>
		/// <param name="groupBy">A boolean indicating if the specified column is a group-by column. If this is not set to False and the <see cref="SortedColumns"/> already contains a column that is sort column, the new column will have all the sort columns appended to it.</param>
		/// <param name="descending">A boolean indicating whether the specified column should be sorted in descending order (true) or ascending order (false).</param>
		/// <returns>The index where the <see cref="UltraGridColumn"/> was inserted.</returns>
		/// <remarks>
        /// <p class="body">Using the <b>Add</b> method only sorts the contents of the grid on the client and does not send an SQL call to the database to request fresh data.</p>
		/// <p></p>
        /// <p class="note"><b>Note</b> The list of columns in the <b>SortedColumns</b> collection of each <see cref="UltraGridBand"/> object determines the order in which data is displayed. Generally, only one <see cref="UltraGridColumn"/> can be added to the <b>SortedColumns</b> collection at a time.</p>
        /// <p></p>
		/// <p class="body">The <see cref="SortComparisons"/>(Layout property of the <see cref="UltraGridLayout"/> object) setting defines whether sorting occurs on one or more columns. (Multiple sorting occurs on more than one column.)</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> Before you sort a data column using multiple columns, you must set the <see cref="SortComparisons"/> property to <b>Multiple</b>(the default is <b>Single</b> which sorts the contents of the grid by one column at a time).</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> If the SortedColumns collection already contains a <see cref="UltraGridColumn"/> with the specified key, then iteslf the <see cref="SortIndicator"/> will be set and the the _SortIndicatorChange event will be fired.</p>
        /// <p></p>
		/// <p class="body">The following example adds the Contact Name column in the Customers band (identified by its key, "Contact Name") to the <b>SortedColumns</b> collection.</p>
		/// <pre>UltraGridColumn column = ultraGrid1.DisplayLayout.Bands("Customers").Columns("Contact Name")
		/// ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns.Add(column)</pre>
		/// </remarks>
		public int Add(string key, bool descending, bool groupBy) 
		{
			return this.Add( this.band.Columns[key], descending, groupBy );
		}

		/// <summary>
		/// Adds the <see cref="UltraGridColumn"/> with the specified key to the <see cref="UltraGridBand"/> sorting collection.
		/// </summary>
		/// <param name="key">The key of the <see cref="UltraGridColumn"/> to add to the collection.</param>
		/// <param name="descending">A boolean indicating whether the specified column should be sorted in descending order (true) or ascending order (false).</param>
		/// <returns>The index where the <see cref="UltraGridColumn"/> was inserted.</returns>
		/// <remarks>
        /// <p class="body">Using the <b>Add</b> method only sorts the contents of the grid on the client and does not send an SQL call to the database to request fresh data.</p>
		/// <p></p>
        /// <p class="note"><b>Note</b> The list of columns in the <b>SortedColumns</b> collection of each <see cref="UltraGridBand"/> object determines the order in which data is displayed. Generally, only one <see cref="UltraGridColumn"/> can be added to the <b>SortedColumns</b> collection at a time.</p>
        /// <p></p>
		/// <p class="body">The <see cref="SortComparisons"/>(Layout property of the <see cref="UltraGridLayout"/> object) setting defines whether sorting occurs on one or more columns. (Multiple sorting occurs on more than one column.)</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> Before you sort a data column using multiple columns, you must set the <see cref="SortComparisons"/> property to <b>Multiple</b>(the default is <b>Single</b> which sorts the contents of the grid by one column at a time).</p>
        /// <p></p>
        /// <p class="note"><b>Note:</b> If the SortedColumns collection already contains a <see cref="UltraGridColumn"/> with the specified key, then iteslf the <see cref="SortIndicator"/> will be set and the the _SortIndicatorChange event will be fired.</p>
        /// <p></p>
		/// <p class="body">The following example adds the Contact Name column in the Customers band (identified by its key, "Contact Name") to the <b>SortedColumns</b> collection.</p>
		/// <pre>UltraGridColumn column = ultraGrid1.DisplayLayout.Bands("Customers").Columns("Contact Name")
		/// ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns.Add(column)</pre>
		/// </remarks>
		public int Add(string key, bool descending) 
		{
			return this.Add( this.band.Columns[key], descending );
		}

		#endregion // Add

		#region Remove

		/// <summary>
		/// Removes the column at the specified index position.
		/// </summary>
		/// <param name="index">The index position of the <see cref="UltraGridColumn"/> in the collection.</param>
		/// <remarks>
		/// <p class="body">When the <see cref="UltraGridColumn"/> is removed from the <b>SortedColumns</b> collection, other <see cref="UltraGridColumn"/> objects in the <b>SortedColumns</b> collection shift up one index position and renumber themselves accordingly.</p>
        /// <p></p>
		/// <p class="note"><b>Note:</b> No preexisting message box alerts the user that the column has been removed from the collection unless you create one using the <see cref="SortIndicatorChanged"/> event.</p>
        /// <p class="note"><b>Note:</b> The column will still show in the <see cref="UltraGridBand.SortedColumns"/> collection if the <see cref="SortIndicator"/> property is set to <b>Disabled</b>.</p>
        /// <p></p>
		/// <p class="body">The example below removes the <see cref="UltraGridColumn"/> at index position 2 in the <b>SortedColumns</b> collection of the <b>Customers</b> band.</p>
		/// <pre>ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns.Remove(2)</pre>
		/// </remarks>
		public void Remove(int index) 
		{
			// The column is looked up first and then removed through Remove(UltraGridColumn), so
			// the same event and cancel rules apply.
			this.Remove( this[index] );
		}

		/// <summary>
		/// Removes a column by the the specified column key.
		/// </summary>
		/// <param name="key">The column key of the <see cref="UltraGridColumn"/> to remove from the collection.</param>
		/// <remarks>
		/// <p class="body">When the <see cref="UltraGridColumn"/> is removed from the <b>SortedColumns</b> collection, other <see cref="UltraGridColumn"/> objects in the <b>SortedColumns</b> collection shift up one index position and renumber themselves accordingly.</p>
        /// <p></p>
		/// <p class="note"><b>Note:</b> No preexisting message box alerts the user that the column has been removed from the collection unless you create one using the <see cref="SortIndicatorChanged"/> event.</p>
        /// <p class="note"><b>Note:</b> The column will still show in the <see cref="UltraGridBand.SortedColumns"/> collection if the <see cref="SortIndicator"/> property is set to <b>Disabled</b>.</p>
        /// <p></p>
		/// <p class="body">The example below removes the <see cref="UltraGridColumn"/> with a key value of "Country" in the <b>SortedColumns</b> collection of the <b>Customers</b> band.</p>
		/// <pre>ultraGrid1.DisplayLayout.Bands("Customers").SortedColumns.Remove(Country)</pre>
		/// </remarks>
		public void Remove(string key) 
		{
			this.Remove( this[key] );
		}

		/// <summary>
		/// Removes the column at the specified index position.
		/// </summary>
		/// <param name="index">The index position of the <see cref="UltraGridColumn"/> in the collection.</param>
		public void RemoveAt(int index) 
		{
			// This is the same as Remove(int). Both route through the event-firing path unless the
			// collection is a clone.
			this.Remove( this[index] );
		}

		#endregion // Remove


		/// <summary>
		/// Initializes the <see cref="UltraGridBand"/> associated with this instance.
		/// </summary>
		/// <param name="band">The <see cref="UltraGridBand"/> associated with this instance.</param>
		internal void InitBand ( UltraGridBand band )
        {
            // If sortedColumns were serialized and the layout deserializes
            // before the band is set there would not be any sort.
            // To fix this issue we will just set the band
            //
            this.band = band;

            // This runs even when no IDs are pending. The IDs are cleared afterwards so they are
            // applied only once, and so HasSerializedColumnIDs then reports false.
            this.ProcessSerializedColumnIDs( this.serializedColumnIDs );
			
			this.serializedColumnIDs = null;
			
            for ( int i = 0; i < this.Count; i++ )
            {
	            this[i].InitBand( this.band, false );

                // Subscribe to events on the new sortedColumn
                //
				this[i].SubObjectPropChanged +=new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );

            }
		}

		private void ProcessSerializedColumnIDs( SerializedColumnID[] colids )
		{
			if ( colids == null && this.band != null )
				return;
			
			UltraGridColumn column = null;
			for ( int i = 0; i < colids.Length; i++ )
			{
                column = null;

                if ( colids[i] == null )
                    continue;

                try
                {
	                // first give the collection a chance to resolve the column
					//By Key Strings
					if ( colids[i].Key.Length > 0 )
					{
						column = this.band.Columns[ colids[i].Key ];
					}
                }
                catch (Exception)
                {
	                // ignore exceptions
                }

                if ( column == null )
                {
	                int relativeIndex = colids[i].RelativeIndex;

	                if ( !colids[i].Bound )
		                relativeIndex += this.Band.Columns.BoundColumnsCount;

	                try
	                {
		                column = this.band.Columns[relativeIndex];
	                }
	                catch (Exception)
	                {
		                // ignore exceptions.
	                }
                }

                // A saved column that cannot be resolved by key or by index is skipped rather than
                // failing the load.
                if ( column != null )
                {
					column.InternalSetIsGroupByColumn( colids[i].IsGroupByColumn );
					column.InitSortIndicator( colids[i].SortIndicator );
	                this.InternalAdd( column );
                }
			}

			// Restored group-by columns change the grouping, so the band's hierarchy version is
			// bumped once after all of them are added.
			this.Band.BumpGroupByHierarchyVersion();
		}

        /// <summary>
        /// Initializes the collection from an array of columns
        /// </summary>
        /// <param name="sortedColumns">Array of columns</param>
        internal void InitDuringDeserialization( UltraGridColumn[] sortedColumns )
        {
			// use the base clear so group by hierarchy version isn't bumped
			//
            base.InternalClear();

            for ( int i = 0; i < sortedColumns.Length; i++ )
            {
	            // Ignore nulls in the list
	            if ( sortedColumns[i] != null )
	            {
                    // Use internal add to avoid dirtying the layout etc.
                    //
		            this.InternalAdd( sortedColumns[i] );
				}
            }
        }

		internal bool HasGroupByColumns
		{
			get 
			{
				if ( this.Count > 0 )
				{
					// Because group-by columns are kept at the front, checking the first column is
					// enough.
					return this[0].IsGroupByColumn;
				}

				return false;
			}
		}

		internal int GroupBySortColumnsCount
		{
			get
			{
				int colIndex = 0;
				// This counts the leading run of group-by columns, which is LastGroupByColIndex +
				// 1. For example, [G,G,S] gives 2 and an empty list gives 0.
				while ( colIndex < this.Count && this[colIndex].IsGroupByColumn )
				{
					colIndex++;
				}


				return colIndex;
			}
		}

		internal void InternalClear()
		{
			bool hasGroupByColumns = this.HasGroupByColumns;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridColumn column = this[i];

				if ( column != null )
				{
					// Clearing a cloned collection must not reset the original columns.
					//
					if (!this.isClone || column.ClonedFromColumn != null)
					{
						column.InternalSetIsGroupByColumn(false);
						column.InternalSetSortIndicator(SortIndicator.None);
					}
				}
			}

			// The bump is skipped for clones, and while a new sort is being processed, because
			// those paths bump the versions themselves.
			if ( hasGroupByColumns && !this.isClone && !this.inProcessingNewSortedColumns && null != this.Band )
			{
				this.Band.BumpGroupByHierarchyVersion();
			}

			base.InternalClear();
		}

		/// <summary>
		/// Removes all columns from the collection.
		/// </summary>
		public void Clear( )
		{
			// A clone is cleared silently. There are no events and no re-sort, and only clones of
			// originals have their flags reset.
			if ( this.isClone )
			{
				this.InternalClear();
				return;
			}

			if ( this.Count == 0 )
				return;

			// The collection cannot be changed from inside a BeforeSortChange handler.
			if ( this.firingBeforeSortChange )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_264" ) );

			// Captured before the clone is cleared, because once the new sort is applied the first
			// column may no longer be a group-by column. The finally block uses it to bump the
			// band's group-by hierarchy version even when a handler cancels the change or an
			// exception escapes.
			bool currentGroupBy = this.Count > 0 ? this[0].IsGroupByColumn : false;

			try
			{
				SortedColumnsCollection newSortedColumns = this.Clone();

				// Mark the current columns as clones so the events can tell them apart.
				foreach (UltraGridColumn c in newSortedColumns)
					c.isCloneForEvents = true;

				// Clone without any sorted columns.
				newSortedColumns.Clear();

				this.ProcessNewSortedColumnsHelper( newSortedColumns, true, false );
			}
			finally
			{
				// Ensure that the group-by hierarchy version number is updated.
				if ( currentGroupBy )
					this.Band.BumpGroupByHierarchyVersion();
			}
		}

		internal void SetSortedColumn( 
			UltraGridColumn column, 
			SortIndicator sortIndicator, 
			bool groupBy, 
			bool clearExistingNonGroupByColumns,
			bool fireEvents )
		{
			if ( column == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_268") );

			// Make sure the column belongs to this band
			//
			if ( column.Band != this.band )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_262") );

			// This rejects re-entrant changes made from a BeforeSortChange handler, because the
			// pending clone is already being offered to that event.
			if ( this.firingBeforeSortChange )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_264" ) );

			//Clone to get at new values but don't pump notifications into actual collection yet.
			SortedColumnsCollection newSortedColumns = this.Clone();

			if ( fireEvents )
			{
				// mark all the original columns as having been cloned so if code uses
				// them for initalization they can break the chain and do appropriate
				// checks
				//
				foreach ( UltraGridColumn c in newSortedColumns )
					c.isCloneForEvents = true;
			}

			// Make a clone of column so we can fire events for it vs. the same object that 
			// exists in the before collection.
			UltraGridColumn sameColumnClonedForNew = column.Clone();

			if (fireEvents)

				//only the one that is changing should be marked as not being an original.
				sameColumnClonedForNew.isCloneForEvents = true;

			// This branch runs when the column is gaining or losing group-by status. The level
			// above its old position is bumped before the column is taken out of the copy.
			if ( groupBy || column.IsGroupByColumn )
			{
				// Before we remove the column so it can be reordered, bump the
				// group by hierarchy version of the column that preceeds it.
				int columnIndex = newSortedColumns.GetColumnIndex ( column );
				if ( columnIndex >= 0 )
				{
					if ( columnIndex -1 >=0 )
					{
						UltraGridColumn prevColumn = this[columnIndex - 1];
						prevColumn.BumpGroupByHierarchyVersion();
                        
						if ( prevColumn.ClonedFromColumn != null )
							prevColumn.ClonedFromColumn.BumpGroupByHierarchyVersion();
					}
					else
						this.Band.BumpGroupByHierarchyVersion();


					newSortedColumns.Remove( columnIndex );
				}
			}

			if ( clearExistingNonGroupByColumns )
			{
				// get rid of the sorted columns in the clone
				//
				if ( this.LastGroupByColIndex >=0 )
				{
					// Group-by columns are kept while every plain sort column after them is
					// dropped. This collection is also trimmed directly, starting from its end.
					int firstNonGroupByIndex = 1 + this.LastGroupByColIndex;
					while ( firstNonGroupByIndex < newSortedColumns.Count )
						newSortedColumns.RemoveAt( firstNonGroupByIndex );


					// Also undo the sorting on this collection itself.
					//
					for ( int i = this.Count - 1; i > firstNonGroupByIndex; i-- )
						this.RemoveAt( i );
				}
				else
					newSortedColumns.Clear();
			}
			else
			{
				try
				{			    
					int colIndex = newSortedColumns.GetColumnIndex( column );
					if ( colIndex >= 0 )
						newSortedColumns.Remove( colIndex );
				}
				catch (Exception)
				{
					// ignore exceptions
				}
			}

			switch( sortIndicator )
			{
				case SortIndicator.None:
				case SortIndicator.Disabled:
					break;
				default:  // ascending and descending
				{
					if ( sameColumnClonedForNew != null )
					{
						sameColumnClonedForNew.InitSortIndicator ( sortIndicator );

						// Store the new state values in the cloned column so when      
						// InitializeFrom is called it has the       
						// information to determine how to act    
						sameColumnClonedForNew.TempSortIndicator  = sortIndicator;
						sameColumnClonedForNew.TempIsGroupByColumn = groupBy;

						if ( groupBy )
						{
							// The same clone is guarded against being added twice before it is
							// inserted or appended.
							if ( newSortedColumns.Contains( sameColumnClonedForNew ) )
								newSortedColumns.Remove( sameColumnClonedForNew );

							// The new group-by column goes directly after the existing group-by
							// block. The column that was last in that block, or the band when
							// there is none, is bumped because its grouping now has a new child
							// level.
							int index = newSortedColumns.LastGroupByColIndex;						
							if ( 0 <= index )
								this[index].BumpGroupByHierarchyVersion();
							else
								this.Band.BumpGroupByHierarchyVersion();

							//Insert new one after the existing group-by columns
                            newSortedColumns.InternalInsert(1 + index, sameColumnClonedForNew);						
						}
						else
						{

							if ( newSortedColumns.Contains( sameColumnClonedForNew ) )
								newSortedColumns.Remove( sameColumnClonedForNew );
              
 							newSortedColumns.InternalAdd( sameColumnClonedForNew );
						}
					}
					break;
				}
			}

			bool cancelled = this.ProcessNewSortedColumnsHelper( newSortedColumns, fireEvents, groupBy );

			// If the change wasn't cancelled and the column passed in is
			// not in sortedColumns at all with a None sort indicator OR the sort indicator is
			// Disabled then set the column's sort and tempsort indicator 
			// properly.
			//
			if ( !cancelled )
				if ( ( !this.Contains( column ) && (sortIndicator == SortIndicator.None) )
					|| 	sortIndicator == SortIndicator.Disabled )
				{
					column.InitSortIndicator( sortIndicator );
					column.TempSortIndicator = sortIndicator;
				}
		}


		private bool ProcessNewSortedColumnsHelper( SortedColumnsCollection newSortedColumns, bool fireEvents, bool groupBy )
		{
			// This flag stops InternalClear from bumping the hierarchy version while the new sort
			// is applied. The finally block always resets it.
			this.inProcessingNewSortedColumns = true;
			bool cancel = false;

			// Initialize process mode to lazy because if cancel is true, we
			// don't set it
			ProcessMode processMode = ProcessMode.Lazy;
			
			try
			{
				// set the IsGroupByColumn to the TempIsGroupByColumn value
				for (int i=0; i < newSortedColumns.Count; i++ )
				{
					UltraGridColumn column = newSortedColumns[i];

					// Group-by flags on the clones are set from their Temp values first, so that
					// BeforeSortChange handlers see the proposed state.
					column.InternalSetIsGroupByColumn ( column.TempIsGroupByColumn );
				}

				UltraGridBase grid = this.band.Layout.Grid;

				// Events are not fired while the grid is inside its InitializeLayout event, and
				// are never fired when there is no grid. The new sort is still applied in both
				// cases.
				if ( fireEvents )
				{
					if ( grid == null )
						fireEvents = false;
					else if ( grid is UltraGrid )
						fireEvents = ! ( (UltraGrid)grid).EventManager.InProgress( GridEventIds.InitializeLayout );
					else if ( grid is UltraCombo )
						fireEvents = ! ( (UltraCombo)grid).EventManager.InProgress( ComboEventIds.InitializeLayout );
					else if ( grid is UltraDropDown )
						fireEvents = ! ( (UltraDropDown)grid).EventManager.InProgress( DropDownEventIds.InitializeLayout );
				}

				if ( fireEvents )
				{
					// The sorted columns can't be changed while the event is being fired.
					this.firingBeforeSortChange = true;
					BeforeSortChangeEventArgs e = new BeforeSortChangeEventArgs( this.band, newSortedColumns );
					
					// A handler can cancel the change and also choose how eagerly the rows are
					// re-sorted, through ProcessMode. Lazy is used when no event fires.
					fireEvents = grid.FireCommonEvent( CommonEventIds.BeforeSortChange, e, true ); 

					if ( e.Cancel )
						cancel = true;
					
					processMode = e.ProcessMode;

					this.firingBeforeSortChange = false;
				}

				if ( !cancel )
				{
					// Recalc manager isn't initialized until the handle gets created so do a null check
					//
					Infragistics.Win.CalcEngine.IUltraCalcManager calcManager = this.Layout.CalcManager;
					
					if ( null != calcManager)
					{
						List<UltraGridRefBase> disableRecalcDeferredList = new List<UltraGridRefBase>();
						
						try
						{
							bool recalcRequired = false;

							// A column in the new sort that has an active formula forces a full
							// recalc. Deferred formulas are removed and added again with deferral
							// overridden, so they are evaluated now rather than later. The
							// override is always cleared in the finally block.
							foreach( UltraGridColumn column in newSortedColumns )
							{
								// We're looking for formulas that are active in the NEW collection,
								// but we need to get them from the column in the current collection.
								//
								UltraGridColumn origCol = column.ClonedFromColumn;
								if ( null != origCol && origCol.HasActiveFormula )
								{
									recalcRequired = true;

									ColumnReference colRef = origCol.CalcReference;

									if ( null != colRef && colRef.RecalcDeferredBase )
									{
										RefUtils.RemoveFormulaHelper( calcManager, colRef.Formula );

										colRef.disableRecalcDeferredOverride = true;
										disableRecalcDeferredList.Add( colRef );

										RefUtils.AddFormulaHelper( calcManager, colRef.Formula );
									}
								}
							}

							if (recalcRequired)
								calcManager.PerformAction(Infragistics.Win.CalcEngine.UltraCalcAction.Recalc, -1L);
						}
						finally
						{
							foreach (UltraGridRefBase r in disableRecalcDeferredList)
								r.disableRecalcDeferredOverride = false;
						}
					}

					BandReference bandRef = this.Band.HasCalcReference ? this.Band.CalcReference : null;

					try
					{
						// Group-level summary verification is suspended while the columns are
						// swapped, so it does not run against a half-applied sort.
						if ( null != bandRef )
							bandRef.SuspendVerifyGroupLevelSummaryFormulas();

						this.ApplyNewSortedColumns( newSortedColumns, groupBy );
					}
					finally
					{
						if ( null != bandRef )
							bandRef.ResumeVerifyGroupLevelSummaryFormulas( false );
					}

					// The flag is cleared before rows are re-sorted and AfterSortChange fires, so
					// handlers see normal state.
					this.inProcessingNewSortedColumns = false;

					if ( fireEvents ) 
					{
						// Rows are re-sorted only when events fire. Otherwise the dirtying done by
						// OnSortChanged leads to regeneration later.
						grid.Rows.EnsureSortedAndFilteredHelper( processMode, Band );
					
						BandEventArgs e = new BandEventArgs( this.band );

						grid.FireCommonEvent( CommonEventIds.AfterSortChange, e );
					}
				}
			}
			finally
			{
				this.inProcessingNewSortedColumns = false;
				this.firingBeforeSortChange = false;
			}

			return cancel;			
		}


        internal void ApplyNewSortedColumns( SortedColumnsCollection newSortedColumns, bool groupBy )
        {
            // Reset all the sort info.
            this.InternalClear();

			if ( newSortedColumns.Count > 0 )
			{
				for ( int i = 0; i < newSortedColumns.Count; i++ )
				{
					if ( newSortedColumns[i] != null )
					{
						// The working copy holds clones. The original column the clone was made
						// from is what goes back into this collection, so callers keep seeing the
						// band's own column objects. A column with no ClonedFromColumn was added
						// to the copy directly and is used as it stands.
						UltraGridColumn col = ( newSortedColumns[i].ClonedFromColumn != null
							? newSortedColumns[i].ClonedFromColumn
						   	: newSortedColumns[i] );

						// List.Add is used rather than InternalAdd, so the column is put back
						// without any further add handling. Its group-by and sort state come from
						// the Temp values on the next two lines.
						this.List.Add( col );

						col.InternalSetIsGroupByColumn( newSortedColumns[i].TempIsGroupByColumn );
						col.InternalSetSortIndicator( newSortedColumns[i].TempSortIndicator );						

                    
						// We need to take the highest of the two, and only bump the GroupByHierarchy if the 
						// new one is higher, because you want them to be the same when you are done.
						//
						int newVersion = Math.Max( col.GroupByHierarchyVersion,
								newSortedColumns[i].GroupByHierarchyVersion );

						if ( newVersion != col.GroupByHierarchyVersion )
							col.BumpGroupByHierarchyVersion();
					}
				}
			   
				// The working copy is emptied once it has been applied. Because it is a clone,
				// InternalClear leaves the originals' flags as they are, which were just set
				// above.
				newSortedColumns.Clear();
			}

			// Only a change to plain sorting bumps the sort version. Group-by changes rely on the
			// group-by hierarchy versions bumped earlier, but the scroll regions are refreshed in
			// both cases.
			if ( !groupBy )
			{
				this.BumpSortVersion( );

				this.OnSortChanged( );
			}
            else
            {				
				this.OnSortChanged( );
            }
		}

		internal void OnSortChanged( )
		{
			this.OnSortChanged( null );
		}
		internal void OnSortChanged( UltraGridRow firstRow )
		{
			UltraGridBand band = this.Band;
			if ( null == band )
				return;

			UltraGridLayout layout = band.Layout;
			if ( null == layout )
				return;

			RowScrollRegionsCollection rsrs = layout.RowScrollRegions;
			if ( null == rsrs || rsrs.Count <= 0 )
				return;
			
			UltraGridBase grid = layout.Grid;
			// During layout initialisation, or with scroll bounds disabled, the rows are not
			// regenerated now. The grid element is only marked dirty so rows are rebuilt and
			// sorted later.
			if ( null == grid || grid.InInitializeLayout || layout.isInInitializeFrom
				|| ScrollBounds.Disabled == layout.ScrollBoundsResolved
				)
			{
				// Mark the layout as dirty so rows will get regenerated and sorted etc
				//
				layout.DirtyGridElement(true);

				return;
			}


			// Regenerate the visible rows in each scroll region below, keeping the
			// top rows so they don't get scrolled out of view.
			//
			bool inProcessingNewSortedColumnsCached = this.inProcessingNewSortedColumns;

			try{
                if ( null != this.Band.Layout.Grid && ! this.Band.Layout.Grid.InInitializeLayout )
				{					
					bool[] scrolledAllTheWayDownArr = new bool[ rsrs.Count ];
					for ( int i = 0; i < rsrs.Count; i++ )
					{
						RowScrollRegion rsr = rsrs[i];
						
						// We want to make sure that the scroll region's first row has
						// been initialized for the regeneration logic below to work.
						//
						if ( null == rsr.InternalFirstRow )
						{
							scrolledAllTheWayDownArr[i] = false;
							continue;
						}

						// we need to know whether we were scrolled to the very bottom
						// in case sortedColumns changed and rows disappear or get added      
						inProcessingNewSortedColumns = true;
						// A region already showing both its first and last scrollable rows is
						// treated as scrolled to the bottom. It is positioned at the first
						// scrollable row afterwards, because the sort may add or remove rows.
						scrolledAllTheWayDownArr[ i ] = rsr.IsFirstScrollableRowVisible( ) && rsr.IsLastScrollableRowVisible( );
						
						if ( ! scrolledAllTheWayDownArr[i] )
						{
							// The current top row is kept. The region is regenerated from the
							// start to test whether everything then fits, and the kept row is
							// restored when it does not.
							UltraGridRow tmpFirstRow = rsr.FirstRow;

							if ( null != firstRow )
								rsr.FirstRow = firstRow;
							else
								rsr.FirstRow = Band.Layout.Rows.GetFirstVisibleRow( );

							rsr.SetDestroyVisibleRows( true );
							rsr.RegenerateVisibleRows( false );
							scrolledAllTheWayDownArr[i] = rsr.IsFirstScrollableRowVisible( ) && rsr.IsLastScrollableRowVisible( ); // updated
							
							if ( ! scrolledAllTheWayDownArr[i] )
								rsr.FirstRow = tmpFirstRow;
						}
					}
					
					for ( int i = 0; i < rsrs.Count; i++ )
					{
						RowScrollRegion rsr = rsrs[i];
						bool scrolledAllTheWayDown = scrolledAllTheWayDownArr[i];

						// The second argument tells the region whether it is scrolled to the
						// bottom, so its visible rows are rebuilt to match.
						rsr.SetDestroyVisibleRows( true, scrolledAllTheWayDown );

						if ( scrolledAllTheWayDown )
						{
							inProcessingNewSortedColumns = false;

							rsr.FirstRow = null == firstRow ? Band.Layout.Rows.GetFirstScrollableRow( ) : firstRow;
						}
					}
				}

                // Refresh the scroll bars when the sort is changed.
                //
                Band.Layout.ColScrollRegions.DirtyMetrics( );

			}
			catch (Exception)
			{
			}
			finally
			{
				inProcessingNewSortedColumns = inProcessingNewSortedColumnsCached;
			}
		}

		internal void BumpSortVersion( )
		{
			// SortVersion only ever increases, so anything that cached the previous value can tell
			// the sort has changed.
			this.sortVersion++;
			
			if ( null != this.Band )
				this.Band.BumpFixedHeadersVerifyVersion( );

			if ( null != this.Band )
				this.Band.DirtyRowLayoutCachedInfo( );
		}

		/// <summary>
		/// Forces the grid to resort the sorted columns
		/// </summary>
		/// <param name="regroupBy">Indicates if rows should be regrouped</param>
		public void RefreshSort( bool regroupBy ) 
		{
			// Regrouping happens only when the band's hierarchy version is bumped. Without
			// regroupBy only the sort is redone.
			if ( regroupBy && this.Band != null )
				this.Band.BumpGroupByHierarchyVersion();

			this.BumpSortVersion( );

			this.OnSortChanged( );
		}

		#endregion //Infragistics Source Cleaned Non-IX Methods

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A copy of this instance.</returns>
		/// <remarks>
		/// <p class="body">The instance that is returned holds clones of the columns of this instance, together with their current sort indicator and group-by state.</p>
		/// </remarks>
		internal SortedColumnsCollection Clone()
		{
			SortedColumnsCollection newCollection = new SortedColumnsCollection( this.band );
            if ( newCollection == null )
                return null;

			// Marking the copy as a clone makes Add, Insert, Remove and Clear on it edit silently,
			// without events or a re-sort.
			newCollection.isClone = true;
	
			try
			{
				for ( int i = 0; i < this.Count; i++ )
				{
					object o = this[i].Clone();
                    
					newCollection.List.Add( o );

					// The Temp values are seeded on both the original and the clone from the
					// current state. Later edits change only the Temp values, which
					// ApplyNewSortedColumns then copies back to the originals.
					this[i].TempSortIndicator  = this[i].SortIndicator;
					( (UltraGridColumn)o ).TempSortIndicator  = this[i].SortIndicator;
					this[i].TempIsGroupByColumn  = this[i].IsGroupByColumn;
					( (UltraGridColumn)o ).TempIsGroupByColumn  = this[i].IsGroupByColumn;
				}
			}
			catch (Exception)
			{
				// ignore exceptions
				newCollection = null;
			}
            return newCollection;

		}

        internal void InitializeFrom( SortedColumnsCollection source, PropertyCategories categories )
        {
			if ((categories & PropertyCategories.SortedColumns) != PropertyCategories.SortedColumns)
				return;

			if (source.ShouldSerializeTag())
				this.tagValue = source.Tag;

			// Before calling Clear, we need to remember the current group by's
			//
			List<UltraGridColumn> currentGroupByColumns = new List<UltraGridColumn>(Math.Min(5, source.Count));

			int i;
			for ( i = 0; i < source.Count; i++ )
			{
				if ( source[i].IsGroupByColumn )
					currentGroupByColumns.Add( source[i] );
			}

			// remove all the currently sorted columns
			//
			this.Clear( );

			// re-apply the current group bys
			//
			for ( i = 0; i < currentGroupByColumns.Count; i++ )
			{
				currentGroupByColumns[i].InternalSetIsGroupByColumn( true );
			}

            // First try to initialize from the serialized columnIDs (if they exist)
            //
            if ( source.serializedColumnIDs != null )
            {
                // Pending IDs from a loaded source win over its resolved columns, and the copy
                // stops there.
                this.ProcessSerializedColumnIDs( source.serializedColumnIDs );
				return;
            }

			// if there are any columns to load from.
			//
			if ( source.Count < 1 )
				return;
			
			ColumnsCollection cols = this.band.Columns;

			if ( cols == null )
                return;

			// add all the columns that are in both collections
			//
			for ( i = 0; i < source.Count; i++ )
			{
				// Each source column is matched against the band's own columns. Events fire only
				// when this layout is the grid's display layout.
				for ( int j = 0; j < cols.Count; j++ )
				{
					if ( cols[j].CanInitializeFrom( source[i] ) )
						this.SetSortedColumn( cols[j], source[i].SortIndicator, source[i].IsGroupByColumn, false, this.Layout.IsDisplayLayout );
				}
			}
        }

		/// <summary>
		/// Copies the properties from the source <see cref="SortedColumnsCollection"/> to this instance.
		/// </summary>
		/// <param name="source">The source instance from which the properties are to be copied.</param>
		/// <remarks>
		/// <p class="body">Calling this method results in removing all columns in the SortedColumnsCollection and resorting data that is in the current grid.</p>
		/// <p class="body">InitializeFrom copies the values of all the UltraGridColumn properties from a source instance via shallow copy. The shared object references remain shared after the copy, and independent references in the target instance are discarded.</p>
		/// <p></p>
        /// <p class="note"><b>Note:</b> The primary purpose for the InitializeFrom method is to provide a way for users to create new instances based on the values of an existing instance.</p>
		/// </remarks>
        public void CopyFrom( SortedColumnsCollection source )
        {
            this.InitializeFrom( source, PropertyCategories.All );
        }

		/// <summary>
		/// Initializes the collection from the sort indicators of the columns with the specified keys.
		/// </summary>
		/// <param name="sortedCols">The sort indicators keyed by column key.</param>
		internal void InitializeFrom( Dictionary<string, SortIndicator> sortedCols )
		{
			if ( this.band == null || sortedCols == null )
				return;

			// List.Clear is used so no flags are reset and no versions are bumped. The columns are
			// added in the band's column order, not the dictionary's order, and columns not in the
			// dictionary are set to None.
			this.List.Clear();

			ColumnsCollection cols = this.band.Columns;

			foreach ( UltraGridColumn column in cols )
			{
				SortIndicator sortIndicator = SortIndicator.None;

				// Each entry's key must match a column key exactly. A key with no matching column
				// in the band is ignored.
				if ( sortedCols.TryGetValue( column.Key, out sortIndicator ) )
				{
					this.InternalAdd( column );
					column.InternalSetSortIndicator( sortIndicator );
				}
				else
					column.InternalSetSortIndicator( SortIndicator.None );
			}
		}

		#endregion Infragistics Source Cleaned Base Class Overrides
    }

	/// <summary>
	/// An enumerator used to sort within the UltraWinGrid.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>SortedColumnEnumerator</b> allows each column within the SortedColumns collection to be sequentially iterated through, one object at a time. In this role, it functions only as a forward-directional cursor.</p>
    /// <p></p>
	/// <p class="body">An enumerator only allows reading the data in the collection. Because enumerators do not have exclusive access to the collection, changes made to a collection by other objects affect the contents of the collection. When a collection is enumerated, the current position of the enumerator within the collection is exposed through a pointer variable Current.</p>
	/// </remarks>
    public class SortedColumnEnumerator : DisposableObjectEnumeratorBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sortedColumns">The <see cref="SortedColumnsCollection"/> to enumerate.</param>
        public SortedColumnEnumerator( SortedColumnsCollection sortedColumns ) : base( sortedColumns ) {}

 
        /// <summary>
        /// Returns the current <see cref="UltraGridColumn"/>.
        /// </summary>
        /// <value>
        /// The <see cref="UltraGridColumn"/> at which the enumerator is currently positioned.
        /// </value>
        public UltraGridColumn Current
        {
            // This is a typed view of the base enumerator's Current. It throws if the underlying
            // item is not a column.
            get { return (UltraGridColumn)(((IEnumerator)(this)).Current); }
        }
    }
}
