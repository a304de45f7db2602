#region Using directives
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using Infragistics.Shared;
#endregion
namespace Infragistics.Win
{
    /// <summary>
    /// A customizable collection class used to store <see cref="Infragistics.Win.ValueListItem"/> objects in a ValueListItem.
    /// </summary>
    [ListBindable(false)]
    [Serializable]
    public class ValueListItemsCollection : SubObjectsCollectionBase, System.Runtime.Serialization.ISerializable, IList
	{
		#region Private Members
		
		// Flag to keep track of whether the collection has been sorted.
		// It gets dirtied when some event happens that should cause the items
		// to get resorted.
		//
		private bool alreadySorted = false;

		/// <summary>
		/// Owning list; null until InitValueList supplies one. Bound, sort, selection and drop-down
		/// checks all read through it.
		/// </summary>
		private ValueList valueList;

		/// <summary>
		/// Backs IsReadOnly. Add, Insert, Remove and Clear throw while it is set.
		/// </summary>
		private bool internalReadOnly = false;

		/// <summary>
		/// Minimum starting capacity. Deserialization can raise it from the saved "Count" entry,
		/// but never lowers it below 10.
		/// </summary>
		private int initialCapacity = 10;

		// Null DataValue count related optimization.
		// Used in GetItemFromDataValue method.
		//
		private int nullDataValueItemCount  = 0;
		/// <summary>
		/// Starts one above lastNullDataValueItemCountVersion, so the two versions differ and the
		/// first read of NullDataValueItemCount always counts the items.
		/// </summary>
		private int nullDataValueItemCountVersion = int.MinValue + 1;
		/// <summary>
		/// Version at which nullDataValueItemCount was last counted. The cached count is used only
		/// while this equals nullDataValueItemCountVersion.
		/// </summary>
		private int lastNullDataValueItemCountVersion = int.MinValue;

		// Last failed partial match to optimize a certain case.
		//
		private string lastFailedPartialMatch = null;

		// Last failed full match to optimize a certain case.
		private string lastFailedFullMatch = null;

		// Keeps track of unsorted items in valuelist internally for rebinding purposes.
		//
		private System.Collections.Generic.List<ValueListItem> unsortedItems = null;        

		/// <summary>
		/// The cached failed partial match is used only while this equals the owning list's
		/// ContentsVersion. Any contents change invalidates it.
		/// </summary>
		private int lastFailedPartialMatchVersion = int.MinValue;
		/// <summary>
		/// Same rule as the partial version, applied to lastFailedFullMatch.
		/// </summary>
		private int lastFailedFullMatchVersion = int.MinValue;

		// CheckedItems collection which holds the ValueListItems that are checked.
		//
		private CheckedValueListItemsCollection checkedItems = null;

        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Items are created with their ValueList set, so the list is handed in at construction. It
        /// may be null until InitValueList is called.
        /// </summary>
        internal ValueListItemsCollection( ValueList valueList )
		{
			this.valueList = valueList;
		}
		#endregion // Constructor 

		#region Methods

		#region DirtySortFlag
		/// <summary>
		/// Forces the next indexer, IndexOf or SortItems call to sort again when the list is
		/// sorted.
		/// </summary>
		internal void DirtySortFlag( )
		{
			this.alreadySorted = false;
		}
		#endregion // DirtySortFlag

		#region Add
		[EditorBrowsable( EditorBrowsableState.Never )]
		int IList.Add( object value )
		{
            return this.AddValueListItemHelper( value, true );
		}

        /// <summary>
        /// Shared path for IList.Add and AddRange. When notify is false, the caller sends one
        /// change notice for the whole batch.
        /// </summary>
        private int AddValueListItemHelper( object value, bool notify )
		{
			// Items come from the data source while bound, so manual adds are refused.
			if ( null != this.valueList && this.valueList.IsBound )
				throw new InvalidOperationException( SR.GetString("LD_ValueListItemsCollection_Add_NotWhenBound") );

			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_173"));

			if ( null == value )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_122") );

			// Check to see if it is a valuelistitem
			ValueListItem item = value as ValueListItem;
			if ( null == item )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_135",value.GetType().Name) );
				
			// An item can belong to only one collection. Adding it again to its own collection is
			// allowed.
			ValueListItemsCollection itemCollection = item.ValueListItemsCollection;
			if ( null != itemCollection && itemCollection != this )
			{
				throw new Exception( SR.GetString("ValueListItemsCollection_Exception_CannotAddItemFromDifferentCollection") );
			}

            // A new item can break the current order, so the next access must sort again.
            this.DirtySortFlag();

			item.InitValueList( this.valueList );

			// Bumping the version makes the next NullDataValueItemCount read count the items
			// again, rather than adjusting the count in place.
			if ( null == item.DataValue || DBNull.Value == item.DataValue )
				this.BumpNullDataValueItemCount( );

			// Register for the SubObject PropChange notifications
			//
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			// The display text default is applied after InternalAdd because the generated value
			// uses the returned position.
			int retVal = this.InternalAdd( item );

			// If the datavalue is null, set it to the index.
			// 
			if ( null == item.DataValue && null == item.DisplayText )
				item.DataValue = "ValueListItem" + retVal.ToString();

            if (notify)
            {
                // Notify the change which will be forwarded to the control
                //				
                this.NotifyPropChange(ValueListPropIds.Add);

                // Create an event args that contains the item and fire OnListChanged.
                //
                ValueListChangedEventArgs valueListChangedArgs =
                    new ValueListChangedEventArgs(ValueListChangeType.ItemAdded, item);
                // The prop-change notice goes first, then the list-changed event.
                valueList.OnListChanged(valueListChangedArgs);
                
            }
			// Return the index of the added item.
			return retVal;
		}
		#endregion // Add

		#region Constructor

		/// <summary>
		/// Protected constructor for serialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ValueListItemsCollection( SerializationInfo info, StreamingContext context )
		{
			// Loop through all the entries that were serialized for this
			// instance and add them to the list of items
			// 
			SerializationInfoEnumerator e = info.GetEnumerator( );

			// Items are recognized by their entry type, not their name. Other entries are matched
			// by name: "Count" and the tag.
			while( e.MoveNext( ) )
			{
				SerializationEntry entry = e.Current;

				// If the object type of the current serialized entry is a ValueListItem, then
				// we know it should be added to the collection of items
				//
				if ( entry.ObjectType == typeof( Infragistics.Win.ValueListItem ) ||
					entry.ObjectType.IsSubclassOf( typeof( Infragistics.Win.ValueListItem ) ) )
				{
					// Entries whose type derives from ValueListItem are read back as
					// ValueListItem.
					Infragistics.Win.ValueListItem valueListItem = (Infragistics.Win.ValueListItem) Utils.DeserializeProperty( entry, typeof( Infragistics.Win.ValueListItem ), null );

					if ( null != valueListItem )
					{
						// InternalAdd bypasses the bound, null and ownership checks. Items are
						// joined to a list later through InitValueList.
						this.InternalAdd( valueListItem );
						// Set the AlreadySorted flag to true so when we deserialize a
						// valuelist it doesn't get sorted automatically.
						//
						this.alreadySorted = true;
					}
				}
					// Next check to see if the name is "Count".  This would have
					// been set during the serialize and indicates the capacity the list
					// should initially be set to
					//
				else if ( entry.Name == "Count" )
				{
					// Only grows the capacity. A saved Count of 3 keeps 10, and a saved Count of
					// 50 gives 50.
					this.initialCapacity = Math.Max( this.initialCapacity,
						(int) Utils.DeserializeProperty( entry, typeof( Int32 ), this.initialCapacity ) );
				}

				else if ( entry.Name == TagSerializationName )
				{
					this.DeserializeTag( entry );
				}
			}
		}
		#endregion // Constructor

        #region GetObjectData

        /// <summary>
        /// Writing serialization data requires the serialization formatter permission from the
        /// immediate caller.
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Add a value for the Count. This will be used when
			// the list is deserialized so space can be allocated to hold
			// all the items that will be added to the list.  This will
			// prevent the collection from having to resize itself everytime
			// an item is added to the list
			// 
			Utils.SerializeProperty( info, "Count", this.Count );

			// Each item is stored under its position as text ("0", "1", ...). The reading
			// constructor ignores these names and adds items in enumeration order.
			int i = 0;
            int count = this.Count;
			for ( i = 0; i < count; i++ )
			{
				// The indexer sorts first, so items are saved in sorted order when the list is
				// sorted.
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );
			}

			this.SerializeTag( info );

			// Lets derived classes add their own entries after the items and tag.
			this.GetObjectData( info, context );
		}
		#endregion // GetObjectData
        
        #region Contains
        /// <summary>
        /// Determines if a <see cref="ValueListItem"/> is contained in the ValueListItems collecton.
        /// </summary>
        /// <param name="item">The <see cref="Infragistics.Win.ValueListItem"/> whose presence on the collection is being searched for.</param>
        /// <returns><b>True</b> is the <see cref="Infragistics.Win.ValueListItem"/> is contained in the collection, otherwise <b>False</b></returns>
        public bool Contains( ValueListItem item )
		{
			return base.Contains( item );
		}

		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}
        #endregion // Contains    
    
		#region Add
        /// <summary>
        /// Adds a <see cref="ValueListItem"/> instance to the ValueListItems collecton.
        /// </summary>
        /// <param name="item"><see cref="ValueListItem"/> to be added</param>
		public int Add( ValueListItem item )
		{
			return ( ( IList ) this ).Add( item );
		}
		#endregion // Add

		#region Insert
		/// <summary>
		/// Inserts a <see cref="ValueListItem"/> instance before the given index.
		/// </summary>
		/// <param name="index">Destination index</param>
		/// <param name="item"><see cref="ValueListItem"/> to be inserted</param>
		public void Insert( int index, ValueListItem item )
		{
			( ( IList ) this ).Insert( index, item );
		}

		/// <summary>
		/// Same checks and order as AddValueListItemHelper. The generated DataValue here uses the
		/// requested index, which can differ from the item's final position.
		/// </summary>
		void IList.Insert( int index, object value )
		{
			if ( null != this.valueList && this.valueList.IsBound )
				throw new InvalidOperationException( SR.GetString("LD_ValueListItemsCollection_Insert_NotWhenBound") );

			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_123"));

			// Validate the value
			//
			if ( value == null )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_173") );

			// Check to see if it is a valuelistitem
			//
			ValueListItem item = value as ValueListItem;

			// Only ValueListItem instances can be stored. Any other type is rejected with its type
			// name in the message.
			if ( null == item )
				throw new ArgumentException( SR.GetString("LER_ArgumentException_137",value.GetType().Name) );

			// Dirty the sort flag at times like when an item gets added or value
			// of an item changes.
			//
            this.DirtySortFlag();

			// Initialize the valuelist on the item.
			//
			item.InitValueList( this.valueList );

			// Counted before the default DataValue below is assigned, so an item that gets
			// "ValueListItem" + index still bumps the version. The recount then finds it non-null.
			if ( null == item.DataValue || DBNull.Value == item.DataValue )
				this.BumpNullDataValueItemCount( );

			// Register for the SubObject PropChange notifications
			//
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			
			// If the datavalue is null, set it to the index.
			// 
			if ( null == item.DataValue )
				item.DataValue = "ValueListItem" + index;

			// The index is not range-checked here and is passed as given to InternalInsert.
			this.InternalInsert( index, item );			

			// Notify the change which will be forwarded to the control
			//				
			this.NotifyPropChange(ValueListPropIds.Add);

			// Create an event args that contains the item and fire OnListChanged.
			//
			ValueListChangedEventArgs valueListChangedArgs =
				new ValueListChangedEventArgs(ValueListChangeType.ItemAdded, item);
			valueList.OnListChanged(valueListChangedArgs);
		}
		#endregion // Insert
        
        #region InitializeFrom
        
        /// <summary>
        /// Rebuilds this collection from copies of the source's items. The copies are added without
        /// change events, and the source's sorted state is carried over.
        /// </summary>
        internal void InitializeFrom( ValueListItemsCollection itemsSource )
		{
			this.Clear( );

            int i;
            int count = itemsSource.Count;

			for ( i = 0; i < count; i++ )
			{
				// New items are created against this collection's list, not the source's.
				ValueListItem item = new ValueListItem( valueList );
				item.InitializeFrom( itemsSource[ i ] );

				// This overload skips the null-value bookkeeping and notifications of the public
				// add paths.
				this.AddValueListItemHelper( item );
			}

			// Carried over after the adds so the copy does not sort again when the source was
			// already in order.
			this.alreadySorted = itemsSource.alreadySorted;

			// Only copy the tag value when it should be serialized.
			// 
			if ( itemsSource.ShouldSerializeTag( ) )
				this.tagValue = itemsSource.Tag;
		}

		/// <summary>
		/// Minimal add used when copying. It hooks change notifications and appends, and nothing
		/// more.
		/// </summary>
		private int AddValueListItemHelper( ValueListItem valueListItem )
		{
			if ( null != this.valueList && this.valueList.IsBound )
				throw new InvalidOperationException( SR.GetString("LD_ValueListItemsCollection_Add_NotWhenBound") );

			// Register for the SubObject PropChange notifications
			//
			valueListItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int retVal = this.InternalAdd( valueListItem );

			return retVal;
		}
		#endregion // InitializeFrom

		#region IsFixedSize
		/// <summary>
		/// Returns <b>False</b>
		/// </summary>
		/// 
		
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}
		#endregion // IsFixedSize

		#region Remove

		/// <summary>
		/// Removes the given item from the collection.
		/// </summary>
		/// <param name="value">The <see cref="ValueListItem"/> to remove.</param>
		public void Remove( object value )
		{
			// Validate the value
			//
			if ( null == value )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_124") );
			
			// Verify the value to see if it is a valuelistitem
			//
			ValueListItem item = value as ValueListItem;

			if ( null == item )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_125",value.GetType().Name) );

			this.Remove( item );
		}
		#endregion // Remove
        
		#region RemoveAt

		/// <summary>
		/// Removes the <see cref="ValueListItem"/> at the given index.
		/// </summary>
		/// <param name="index">Index of the item to remove.</param>
		public void RemoveAt( int index )
		{
			// Validate the index
			//
			if ( index >= this.Count || index < 0 )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_126") );

			// Get the valuelistitem at the index.
			//
			ValueListItem valueListItem = this[ index ];

			this.Remove( valueListItem );
		}
		#endregion // RemoveAt
        
		#region InitValueList

		/// <summary>
		/// Attaching to a list for the first time also hooks item change notifications.
		/// Re-attaching only updates each item's list, so handlers are not added twice.
		/// </summary>
		internal void InitValueList( ValueList valuelist )
		{
			// Register for SubObjectPropChanged only when the valuelist is
			// being initialized for the first time.
			//
			bool doRegister = null == this.valueList;
			this.valueList = valuelist;

            int i;
            int count = this.Count;
			for ( i = 0; i < count; i++ )
			{
				// Goes through the indexer, which can sort the items during this loop.
				this[ i ].InitValueList( this.valueList );

				if ( doRegister )
					this[i].SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		#endregion // InitValueList

        #region Item
        /// <summary>
        /// Items are replaced only by Remove and Insert. Setting through the indexer always throws.
        /// </summary>
        object IList.this[ int index ]
		{
			get
			{
				return this.GetItem( index );
			}

			set
			{
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_127") );
			}
		}
		#endregion // Item

        #region FindFirstPicture
     
        /// <summary>
        /// Returns the first item, in sorted order, whose appearance has an image, or null if none
        /// does.
        /// </summary>
        internal ValueListItem FindFirstPicture( )
		{
			ValueListItem item = null;

            int i;
            int count = this.Count;
			for ( i = 0; i < count; i++ )
			{
				item = this[i];

				// HasAppearance is checked first, so no appearance object is created just to look
				// for an image.
				if ( item != null && item.HasAppearance )
				{
					AppearanceBase appear = item.Appearance;

					if ( appear != null )
					{
						Image image = appear.Image as Image; 

						if ( image != null )
							return item;
					}
				}
			}

			return null;
		}
		#endregion

        #region OnDispose
  
        /// <summary>
        /// Unhooks and disposes every item before clearing. The base dispose runs next, and the
        /// checked-items collection is disposed last.
        /// </summary>
        protected override void OnDispose()
		{
			// The enumerator is disposed in finally even if an item's Dispose throws.
			ValueListItemEnumerator enumerator = this.GetEnumerator( );
			try
			{
				while ( enumerator.MoveNext( ) )
				{
					ValueListItem item = enumerator.Current;

					item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					item.Dispose();
				}
			}
			finally
			{
				IDisposable disposableEnumerator = enumerator;

				if ( null != disposableEnumerator )
					disposableEnumerator.Dispose();
			}

			this.InternalClear( );

			base.OnDispose( );

			if ( null != this.checkedItems )
			{
				this.checkedItems.Dispose( );
				this.checkedItems = null;
			}
		}
		#endregion // OnDispose

        #region IsReadOnly
        /// <summary>
        /// Indicates whether the collection is read-only.
        /// </summary>
        public override bool IsReadOnly
		{
			get
			{
				return this.internalReadOnly;
			}
		}
		#endregion // IsReadOnly

		#region this[i]
		/// <summary>
		/// Returns a <see cref="ValueListItem"/> at the given index
		/// </summary>
		public ValueListItem this[int index]
		{
			get
			{
				// Reading by index sorts lazily. Every positional read sees sorted order when the
				// list is sorted.
				this.SortItems( );

				return ( ValueListItem )base.GetItem( index );
			}
		}
		#endregion // this[i]

        #region CopyTo
        /// <summary>
        /// Copies <see cref="ValueListItem"/> objects from the collection, starting at the specified index.
        /// </summary>
        /// <param name="array">The <see cref="ValueListItem"/> Array that receives the data</param>
        /// <param name="arrayIndex">The index in the array at which to start copying.</param>
        public void CopyTo( ValueListItem[] array, int arrayIndex )
		{
			base.CopyTo( array, arrayIndex );
		}
		#endregion CopyTo

		#region GetItemFromDisplayTextOnly
		/// <summary>
		/// Finds the first item whose text matches under the list's format and matching mode. On
		/// success lastValueListIndex receives the position; on failure it is set to -1.
		/// </summary>
		internal ValueListItem GetItemFromDisplayTextOnly( ref int lastValueListIndex, string displayText )
		{
			// If the same text already failed against unchanged contents, the search is skipped.
			if ( null != this.lastFailedFullMatch && this.lastFailedFullMatchVersion == this.ValueList.ContentsVersion && 
				displayText == this.lastFailedFullMatch )
			{
				lastValueListIndex = -1;
				return null;
			}

			// Cleared before searching, so a stale entry never survives a successful match.
			this.lastFailedFullMatch = null;

			string formatString = this.valueList == null ? null : this.valueList.FormatString;
			IFormatProvider formatProvider = this.valueList == null ? null : this.valueList.FormatProvider;
			// Without a list, the matching mode falls back to its enum default.
			ValueListItemMatchingMode matchingMode = this.valueList == null ? default( ValueListItemMatchingMode ) : this.valueList.ItemMatchingModeResolved;

			ValueListItem item;
            
            // Optimization: check the last matched index first.
            //
            if ( lastValueListIndex > 0 && lastValueListIndex < this.Count )
            {
                item = this[ lastValueListIndex ];

                // ValueList.DoesTextMatch is aware of the valuelist so member dependencies
                // such as FormatString are resolved.
                //
                if ( Win.ValueList.DoesTextMatch( displayText, formatString, formatProvider, item, matchingMode ) )
                    return item;
            }

			// Count is read on each pass because the indexer may sort, although sorting does not
			// change the count.
			for ( int i = 0; i < this.Count; i++ )
			{
				item = this[ i ];

				if ( Win.ValueList.DoesTextMatch( displayText, formatString, formatProvider, item, matchingMode ) )
				{
					lastValueListIndex = i;
					return item;
				}
			}
            
			// Empty text is never cached as a failure, so it is always searched again.
			if ( null != displayText && displayText.Length == 0 )
				this.lastFailedFullMatch = null;
			else
				this.lastFailedFullMatch = displayText;

			this.lastFailedFullMatchVersion = this.ValueList.ContentsVersion;
			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDisplayTextOnly

		#region GetItemFromDataValue
		/// <summary>
		/// Finds the first item whose DataValue matches. Null and DBNull return early when no item
		/// has a null value.
		/// </summary>
		internal ValueListItem GetItemFromDataValue( ref int lastValueListIndex, object dataValue )
		{
			// We need to special case null values because valuelist items can contain null data values.
			// Rows with null cell value's will not have a corresponding item in the valuelist.
			//
			if ( 0 == this.NullDataValueItemCount )
			{
				// Also check for DBNull because this method is called from valuelist
				// with AsPassedIn datavalue.
				//
				if ( DBNull.Value == dataValue || null == dataValue )
				{
					lastValueListIndex = -1;
					return null;	
				}
			}

            ValueListItem item;
            
            // The hint must be above 0 and in range. A hit returns without updating
            // lastValueListIndex, which already holds that index.
            if ( lastValueListIndex > 0 && lastValueListIndex < this.Count )
            {
                item = this[ lastValueListIndex ];

                if ( item.DoesDataValueMatch( dataValue ) )
                    return item;
            }

			for ( int i = 0; i < this.Count; i++ )
			{
                item = this[i];

                if ( item.DoesDataValueMatch( dataValue ) )
				{
					lastValueListIndex = i;
					return item;
				}
			}

			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDataValue

        #region InitialCapacity
        protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}
		#endregion // InitialCapacity

        #region All
   
		/// <summary>
		/// Returns an array of all the <see cref="ValueListItem"/> objects in the collection.
		/// </summary>
        public override object[] All
		{
			get
			{
				return base.All;
			}

			set
			{
				throw new NotSupportedException( );
			}
		}
		#endregion // All

        #region OnSubObjectPropChanged
        /// <summary>
        /// Called when a property on a SubObject has been changed
        /// </summary>
        /// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( ValueListPropIds.ValueListItem, propChange );
		}
		#endregion // OnSubObjectPropChanged

        #region OnRemoveItem
  
        // Handles the removal of ValueListItem from the valueList.
        //
		protected virtual void OnRemoveItem( ValueListItem item, bool isInternal, bool isInDestructor, bool fInClear )
		{
			if ( ! isInDestructor )
			{
				// Clear the valuelist obj bag versions
				//
				if ( null != item && null != item.ValueList && item.HasAppearance && null != item.Appearance.Image )
					item.ValueList.recalcItemHasImages = true;

				// Notify the change which will be forwarded to the control
				//				
				this.NotifyPropChange(ValueListPropIds.Remove);
			}
		}
		#endregion // OnRemoveItem  

		#region CreateItem
		private ValueListItem CreateItem( )
		{
			return new ValueListItem( this.valueList );
		}
		#endregion // CreateItem

		#region Add

		/// <summary>
		/// Adds a new <see cref="ValueListItem"/> with the given data value and display string.
		/// </summary>
		/// <param name="dataValue">Data value to be associated with the new item. This can be obtained programmatically and user won't see it.</param>
		/// <param name="displayText">Text to be displayed to the user.</param>
		public ValueListItem Add( object dataValue, string displayText )
		{
			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_173"));

			// An index of -1 appends the item.
			return this.Insert( -1, dataValue, displayText );
		}

		/// <summary>
		/// Adds the given item to the list. If the given item is not a <see cref="ValueListItem"/>, then a new ValueListItem is created with the DataValue property set to the given dataValue parameter.
		/// </summary>
		/// <param name="dataValue">If this is a <see cref="ValueListItem"/>, then it's added to the list. Otherwise a new ValueListItem is created.</param>
		/// <returns>The item added to the list.</returns>
		public ValueListItem Add( object dataValue )
		{
			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_174"));

			ValueListItem valueListItem;

			// An item passed as the value is added as is, not wrapped in a new item.
			if ( null != dataValue && dataValue is ValueListItem )
			{
				valueListItem = (ValueListItem)dataValue;

				this.Add( valueListItem );

				return valueListItem;
			}

			// Use the valuelist's format settings when converting the data value to text.
			// 
			string displayText = null;
			// Text uses the list's FormatString and FormatProvider when there is a list. Otherwise
			// the value is plainly converted to a string.
			if ( null != this.valueList ) 
				displayText = Utils.ConvertToString( dataValue, valueList.FormatString, valueList.FormatProvider );
			else
				displayText = (string)Utils.ConvertValue( dataValue, typeof( string ), true );

			return this.Insert( -1, dataValue, displayText );
		}
		#endregion // Add

		#region Insert
		/// <summary>
		/// Inserts a new <see cref="ValueListItem"/> with the given data value and display string at the given index.
		/// </summary>
		/// <param name="index">Index at which to insert. Specify a value of -1 to insert at the end.</param>
		/// <param name="dataValue">Data value to be associated with the new item. This can be obtained programmatically and user won't see it.</param>
		/// <param name="displayText">Text to be displayed to the user.</param>
		public ValueListItem Insert( int index, object dataValue, string displayText )
		{
			if ( null != this.valueList && this.valueList.IsBound )
				throw new InvalidOperationException( SR.GetString("LD_ValueListItemsCollection_Insert_NotWhenBound") );

			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_123"));

			// Any negative index appends, not just -1.
			if ( index < 0 )
				index = this.Count;

			if ( null == dataValue || DBNull.Value == dataValue )
				this.BumpNullDataValueItemCount( );

			// The item is created and inserted before its DataValue is set. It is in the
			// collection when the value assignment raises its change notifications.
			ValueListItem item = this.CreateItem( );

			this.InternalInsert( index, item );

			item.DataValue = dataValue;
			// A null text leaves the item's text unset, so its display presumably falls back to
			// the data value.
			if ( null != displayText )
				item.DisplayText = displayText;
            
			this.alreadySorted = false;

			// Notify the change which will be forwarded to the control
			//				
			this.NotifyPropChange(ValueListPropIds.Add);

			// Create an event args that contains the item and fire OnListChanged.
			//
			ValueListChangedEventArgs valueListChangedArgs =
				new ValueListChangedEventArgs(ValueListChangeType.ItemAdded, item);
			valueList.OnListChanged(valueListChangedArgs);

			// Register for the SubObject PropChange notifications
			//
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;



			return item;
		}
		#endregion // Insert

		#region Remove
		/// <summary>
		/// Removes the <see cref="ValueListItem"/> at the given index.
		/// </summary>
		/// <param name="index">Index of the item to remove.</param>
		public void Remove( int index )
		{
			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_174"));

			// Index 'this[index]' sorts first, so the index refers to sorted order.
			this.Remove( this[index] );
		}

		/// <summary>
		/// Removes the given valueListItem
		/// </summary>
		/// <param name="valueListItem">The <see cref="ValueListItem"/> object to remove.</param>
		public void Remove( ValueListItem valueListItem )
		{
			if ( null != this.valueList && this.valueList.IsBound )
				throw new InvalidOperationException( SR.GetString("LD_ValueListItemsCollection_Remove_NotWhenBound") );
			
			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_175"));

			if ( null == valueListItem )
				throw new ArgumentNullException( "valueListItem" );

			// Remember the new adjusted selected index so when we set it after the removal
			// we don't have to do all the expensive tracking.
			//
			int oldIndex = -2;
			ValueListItem currentSelItem = this.valueList.SelectedItem;
			if ( null != currentSelItem && currentSelItem == valueListItem )
				this.valueList.SelectedIndex = -1;
			else if ( this.IndexOf( valueListItem ) <  this.valueList.SelectedIndex )
			{
				// Removing an item before the selection shifts it down one. For example, a
				// selection at 5 becomes 4 when an item at 2 is removed.
				oldIndex = this.valueList.SelectedIndex - 1;
			}

			valueListItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			// The item is detached from the list before removal, so it no longer refers to it.
			valueListItem.InitValueList( null );
			this.InternalRemove( valueListItem );

			// Set the selected index after the removal.
			//
			// ----------------------------------------------------------------------------------
			if ( -2 != oldIndex )
				this.valueList.SelectedIndex = oldIndex;

			// Close the dropdown if Count reaches 0.
			//
			if ( 0 == this.Count )
			{
				IValueList ivl = this.valueList;
				if ( null != ivl && ivl.IsDroppedDown )
					ivl.CloseUp( );
			}
			// ----------------------------------------------------------------------------------

			// If the item being removed is the currently selected item, then reset
			// the current selection.
			//
			if ( null != valueListItem && null != this.valueList && 
				this.valueList.SelectedItem == valueListItem )
				this.valueList.SelectedIndex = -1;

			// Forces the drop-down to reload from the changed items.
			if ( null != this.valueList.DropDown )
			{
				this.valueList.forceLoadCombo = true;
				this.valueList.ReSyncContents( );
			}

			// Bump null data value item count if we are removing an item whose
			// data value is null.
			//
			if ( this.NullDataValueItemCount > 0 && null == valueListItem.DataValue )
				this.BumpNullDataValueItemCount( );

			// Notify the change which will be forwarded to the control
			//				
			this.NotifyPropChange(ValueListPropIds.Remove);

			// Create an event args that contains the item and fire OnListChanged.
			//
			ValueListChangedEventArgs valueListChangedArgs =
				new ValueListChangedEventArgs(ValueListChangeType.ItemRemoved, valueListItem);
			valueList.OnListChanged(valueListChangedArgs);
		}
		#endregion // Remove

		#region Clear
		/// <summary>
		/// Removes all <see cref="ValueListItem"/>s from the associated valueList.
		/// </summary>
		public void Clear( )
		{
			// If the valuelist is readonly, throw a readonly exception
			// 
			if ( this.IsReadOnly )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_175"));

			ValueListItemEnumerator enumerator = this.GetEnumerator( );
			try
			{
				while ( enumerator.MoveNext( ) )
				{
					ValueListItem item = enumerator.Current;

					item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					item.InitValueList( null );
				}
			}
			finally
			{
				IDisposable disposableEnumerator = enumerator;

				if ( null != disposableEnumerator )
					disposableEnumerator.Dispose();
			}

			this.InternalClear( );

			// Close the dropdown since there are no items.
			//
			if ( null != this.valueList )
			{
				IValueList ivl = this.valueList;
				if ( null != ivl && ivl.IsDroppedDown )
					ivl.CloseUp( );
				
				// No items. Set selected index to -1.
				//
				this.valueList.SelectedIndex = -1;
			}

			// HasDropDown is read through valueList without a null check, so Clear expects a list
			// to be set.
			if ( this.valueList.HasDropDown )
			{
				this.valueList.forceLoadCombo = true;
				this.valueList.ReSyncContents( );
			}

			// Bump null data value item count after clearing.
			//
			this.BumpNullDataValueItemCount( );

			// Notify the change which will be forwarded to the control
			//				
			this.NotifyPropChange(ValueListPropIds.Clear);

			// Create an event args and fire OnListChanged.
			//
			ValueListChangedEventArgs valueListChangedArgs =
				new ValueListChangedEventArgs(ValueListChangeType.ListCleared, null);
			valueList.OnListChanged(valueListChangedArgs);
		}
		#endregion // Clear

		#region InitAppearanceHolders
		
		internal void InitAppearanceHolders( )
		{
			int i;
            int count = this.Count;
			for ( i = 0; i < count; i++ )
			{
				this[i].InitAppearanceHolders( );
			}
		}
		#endregion // InitAppearanceHolders

		#region GetEnumerator
		/// <summary>
		/// Return an enumerator for the ValueListItem instances in the collection
		/// </summary>
		/// <returns></returns>
		public ValueListItemEnumerator GetEnumerator()
		{
			return new ValueListItemEnumerator( this ); 
		}
		#endregion // GetEnumerator

		#region IndexOf
		/// <summary>
		/// Returns the index of the given item
		/// </summary>
		/// <param name="valueListItem">The object whose index is required.</param>
		/// <returns>The index of the given object in the collection.</returns>
		public int IndexOf( object valueListItem )
		{
			// Sorts first so both searches see the current order.
			this.SortItems( );

			// If the valuelist is sorted then use the binary search. Otherwise
			// revert to the base List's linear search.
			//
			if ( this.valueList.IsSorted )
			{
				// Comparer equality means equal text or value, not the same object. Two items with
				// equal text compare as 0.
				int index = this.List.BinarySearch( valueListItem, new ValueListItemsCollection.ValueListComparer( this.valueList, false, false ) );
			
				// The binary search doesn't check for object reference equality, so perform
				// a linear search when the found item is not the same object.
				if ( index >= 0 && this[ index ] == valueListItem )
					return index;
			}

			return base.IndexOf( valueListItem );
		}

		/// <summary>
		/// Returns the index of the given item
		/// </summary>
		/// <param name="valueListItem">The object whose index is required.</param>
		/// <returns>The index of the given object in the collection.</returns>
		public int IndexOf( ValueListItem valueListItem )
		{
			// Always a linear search, unlike the object overload.
			this.SortItems( );

			return base.IndexOf( valueListItem );
		}
		#endregion // IndexOf

		#region OnAddItem
		internal void OnAddItem( ValueListItem item, int index, object context )
		{
			// Clear the valuelist obj bag versions
			//
			if ( null != item && null != item.ValueList && item.HasAppearance && null != item.Appearance.Image )
			{
				item.ValueList.recalcItemHasImages = true;
			}

			// Notify the change which will be forwarded to the control
			//				
			this.NotifyPropChange(ValueListPropIds.Add);
		}
		#endregion // OnAddItem

		#region OnClear
		internal void OnClear( bool isInternal, bool isInDestructor )
		{
			// If not in destructor, then clear the valuelist obj bag versions and
			// also post a PropId.Clear.
			//
			if ( ! isInDestructor )
			{
				if ( null != this.valueList )
					this.valueList.recalcItemHasImages = true;

				// Notify the change which will be forwarded to the control
				//				
				this.NotifyPropChange(ValueListPropIds.Clear);
			}
		}
		#endregion // OnClear

		#region GetItemFromDisplayText
		// beginAtIndex indicates the index to begin the search at.
		//
		internal ValueListItem GetItemFromDisplayText( ref int lastValueListIndex, string displayText,
			int beginAtIndex, bool partial )
		{
			// A negative start is treated as 0. A start past the end returns null without touching
			// lastValueListIndex.
			if ( beginAtIndex < 0 )
				beginAtIndex = 0;
			if ( beginAtIndex >= this.Count )
				return null;

			// Some optimization. We can just ignore partial matches in the situation where 
			// we have a descprition and datavalue pair. We can trace this kind of situation by
			// checking to see if the partial match has failed. We will keep track of whether
			// any partial match operation failed by keeping a lastFailedPartialMatch which
			// is a string representing the failed partial match string.
			//
			// The reason we consider a matched string where the text in the incoming string
			// matches the given text upto the character where the string length being searched
			// for, is that the methods should behave intuitively. If there is an item in the
			// value list with "Black" and "Bl" is typed in and tab is pressed, then the
			// valuelist is expected to select the "Black" item. However if "Blac" is typed in,
			// then the text is expected to be completed and the text box to say "Blac".
			// Without this, the valuelist wouldn't allow typing "Blac" because it doesn't match
			// any of the item descriptions in the valuelist even though the string entered is
			// a prefix of one the item's description.
			if ( null != this.lastFailedPartialMatch && this.lastFailedPartialMatchVersion == this.ValueList.ContentsVersion && 
				displayText.StartsWith( this.lastFailedPartialMatch ) )
			{
				lastValueListIndex = -1;
				return null;
			}
			
			this.lastFailedPartialMatch = null;
            
            ValueListItem item;
            
            // Optimization: check the last matched index first.
            //
            if ( lastValueListIndex > 0 && lastValueListIndex >= beginAtIndex && lastValueListIndex < this.Count )
            {
                item = this[ lastValueListIndex ];

                if ( item.DoesTextMatch( displayText, partial ) )
                    return item;
            }

			for ( int i = beginAtIndex; i < this.Count; i++ )
			{
				item = this[i];

				if ( item.DoesTextMatch( displayText, partial ) )
				{
					lastValueListIndex = i;
					return item;
				}
			}

			// A failure is cached only for partial searches over the whole list. A search from a
			// later start proves nothing about earlier items.
			if ( partial && 0 == beginAtIndex )
			{
				if ( null != displayText && displayText.Length == 0 )
					this.lastFailedPartialMatch = null;
				else
					this.lastFailedPartialMatch = displayText;
			
				this.lastFailedPartialMatchVersion = this.ValueList.ContentsVersion;
			}

			lastValueListIndex = -1;
			return null;
		}
		#endregion // GetItemFromDisplayText

		#region SortItems
		// Sorts the items when the valuelist's IsSorted flag has been set.
		//
		internal void SortItems( )
		{
			if ( null == this.valueList )
				return;

			ValueListDisplayStyle vlacs = this.valueList.DisplayStyle;
			
			if ( this.alreadySorted || ! this.valueList.IsSorted || ValueListDisplayStyle.Picture == vlacs || this.Count < 2 )
				return;

			// When bound, restore the items from the unsorted list before sorting so the
			// information on the unsorted data source is not lost.
			//
			if ( null != this.valueList && this.valueList.IsBound )
			{
				// When bound, the unsorted copy is reloaded first, so each sort starts from the
				// data source's order.
				this.ClearInternal( );
				this.AddRangeInternal( this.UnsortedItems );
			}

			// Sort only if the IsSorted flag is set to true.
			//
			this.List.Sort( new ValueListItemsCollection.ValueListComparer( this.valueList, false, false ) );

			// No need to sort items anymore.
			//
			this.alreadySorted = true;

			// We need to bump the valuelist's contents version so that the autoformatted
			// columns get rebuilt.
			//
			if ( null != this.valueList )
				this.valueList.BumpContentsVersion( );
		}
		#endregion // SortItems

		internal bool InternalReadOnly
		{
			get
			{
				return this.internalReadOnly;
			}
			set
			{
				// Assignment has no side effects; setting the same value changes nothing.
				if ( value != this.internalReadOnly )
				{
					this.internalReadOnly = value;
				}
			}
		}

		/// <summary>
		/// Forces a recount if the count is stale.
		/// </summary>
		internal bool HasNullDataValues
		{
			get
			{
				return 0 != this.NullDataValueItemCount;
			}
		}

		#region GetObjectData
		/// <summary>
		/// Virtual method called to perform object specific serialization on derived types
		/// <seealso cref="SubObjectsCollectionBase.GetObjectData(SerializationInfo, StreamingContext)"/>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter=true)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}        
		#endregion // GetObjectData

		// AddRangeInternal and ClearInternal add bare minimum utility to the generic
		// AddRange and Clear functions. These are used to save the items in
		// ValueListItemsCollection so it can be used later when rebinding.
		#region AddRangeInteral

		internal void AddRangeInternal( System.Collections.Generic.List<ValueListItem> items )
		{
			// A null list is ignored rather than rejected.
			if ( null == items )
				return;

            this.List.AddRange( items );
			
			// Dirty the sort flag after adding the new items.
			//
			this.DirtySortFlag( );

            // Hook into the item property changed notifications. Since Add and Clear methods
            // check whether the collection is read-only, these methods are needed so they don't
            // complain on the unsortedItems collection when ValueList is bound.
            //
			int i;
            for ( i = 0; i < items.Count; i++ )
            {
                ValueListItem item = items[i];
                if ( null != item )
                {
                    item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    // Items are attached to the list after being appended, the same as the public
                    // add path.
                    item.InitValueList( this.ValueList );

                    object itemDataValue = item.DataValue;
                    if ( null == itemDataValue || itemDataValue == DBNull.Value )
                        this.BumpNullDataValueItemCount( );
                }
            }
		}
		#endregion // AddRangeInternal

		#region ClearInternal

		/// <summary>
		/// Detaches and drops every item without the read-only check, events or selection changes.
		/// </summary>
		internal void ClearInternal( )
		{
            int i;
			for ( i = 0; i < this.List.Count; i++ )
			{
				ValueListItem item = this.List[i] as ValueListItem;

                // Unregister from subobject prop changed before removing the item.
                //
                if ( null != item )
                {
                    item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    item.InitValueList( null );
                }
			}

			this.List.Clear( );

			// Dirty the sort flag.
			//
			this.DirtySortFlag( );

			// The item count changed, so the null-value count must be recounted.
			this.BumpNullDataValueItemCount( );
		}
		#endregion // ClearInternal

		#region RemoveInternal

		/// <summary>
		/// Removes without the bound, read-only or selection handling of Remove.
		/// </summary>
		internal void RemoveInternal( ValueListItem item )
		{
            // Null DataValue optimizations.
            //
            if ( null != item && null == item.DataValue )
                this.BumpNullDataValueItemCount( );

			this.List.Remove( item );
		}
		#endregion // RemoveInternal

		#region UnsortedItems
		// Keeps track of unsorted items in valuelist internally for rebinding purposes.
		//
		internal System.Collections.Generic.List<ValueListItem> UnsortedItems
		{
			get
			{
				// Created on first use and kept for the life of the collection.
				if ( null == this.unsortedItems )
					this.unsortedItems = new System.Collections.Generic.List<ValueListItem>();

				return this.unsortedItems;
			}
		}
		#endregion // UnsortedItems

		#region NullDataValueItemCount
		/// <summary>
		/// Always go through this property. The field alone may be stale.
		/// </summary>
		private int NullDataValueItemCount
		{
			get
			{
				this.VerifyNullDataValueItemCount( );

				return this.nullDataValueItemCount;
			}
		}

		/// <summary>
		/// Counts the null and DBNull values again only when the version changed since the last
		/// count. Otherwise the cached value stands.
		/// </summary>
		private void VerifyNullDataValueItemCount( )
		{
			if ( this.lastNullDataValueItemCountVersion == this.nullDataValueItemCountVersion )
				return;

			this.nullDataValueItemCount = 0;
			ValueListItemEnumerator enumerator = this.GetEnumerator( );
			try
			{
				while ( enumerator.MoveNext( ) )
				{
					ValueListItem item = enumerator.Current;

					object itemDataValue = item.DataValue;
					if ( null == itemDataValue || itemDataValue == DBNull.Value )
						this.nullDataValueItemCount++;
				}
			}
			finally
			{
				IDisposable disposableEnumerator = enumerator;

				if ( null != disposableEnumerator )
					disposableEnumerator.Dispose();
			}

			this.lastNullDataValueItemCountVersion = this.nullDataValueItemCountVersion;
		}

		/// <summary>
		/// Wraps to int.MinValue at the top instead of overflowing.
		/// </summary>
		private void BumpNullDataValueItemCount( )
		{
			if ( this.nullDataValueItemCountVersion < int.MaxValue )
				this.nullDataValueItemCountVersion++;
			else
				this.nullDataValueItemCountVersion = int.MinValue;
		}
		#endregion // NullDataValueItemCount

		#region ValueList
		/// <summary>
		/// Returns the <see cref="ValueList"/> object to which this collection belongs.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public Infragistics.Win.ValueList ValueList
		{
			get
			{
				return this.valueList;
			}
		}
		#endregion // ValueList

        #region AddRange

        /// <summary>
        /// Adds the given array of valuelistitems to the current ValueListItemsCollection.
        /// </summary>
        public void AddRange( ValueListItem[] valueListItems )
        {
            // A null array throws. A null element reaches the helper, which rejects it.
            if (null == valueListItems)
                throw new ArgumentNullException( "valueListItems" );

            int count = valueListItems.Length;

            for ( int i = 0; i < count; i++ )
            {
                ValueListItem valueListItem = valueListItems[i];

                // Each item is added without its own events. One AddRange notice and one
                // ItemsAdded event follow the loop.
                this.AddValueListItemHelper( valueListItem, false );
            }
            
            // Notify the change which will be forwarded to the control
            //				
            this.NotifyPropChange(ValueListPropIds.AddRange);

            // Create an event args and fire OnListChanged.
            //
            // The item should be null for ItemsAdded event
            ValueListChangedEventArgs valueListChangedArgs =
                new ValueListChangedEventArgs(ValueListChangeType.ItemsAdded, null);
            valueList.OnListChanged(valueListChangedArgs);
        }

        #endregion // AddRange

		/// <summary>
		/// Linear search from startIndex, without sorting first. The start is clamped into range.
		/// </summary>
		internal int IndexOf( ValueListItem item, int startIndex )
		{
			ArrayList list = this.List;
			// For an empty list Min gives -1 and the Max below raises it to 0, so the search
			// returns -1 instead of throwing.
			startIndex = Math.Min( startIndex, list.Count - 1 );
			startIndex = Math.Max( 0, startIndex );

			return list.IndexOf( item, startIndex );
		}

		#region ValueListComparer Class

		// Custom comparer that takes care of partial matches.
		//
		private class ValueListComparer : System.Collections.IComparer
		{
			#region Private Vars

			private bool partial;
			private bool caseSensitive;
			private ValueList valueList;

			#endregion // Private Vars

			internal ValueListComparer( ValueList valueList, bool caseSensitive, bool partial )
			{
				if ( null == valueList )
                    throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_128"), SR.GetString("LE_ArgumentNullException_129") );

				this.valueList = valueList;
				this.partial = partial;
				this.caseSensitive = caseSensitive;
			}

			/// <summary>
			/// Order: identical references are equal, null sorts lowest, DBNull is next, then
			/// values of the same comparable type, then converted values, then text.
			/// </summary>
			private static int Compare( object o1, object o2, bool caseSensitive, bool partial )
			{
				// Runs before the null checks, so two nulls compare equal.
				if ( o1 == o2 )
					return 0;
				else if ( null == o1 )
					return -1;
				else if ( null == o2 )
					return 1;
				else if ( o1 is System.DBNull && o2 is System.DBNull )
					return 0;
				else if ( o1 is System.DBNull )
					return -1;
				else if ( o2 is System.DBNull )
					return 1;
				else if ( o1.GetType() == o2.GetType() && o1 is IComparable )
					return ((IComparable)o1).CompareTo( o2 );
				else 
				{
					try 
					{
						if ( o1 is System.IComparable )
						{
							// Tries converting the second value to the first's type, for example
							// the text "5" to int for a comparison with 7.
							o2 = Convert.ChangeType( o2, o1.GetType() );
							return ((IComparable)o1).CompareTo( o2 );
						}	
						else if ( o2 is System.IComparable )
						{
							o1 = Convert.ChangeType( o1, o2.GetType() );
							return ((IComparable)o1).CompareTo( o2 );
						}
					}
					catch ( Exception ) {}

					// Both values are non-null here, so ToString is safe to call.
					return Compare( o1.ToString(), o2.ToString(), caseSensitive, partial );
				}
			}

			private static int Compare( string s1, string s2, bool caseSensitive, bool partial )
			{
				int retVal = -1;

				if ( ! partial )
				{
					// Whole-string comparison in the current culture. Case is ignored unless
					// caseSensitive is set.
					retVal = String.Compare( s1, s2, !caseSensitive, System.Globalization.CultureInfo.CurrentCulture );
				}
				else
				{
					if ( s1.Length == s2.Length )
					{
						// With equal lengths a partial match is just a whole match.
						retVal = Compare( s1, s2, !caseSensitive, false );
					}
					else
					{
						// Compares only the first Min(length) characters, always ignoring case and
						// in the installed UI culture. "bl" against "Black" compares 2 characters
						// and gives 0.
						retVal = String.Compare( s1, 0, s2, 0, Math.Min( s1.Length, s2.Length ), true,
							System.Globalization.CultureInfo.InstalledUICulture );
					}
				}

				return retVal;
			}

			public int Compare( object o1, object o2 )
			{
				ValueListItem item1 = (ValueListItem)o1;
				ValueListItem item2 = (ValueListItem)o2;

				// Ascending by display text is the default when there is no list.
				ValueListSortStyle sortStyle = null != this.valueList ? this.valueList.SortStyle : ValueListSortStyle.Ascending;

				bool descending = ValueListSortStyle.Descending == sortStyle || ValueListSortStyle.DescendingByValue == sortStyle;
				bool sortByValue = ValueListSortStyle.AscendingByValue == sortStyle || ValueListSortStyle.DescendingByValue == sortStyle;

				int retVal = 0;
				// Sorting by value compares DataValue objects with the typed rules. Otherwise
				// DisplayString is compared as text.
				if ( sortByValue )
				{
					object string1 = item1.DataValue;
					object string2 = item2.DataValue;
					retVal = Compare( string1, string2, this.caseSensitive, this.partial );
				}
				else
				{
					string string1 = item1.DisplayString;
					string string2 = item2.DisplayString;
					retVal  = Compare( string1, string2, this.caseSensitive, this.partial );
				}

				// Descending styles negate only non-zero results, so equal items stay equal.
				if ( 0 != retVal && descending )
					retVal = -retVal;

				return retVal;
			}
		}
		#endregion // ValueListComparer Class

		#region CheckedItems
		internal CheckedValueListItemsCollection CheckedItems
		{
			get
			{
				// Created on first use. CheckedItemsCreated reports whether that has happened
				// without creating it.
				if ( null == this.checkedItems )
					this.checkedItems = new CheckedValueListItemsCollection( this );

				return this.checkedItems;
			}
		}
		#endregion // CheckedItems

		#region CheckedItemsCreated
		// Indicates whether the checked items collection has been instantiated.
		// 
		internal bool CheckedItemsCreated 
		{
			get 
			{
				return this.checkedItems != null;
			}
		}
		#endregion // CheckedItemsCreated

		// Sets the check state of multiple items at once and sends out only one notification.
		//
		internal bool SetCheckStateHelper( System.Collections.ICollection items, CheckState value, 
			bool notify, bool fireEvent )
		{
			if ( null == items )
				throw new ArgumentNullException( );

			// Return value indicating whether the operation changed any check states.
			// 
			bool changed = false;

			// Every item must be non-null and owned by this collection, or the call throws
			// partway. Items before the bad one are already set.
			foreach ( ValueListItem item in items )
			{
				if ( null == item )
					throw new ArgumentNullException( );

				ValueListItemsCollection itemCollection = item.ValueListItemsCollection;
				if ( null == itemCollection || itemCollection != this )
				{
					throw new Exception( SR.GetString("LE_ValueListItemsCollection_ValueListItemNotAssociatedWithCollection") );
				}

				// Once any item has changed, the flag stays true. Later items are set without
				// being compared.
				if ( ! changed )
					changed = value != item.CheckState;

				// Pass in false for notify parameter. We want to send out just one notification at the end.
				// 
				item.SetCheckState( value, false );
			}

			// Only dirty the checked items or fire CheckStateChanged events if any of the items actually changed
			// their check state.
			// 
			if ( changed )
			{
				// The checked-items cache is dirtied only if it exists. An uncreated collection
				// builds fresh when first used.
				if ( null != checkedItems )
					checkedItems.DirtyCheckedItems( );

				// The event fires once for the whole batch, with no single item passed.
				if ( fireEvent && null != valueList )
					valueList.FireCheckStateChanged( null, true );


				if ( notify )
					this.NotifyPropChange( ValueListPropIds.CheckState );
			}

			return changed;
		}
		#endregion // Methods        
    }
}
