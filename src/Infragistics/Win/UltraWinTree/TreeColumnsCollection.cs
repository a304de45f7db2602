using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinTree
{
    #region TreeNodeColumns Collection class

	/// <summary>
	/// A collection class that stores <see cref="UltraTreeNodeColumn"/> members.
	/// </summary>
	[ ListBindable( false ), Editor( "Infragistics.Win.UltraWinTree.Design.TreeNodeColumnsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) ) ]
	[ Serializable ]
	public class TreeColumnsCollection : KeyedSubObjectsCollectionBase, IList, ICollection, IEnumerable, ISerializable, IDeserializationCallback
	{
		#region Private Members

		/// <summary>
		/// The int constructor leaves this null until InitColumnSet runs. InsertHelper and
		/// RemoveHelper call into the column set, so it has to be assigned before any column is
		/// added or removed.
		/// </summary>
		private UltraTreeColumnSet columnSet;
		/// <summary>
		/// Used as InitialCapacity. It is never lowered by deserialization, only raised to a larger
		/// stored Count.
		/// </summary>
		private int initialCapacity = 5;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Creates a new TreeNode collection.
		/// </summary>
		/// <param name="initialCapacity">The initial capacity of the collection.</param>
		internal TreeColumnsCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Creates a new TreeNode collection.
		/// </summary>
		/// <param name="columnSet">The ColumnSet that the collection belongs to.</param>
		internal TreeColumnsCollection( UltraTreeColumnSet columnSet )
		{
			this.columnSet = columnSet;
		}
 
		#endregion Constructor

		#region Serialization Ctor
		
		/// <summary>
		/// Serialization ctor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected TreeColumnsCollection( SerializationInfo info, StreamingContext context )
		{
			// Columns are recognised by the type of the entry's value, not by its name, so every
			// stored column is added back whatever index string it was saved under.
			SerializationInfoEnumerator enumInfo = info.GetEnumerator();

			while ( enumInfo.MoveNext() )
			{
				SerializationEntry entry = enumInfo.Current;

				// We need to add all the Column's back to 
				// this collection.
				//
				if ( entry.Value is UltraTreeNodeColumn )
				{
					// InternalAdd is used rather than AddHelper because columnSet is still null
					// here and AddHelper would call into it. The column set and the change handler
					// are wired in OnDeserialization instead.
					UltraTreeNodeColumn column = ( UltraTreeNodeColumn ) Utils.DeserializeProperty( entry,
						typeof( UltraTreeNodeColumn ), null );

					if ( null != column )
						this.InternalAdd( column );
				}
				else
				{
					// handle any size we read from the stream
					//
					switch ( entry.Name )
					{
						case "Count":

							// Math.Max keeps the default as a floor. For example, a stored Count
							// of 3 leaves the capacity at 5, and a stored Count of 12 raises it to
							// 12.
							this.initialCapacity = Math.Max( this.initialCapacity, 
								( int ) Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
							break;

						case TreeColumnsCollection.TagSerializationName:
							base.DeserializeTag( info, TagSerializationName );
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the object data.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Serialize the Count
			//
			Utils.SerializeProperty( info, "Count", this.Count );

			// Each column is stored under its index as the entry name, next to the "Count" entry
			// that the reading constructor uses for capacity.
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[i] );

			// Store the Tag property.
			//
			this.SerializeTag( info );
		}

		#endregion Serialization Ctor
 
        #region Interfaces

        #region IList

            /// <summary>
            /// Adds the specified object to the collection.
            /// </summary>
            /// <param name="value">The <see cref="Infragistics.Win.UltraWinTree.UltraTreeNodeColumn"/> to add.</param>
            int IList.Add(object value)
            {
                // A null value and a value that is not a column both end up here and both throw
                // ArgumentNullException.
                UltraTreeNodeColumn column = value as UltraTreeNodeColumn;
                if (column == null) 
                    throw new ArgumentNullException("value");

                return AddHelper(column, true);
            }

            /// <summary>
            /// Inserts the specified object into the collection.
            /// </summary>
            /// <param name="index">The zero-based index of the insert position.</param>
            /// <param name="value">The object to insert.</param>
            void IList.Insert(int index, object value) 
            {
                UltraTreeNodeColumn column = value as UltraTreeNodeColumn;
                if (column == null) 
                    throw new ArgumentNullException("value");

                this.InsertHelper(index, column, true);
            }
            
            /// <summary>
            /// Removes an object from the collection.
            /// </summary>
            /// <param name="value">The object to remove.</param>
            void IList.Remove(object value) 
            {
                UltraTreeNodeColumn column = value as UltraTreeNodeColumn;
                if (column == null) 
                    throw new ArgumentNullException("value");

                this.RemoveHelper(column, true);
            }
            
            /// <summary>
            /// Gets or sets the item at the specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the object to insert or remove.</param>
            object IList.this[int index] 
            {
                get 
                {
                    return this.GetItem(index);
                }
  
                // Implemented the IList.this[] setter.
                // 
                set
                {
                    // The old column is removed first. That clears its sort entry, the text column
                    // and the active cell before the new column is inserted at the same index.
                    UltraTreeNodeColumn column = value as UltraTreeNodeColumn;
                    this.RemoveAt(index);
                    
                    this.InsertHelper(index, column, true);
                }
            }

            /// <summary>
            /// Determines whether the collection contains the specified object.
            /// </summary>
            /// <param name="value">The object to look for.</param>
            bool IList.Contains(object value)
            {
                return this.Contains( value );
            }
        
            /// <summary>
            /// Gets an <see cref="UltraTreeNodeColumn"/> with the specified key.
            /// </summary>
            /// <value>The <see cref="UltraTreeNodeColumn"/> with the specified key.</value>
            public UltraTreeNodeColumn this[ string key ] 
            {
                get	
                { 
                    return this.GetItem( key ) as UltraTreeNodeColumn;
                }
            }
            
            /// <summary>
            /// Gets an <see cref="UltraTreeNodeColumn"/> with the specified index.
            /// </summary>
            /// <value>The <see cref="UltraTreeNodeColumn"/> with the specified index within the collection.</value>
            public UltraTreeNodeColumn this[ int index]	
            {
                get	
                { 
                    return this.GetItem( index ) as UltraTreeNodeColumn;
                }
            }

            /// <summary>
            /// Returns whether the collection is of a fixed size. Always returns false.
            /// </summary>
            public bool IsFixedSize
            {
                get
                {
                    return false;
                }
            }

			/// <summary>
			/// The ColumnSet to which this collection belongs.
			/// </summary>
			public UltraTreeColumnSet ColumnSet
			{
				get
				{
					return this.columnSet;
				}
			}

			/// <summary>
			/// The control that the ColumnSet belongs to.
			/// </summary>
			public UltraTree Control
			{
				get
				{
					if ( this.columnSet == null )
						return null;

					return this.columnSet.Control;
				}			
			}

			#endregion IList

			#region IEnumerable

			/// <summary>
			/// Returns an enumerator that can iterate through the collection.
			/// </summary>
			/// <returns>An <see cref="UltraTreeNodeColumnEnumerator"/> that can iterate through the collection.</returns>
			public TreeColumnsCollection.UltraTreeNodeColumnEnumerator GetEnumerator()
			{
                return new UltraTreeNodeColumnEnumerator( this );
			}

			#endregion // IEnumerable

			#region DisposableObjectCollectionBase Overrides

			/// <summary>
			/// Gets the default capacity used by the collection.
			/// </summary>
			[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
			protected override int InitialCapacity
			{
				get{ return this.initialCapacity; }
			}

			/// <summary>
			/// Returns true if collection is read only. False otherwise.
			/// </summary>
			[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
			public override bool IsReadOnly
			{
				get { return false; }
			}


			#endregion // DisposableObjectCollectionBase Overrides

		#endregion Interfaces
 
        #region Methods

			#region Public Methods

			/// <summary>
			/// Adds a TreeNodeColumn to the collection.
			/// </summary>
			/// <param name="column">The TreeNodeColumn to add to the collection.</param>
			/// <returns>The index of the newly added TreeNodeColumn.</returns>
			public int Add(UltraTreeNodeColumn column)
			{
				// return the position where the item was inserted in the collection
				//
				return this.AddHelper( column, true );
			}

			/// <summary>
			/// Adds a TreeNodeColumn to the collection.
			/// </summary>
			/// <param name="key">The 'Key' associated with the TreeNodeColumn.</param>
			/// <returns>The newly added TreeNodeColumn.</returns>
			public UltraTreeNodeColumn Add( string key )
			{
				// The new column is created for this collection's column set. It is added with
				// notification, the same as Add(column).
				UltraTreeNodeColumn column = new UltraTreeNodeColumn( this.columnSet, key );
				
				this.AddHelper( column, true );

				// return the item added
				return column;
			}

			internal void Insert( int index, UltraTreeNodeColumn column )
			{
				InsertHelper( index, column, true );
			}

			/// <summary>
			/// Removes a TreeNodeColumn from the collection.
			/// </summary>
			/// <param name="value">The UltraTreeNodeColumn to remove.</param>
			public void Remove(UltraTreeNodeColumn value)
			{
				this.RemoveHelper( value, true );
			}

			/// <summary>
			/// Removes a TreeNodeColumn from the collection.
			/// </summary>
			/// <param name="index">The zero-based index of the UltraTreeNodeColumn to remove.</param>
			public void RemoveAt(int index)
			{
				// lookup the item by index and remove it
				//
				this.Remove( this[ index ] );
			}

			/// <summary>
			/// Removes all TreeNodeColumns from the collection.
			/// </summary>
			public void Clear()
			{
				// Walking backwards keeps the indexes of the columns not yet visited valid while
				// each removal shifts the list. Per-column notification is suppressed, and a
				// single Columns change is raised after the loop.
				for ( int i = this.Count - 1; i >= 0; i-- )
				{
					this.RemoveHelper( this[i], false );
				}

				this.NotifyPropChange( PropertyIds.Columns );
			}

			/// <summary>
			/// Returns a string representation of this instance.
			/// </summary>
			/// <returns>A representation of the TreeNodeColumnsCollection.</returns>
			public override string ToString()
			{
				return string.Empty;
			}

			#endregion // Public Methods	

        #endregion Methods 
		
		#region Public Classes

		#region UltraTreeNodeColumnEnumerator

		/// <summary>
		/// Helper class for iterating through the contents of a <see cref="TreeColumnsCollection"/> instance.
		/// </summary>
		public class UltraTreeNodeColumnEnumerator : DisposableObjectEnumeratorBase
		{
			internal UltraTreeNodeColumnEnumerator( TreeColumnsCollection columns ) : base( columns ) { }

			/// <summary>
			/// Returns current UltraTreeNodeColumn.
			/// </summary>
			public UltraTreeNodeColumn Current	{ get { return (UltraTreeNodeColumn)((IEnumerator)this).Current; } }
		}

		#endregion // UltraTreeNodeColumnEnumerator

		#endregion // Public Classes

		#region Internal Methods

        /// <summary>
        /// Every column already held is pointed at the new set so that columns and collection agree
        /// on their owner.
        /// </summary>
        internal void InitColumnSet( UltraTreeColumnSet columnSet )
        {
            this.columnSet = columnSet;

			for ( int i = 0; i < this.Count; i++)
			{
				UltraTreeNodeColumn column = this[i];
				column.InitColumnSet( columnSet );
			}
        }

		/// <summary>
		/// Appending means the new column sits at the old Count. With 3 columns it is inserted at
		/// 3, and Count - 1 returns 3.
		/// </summary>
		internal int AddHelper( UltraTreeNodeColumn column, bool notify )
		{
			// use the current count as the position because we are appending
			// to the collection (using add).
			//
			this.InsertHelper( this.Count, column, notify );
			
			return this.Count - 1;
		}

		/// <summary>
		/// Order matters here. The column is inserted, then hooked so its own changes bubble up as
		/// Columns changes, then bound to the set. Only then is the version bumped, so anything
		/// rebuilt from that version already sees the new column.
		/// </summary>
		private void InsertHelper( int index, UltraTreeNodeColumn column, bool notify )
		{
			this.InternalInsert( index, column );

			column.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            column.InitColumnSet( this.columnSet );

			this.columnSet.BumpColumnsCollectionVersion( );

			if ( notify )
				this.NotifyPropChange( PropertyIds.Columns );
		}

		/// <summary>
		/// The handler is detached first so the removed column raises no further Columns
		/// notifications. Sorting, the text column and the active cell are then cleared of it so
		/// none of them keeps referring to a column that is no longer in the list.
		/// </summary>
		private void RemoveHelper( UltraTreeNodeColumn column, bool notify )
		{
			column.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// Check if the column is in the sorted collection.
			//
			this.VerifySortedColumns( column );

			this.InternalRemove( column );

			// Reset the node text column if the column being removed is the
			// node text column.
			//
			this.VerifyNodeTextColumn( column );

			// Bumped after InternalRemove so caches keyed on the version are rebuilt without this
			// column.
			this.columnSet.BumpColumnsCollectionVersion( );

			// If the ActiveCellColumn is the column being removed, clear it.
			// 
			UltraTree tree = this.Control;
			if ( null != tree && tree.ActiveCellColumn == column )
				tree.ClearActiveCellColumn( );

			if ( notify )
				this.NotifyPropChange( PropertyIds.Columns );
		}

		#endregion	// Internal Methods

		#region Internal Methods

		/// <summary>
		/// An empty collection with no tag is not written out.
		/// </summary>
		internal bool ShouldSerialize()
		{
			// Also if there are any tag objects then we need to serialize it.
			//
			return Count > 0 || this.ShouldSerializeTag( );
		}

		internal UltraTreeNodeColumn GetColumnFromKey( string key )
		{
			return this.GetItem( key ) as UltraTreeNodeColumn;
		}

		#endregion	// Internal Methods

		#region Private Methods

		#region VerifySortedColumns

		/// <summary>
		/// A sorted entry counts as this column if it was cloned from it or has the same key. Only
		/// the first match is removed, and that removal raises no notification.
		/// </summary>
		private void VerifySortedColumns( UltraTreeNodeColumn column )
		{
			UltraTreeColumnSet columnSet = this.ColumnSet;

			if ( null == column || null == columnSet || ! columnSet.HasSortedColumns )
				return;

			for ( int i = 0; i < columnSet.SortedColumns.Count; i++ )
			{
				UltraTreeNodeColumn sortedColumn = columnSet.SortedColumns[i];
				if ( sortedColumn.ClonedFromColumn == column || sortedColumn.Key == column.Key )
				{
					columnSet.SortedColumns.RemoveHelper( sortedColumn, false );
					return;
				}
			}
		}

		#endregion // VerifySortedColumns

		#region VerifyNodeTextColumn

		private void VerifyNodeTextColumn( UltraTreeNodeColumn column )
		{
			UltraTreeColumnSet columnSet = this.ColumnSet;
			
			if ( null == column || null == columnSet )
				return;

			if ( columnSet.NodeTextColumn == column )
				columnSet.NodeTextColumn = null;
		}

		#endregion // VerifyNodeTextColumn

		#region OnSubObjectPropChanged

		/// <summary>
		/// This is called when a property change notification is received from a sub 
		/// object or a collection of subobjects.
		/// </summary>
		/// <param name="propChangeInfo">
		/// A fully initialized PropChangeInfo object with source information of 
		/// who fired the notification.
		/// </param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Any change in a column is reported as a Columns change, carrying the original change
			// info.
			this.NotifyPropChange( PropertyIds.Columns, propChangeInfo );
		}

		#endregion // OnSubObjectPropChanged

		#endregion // Private Methods

		#region IDeserializationCallback

		/// <summary>
		/// Columns added during deserialization have neither a column set nor a change handler yet.
		/// Both are attached here, using whatever columnSet holds at this point.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// ColumnSet of deserialized columns won't be set. We need to init the ColumnSet.
			// 
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraTreeNodeColumn column = this[ i ];
				column.InitColumnSet( this.columnSet );	
				column.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// Derived classes run their handling only after every column has been wired.
			this.OnDeserialization( );
		}

		#region OnDeserialization

		// Called from the IDeserializationCallback implementation so derived
		// classes can override and handle the deserialization event.
		//
		protected virtual void OnDeserialization()
		{
		}

		#endregion OnDeserialization

		#endregion // IDeserializationCallback
	}

	#endregion // TreeNodeColumns Collection class
}
