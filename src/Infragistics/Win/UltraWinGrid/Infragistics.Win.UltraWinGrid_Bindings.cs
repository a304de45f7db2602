using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Windows.Automation.Provider;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraWinGrid
{

    /// <summary>
    /// A collection object that contains the overall list of columns for an <see cref="UltraGridColumn"/>('s).
    /// </summary>
	/// <remarks>
	/// <p class="body">Obtain an object of this type by referencing a <see cref="UltraGridBand"/>'s <see cref="UltraGridBand.Columns"/> collection.</p>
	/// <p class="body">The collection support collection editing (add/remove) at design-time.  Use the (Collection) buttons 
	/// when <b>Columns</b> is selected in the Layout List.</p>
	/// </remarks>
    [ Serializable, ListBindable( false ) ]
    public class ColumnsCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		private UltraGridBand band;
		
		// This is the initial capacity we should set the arraylist to. A value of 0 means there's no need to set it.
		private int		initialCapacity = 5;
		internal ArrayList listInternal = null;
        
        /// <summary>
        /// Returns an collection of column objects.
        /// </summary>
        /// <param name="band"><see cref="UltraGridBand"/> object which owns the collection.</param>
		public ColumnsCollection( UltraGridBand band )
		{			
			this.band = band;
			this.listInternal = this.List;
		}

		/// <summary>
		/// Standard Serialization ctor.
		/// </summary>
		protected ColumnsCollection( SerializationInfo info, StreamingContext context ) 
		{ 
			this.listInternal = this.List;
			// Band stays null until InitBand assigns it. Until then BumpColumnsVersion and
			// AddRemoveColumnFromCalcManager do nothing for the deserialized columns.
			this.band = null;

			SerializationInfoEnumerator e = info.GetEnumerator();

			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;

				// Columns are recognised by entry type, not by name, because GetObjectData stores
				// them under their index strings ("0", "1", ...).
				if ( entry.ObjectType == typeof( UltraGridColumn ) )
				{
					UltraGridColumn column = (UltraGridColumn) Utils.DeserializeProperty( entry, typeof( UltraGridColumn ), null );
					if ( null != column )
						this.InternalAdd( column );
				}
				else
				{
					switch ( entry.Name )
					{
						case "Count":
						{
							// The stored count can only raise the preset capacity, never lower it.
							// A Count of 3 keeps 5, and a Count of 12 gives 12.
							this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof(int), this.initialCapacity ));
						}
							break;

                        // Handle when we find a serialized tag 
                        case TagSerializationName:
                                this.DeserializeTag(entry);
                            break;

					} // end switch
				}
			}
		}

		
		#region ISerializable Members
        
        /// <summary>
        /// Supports interop.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			// Count is written so the deserializing constructor can raise InitialCapacity before
			// the columns are added.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				Utils.SerializeProperty( info, i.ToString(), this[i] );
			}


            // Allow the user to serialize a tag.
            //
            this.SerializeTag( info );
		}

		#endregion

		/// <summary>
		/// Called when a collection is cleared.  Disposes the entire collection.
		/// </summary>
		protected override void OnDispose()
		{
			ColumnEnumerator enumerator = this.GetEnumerator();

			try
			{
				while ( enumerator.MoveNext() )
				{
					UltraGridColumn column = enumerator.Current;
					    
					// Unhooks before Dispose so the disposing column raises no property changes
					// into this collection.
					column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					column.Dispose();
				}

			}
			finally
			{
				// The enumerator is disposed in finally even if disposing a column throws.
				IDisposable disposable = enumerator;

				if ( null != disposable )
					disposable.Dispose();
			}
			// OnDispose removes no calc references, whereas Clear removes them before clearing.
			this.InternalClear();
		}


		/// <summary>
		/// Indicates if a collection does not contain modifiable elements.
		/// </summary>
        /// <remarks>
        /// <p class="body">Always returns false.</p>
        /// </remarks>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		internal bool AreThereAnyOtherVisibleColumns(UltraGridColumn column)
		{
			for (int i = 0; i < this.Count; i++)
			{
				UltraGridColumn anExistingColumn = this[i]; 
				// This check will work when the passed in column has not been added to the collection
				// as well as after it is added - happens with editing and cancel updates.
				if (	(anExistingColumn != column) &&
						!anExistingColumn.HiddenResolved )
					return true;
			}
			return false;
		}


        /// <summary>
        /// Returns the <see cref="UltraGridBand"/> of a <see cref="ColumnsCollection"/> collection.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is read-only.</p>
        /// </remarks>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

        /// <summary>
        /// Returns an element of a <see cref="ColumnsCollection"/> at a specified position.
        /// </summary>
		public UltraGridColumn this[ int index ]
		{
			get { return (UltraGridColumn)this.GetItem( index ); }
		}

        /// <summary>
        /// Returns an element in a <see cref="ColumnsCollection"/> with a specified key.
        /// </summary>
        public UltraGridColumn this[ string key ]
		{
			get { 
                return (UltraGridColumn)this.GetItem( key ); 
            }
		}

		/// <summary>
		/// Returns the expected number of items in the collection.  This is used to pre-allocate the size of the collection
		/// during deserialization.  This could result in a small speed increase while deserializing.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// Returns an array that represents all the columns in the collection.
		/// </summary>
		public override object[] All
		{
			get
			{
				return base.All;
			}

			set
			{
				// The column list can only be changed through Add, Insert and Remove, never by
				// assigning an array.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Notifies the parent object of a property change within a column.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Columns, propChange );
		}

        /// <summary>
        /// Gets the minimum height required to show all the columns in their different styles.
        /// </summary>
        /// <remarks>
        /// <p class="body">For example the minimum height required to show a checkbox column is 15. 
        /// So this property will return the min height required to show all the columns in their respective styles.</p>
        /// </remarks>
        internal int MinHeightRequiredByColumns
        {
            get
            {
                int minHeight = 0;
                for (int i = 0; i < this.Count; i++)
                {
                    UltraGridColumn column = this[i];
                    switch(column.GetStyleResolved(null))
                    {
                        case ColumnStyle.CheckBox:
                        case ColumnStyle.CheckBoxWithText:
                        
                        case ColumnStyle.Image:
                        case ColumnStyle.ImageAndText:
                            // Checkbox and image styles need at least 16 pixels. Any other style
                            // contributes 0, so a collection without such columns returns 0.
                            minHeight = Math.Max(16, minHeight);
                            break;
                    }
                }

                return minHeight;
            }
        }
        
        #region Add

		/// <summary>
		/// Adds an <see cref="UltraGridColumn"/> to a <see cref="ColumnsCollection">ColumnsCollection</see>
		/// </summary>
		/// <returns>A reference to the newly created <see cref="UltraGridColumn"/> object</returns>
		public UltraGridColumn Add()
		{
			UltraGridColumn column = new UltraGridColumn( this.band );	
            
			this.InternalAdd( column );

			// notify the band that a column has been added
			this.NotifyPropChange( PropertyIds.Add );
			
			return column;
		}

        /// <summary>
        /// Add <see cref="UltraGridColumn"/> objects to a <see cref="ColumnsCollection">column's collection</see>.
        /// </summary>
        /// <param name="obj">The <see cref="UltraGridColumn"/> object to add to the collection</param>
        /// <returns></returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public int Add(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentException(SR.GetString("LE_ArgumentException_113")); 
            }

            UltraGridColumn col = obj as UltraGridColumn;

            if (null == col)
            {
                // Use the type of the passed in value.
                //
                throw new ArgumentException(SR.GetString("LER_Exception_316", obj.GetType().Name ));
            }

            // A column that already has a band belongs to another collection and is rejected.
            if (null != col.Band)
            {
				throw new ArgumentException(SR.GetString("LE_ArgumentException_115"));
            }

			return this.InternalAdd(col);
            
        }
				

		/// <summary>
		/// Add a range of UltraGridColumns objects to a columns collection.
		/// </summary>
		/// <param name="columns">An array of <see cref="UltraGridColumn"/> objects to add to the collection.</param>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void AddRange(object[] columns)
		{      
			if ( columns == null )
			{
				throw new ArgumentNullException();
			}

			// The columns are added one by one, so an invalid element throws after the ones before
			// it have already been added.
			foreach(object column in columns )
			{       
				this.Add(column);
			}
		}
        
        /// <summary>
        /// Return a value indicating if the collection size can be dynamically modified. [Overrides IList.IsFixedSize]
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Create a new <see cref="UltraGridColumn"/> with a specedified key
        /// </summary>
        /// <param name="key">The key for the column</param>
        /// <returns>A reference to the new column</returns>
        public UltraGridColumn Add(string key)
		{
            return this.Add( key, null );
        }

        /// <summary>
        /// Inserts a <see cref="UltraGridColumn"/> with a specified key.
        /// </summary>
        /// <param name="index">The position of the column</param>
        /// <param name="key">The key to assign to the column</param>
        /// <returns></returns>
		public UltraGridColumn Insert( int index, string key )
		{
			// The key is checked before any column is created, so a duplicate leaves the
			// collection unchanged.
			this.ValidateKeyDoesNotExist( key );

			UltraGridColumn column = null;
			if ( key == null )
			{
				column = new UltraGridColumn( this.band);
			}
			else
			{
				column = new UltraGridColumn(this.band, key);
			}

			this.InternalInsert( index, column );

			return column;
		}

        /// <summary>
        /// Overload of <see cref="ColumnsCollection.Add(Object)"/> which takes in a key and caption to initialize the new <see cref="UltraGridColumn"/> with.
        /// </summary>
        /// <param name="key">The unique key for the column</param>
        /// <param name="caption">The Caption to display for the column</param>
        /// <returns></returns>
        public UltraGridColumn Add(string key, string caption)
		{
			
			this.ValidateKeyDoesNotExist( key );
			
			UltraGridColumn column = new UltraGridColumn(this.band, key); 
			column.Header.Caption = caption;     
           
			this.InternalAdd( column );

            // notify the band that a column has been added
            this.NotifyPropChange( PropertyIds.Add );

			return column;
		}

		/// <summary>
		/// Hooks the property-change handler and bumps the band's column version before the column
		/// enters the list. The calc reference is added only after the column is in the list.
		/// </summary>
		internal int InternalAdd(UltraGridColumn column)
		{
			column.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.BumpColumnsVersion();
			
			int result = base.InternalAdd( column );

			// we need to add/remove columns from the calc engine, since each column has its own calc column.
			//
			this.AddRemoveColumnFromCalcManager( column, true );			

			return result;
		}

		/// <summary>
		/// Insert <see cref="UltraGridColumn"/>'s at a specified position in a <see cref="ColumnsCollection"/>.
		/// </summary>
		/// <param name="index">The desired position for the new column</param>
		/// <param name="column">The column to bind the position parameter to</param>
		internal void InternalInsert(int index, UltraGridColumn column)
		{
			base.InternalInsert( index, column );

			this.BumpColumnsVersion();

			column.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// notify the band that a column has been added
			this.NotifyPropChange( PropertyIds.Add );

			// we need to add/remove columns from the calc engine, since each column has its own calc column.
			//
			this.AddRemoveColumnFromCalcManager( column, true );			

		}
		#endregion Add

        #region BoundColumnsCount
        /// <summary>
        /// The number of bound columns in the collection.
        /// </summary>
        public int BoundColumnsCount 
        {
			get 
            {
				return this.Count - this.UnboundColumnsCount;
			}
		}
        #endregion BoundColumnsCount
		#region ChapteredColumnsCount
		
		internal int ChapteredColumnsCount 
		{
			get 
			{
				int count = 0;

				for ( int i = 0, chapterEnd = this.Count; i < chapterEnd; i++ )
				{
					if ( this[i].IsChaptered )
						++count;
				}

				return count;
			}
		}
		#endregion ChapteredColumnsCount

        #region UnboundColumnsCount
        /// <summary>
        /// Returns the total number of unbound columns currently in the collection.
        /// </summary>
        public int UnboundColumnsCount 
        {
            get 
            {
				int numOfUnboundColumns = 0;
			
				for (int i = this.Count - 1; i >= 0; --i)
				{
					if (!(this[i].IsBound))
					{
						numOfUnboundColumns++;
					}
				} 
            	
				return numOfUnboundColumns;
            }
        }
        #endregion UnboundColumnsCount

		#region Remove
		/// <summary>
		/// Removes a column from the collection.
		/// </summary>
		/// <param name="index">The index of the column</param>
		/// <remarks>
		/// <p class="body">To remove a column, you specify the column's location in the collection.  The first column is 0, the 
		/// second is 1, and so on. You can also specify the column to remove by specifying the column's <b>Key</b>.</p>
		/// <p class="body">You should remove a column rather than make a column nonvisible when performance is a concern or if 
		/// you do not plan on using the column. Although hidden columns are not displayed, they consume a percentage of memory 
		/// and painting performance. If you hide a column, it is hidden in all views. If a column is removed, and you want it back
		/// later you can always add a new column using the <b>Add</b> method of the Columns collection.</p>
		/// <p class="body">An error will occur if you attempt to remove a column from the collection which is bound to a <see cref="UltraGridBand"/>.
		/// To determine if a column is bound you can refer to the <b>IsBound</b> property of the column.  You can also remove all non-bound
		/// columns in a collection by calling the <see cref="ClearUnbound"/> method.</p>
		/// <p class="body">Columns that have been added to the Columns collection are not part of the band's 
		/// Columns collection until after the control has been initialized.
		/// </p>
		/// <seealso cref="UnboundColumnsCount"/>
		/// <seealso cref="ClearUnbound"/></remarks>
		public void Remove( int index )
		{
			this.Remove( this[index] );
		}
    
    
        /// <summary>
        /// Removes a column from the collection.
        /// </summary>
        /// <param name="key">The Key of the column to remove</param>
        public void Remove( string key )
		{
			this.Remove( this[key] );	
		}
    
        /// <summary>
        /// Removes an item at a specified position
        /// </summary>
        /// <param name="index">The index of the item to remove</param>
        public void RemoveAt( int index )
		{   
			// Check the index here.
			if ( index >= this.Count || index < 0 )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_116") );

			UltraGridColumn column = this[ index ];

			// Bound columns come from the data source and cannot be removed this way. Use
			// ClearUnbound or Remove for unbound columns only.
			if ( column.IsBound )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_117"));
			
			this.InternalRemoveAt( index );
			
			this.BumpColumnsVersion();

			if ( null != column )
			{
				column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
				// notify the band that a column has been removed
				this.NotifyPropChange( PropertyIds.Remove );

				// we need to add/remove columns from the calc engine, since each column has its own calc column.
				//
				this.AddRemoveColumnFromCalcManager( column, false );
			}

		}
        #endregion Remove

        #region Clear
        /// <summary>
        /// Clear a collection (remove all items)
        /// </summary>
        internal void Clear()
		{
            ColumnEnumerator enumerator = this.GetEnumerator();

            try
            {				
				while ( enumerator.MoveNext() )
				{
					UltraGridColumn column = enumerator.Current;

					column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.AddRemoveColumnFromCalcManager( column, false );
				}
			}
			finally
			{
				IDisposable disposable = enumerator;

				if ( null != disposable )
					disposable.Dispose();
			}
			
            this.InternalClear();
			
			this.BumpColumnsVersion();
		}

		internal void BumpColumnsVersion()
		{
			if ( null != this.Band )
				this.Band.BumpColumnsVersion();
		}
    
        /// <summary>
        /// Removes all unbound columns in a collection.
        /// </summary>
        /// <remarks><p class="body">Use this method to remove all non-bound columns at once without looping through a collection.</p></remarks>
        public void ClearUnbound() 
        {
			if ( this.Count < 1 )
				return;

			bool	bColumnRemoved = false;

			// Remove the columns backwards.
			// 
			for ( int i = this.Count - 1; i > -1; i-- )
			{
                UltraGridColumn column = this[i];

				if ( !column.IsBound )
				{
					column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					// Dereferences Band directly, so this path needs a band whenever an unbound
					// column is present.
					this.Band.BumpColumnsVersion();	

					this.InternalRemove( column );
					
					bColumnRemoved = true;

					// we need to add/remove columns from the calc engine, since each column has its own calc column.
					//
					this.AddRemoveColumnFromCalcManager( column, false );

				}
			}

			// Listeners get a single ClearUnbound notification, and only when at least one column
			// was actually removed.
			if ( bColumnRemoved )
				this.NotifyPropChange( PropertyIds.ClearUnbound, null );
        }
        #endregion Clear

        #region GetEnumerator
		/// <summary>
		/// Returns a type-safe enumerator
		/// </summary>
        /// <remarks>
        /// <p class="body">Returns an enumerator that can iterate through a <b>Collection</b> object.</p>
        /// <p class="body">This method is required for @Language objects to support the For Each syntax.</p>
        /// </remarks>
		/// <returns>An <b>Enumerator</b> object.</returns>
        public ColumnEnumerator GetEnumerator() =>
            new ColumnEnumerator( this );

        #endregion GetEnumerator

        #region MaxHeaderFontHeight

		internal int MaxHeaderFontHeight
		{
			get
			{
				int result = 0;

				for ( int i = 0; i < this.Count; i++ )
				{
					int fontHeight = 0;
					AppearanceData appData = new AppearanceData();
            
					this[i].Header.ResolveAppearance( ref appData,
						AppearancePropFlags.FontData );
					
					fontHeight = this.Band.Layout.CalculateFontHeight( ref appData );
						
					result = Math.Max( fontHeight, result );
				}
			
				return result;
			}
		}

		#endregion	// MaxHeader

        #region InitializeFrom



		internal void InitializeFrom( ColumnsCollection source, PropertyCategories categories )
		{
			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;

			// Display, print and export layouts merge the source into the existing columns instead
			// of replacing them, so existing column objects keep their identity. Every other
			// layout is cleared and rebuilt from the source.
			if (this.band.Layout.IsDisplayLayout || this.band.Layout.IsPrintLayout || this.band.Layout.IsExportLayout)
			{
				// keep track of the existing columns that were matched
				//
				Hashtable matchedColumns = new System.Collections.Hashtable();

				for ( int i = 0; i < source.Count; i++ )
				{
					bool foundMatch = false;

					UltraGridColumn sourceColumn = source[i];
					UltraGridColumn existColumn  = null; 

					int j;

					for ( j = 0; j < this.Count; j++ )
					{
						existColumn = this[j];

						// Each source column initializes at most the first existing column that
						// accepts it.
						if ( existColumn.CanInitializeFrom(sourceColumn ) )
						{
							existColumn.InitializeFrom( sourceColumn, categories );
							matchedColumns[existColumn] = null;
							foundMatch = true;

							break;
						}
					}

					// Unmatched bound source columns are not created here. Only unbound ones are
					// appended.
					if ( !foundMatch && !sourceColumn.IsBound )
					{
						this.CreateAndAppendColumn(sourceColumn, categories);

						// mark the last added column as matched
						if (this.Count > 0)
							matchedColumns[this[this.Count - 1]] = null;
					}
				}

				// remove any columns that were not matched
				for ( int k = this.Count - 1; k >= 0; k-- )
				{
					UltraGridColumn targetColumn = this[k];

					if (!matchedColumns.ContainsKey(targetColumn))
					{
						// Unmatched bound columns are reset rather than removed, because RemoveAt
						// throws for bound columns.
						if ( targetColumn.IsBound )
						{
							targetColumn.Reset( );

							UltraGridLayout layout = null != this.Band ? this.Band.Layout : null;

							// While a layout is being applied with NewColumnLoadStyle.Hide in
							// effect, bound columns that the layout does not mention end up
							// hidden.
							if ( null != layout && layout.IsApplyingLayout && NewColumnLoadStyle.Hide == layout.NewColumnLoadStyleInEffect )
								targetColumn.Hidden = true;
						
							// only reinitialize the visible order
							if (targetColumn.IsHeaderAllocated)
								targetColumn.Header.InternalResetVisiblePos();
						}
						else
							this.RemoveAt( k );
					}
				}
			}
			else
			{
				// Clear drops calc references before InternalClear, so rebuilt columns re-register
				// through InternalAdd.
				this.Clear();

                if (source.Count < 1)
                    return;

				for ( int i = 0; i < source.Count; i++ )
				{
					this.CreateAndAppendColumn( source[i], categories );
				}
			}
		}
		
		internal void CreateAndAppendColumn(UltraGridColumn source, PropertyCategories categories)
		{
			// The new column takes only the source key here. Every other setting comes from
			// InitializeFrom on the next line.
			UltraGridColumn column = new UltraGridColumn(this.band, source.Key);

			column.InitializeFrom( source, categories );	
            
			this.InternalAdd( column );
		}
		#endregion InitializeFrom

        #region InternalRemove
		internal void InternalRemoveColumn( UltraGridColumn column ) 
		{
			this.InternalRemove( column );

			this.BumpColumnsVersion();

			// notify the band that a column has been removed
			this.NotifyPropChange( PropertyIds.Remove );

			this.AddRemoveColumnFromCalcManager( column, false );

		}
        #endregion InternalRemove

        #region Remove(Object)
      
        /// <summary>
        /// Remove a specified item from the collection.
        /// </summary>
        /// <param name="value">The <see cref="UltraGridColumn"/> to remove from the collection</param>
		public void Remove(object value)
		{
			if (value == null)
			{
                throw new ArgumentException(SR.GetString("LE_ArgumentException_118")); 
			}

			UltraGridColumn otherColumn = value as UltraGridColumn;

			if ( null == otherColumn )
			{
				string msg = SR.GetString( "LER_Exception_339", value.GetType( ).Name );
				throw new ArgumentException( msg );
			}
			else if ( otherColumn.IsBound )
                throw new ArgumentException(SR.GetString("LE_ArgumentException_117"));


			otherColumn.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove( otherColumn );

			this.BumpColumnsVersion();

			// notify the band that a column has been removed
			this.NotifyPropChange( PropertyIds.Remove );

			this.AddRemoveColumnFromCalcManager( otherColumn, false );
		}
        #endregion Remove(Object)

		#region InitBand

		internal void InitBand( UltraGridBand band, bool calledFromEndInit )
		{
			this.band = band;

			for ( int i = 0; i < this.Count; i++ )
				this[i].InitBand( this.band, calledFromEndInit );
		}

		#endregion InitBand

		#region TotalBoundColumns
		internal int TotalBoundColumns
		{
			get
			{
				int numberOfColumns = this.Count;
				
				// Counts back from the end and stops at the first bound column, so only trailing
				// unbound columns are subtracted. For bound B and unbound U, [B,U,B,U,U] gives 5 -
				// 2 = 3, and the unbound column at index 1 is still counted.
				for ( int i = this.Count - 1; i >= 0 ; --i )
				{
					if ( this[i].IsBound )
						break;

					--numberOfColumns;
				}

				return numberOfColumns;
			}
		}
		#endregion	//TotalBoundColumns

		#region Clone
		internal object Clone()
		{
			ColumnsCollection newCollection = new ColumnsCollection( this.band );

			newCollection.InitializeFrom( this, PropertyCategories.All );

			return newCollection;
		}
		#endregion //Clone

        

		#region AddRemoveColumnFromCalcManager

		// Wraps the add/remove operations on the calc column of an UltraGridColumn object.
		// Only the band's own Columns collection adds/removes references to the calc network.
		//
		internal void AddRemoveColumnFromCalcManager( UltraGridColumn column, bool add )
		{
			// Only the band's own Columns collection adds or removes calc references, so clones
			// and collections not yet attached to a band (null Band after deserialization) never
			// touch the calc network.
			if ( null == this.Band || this != this.Band.Columns )
				return;

			if ( add )
				column.FormulaHolder.AddReferenceToCalcNetwork( );
			else column.FormulaHolder.RemoveReferenceFromCalcNetwork( );
		}
		#endregion // AddRemoveColumnFromCalcManager

        /// <summary>
        /// Returns the column object corresponding to the property descriptor passed otherwise returns null.
        /// </summary>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
		internal UltraGridColumn FindColumn( PropertyDescriptor propertyDescriptor )
		{
			int count = this.Count;
			for (int i = 0; i < count; ++i)
			{
				UltraGridColumn column = this[i];
				if (propertyDescriptor.Equals(column.PropertyDescriptor))
					return column;
			}
			return null;
		}

		internal UltraGridColumn GetFirstNonChapteredColumn()
		{
			int count = this.Count;
			for (int i = 0; i < count; ++i)
			{
				UltraGridColumn column = this[i];
				if (column.IsChaptered)
					continue;
				else
					return column;
			}
			return null;
		}

		/// <summary>
		/// Keys are cached, which lets FindMatchingColumn try the fast key lookup before the linear
		/// descriptor search.
		/// </summary>
		protected override bool CacheKeys { get { return true; } }

		internal UltraGridColumn FindMatchingColumn(PropertyDescriptor propDesc, bool tryMatchingByPropertyDescriptor)
		{
			
			// first try to use the key collection since it is substantially faster
            //
			string key = propDesc.Name;

			if (this.Exists(key))
				return this[key];
			else
			{
				// if we get here try matching using a potentially slow
				// search between the propertydescriptor and the existing columns
				//
				if ( tryMatchingByPropertyDescriptor )
				{
					// check to see ifthe column exists based upon property descriptor...
					//
					UltraGridColumn matchingColumn = this.FindColumn( propDesc );
					if ( matchingColumn != null )
					{
						// The OnListChanged (Reset) is the only way to induce a re-binding on the Grid.
						//
						this.OnListChanged( );
					}
					
					return matchingColumn;
				}
			}
			
			// if we are here, we have not found a PropertyDescriptor to match the specified column
			//
			return null;
		}
    }    



    /// <summary>
	/// An enumerator for <see cref="ColumnsCollection"/> 
	/// </summary>
	public class ColumnEnumerator : DisposableObjectEnumeratorBase
	{
        /// <summary>
        /// Initializes a new <see cref="ColumnEnumerator"/>
        /// </summary>
        /// <param name="columns"></param>
		public ColumnEnumerator( ColumnsCollection columns ) : base( columns )
		{}

        #region Current
		/// <summary>
		/// Returns the current <see cref="UltraGridColumn"/>. 
		/// </summary>
		public UltraGridColumn Current
		{			
			get { return (UltraGridColumn)((IEnumerator)this).Current; }
        }
        #endregion Current
    }


	internal class ComboBoxWithTouchMetrics : System.Windows.Forms.ComboBox
	{
		private bool areTouchMetricsEnabled;
		private int originalItemHeight;
		private DrawMode originalDrawmode;

		public bool AreTouchMetricsEnabled
		{
			get
			{
				return this.areTouchMetricsEnabled;
			}
			set
			{
				// Returns early on an unchanged value so that enabling twice never overwrites the
				// saved original height and draw mode.
				if ( this.areTouchMetricsEnabled == value )
					return;

				this.areTouchMetricsEnabled = value;

				if ( this.areTouchMetricsEnabled )
				{
					// The originals are saved before the touch values replace them, so disabling
					// can restore them exactly.
					this.originalItemHeight = this.ItemHeight;
					this.originalDrawmode = this.DrawMode;

					this.ItemHeight = Infragistics.Win.Touch.TouchUtilities.AdjustForTouchMode(
						this, this.areTouchMetricsEnabled, this.ItemHeight, false, 0 );
					// Owner drawing is needed so that OnDrawItem can centre text in the taller
					// touch rows.
					this.DrawMode = DrawMode.OwnerDrawFixed;
				}
				else
				{
					this.ItemHeight = this.originalItemHeight;
					this.DrawMode = this.originalDrawmode;
				}
			}
		}

		// Since we are drawing the items ourselves we don't need to use a StringFormat to measure the text.
		// 
		protected override void OnDrawItem( System.Windows.Forms.DrawItemEventArgs e )
		{
			if ( ! this.areTouchMetricsEnabled )
			{
				base.OnDrawItem( e );
				return;
			}

			string text = this.GetItemText( e.Index );
			
			// Fill the background.
			//
			using ( SolidBrush b = new SolidBrush( e.BackColor ) )
				e.Graphics.FillRectangle( b, e.Bounds );

			SizeF size = DrawUtility.MeasureString( e.Graphics, text, e.Font );
			// Centres the text vertically. With a 30-pixel row and 14-pixel text, Y = top + 8.
			Point pt = new Point( e.Bounds.X, 
				e.Bounds.Location.Y + (int)(e.Bounds.Height - size.Height) / 2 );

			DrawUtility.DrawString( e.Graphics, text, e.Font, pt, e.ForeColor );
		}

		public virtual string GetItemText( int index )
		{
			// DrawItem can arrive with index -1 when no item is being drawn. The text is then
			// null.
			if ( -1 == index )
				return null;

			object item = this.Items[index];
			System.Data.DataRowView drv = item as System.Data.DataRowView;
			// For DataRowView items the text is read from the DisplayMember column rather than
			// from the row's ToString.
			if ( null != drv )
				return drv[ this.DisplayMember ].ToString( );

			return item.ToString( );
		}
	}

	// Typed drop-down control of the UltraCombo.
	//
	[ToolboxItem(false)]
	internal class ComboDropDownControl : System.Windows.Forms.Control, IUltraControlElement
		, Infragistics.Win.Touch.IGestureConsumer
		, IProvideUIAutomation
	{
		#region Private Vars

		private UltraCombo combo = null;

		private IDisposable gestureManager = null;

        private IRawElementProviderFragment uiAutomationProvider;

        private object nativeWindow;

		#endregion // Private Vars

		#region Constructor

		internal ComboDropDownControl( UltraCombo combo )
		{
			this.combo = combo;

			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.Selectable, false );


			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			this.SetStyle( ControlStyles.StandardClick, true );
			this.SetStyle( ControlStyles.StandardDoubleClick, true );

			this.gestureManager = GestureInfo.CreateGestureManager( this );
		}

		#endregion // Constructor

		#region DisposeGestureManager

		internal void DisposeGestureManager( )
		{
			if ( null != this.gestureManager )
			{
				this.gestureManager.Dispose( );
				this.gestureManager = null;
			}
		}

		#endregion // DisposeGestureManager

		#region PaintAndRefresh

		public override void Refresh( )
		{
			// Refreshing is skipped while the layout is scrolling.
			if ( null != this.combo && null != this.combo.DisplayLayout && ! this.combo.DisplayLayout.IsScrolling )
				base.Refresh( );
		}

		#endregion // PaintAndRefresh

        #region OnResize

        protected override void OnResize(EventArgs eventArgs)
        {
            UltraGridLayout layout = this.combo.DisplayLayout;

            // No re-dirtying while the column scroll regions are initializing their metrics.
            if (layout != null &&
                !layout.Disposed &&
                !layout.ColScrollRegions.InitializingMetrics )
            {
                layout.DirtyGridElement();
                layout.ColScrollRegions.DirtyMetrics();
                layout.RowScrollRegions.DirtyAllVisibleRows( );
            }


            base.OnResize(eventArgs);
        }
        #endregion // OnResize

		#region OnPaint

		protected override void OnPaint( PaintEventArgs pe )
		{
			if ( null != this.combo.DisplayLayout.UIElementInternal )
			{
				this.combo.DisplayLayout.InitializeDrawingFlag( true );

				try
				{
					// The last-but-one argument tells Draw whether to buffer itself, which it does
					// only when the control does not double-buffer.
					this.combo.DisplayLayout.UIElementInternal.Draw( pe.Graphics, pe.ClipRectangle, ! this.GetStyle( ControlStyles.OptimizedDoubleBuffer ) ,this.combo.AlphaBlendMode );
				}
				finally
				{
					this.combo.DisplayLayout.InitializeDrawingFlag( false );
				}
			}
		}

		#endregion // OnPaint

		#region OnPaintBackground

		/// <summary>
		/// The background is left unpainted on purpose, since OnPaint draws the whole area.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs pe )
		{
			// Do nothing as we are already filling the background in OnPaint.
			// BackColorResolved of the display layout by default paints the
			// background.
			// 
		}

		#endregion // OnPaintBackground

		#region Cursor

		public override Cursor Cursor
		{
			get
			{
				// Resolve the cursor from the display layout the same way the UltraGrid does.
				//
				if ( null != this.combo && null != this.combo.DisplayLayout && null != this.combo.DisplayLayout.UIElementInternal )
				{
					AppearanceData appData = new AppearanceData( );
					ResolveAppearanceContext context = new ResolveAppearanceContext( typeof(UltraGridLayout), AppearancePropFlags.Cursor );					
					this.combo.DisplayLayout.ResolveAppearance( ref appData, ref context );
					if ( null != appData.Cursor )
						return appData.Cursor;
				}

				// Falls back to the cursor of the main UI element when the layout supplies no
				// cursor.
				return ((IUltraControlElement)this).MainUIElement.CurrentCursor;
			}
		}

		#endregion // Cursor

		#region MainUIElement [IUltraControlElement Interface]

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get
			{
				// Null until the combo has a display layout.
				return null == this.combo || null == this.combo.DisplayLayout ? null : this.combo.DisplayLayout.UIElement;
			}
		}

		#endregion // MainUIElement

		#region CreateAccessibilityInstance

		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return this.combo.CreateAccessibilityInstance( this );
		}

		#endregion // CreateAccessibilityInstance

		#region IGestureConsumer Related

		int IGestureConsumer.ConvertItemsToScrollUnits( UIElement containerElement, Orientation orientation, int items )
		{
			return GestureConsumer.ConvertItemsToScrollUnits( containerElement, orientation, items );
		}

		int IGestureConsumer.ConvertPixelsToScrollUnits( UIElement containerElement, Orientation orientation, int pixels )
		{
			return GestureConsumer.ConvertPixelsToScrollUnits( this.combo.DisplayLayout, containerElement, orientation, pixels );
		}

		GestureInfo IGestureConsumer.GetGestureInfo( Point clientPos )
		{
			return GestureConsumer.GetGestureInfo( this.combo.DisplayLayout, clientPos );
		}

		bool IGestureConsumer.StartDragSelection( UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType )
		{
			return GestureConsumer.StartDragSelection( null, containerElement, modifierKeys, out initialSelection, out selectableItemType );
		}

		bool IGestureConsumer.GesturesEnabled 
		{ 
			// A disabled combo never takes gestures, whatever its resolved gesture setting.
			get { return this.combo.Enabled ? this.combo.GesturesEnabledResolved : false; } 
		}

		bool IGestureConsumer.SupportsPressAndHold( Point clientPos )
		{
			return GestureConsumer.SupportsPressAndHold( this.combo, null, clientPos );
		}

		SupportedPanningActions IGestureConsumer.GetSupportedPanningActions( UIElement containerElement, Point clientPos )
		{
			return GestureConsumer.GetSupportedPanningActions( containerElement, clientPos );
		}

		bool IGestureConsumer.PerformDefaultAction( GestureEventArgs eventArgs )
		{
			return GestureConsumer.PerformDefaultAction( eventArgs );
		}

		void IGestureConsumer.StartGesture( Gesture gesture )
		{
			GestureConsumer.StartGesture( this.combo, this, null, gesture );
		}

		void IGestureConsumer.RaiseEvent( GestureEventIds eventId, EventArgs eventArgs )
		{
			this.combo.RaiseGestureEventInternal( eventId, eventArgs );
		}

		#endregion // IGestureConsumer Related

		#region OnMouseWheel

		// Let the combo handle the mouse wheel unless it has already been handled.
		// 
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			// The base call runs first so that wheel handlers can mark the event handled before
			// the combo scrolls.
			base.OnMouseWheel( e );

			HandledMouseEventArgs handledArgs = e as HandledMouseEventArgs;
			if ( null != handledArgs && handledArgs.Handled )
				return;

			this.combo.OnMouseWheelInternal( e );
		}

		#endregion // OnMouseWheel

        #region UIAutomationProvider

        /// <summary>
        /// Instantiates an IRawElementProviderFragment interface, if the context of the request matches this control/element.
        /// Override to create a provider
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected virtual IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            if (context == this)
                return (new ComboDropDownControlUIAProviderStub(this)).Provider;
            
            return null;
        }

        /// <summary>
        /// Gets the IRawElementProviderFragment interface for this control/element.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public virtual IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
            // A provider exists only when UI automation for coded UI testing is enabled. Once
            // created it is cached and reused.
            if (UltraControlBase.UIAutomationForCodedUITestingEnabled == false)
                return null;

                if (this.uiAutomationProvider == null)
                    this.uiAutomationProvider = this.CreateUIAutomationProvider( this );

                if (this.uiAutomationProvider != null)
                    return this.uiAutomationProvider;

                return null;
            }
        }
        #endregion UIAutomationProvider
        #region ComboDropDownControlUIAProviderStub

        protected internal class ComboDropDownControlUIAProviderStub : UltraGridBase.UltraGridUIAProviderStub
        {
            private ComboDropDownControl comboDropDownControl;

            public ComboDropDownControlUIAProviderStub(ComboDropDownControl comboDropDownControl)
                : base(comboDropDownControl.combo, comboDropDownControl)
            {
                this.comboDropDownControl = comboDropDownControl;
            }

            protected override Control GetMarshallingControl()
            {
                return this.comboDropDownControl;
            }
        }
        #endregion //ComboDropDownControlUIAProviderStub

        #region CreateSubclasser
        private void CreateSubclasser()
        {
            // In partial trust apps, you'll get an exception when subclassing because
            // the call is done within your control's stack.
            try
            {
                System.Security.Permissions.SecurityPermission permission = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);

                if (Utilities.CanAssert)
                    permission.Assert();

                this.CreateSubclasserUnsafe();
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        // Kept apart from CreateSubclasser since what we create here calls into unmanaged code.
        private void CreateSubclasserUnsafe()
        {
            this.nativeWindow = new Infragistics.Win.UIAutomation.UiaProviderControlNativeWindow(this);
        }
        #endregion //CreateSubclasser

        #region OnHandleCreated
        protected override void OnHandleCreated(EventArgs e)
        {
            // We want to create the subclasser to move the WndProc from the derived to the base first.
            // This is done so that the derived WndProc is hit before the base's WndProc in the hopes
            // that anything handled in the derived is parsed out before anything in the base is processed.
            if ( !this.RecreatingHandle )
                this.CreateSubclasser();

            base.OnHandleCreated(e);
        }
        #endregion //OnHandleCreated    


    }
	
    


	/// <summary>
	/// Combo Key Action Mapping
	/// </summary>
	public class ComboKeyActionMapping : KeyActionMappingBase
	{	
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="actionCode"></param>
        /// <param name="stateDisallowed"></param>
        /// <param name="stateRequired"></param>
        /// <param name="specialKeysDisallowed"></param>
        /// <param name="specialKeysRequired"></param>
        public ComboKeyActionMapping(Keys keyCode
            , UltraComboAction actionCode
            , UltraComboState stateDisallowed
            , UltraComboState stateRequired
            , SpecialKeys specialKeysDisallowed
            , SpecialKeys specialKeysRequired) : base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired ) 
		{
        }

        /// <summary>
        /// Gets or sets the ActionCode for this mapping.
        /// </summary>
		public UltraComboAction ActionCode
		{
			get
			{
				return (UltraComboAction)base.ActionCode;
			}
			set 
			{
				// Values not defined in UltraComboAction are rejected before they reach the base
				// mapping.
				if ( !Enum.IsDefined(typeof(UltraComboAction), value))
					throw new ArgumentException(SR.GetString("LE_ArgumentException_120"));

				base.ActionCode = value;
			}
		}

        /// <summary>
        /// Gets or sets the combination of UltraComboState flags that, if present at the time the user presses the mapped key, will prevent execution of the action associated with the mapping.
        /// </summary>
		public UltraComboState StateDisallowed
		{
			get
			{
				return (UltraComboState)base.StateDisallowed;
			}
			set 
			{ 
				base.StateDisallowed = (int)value;
			}
		}

        /// <summary>
        /// Gets or sets the combination of UltraComboState flags that must be present at the time the user presses the mapped key in order for the action assigned to this mapping to occur.
        /// </summary>
		public UltraComboState StateRequired
		{
			get
			{
				return (UltraComboState)base.StateRequired;
			}
			set 
			{ 
				base.StateRequired = (int)value;
			}
		}
	}
}
