using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;


namespace Infragistics.Win
{
    /// <summary>
    /// A collection class that always contains only the currently checked items in a ValueListItemsCollection and automatically updates when items
    /// in the ValueListItemsCollection are checked or unchecked.
    /// </summary>
    public class CheckedValueListItemsCollection : SubObjectsCollectionBase, IEnumerable<ValueListItem>
    {
        /// <summary>
        /// Maps each non-null DataValue to the first item in the source collection that carries it;
        /// later items with a duplicate value are left out.
        /// </summary>
        private Dictionary<object, ValueListItem> allItems ;
        private Dictionary<object, ValueListItem> checkedItems;
        private ValueListItemsCollection itemsCollection;

        /// <summary>
        /// Set when items were added, removed, cleared or re-keyed; forces both dictionaries to be
        /// rebuilt on next access.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Set when only check states changed; only the checked dictionary and List are rebuilt.
        /// </summary>
        private bool isCheckedItemsDirty;


        internal CheckedValueListItemsCollection( ValueListItemsCollection itemsCollection )
        {
            // Starts dirty so the first read builds both dictionaries; until then they are null.
            this.isDirty = true;
            this.isCheckedItemsDirty = true;

            this.itemsCollection = itemsCollection;
            // Unhooked in Dispose; without that the source collection keeps this object alive.
            this.itemsCollection.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnValueListItemsSubObjectPropChanged );
        }

        private Dictionary<object, ValueListItem> AllItems
        {
            get
            {
                this.VerifyCollection();
                return this.allItems;
            }
        }

        private Dictionary<object, ValueListItem> CheckedItems
        {
            get
            {
                this.VerifyCollection();
                return this.checkedItems;
            }
        }

        /// <summary>
        /// Use this property to return the checked item at the specified index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Checked item at the specified index.</returns>
        public ValueListItem this[ int index ]
        {
            get
            {
		// Calls VerifyCollection before reading List, so the contents reflect the current check states.
		this.VerifyCollection();
		return this.List[index] as ValueListItem;
            }
        }

        /// <summary>
        /// Use this property to get the checked value list item object using its data value as the key.
        /// </summary>
        /// <param name="dataValue">Data value of the value list item.</param>
        /// <returns>The value list item with the specified data value if one exists or null otherwise.</returns>
        public ValueListItem this[ object dataValue ]
        {
            get
            {
                this.VerifyCollection();
                ValueListItem valueListItem = null;
                this.CheckedItems.TryGetValue( dataValue, out valueListItem );

                return valueListItem;
            }
        }

		public override int Count
		{
			get
			{
				this.VerifyCollection();
				return this.CheckedItems.Count;
			}
		}

        private void OnValueListItemsSubObjectPropChanged( PropChangeInfo propChange )
        {
            // Only the trigger's id matters here, not the wrapping change that carried it up.
            PropChangeInfo trigger = propChange.FindTrigger( null );
            if ( null != trigger && trigger.PropId is ValueListPropIds )
            {
                switch ( (ValueListPropIds)trigger.PropId )
                {
                    case ValueListPropIds.Add:
                    case ValueListPropIds.Remove:
                    case ValueListPropIds.Clear:
                    case ValueListPropIds.DataValue:
                    case ValueListPropIds.DisplayText:
                    case ValueListPropIds.AddRange:
                        {
                            this.isCheckedItemsDirty = true;
                            this.isDirty = true;
                            break;
                        }

                    // A check toggle leaves the data value to item mapping valid, so allItems is
                    // kept.
                    case ValueListPropIds.CheckState:
                        {
                            this.isCheckedItemsDirty = true;
                            break;
                        }

                    default:
                        break;
                }
            }
        }

        private void VerifyCollection()
        {
            // Rebuilds lazily; several changes between reads cost one rebuild.
            if ( this.isDirty || this.isCheckedItemsDirty )
            {
                if ( null == this.allItems )
                    this.allItems = new Dictionary<object, ValueListItem>();

                if ( null == this.checkedItems )
                    this.checkedItems = new Dictionary<object, ValueListItem>();


                bool regenerateAllItemsList = this.isDirty;
                bool regenerateCheckedItemsList = this.isDirty || this.isCheckedItemsDirty;
                // Flags are cleared before rebuilding, so a change raised while rebuilding marks
                // the lists dirty again rather than being lost.
                if ( regenerateAllItemsList )
                    this.isDirty = false;

                if ( regenerateCheckedItemsList )
                    this.isCheckedItemsDirty = false;

                Dictionary<object, CheckState> oldCheckedItems = null;
                // allItems is still the previous snapshot here; its check states are read before
                // it is cleared.
                if ( regenerateAllItemsList )
                {
                    // Copy the check states of the value list items in the all items list so we can 
                    // preserve check states if the items in the ValueListItemsCollection have changed.
                    // 
                    oldCheckedItems = new Dictionary<object, CheckState>(allItems.Count);
                    foreach (object dataValue in this.allItems.Keys)
                    {
                        ValueListItem item = this.allItems[dataValue];
                        oldCheckedItems[dataValue] = item.CheckState;
                    }
                    this.allItems.Clear();
                }

                if ( regenerateCheckedItemsList )
                {
                    this.checkedItems.Clear( );
                    this.List.Clear( );
                }

                // Items with a null DataValue are never tracked, since a dictionary key cannot be
                // null.
                foreach ( ValueListItem item in this.itemsCollection )
                {
                    object dataValue = item.DataValue;

                    if ( null != dataValue )
                    {
                        if ( regenerateAllItemsList && !this.allItems.ContainsKey( dataValue ) )
                            this.allItems.Add( dataValue, item );

                        if ( regenerateCheckedItemsList )
                        {
                            // Duplicate data values: only the first checked item with a given
                            // value is kept, so Count can be lower than the number of checked
                            // items.
                            if ( !this.checkedItems.ContainsKey( dataValue ) && item.CheckState == CheckState.Checked )
                            {
                                this.checkedItems.Add( dataValue, item );
                                this.List.Add( item );
                            }

                            // Restore the check state the value list item had in the last
                            // check state settings.
                            // 
                            CheckState oldCheckState;
                            // Writes the old check state back onto the item that now carries the
                            // same data value, so a rebuild after add/remove or re-keying keeps
                            // the checks. Example: an item re-keyed to a value that was checked
                            // before comes out checked.
                            if ( null != oldCheckedItems && oldCheckedItems.TryGetValue( dataValue, out oldCheckState ) )
                            {
                                // The false argument is passed on to SetCheckState together with
                                // the restored state.
                                item.SetCheckState( oldCheckState, false );

                                // Covers an item that was not checked now but is restored to
                                // Checked; the earlier branch only saw its current state.
                                if ( CheckState.Checked == oldCheckState && !this.checkedItems.ContainsKey( dataValue ) )
                                {
                                    this.checkedItems.Add( dataValue, item );
                                    this.List.Add( item );
                                }
                                else if ( CheckState.Checked != oldCheckState && this.checkedItems.ContainsKey( dataValue ) && this.checkedItems[ dataValue ] == item )
                                {
                                    this.checkedItems.Remove( dataValue );
                                    this.List.Remove( item );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the values array into a string array of the display strings of the value list items and
        /// concatenates them using the specified listSeparator. If one or more values are no longer
        /// in the underlying value list collection, then they are not used.
        /// </summary>
        public string ToString( string listSeparator )
        {
            this.VerifyCollection( );

            Dictionary<object, ValueListItem> checkedItems = this.CheckedItems;
            if ( null == checkedItems || checkedItems.Count <= 0 )
                return string.Empty;

            // Order follows dictionary enumeration, not the order of the source collection.
            List<object> list = new List<object>( checkedItems.Count );
            foreach ( KeyValuePair<object, ValueListItem> pair in checkedItems )
                list.Add( pair.Key );

            return this.ToString( list, listSeparator );
        }

        /// <summary>
        /// Values that no item carries are skipped, so the result can be shorter than the input or
        /// empty.
        /// </summary>
        internal string ToString( IList values, string listSeparator )
        {
            if ( null == values || values.Count <= 0 )
                return string.Empty;

            this.VerifyCollection( );

            Dictionary<object, ValueListItem> items = this.AllItems;
            if ( items.Count <= 0 )
                return string.Empty;

            List<string> displayStrings = new List<string>( values.Count );
            ValueListItem item = null;
            // Example: values {1,3,9} where 9 is unknown and items show "A" for 1 and "C" for 3,
            // with separator ", ", give "A, C".
            for ( int i = 0, count = values.Count; i < count; i++ )
            {
                item = null;
                object val = values[ i ];
                if ( items.TryGetValue( val, out item ) )
                    displayStrings.Add( item.DisplayString );
            }

            if ( displayStrings.Count <= 0 )
                return string.Empty;

            StringBuilder ret = new StringBuilder( );

            for ( int i = 0, count = displayStrings.Count; i < count; i++ )
            {
                ret.Append( displayStrings[i] );
                // Separator goes only between entries, never after the last.
                if ( i < count - 1 )
                    ret.Append( listSeparator );
            }

            return ret.ToString( );
        }

        #region Generic Overrides

        #region Dispose

        public override void Dispose( )
        {
            if ( null != this.itemsCollection )
                this.itemsCollection.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnValueListItemsSubObjectPropChanged );
            if ( null != this.allItems )
                this.allItems = null;
            if ( null != this.checkedItems )
                this.checkedItems = null;

            base.Dispose();
        }

        #endregion // Dispose

        #region DirtyAll

        internal void DirtyAll( )
        {
            this.isDirty = true;
        }

        #endregion // DirtyAll

        #region DirtyCheckedItems

        internal void DirtyCheckedItems( )
        {
            this.isCheckedItemsDirty = true;
        }

        #endregion // DirtyCheckedItems

        #region All

        /// <summary>
        /// Gets or sets all of the checked value list items in this collection.
        /// </summary>
        public override object[] All
        {
            get
            {
                // Reads CheckedItems, which rebuilds first, so the array is current; it is a copy
                // that later checks do not change.
                Dictionary<object, ValueListItem>.ValueCollection vCol = this.CheckedItems.Values ;
                ValueListItem[] array = new ValueListItem[ vCol.Count ];
                vCol.CopyTo(array, 0 );
                return array;
            }

            set
            {
                // Contents follow the check states of the source items, so setting is refused.
                throw new NotSupportedException();
            }
        }		

        #endregion // All

        #region InitialCapacity

        /// <summary>
        /// Returns the default initial capacity (the default is 5)
        /// </summary>
        protected override int InitialCapacity
        {
            get { return 5; }
        }

        #endregion // InitialCapacity

        #region IsReadOnly

        /// <summary>
        /// Indicates whether the collection is read only. This property always returns true.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        #endregion // IsReadOnly

        #region GetEnumerator
        
        /// <summary>
        /// Returns an enumerator to enumerate the value list items.
        /// </summary>
        /// <returns>Enumerator to enumerate the value list items.</returns>
        IEnumerator<ValueListItem> IEnumerable<ValueListItem>.GetEnumerator( )
        {
            // Iterates the live dictionary; a check change during iteration only marks it dirty,
            // the rebuild happens on the next access.
            this.VerifyCollection();

            foreach ( ValueListItem item in this.CheckedItems.Values )
                yield return item;
        }
        
        #endregion // GetEnumerator

        #endregion // Generic Overrides

    }
}
