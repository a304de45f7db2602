using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
	#region VisibleColumnsCollection

    /// <summary>
    /// A collection class that stores visible <see cref="UltraTreeNodeColumn"/> members.
    /// </summary>
    /// <remarks>
    /// <p class="body">The VisibleColumnsCollection is a read-only collection of visible columns. It is derived from 
    /// KeyedSubObjectsCollectionBase but it doesn't allow modfications, in other words it is always read-only. </p>
    /// <p>The sequence in the collection is the horizontal origin of the columns from left to right.</p>
    /// </remarks>
    /// <seealso cref="UltraTreeColumnSet.Columns"/>
    /// <seealso cref="TreeColumnsCollection"/>
    /// <seealso cref="UltraTreeColumnSet"/>
    /// <seealso cref="UltraTreeNodeColumn"/>
    /// <seealso cref="UltraTreeNode"/>
	internal class VisibleColumnsCollection : KeyedSubObjectsCollectionBase, IList, ICollection, IEnumerable
	{
		#region Private Members

		/// <summary>
		/// VerifyCollection dereferences this, so a collection made by the int constructor cannot
		/// be read until a column set is present.
		/// </summary>
		private UltraTreeColumnSet columnSet;
		private int initialCapacity = 5;
		/// <summary>
		/// -1 marks the list as never built, so the first read rebuilds it unless the set's
		/// VisibleColumnsVersion is also -1.
		/// </summary>
		private int version = -1;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Creates a new visible columns collection.
		/// </summary>
		/// <param name="initialCapacity">The initial capacity of the collection.</param>
		internal VisibleColumnsCollection( int initialCapacity )
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Creates a new visible columns collection.
		/// </summary>
		/// <param name="columnSet">The ColumnSet that the collection belongs to.</param>
		internal VisibleColumnsCollection( UltraTreeColumnSet columnSet )
		{
			this.columnSet = columnSet;
		}
 
		#endregion Constructor

        #region Interfaces

        #region IList

            /// <summary>
            /// Gets an <see cref="UltraTreeNodeColumn"/> with the specified column key.
            /// </summary>
            /// <value>The <see cref="UltraTreeNodeColumn"/> with the specified column key.</value>
            public UltraTreeNodeColumn this[ string key ] 
            {
                get	
                { 
					// Every read path verifies first, so results follow the current visibility and
					// layout rather than the last snapshot.
					this.VerifyCollection( );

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
					this.VerifyCollection( );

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
				// The contents are derived from the column set, and every IList mutator throws
				// NotSupportedException.
				get { return true; }
			}

			/// <summary>
			/// Returns the count of visible columns.
			/// </summary>
			public override int Count
			{
				get
				{
					// Count also verifies, so First, Last and index checks see the rebuilt list.
					this.VerifyCollection( );

					return base.Count;
				}
			}

		#endregion // DisposableObjectCollectionBase Overrides

			#region IEnumerable

			/// <summary>
			/// Returns an enumerator that can iterate through the collection.
			/// </summary>
			/// <returns>An <see cref="UltraTreeNodeVisibleColumnEnumerator"/> that can iterate through the collection.</returns>
			public VisibleColumnsCollection.UltraTreeNodeVisibleColumnEnumerator GetEnumerator()
			{
                return new UltraTreeNodeVisibleColumnEnumerator( this );
			}

			#endregion // IEnumerable

		#endregion Interfaces
 
        #region Properties
			
			#region First	

			internal UltraTreeNodeColumn First
			{
				get
				{
					// Returns null when no column is visible.
					return this.Count == 0 ? null : this[ 0 ];
				}
			}

			#endregion // First
	
			#region Last	

			internal UltraTreeNodeColumn Last
			{
				get
				{
					return this.Count == 0 ? null : this[ this.Count - 1 ];
				}
			}

			#endregion // Last
	
		#endregion Properties
		
		#region Public Classes

		#region UltraTreeNodeColumnEnumerator

		/// <summary>
		/// Helper class for iterating through the contents of a <see cref="VisibleColumnsCollection"/> instance.
		/// </summary>
		public class UltraTreeNodeVisibleColumnEnumerator : DisposableObjectEnumeratorBase
		{
			internal UltraTreeNodeVisibleColumnEnumerator( VisibleColumnsCollection columns ) : base( columns ) { }

			/// <summary>
			/// Returns current UltraTreeNodeColumn.
			/// </summary>
			public UltraTreeNodeColumn Current	{ get { return (UltraTreeNodeColumn)((IEnumerator)this).Current; } }
		}

		#endregion // UltraTreeNodeColumnEnumerator

		#endregion // Public Classes

		#region Internal Methods

        #region VerifyCollection

		internal void VerifyCollection( )
		{
			// The list is rebuilt only when the set's visible-columns version has changed. Columns
			// are taken from Columns in index order, and null entries and columns whose resolved
			// Visible is false are skipped.
			if ( this.version != this.columnSet.VisibleColumnsVersion )
			{
				this.List.Clear( );

				TreeColumnsCollection lookup = this.columnSet.Columns;

				ArrayList arr = new ArrayList( lookup.Count );

				// loop over all columns in the set to find visible columns
				//
				for (int i = 0; i < lookup.Count; i++)
				{
					UltraTreeNodeColumn column = lookup[i];

					// Check if the column is visible or not.
					//
					if ( null != column && column.SettingsResolved.Visible )
						arr.Add( column );
				}

				UltraTreeNodeColumn[] arrNodes = arr.ToArray( typeof( UltraTreeNodeColumn ) ) as UltraTreeNodeColumn[];
				this.List.AddRange( arrNodes );

				// ArrayList.Sort is not stable, so columns that compare equal may come out in any
				// order.
				List.Sort( new VisibleColumnsCollection.OriginXSortComparer( ) );

				// The version is recorded only after a successful rebuild, so a failure part way
				// through makes the next read try again.
				this.version = this.columnSet.VisibleColumnsVersion;
			}
		}

        #endregion // VerifyCollection

		#region GetColumnFromKey

		/// <summary>
		/// Unlike the key indexer, this reads the list as last built without checking the version.
		/// </summary>
		internal UltraTreeNodeColumn GetColumnFromKey( string key )
		{
			return this.GetItem( key ) as UltraTreeNodeColumn;
		}

		#endregion // GetColumnFromKey

		#endregion	// Internal Methods

		#region Private Methods

        #region IList Methods

        int IList.Add(object value)
        {
			throw new NotSupportedException( );
        }

        void IList.Insert(int index, object value)
        {
			throw new NotSupportedException( );
        }
        
        void IList.Remove(object value)
        {
			throw new NotSupportedException( );

        }
        
        object IList.this[int index] 
        {
            get 
            {
                // Goes through the typed indexer so the list is verified before reading.
                return this[ index ];
            }

            set
            {
                throw new NotSupportedException( );
            }
        }
        
        void IList.Clear()
        {
			throw new NotSupportedException( );
        }
        
        void IList.RemoveAt(int index) 
        {
			throw new NotSupportedException( );    
        }
        
        bool IList.Contains(object value) 
        {
			return this.Contains( value );
        }

        #endregion // IList

		#endregion // Private Methods	

		#region OriginXSortComparer

		/// <summary>
		/// Orders columns left to right. Nulls sort first.
		/// </summary>
		internal class OriginXSortComparer : IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				UltraTreeNodeColumn lhs = x as UltraTreeNodeColumn;
				UltraTreeNodeColumn rhs = y as UltraTreeNodeColumn;
			
				if ( lhs == rhs )
					return 0;
				else if ( null == lhs && null == rhs )
					return 0;
				else if ( null == lhs && null != rhs )
					return -1;
				else if ( null != lhs && null == rhs )
					return 1;

				// A negative OriginX falls back to the column's Index in Columns. For example,
				// OriginX -1 at Index 2 sorts after OriginX 0 and before OriginX 3.
				int lhsX = lhs.LayoutInfo.OriginX;
				lhsX = lhsX < 0 ? lhs.Index : lhsX;

				int rhsX = rhs.LayoutInfo.OriginX;
				rhsX = rhsX < 0 ? rhs.Index : rhsX;

				return lhsX.CompareTo( rhsX );
			}
		}

		#endregion // OriginXSortComparer
	}

	#endregion // VisibleColumnsCollection

    
}
