#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using System.Security;
using System.Drawing;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win.CalcEngine;



#endregion Using directives

namespace Infragistics.Win.UltraWinGrid
{
	#region RowsCollection

	public partial class RowsCollection : Infragistics.Shared.SubObjectsCollectionBase, IComparer, IEnumerable<UltraGridRow>
	{
		#region ListObjectHolder

		// Holds on to data elements which go in the common caches.
		//
		private class ListObjectHolder
		{
			/// <summary>
			/// Create the ListObjectHolder with a reference to a data element and
			/// its index.
			/// </summary>
			/// <param name="row">UltraGridRow</param>
			/// <param name="listObject">Data Element</param>
			/// <param name="comparisionListObject">Object to be used for the hash code</param>
			/// <param name="listIndex">Element's index</param>
			internal ListObjectHolder( UltraGridRow row, object listObject,
				object comparisionListObject, int listIndex )
				: this( listObject, comparisionListObject, listIndex )
			{
				// The row is set after the chained constructor has stored the list object,
				// comparison object and index.
				this.row = row;
			}

			// the row of the data element.
			internal UltraGridRow row;

			// the index of the data element.
			internal int listIndex = -1;

			// the actual data element itself
			internal object listObject;

			internal object comparisionListObject;

			/// <summary>
			/// Create the ListObjectHolder with a reference to a data element and
			/// its index.
			/// </summary>
			/// <param name="listObject">Data Element</param>
			/// <param name="comparisionListObject">Object to be used for the hash code</param>
			/// <param name="listIndex">Element's index</param>
			internal ListObjectHolder( object listObject, object comparisionListObject, int listIndex )
			{
				this.listIndex = listIndex;
				this.listObject = listObject;
				this.comparisionListObject = comparisionListObject;
			}

			/// <summary>
			/// Overridden. Returns the hash code of the comparison object.
			/// </summary>
			/// <returns>an int hash code</returns>
			public override int GetHashCode()
			{
				// GetHashCode and Equals both rely only on comparisionListObject. Equal holders
				// therefore always share a hash code. A null comparison object makes GetHashCode
				// throw.
				return this.comparisionListObject.GetHashCode();
			}


			/// <summary>
			/// Overridden. Returns a value indicating whether the two data elements are equal.  
			/// </summary>
			/// <param name="o">The object to be checked for equality</param>
			/// <returns>True if both data elements are equal</returns>
			public override bool Equals( object o )
			{
				ListObjectHolder p = o as ListObjectHolder;

				if ( p != null )
					return p.comparisionListObject == this.comparisionListObject;

				return false;
			}
		}

		#endregion //ListObjectHolder	

		#region RowsSortComparer
		//
		internal class RowsSortComparer : RowsSortComparerBase, System.Collections.Generic.IComparer<UltraGridRow>
		{
			#region CellComparisonValue

			private class CellComparisonValue
			{
				private UltraGridRow row;
				internal object value;
				internal object text;
				internal bool comparesByValue;
				private int cachedListIndex = -1;

				internal CellComparisonValue( UltraGridRow row, UltraGridColumn column )
				{
					this.row = row;
					this.value = row.GetCellValue(column);

					EmbeddableEditorBase editor = column.GetEditor(row);
					this.comparesByValue = (null == editor)
						? true : editor.ComparesByValue(column.EditorOwnerInfo, row);
				}

				internal int ListIndex
				{
					get
					{
						// A negative cache value counts as not yet read. A row whose ListIndex is
						// negative is therefore read again on every access.
						if (this.cachedListIndex < 0)
							this.cachedListIndex = this.row.ListIndex;
						
						return this.cachedListIndex;
					}
				}
			}

			#endregion CellComparisonValue

			#region Private Members

			UltraGridRow currentAddRow;
			Hashtable[] cellComparisonValues;

			#endregion Private Members

			#region Constructor

			internal RowsSortComparer( RowsCollection rows )
				: this(rows, false, -1) {}

			internal RowsSortComparer(RowsCollection rows, bool groupingRows, int capacity = -1)
				: base(rows, groupingRows)
			{
				// The add row is captured once when the comparer is built. A row added later is
				// not pinned.
				this.currentAddRow = this.rows.CurrentAddRow;

				// A capacity of -1 sizes each cache to the current row count.
				if (capacity == -1)
					capacity = this.rows.Count;

				this.cellComparisonValues = new Hashtable[this.sortColumns.Length];
				for (int i = 0; i < this.sortColumns.Length; i++)
					this.cellComparisonValues[i] = new Hashtable(capacity);
			}
			#endregion Constructor

			#region DefaultCompare

			// Overloads with 2 values and a column forward their work to the
			// 4 argument overload, which has the option to handle strings case insensitively.
			//
	
			internal static int DefaultCompare( object x, object y, UltraGridColumn column )
			{
				return RowsCollection.RowsSortComparer.DefaultCompare( x, y, true, column );
			}


			internal static int DefaultCompare( object x, object y, bool duringSort, UltraGridColumn column )
			{
				// A null column means the comparison is case sensitive.
				return RowsCollection.RowsSortComparer.DefaultCompare( x, y, duringSort, null == column ? false : SortComparisonType.CaseInsensitive == column.SortComparisonTypeResolved );
			}

			internal static int DefaultCompare( object x, object y, bool duringSort, bool caseInSensitive )
			{
				return Utilities.DefaultCompare( x, y, duringSort, caseInSensitive );
			}
			#endregion DefaultCompare

			#region Compare

			protected override int Compare( object x, object y )
			{
				UltraGridRow rowX = x as UltraGridRow;
				UltraGridRow rowY = y as UltraGridRow;

				return this.CompareHelper( rowX, rowY );
			}

			private int CompareHelper( UltraGridRow rowX, UltraGridRow rowY)
			{
				// The reference check comes before the null checks, so two null rows compare
				// equal.
				if ( object.ReferenceEquals(rowX, rowY) )
					return 0;

				// A null row sorts first when ascending and last when the first sort column is
				// descending. The same rule, mirrored, applies to a null rowY below.
				if ( null == rowX)
				{
					if ( 0 < this.sortColumns.Length &&
						SortIndicator.Descending == this.sortColumns[ 0 ].SortIndicator )
					{
						return 1;
					}
					return -1;
				}
				else if (null == rowY)
				{
					if ( 0 < this.sortColumns.Length &&
						SortIndicator.Descending == this.sortColumns[ 0 ].SortIndicator )
					{
						return -1;
					}
					return 1;
				}

				// The current add row is pinned to the top or the bottom whatever its cell values
				// are. Any other template location falls through to the normal column comparison.
				if (null != this.currentAddRow)
				{
					if (object.ReferenceEquals(rowX, this.currentAddRow) || object.ReferenceEquals(rowY, this.currentAddRow))
					{
						TemplateAddRowLocation location = this.rows.TemplateRowLocationDefault;
						if ( location == TemplateAddRowLocation.Top )
						{
							return object.ReferenceEquals(rowX, this.currentAddRow) ? -1 : 1;
						}

						if ( location == TemplateAddRowLocation.Bottom )
						{
							return object.ReferenceEquals(rowX, this.currentAddRow) ? 1 : -1;
						}
					}
				}
				int result = 0;
			
				// Cached comparison values of the two rows.
				//
				RowsCollection.RowsSortComparer.CellComparisonValue comparisonValueX = null;
				RowsCollection.RowsSortComparer.CellComparisonValue comparisonValueY = null;

				// When not grouping, two passes run: the first compares only the columns that are
				// not group-by columns, the second only the group-by columns. When grouping, one
				// pass runs over the columns in sorted-columns order.
				int passes = this.groupingRows ? 1 : 2;

				for (int multipass = 0; multipass < passes; multipass++)
				{
					for ( int i = 0; i < this.sortColumns.Length; i++ ) 
					{
						UltraGridColumn column = sortColumns[ i ];

						if (!groupingRows && passes == 2)
						{
							switch (multipass)
							{
								// Check the columns that are not group by columns first
								case 0:
								{
									if (column.IsGroupByColumn)
										continue;

									break;
								}

								// Then check the group by columns
								case 1:
								{
									if (!column.IsGroupByColumn)
										continue;

									break;
								}
							}
						}

						// If we have a group by evaluator use it to compare rather than the 
						// data value of the row/cell
						if (groupingRows && column.IsGroupByColumn && groupByEvaluators[i] is IGroupByEvaluatorEx)
						{
							IGroupByEvaluatorEx evaluator = (IGroupByEvaluatorEx)groupByEvaluators[i];
							result = evaluator.Compare(rowX.Cells[column], rowY.Cells[column]);
							this.groupByEvaluatorExUsed = true;
						}
						else
						if (column.SortComparer != null)
						{
							object valueX = rowX.Cells[ column ];
							object valueY = rowY.Cells[ column ];

							result = column.SortComparer.Compare(valueX, valueY);
						}
						else
						{
							// There is one cache per sort column, indexed like sortColumns and
							// keyed by row. Entries are built on first use and live as long as
							// this comparer, so each row's cell value and editor are resolved once
							// per sort.
							Hashtable comparisonValues = this.cellComparisonValues[i];

							comparisonValueX = comparisonValues[rowX] as RowsCollection.RowsSortComparer.CellComparisonValue;
							comparisonValueY = comparisonValues[rowY] as RowsCollection.RowsSortComparer.CellComparisonValue;

							if (comparisonValueX == null)
								comparisonValues[rowX] = comparisonValueX = new RowsCollection.RowsSortComparer.CellComparisonValue(rowX, column);

							if (comparisonValueY == null)
								comparisonValues[rowY] = comparisonValueY = new RowsCollection.RowsSortComparer.CellComparisonValue(rowY, column);

							// Only use the cell text if the editor compares by something other
							// than the data value. The text is cached once retrieved.
							// 
							object valueX;
							object valueY;

							// Raw values are used only when both editors compare by value.
							// Otherwise both sides use their cell text, so values of different
							// kinds are never mixed in one comparison.
							if (comparisonValueX.comparesByValue && comparisonValueY.comparesByValue)
							{
								valueX = comparisonValueX.value;
								valueY = comparisonValueY.value;
							}
							else
							{
								if (null == comparisonValueX.text)
									comparisonValueX.text = rowX.GetCellText(column);

								if (null == comparisonValueY.text)
									comparisonValueY.text = rowY.GetCellText(column);

								valueX = comparisonValueX.text;
								valueY = comparisonValueY.text;
							}

							// Case sensitivity follows the column's resolved SortComparisonType.
							result = RowsCollection.RowsSortComparer.DefaultCompare(valueX, valueY, column);
						}

						if (result != 0)
						{
							// The direction is applied after the comparison, so custom comparers
							// and group-by evaluators always return ascending order.
							if (column.SortIndicator == SortIndicator.Descending)
								result *= -1;

							return result;
						}
					}
				}
				// comparisonValueX and comparisonValueY hold the cache entries of the last column
				// that went through the cached path. They stay null when no column did, for
				// example with no sort columns or only custom comparers, so ListIndex is read
				// straight from the rows.
				if (0 == result)
				{
					// Using cached ListIndex
					//
					int indexOfX = comparisonValueX == null ? rowX.ListIndex : comparisonValueX.ListIndex;
					int indexOfY = comparisonValueY == null ? rowY.ListIndex : comparisonValueY.ListIndex;
					// Distinct rows never compare equal. Ties fall back to the data source
					// position, so equal sort values keep their list order: list indexes 3 and 7
					// give -1.
					result = (indexOfX >= indexOfY) ? 1 : -1;
				}
				return result;
			}

			#endregion Compare

			#region IComparer<UltraGridRow> Members

			int IComparer<UltraGridRow>.Compare(UltraGridRow rowX, UltraGridRow rowY)
			{
				return this.CompareHelper(rowX, rowY);
			}

			#endregion
		}
		#endregion RowsSortComparer
		#region RowsSortComparerBase
		internal abstract class RowsSortComparerBase : IComparer
        {
            #region Protected Members

            protected RowsCollection rows;
            protected UltraGridBand band;
            protected UltraGridColumn[] sortColumns;
            protected bool groupingRows;
            protected IGroupByEvaluator[] groupByEvaluators;
            internal bool groupByEvaluatorExUsed;
            
            abstract protected int Compare( object x, object y);

            #endregion Protected Members

            #region Constructor

            internal RowsSortComparerBase( RowsCollection rows ) 
                : this(rows, false) {}
            
            internal RowsSortComparerBase(RowsCollection rows, bool groupingRows)
            {
                this.groupingRows = groupingRows;

				this.rows = rows;
				this.band = rows.band;

				HeaderClickAction headerClickAction = this.band.GetHeaderClickActionResolved(false);

				// With no sorted columns, or with an external sort header action, sortColumns is
				// empty. Only null handling, add-row pinning and list-index order then decide the
				// result.
				if ( band.HasSortedColumns &&
				   HeaderClickAction.ExternalSortSingle != headerClickAction &&
				   HeaderClickAction.ExternalSortMulti != headerClickAction  )
				{
					SortedColumnsCollection sortedColumns = band.SortedColumns;

					// Ignore sorted columns which have been removed (they have no index).
					//
					List<UltraGridColumn> sortColumnList = new List<UltraGridColumn>();

					for (int i = 0; i < sortedColumns.Count; i++)
					{
						UltraGridColumn column = sortedColumns[i];

						// Columns removed from the band have a negative index and are left out, so
						// they take no part in sorting.
						if (column.Index >= 0)
							sortColumnList.Add(column);
					}

					sortColumns = sortColumnList.ToArray();
				}
				else
					sortColumns = new UltraGridColumn[0];

                // Evaluators are aligned by index with sortColumns, so groupByEvaluators[i]
                // belongs to sortColumns[i].
                this.groupByEvaluators = new IGroupByEvaluator[this.sortColumns.Length];
                for(int i = 0; i < this.groupByEvaluators.Length; i++)
                    this.groupByEvaluators[i] = this.sortColumns[i].GroupByEvaluatorResolved;
            }

            #endregion Constructor

			#region IComparer Members

			int IComparer.Compare( object x, object y )
			{
				return this.Compare( x, y );
			}
			#endregion IComparer Members
        }

        #endregion RowsSortComparerBase
        #region GroupByRowsSortComparer
        //
        // Sort comparer for comparing GroupByRows.
        internal class GroupByRowsSortComparer : RowsSortComparerBase, System.Collections.Generic.IComparer<UltraGridGroupByRow>
		{
			#region Constructor

			internal GroupByRowsSortComparer( RowsCollection rows ) 
                : this(rows, false) {}

            internal GroupByRowsSortComparer(RowsCollection rows, bool groupingRows)
                : base(rows, groupingRows)
            {                
            }
			#endregion Constructor
			#region Compare
			protected override int Compare( object x, object y )
			{
				UltraGridGroupByRow rowX = x as UltraGridGroupByRow;
				UltraGridGroupByRow rowY = y as UltraGridGroupByRow;

				return this.CompareHelper(rowX, rowY);
			}

            private int CompareHelper( UltraGridGroupByRow rowX, UltraGridGroupByRow rowY)
			{
				if (object.ReferenceEquals(rowX, rowY))
					return 0;
							
				if ( null == rowX)
				{
					if ( 0 < this.sortColumns.Length &&
						 SortIndicator.Descending == this.sortColumns[ 0 ].SortIndicator )
					{
						return 1;
					}
					return -1;
				}
				else if (null == rowY)
				{
					if ( 0 < this.sortColumns.Length &&
						 SortIndicator.Descending == this.sortColumns[ 0 ].SortIndicator )
					{
						return -1;
					}
					return 1;			
				}

                int result = 0;
                int passes = this.groupingRows ? 1 : 2;

                for (int multipass = 0; multipass < passes; multipass++)
                {
                    for (int i = 0; i < this.sortColumns.Length; i++)
                    {
                        UltraGridColumn column = this.sortColumns[i];

                        if (passes == 2)
                        {
                            switch (multipass)
                            {
                                // Check the columns that are not group by columns first
                                case 0:
                                    {
                                        if (column.IsGroupByColumn)
                                            continue;

                                        break;
                                    }
                                // Then check the group by columns
                                case 1:
                                    {
                                        if (!column.IsGroupByColumn)
                                            continue;

                                        break;
                                    }
                            }

                        }

                        // A group-by row is compared only on the column it groups by. All other
                        // sort columns are skipped for it.
                        if (object.ReferenceEquals(column, rowX.Column))
                        {
                            // If we have a group by evaluator use it to compare rather than the 
                            // data value of the row/cell
                            if (this.groupingRows && column.IsGroupByColumn && this.groupByEvaluators[i] is IGroupByEvaluatorEx)
                            {
                                IGroupByEvaluatorEx evaluator = (IGroupByEvaluatorEx)this.groupByEvaluators[i];
                                result = evaluator.Compare(rowX.Cells[column], rowY.Cells[column]);
                                this.groupByEvaluatorExUsed = true;
                            }
                            else if (column.SortComparer != null)
                                result = column.SortComparer.Compare(rowX.Value, rowY.Value);
                            else
                                result = RowsCollection.RowsSortComparer.DefaultCompare(rowX.Value, rowY.Value, column);

                            if (result != 0)
                            {
                                if (column.SortIndicator == SortIndicator.Descending)
                                    result *= -1;
                                return result;
                            }
                        }
                    }

                }

                if (0 == result)
                {                    
                    // Ties fall back to list order, so distinct group-by rows never compare equal.
                    result = (rowX.ListIndex >= rowY.ListIndex) ? 1 : -1;
                }
				
				return result;
			}
			#endregion Compare

	
			#region IComparer<UltraGridGroupByRow> Members
			int IComparer<UltraGridGroupByRow>.Compare(UltraGridGroupByRow rowX, UltraGridGroupByRow rowY)
			{
				return this.CompareHelper(rowX, rowY);
			}
			#endregion
		}
        #endregion GroupByRowsSortComparer
        #region ListIndexComparer
        internal class ListIndexComparer : IComparer
		{
			public int Compare( object x, object y )
			{
				UltraGridRow rowX = (UltraGridRow)x;
				UltraGridRow rowY = (UltraGridRow)y;

				// A null row counts as list index -1, so it sorts before every row with a
				// non-negative index, and two nulls compare equal.
				int indexOfX = rowX == null ? -1 : rowX.ListIndex;
				int indexOfY = rowY == null ? -1 : rowY.ListIndex;

				if (indexOfX < indexOfY)
					return -1;
				else if (indexOfX == indexOfY)
					return 0;

				return 1;
			}
		}
		#endregion ListIndexComparer
		#region RowsSparseArray
		//
		internal class RowsSparseArray : Infragistics.Shared.SparseArray
		{
			private RowsCollection ownerRowsCollection;

			internal RowsSparseArray(RowsCollection rows) : base( true )
			{
				this.ownerRowsCollection = rows;
			}

			protected override object GetOwnerData( object item )
			{
                return ((UltraGridRow)item).unsortedRows_SparseArrayOwnerData;
			}

			protected override void SetOwnerData( object item, object ownerData )
			{
                ((UltraGridRow)item).unsortedRows_SparseArrayOwnerData = ownerData;
			}

			
			internal UltraGridRow GetItem( int index, bool create )
			{
                bool junk;
				return this.GetItem( index, create, false, out junk );
			}

            internal UltraGridRow GetItem( int index, bool create,
                bool calledFromScrollCountManagerSparseArray, out bool newRowCreated )
			{
                newRowCreated = false;

				// A missing row is allocated only when create is true. Otherwise null is returned.
				UltraGridRow row = (UltraGridRow)this[ index ];

				if ( null == row && create ) 
				{
					// The new row is placed at the same index in both the unsorted and the sorted
					// sparse arrays, so the two keep matching indices. InitializeRow fires only
					// after both hold the row.
					row = this.ownerRowsCollection.AllocateNewRow( index );
                    newRowCreated = true;
					this[ index ] = row;

					// When called from the scroll count manager's sparse array, only the unsorted
					// array is filled and InitializeRow is not fired here.
					if ( !calledFromScrollCountManagerSparseArray )
					{
						// set the new row into the sorted array as well, so that the
						// indices in both the sorted and unsorted sparse arrays match.
						//
						UltraGridRow temp = (UltraGridRow)this.ownerRowsCollection.SparseArray[ index ];
						this.ownerRowsCollection.SparseArray[ index ] = row;

						row.FireInitializeRow();
					}
				}

				return row;
			}

			internal UltraGridRow[] ToArray(bool create, bool syncWithSortedSparseArray) 
			{
                return this.ToArray( create, syncWithSortedSparseArray, false );
            }

            internal UltraGridRow[] ToArray( bool create, bool syncWithSortedSparseArray, bool dontFireInitializeRowOnNewRows )
            {
                UltraGridRow[] rows = (UltraGridRow[])this.ToArray(typeof(UltraGridRow));

				if (create)
				{
					for (int i = 0; i < rows.Length; i++)
					{
						if (null == rows[i])
						{
							// Going through GetItem also fills the sorted array and fires
							// InitializeRow. The other branch fills only the unsorted array.
							if ( syncWithSortedSparseArray )
							{
								bool junk;
								rows[i] = this.GetItem( i, true, false, out junk );
							}
							else
							{
								UltraGridRow row = this.ownerRowsCollection.AllocateNewRow(i);
                                rows[i] = row;
                                this[i] = row;

                                // InitializeRow can be suppressed for rows created here, for
                                // example so it can be fired later in bulk.
                                if ( !dontFireInitializeRowOnNewRows )
                                    row.FireInitializeRow();
							}
						}
					}
				}

				return rows;
			}
		}
		#endregion RowsSparseArray

		#region MeetsCriteriaGridRowType

		internal class MeetsCriteriaGridRowType : IMeetsCriteria
		{
			GridRowType rowTypes;
			UltraGridBand bandToMatch;

			internal MeetsCriteriaGridRowType( GridRowType rowTypes, UltraGridBand bandToMatch )
			{
				this.rowTypes = rowTypes;
				this.bandToMatch = bandToMatch;
			}

			private bool DoesRowMatchRowType( UltraGridRow row )
			{
				// A row matches when it is a data row and DataRow is requested, or a group-by row
				// and GroupByRow is requested. Flags can be combined.
				if ( ( GridRowType.DataRow & rowTypes ) != GridRowType.None && row.IsDataRow )
					return true;
				else if ( ( GridRowType.GroupByRow & rowTypes ) != GridRowType.None &&	row.IsGroupByRow )
					return true;

				return false;
			}

			#region IMeetsCriteria Members

			public bool MeetsCriteria(object item)
			{
				UltraGridRow row = (UltraGridRow)item;

				// A null bandToMatch matches rows of any band.
				if ( null != this.bandToMatch && !ReferenceEquals(this.bandToMatch, row.BandInternal) )
					return false;

				if ( !DoesRowMatchRowType( row ) )
					return false;
			
				return true;
			}

			#endregion
		}

		#endregion MeetsCriteriaGridRowType

		#region LastListChangedEventInfo

		private class LastListChangedEventInfo
		{
			internal int newIndex;
			internal bool fireInitializeRowInItemMoved;

			internal LastListChangedEventInfo( ListChangedEventArgs e )
			{
				this.newIndex = e.NewIndex;
			}
		}

		#endregion LastListChangedEventInfo

		#region SetCheckStateCache

		internal void SetCheckStateCache( UltraGridColumn column, CheckState state, bool isCancelable, bool synchronize )
		{
			// Exit edit mode on the cell which is being edited before setting the new check
			// state so that it will update the underlying data correctly.
			//
			if ( synchronize )
			{
				UltraGrid grid = this.Layout.Grid as UltraGrid;
				UltraGridCell activeCell = null != grid ? grid.ActiveCell : null;
				if ( null != activeCell && activeCell.IsInEditMode )
				{
					// When ExitEditMode returns true, the method returns early: the check state is
					// left unchanged and the cache is not marked valid.
					if ( activeCell.ExitEditMode( false, false ) )
						return;
				}
			}

            var newState = state;

            CheckState? oldCheckState = null;

            // A column not yet in the cache is reported to handlers as having an old state of
            // Indeterminate.
            bool containsKey = this.checkStateCache.ContainsKey(column);

            if (containsKey)
            {
                oldCheckState = this.checkStateCache[column];
            }

            // Events fire only when the state actually changes or is first set. Setting the same
            // state again only marks the cache valid.
            if (!containsKey ||
                this.checkStateCache[column] != newState)
			{
				BeforeHeaderCheckStateChangedEventArgs args = 
					new BeforeHeaderCheckStateChangedEventArgs(
					column, this, state,
                    oldCheckState.HasValue ? oldCheckState.Value : CheckState.Indeterminate, isCancelable);

				//pass the event through to the main grid control
				this.Layout.Grid.FireCommonEvent( CommonEventIds.BeforeHeaderCheckStateChanged, args);

				// A cancel is honoured only when the change was raised as cancelable.
				if ( args.Cancel && isCancelable )
					return;

				// Handlers may replace the requested state, and their value is the one stored and
				// applied.
				newState = args.NewCheckState;

                checkStateCache[column] = newState;

				column.DirtyHeaderUIElements( this );

				HeaderCheckBoxSynchronization synchronization = column.HeaderCheckBoxSynchronizationResolved;

				// Cells are written only when synchronizing, the column synchronizes per rows
				// collection, and the state is Checked or Unchecked. Indeterminate never changes
				// cell values.
				if ( synchronize && synchronization == HeaderCheckBoxSynchronization.RowsCollection && newState != CheckState.Indeterminate )
				{
					column.SetCellValuesBasedOnCheckState( this, newState );
				}
								
				this.Layout.Grid.FireCommonEvent( CommonEventIds.AfterHeaderCheckStateChanged, 
					new AfterHeaderCheckStateChangedEventArgs( column, this ));
			}	

			// This is reached on both the unchanged and the changed paths, but not after a cancel
			// or an early edit-mode return.
			this.checkStateCacheValidHashTable[ column ] = true;
		}

		#endregion SetCheckStateCache

		#region RaiseDataChangedEvent

		// Event to notify listeners about changes to the actual data
		internal event CheckedListSettings.DataChangedHandler DataChanged;

		internal void FireDataChanged ( CheckedListSettings.DataChangedEventArgs args )
		{
			// With no subscribers this does nothing.
			if ( this.DataChanged != null )
				this.DataChanged ( this, args );
		}

		internal void RaiseDataChangedEvent( string columnKey )
		{
			// The notice carries only the column key. The other arguments are null.
			CheckedListSettings.DataChangedEventArgs args
				= new CheckedListSettings.DataChangedEventArgs ( null, columnKey, null );

			this.FireDataChanged ( args );
		}

		#endregion RaiseDataChangedEvent
        #region IEnumerable<UltraGridRow> Members

		IEnumerator<UltraGridRow> IEnumerable<UltraGridRow>.GetEnumerator()
		{
			// Rows come in RowEnumerator order, which creates missing rows on demand through the
			// sparse array.
			for (RowEnumerator rowEnumerator = this.GetEnumerator(); rowEnumerator.MoveNext(); )
				yield return rowEnumerator.Current;
		}

		#endregion
		#region ShouldByPassCalcManagerNotifications
		private bool ShouldByPassCalcManagerNotifications()
		{
			// Calc notifications are skipped when there is no calc manager, when notifications are
			// suspended on the layout, or while the top-level rows are syncing or building
			// group-by rows.
			return
				this.CalcManger == null ||

				// If the CalcManagerNotificationsSuspended is true then bypass the notifications.
				// 
				this.Layout.CalcManagerNotificationsSuspended ||
				
				this.TopLevelRowsCollection.inSyncRows || this.TopLevelRowsCollection.inInitGroupByRows;
		}
		#endregion ShouldByPassCalcManagerNotifications

		#region BumpRemovedRowsVersion
		private void BumpRemovedRowsVersion()
		{
			// The version wraps to int.MinValue instead of overflowing, so it is only useful for
			// equality checks, not for ordering.
			if ( this.removedRowsVersion < int.MaxValue )
				this.removedRowsVersion++;
			else
				this.removedRowsVersion = int.MinValue;
		}
		#endregion BumpRemovedRowsVersion

		#region Existing Code

		// Returns the placeholder row, creating it when needed.
		//
		internal UltraGridPlaceholderRow PlaceHolderRow
		{	
			get
			{
				// The placeholder row is created on first access and then reused for this
				// collection.
				if ( this.placeHolderRow == null )
				{
					this.placeHolderRow = new UltraGridPlaceholderRow( this );
				}

				return this.placeHolderRow;
			}
		}

		internal bool ShouldAddPlaceholderChildRow
		{
			get
			{
				UltraGridBand savedBand = this.band;

				UltraGridLayout savedLayout = savedBand.Layout;
				return savedBand.ShouldAddPlaceholderChildRow( savedLayout.ViewStyleImpl, this );
			}
		}

		/// <summary>
		/// Gets the last UltraCheckbox cell that was checked in RADIO control display style.
		/// </summary>
		/// <returns>
		/// The last UltraCheckbox cell that was checked in RADIO control display style.
		/// </returns>
		internal UltraGridCell GetLastCheckedRadioButtonCell()
		{
			if ( this.lastCheckedRadioButtonCellRef == null )
				return null;

			// The cell is held weakly, so null is returned once it has been collected.
			return GridUtils.GetWeakReferenceTarget( this.lastCheckedRadioButtonCellRef ) as UltraGridCell;
		}

		#endregion // Existing Code
	}

	#region RowEnumerator
	/// <summary>
	/// Enumerator over the rows of a rows collection or a selected rows collection.
	/// </summary>
	public class RowEnumerator : IEnumerator
	{
		private IEnumerator enumerator;

		/// <summary>
		/// Creates an enumerator over the rows of the specified rows collection.
		/// </summary>
		/// <param name="rows">The rows collection</param>
		public RowEnumerator( RowsCollection rows )
		{
			// The sparse array is passed as its own create callback, so empty slots are filled
			// with new rows while enumerating.
			this.enumerator = rows.SparseArray.GetEnumerator( rows.SparseArray );
		}

		/// <summary>
		/// Creates an enumerator over the rows of the specified selected rows collection.
		/// </summary>
		/// <param name="rows">The selected rows collection</param>
		public RowEnumerator( SelectedRowsCollection rows )
		{
			this.enumerator = ((IEnumerable)rows).GetEnumerator();
		}

		/// <summary>
		/// Resets the enumerator.
		/// </summary>
		public void Reset()
		{
			this.enumerator.Reset();
		}

		object IEnumerator.Current
		{
			get
			{
				return this.enumerator.Current;
			}
		}

		/// <summary>
		/// Gets the current row.
		/// </summary>
		public UltraGridRow Current
		{
			get
			{
				return (UltraGridRow)this.enumerator.Current;
			}
		}

		/// <summary>
		/// Moves to the next row.
		/// </summary>
		/// <returns>True if there is a next row.</returns>
		public bool MoveNext()
		{
			return this.enumerator.MoveNext();
		}
	}
	#endregion RowEnumerator

	#region RowsCollectionAccessibleObject
	/// <summary>
	/// Represents the rows collection accessible object
	/// </summary>
	public class RowsCollectionAccessibleObject : AccessibleObjectWrapper
	{
		#region Private Members

		private RowsCollection rowsCollection = null;

		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Constructor for RowsCollectionAccessibleObject
		/// </summary>
		/// <param name="rowsCollection">RowsCollection</param>
		public RowsCollectionAccessibleObject(RowsCollection rowsCollection)
		{
			this.rowsCollection = rowsCollection;
		}
		#endregion Constructor

		#region Bounds

		/// <summary>
		/// Gets back the screen position of the rows collection.
		/// </summary>
		public override System.Drawing.Rectangle Bounds
		{
			get
			{
                // Check that the rowsCollection still exists
                if ( this.rowsCollection == null || this.rowsCollection.Band == null )
                    return base.Bounds;

				// Without a data area element, the bounds are empty.
				UIElement uiElement = this.rowsCollection.Band.Layout.UIElementInternal.GetDescendant( typeof( DataAreaUIElement ) ) as DataAreaUIElement;
				if ( null == uiElement )
					return Rectangle.Empty;
			
				Control grid = uiElement.Control;

				if ( this.IsRootRowsCollection && null != grid )
				{
					return grid.RectangleToScreen( uiElement.ClipRect );
				}
				else if ( !this.IsRootRowsCollection )
				{
					// For a child collection, the bounds are the union of the header element and
					// every row element that has a UI element, converted to screen coordinates
					// when a control exists.
					Rectangle rect = Rectangle.Empty;

					if ( this.rowsCollection.Band.HeadersAreaVisible )
					{
						UIElement headerElem = uiElement.GetDescendant( typeof( HeaderUIElement ), this.rowsCollection );
						if ( null != headerElem )
							rect = headerElem.ClipRect;
					}

					if ( this.rowsCollection.Count > 0 )
					{
						// When there is no header rectangle, the union starts from the first row,
						// so it does not grow from an empty origin.
						if ( Rectangle.Empty == rect )
						{
							UIElement firstRowElem = this.rowsCollection[ 0 ].GetUIElement( );
							if ( null != firstRowElem )
								rect = firstRowElem.ClipRect;
						}

						foreach ( UltraGridRow row in this.rowsCollection )
						{
							UIElement rowElem = row.GetUIElement( );
							if ( null != rowElem )
								rect = Rectangle.Union( rect, rowElem.ClipRect );
						}
					}

					return null == grid ? rect : grid.RectangleToScreen( rect );
				}

				// This is reached only for a root collection whose data area has no control.
				return base.Bounds;
			}
		}

		#endregion Bounds

		#region GetChild

		/// <summary>
		/// Gets back the specified child accessible object. The 0-based index of the child can be between 0 and value returned by GetChildCount() - 1.
		/// </summary>
		/// <param name="index">Zero based child index.</param>
		/// <returns></returns>
		public override AccessibleObject GetChild(int index)
		{
			// If headers are visible then the first child is the header.
			// 
			if ( this.rowsCollection.Band.HeadersAreaVisible ) 
			{
				if ( 0 == index )
					return this.rowsCollection.Band.ColHeadersAccessibilityObject;
				else
					index--;
			}

			// Children are ordered as: header, top add row, rows, bottom add row, card scrollbars,
			// column scrollbar, row scrollbar. GetChildCount must count the same items in the same
			// order.
			TemplateAddRowLocation multipleRows = this.rowsCollection.TemplateRowLocationDefault;

			// If template add row is visible and we are supposed to show it at top then the
			// the next child should be the template add row.
			//
			if ( TemplateAddRowLocation.Top == multipleRows ) 
			{
				if ( 0 == index )
					return this.rowsCollection.TemplateAddRow.AccessibilityObject;
				else
					index--;
			}

			// Rows start after the above two things.
			//
			int rowCount = this.rowsCollection.Count;
			if ( 0 <= index && rowCount > index )
			{
				return this.rowsCollection[ index ].AccessibilityObject;
			}
			else
				index -= rowCount;

			// After the rows there is template add row, if its is shown at the bottom.
			//
			if ( TemplateAddRowLocation.Bottom == multipleRows ) 
			{
				if ( 0 == index )
					return this.rowsCollection.TemplateAddRow.AccessibilityObject;
				else
					index--;
			}

			// After the TemplateAddRow, the scrollbars come.
			//
			int cardViewBandsCount = this.rowsCollection.Layout.SortedBands.Count;
			// The index is checked against the band count before the card scrollbar of that band
			// is looked up.
			if ( 1 <= cardViewBandsCount && 0 <= index && cardViewBandsCount > index )
			{
				AccessibleObject dummybSb = this.rowsCollection.Layout.SortedBands[ index ].CardScrollbarAccessibilityObject;
				if ( null != dummybSb )
				{
					if ( 0 == index ) 
						return dummybSb;
					else
						index--;
				}
			}

			// If this is the root rows collection then 
			// return the scrollbar accessibility objects.
			//
			if ( this.IsRootRowsCollection )
			{
				ColScrollRegion csr = this.Grid.ActiveColScrollRegion;
				if ( null != csr )
				{
					UIElement dataAreaUI = this.Grid.DisplayLayout.UIElement.GetDescendant( typeof( DataAreaUIElement ) );
					if ( null != dataAreaUI )
					{
						UIElement csbUI = dataAreaUI.GetDescendant( typeof( ColScrollbarUIElement ), csr );
						if ( null != csbUI ) 
						{
							if ( 0 == index )
								return csbUI.AccessibilityInstanceResolved;
							else
								index--;
						}

						RowScrollRegion rsr = this.Grid.ActiveRowScrollRegion;
						if ( null != rsr )
						{
							UIElement rsbUI = dataAreaUI.GetDescendant( typeof( RowScrollbarUIElement ), rsr );
							if ( null != rsbUI ) 
							{
								if ( 0 == index )
									return rsbUI.AccessibilityInstanceResolved;
								else
									index--;
							}
						}
					}
				}
			}

			// An index past all known children goes to the base implementation.
			return base.GetChild (index);
		}

		/// <summary>
		/// Gets back the child count. The return value decides the upperbound of the index parameter that the GetChild method takes.
		/// </summary>
		/// <returns></returns>
		public override int GetChildCount() 
		{
			int ret = 0;
			if ( this.rowsCollection.Band.HeadersAreaVisible )
				ret++;

			ret += this.rowsCollection.Count;

			// Any template location other than None adds one child, matching either the top or the
			// bottom slot in GetChild.
			if ( TemplateAddRowLocation.None != this.rowsCollection.TemplateRowLocationDefault )
				ret++;

			foreach ( UltraGridBand cvBand in this.rowsCollection.Layout.SortedBands )
			{
				if ( null != cvBand.CardScrollbarAccessibilityObject )
					ret++;
			}

			if ( this.IsRootRowsCollection )
			{
				ColScrollRegion csr = this.Grid.ActiveColScrollRegion;
				if ( null != csr )
				{
					UIElement dataAreaUI = this.Grid.DisplayLayout.UIElement.GetDescendant( typeof( DataAreaUIElement ) );
					if ( null != dataAreaUI )
					{
						UIElement csbUI = dataAreaUI.GetDescendant( typeof( ColScrollbarUIElement ), csr );
						if ( null != csbUI ) 
							ret++;

						RowScrollRegion rsr = this.Grid.ActiveRowScrollRegion;
						if ( null != rsr )
						{
							UIElement rsbUI = dataAreaUI.GetDescendant( typeof( RowScrollbarUIElement ), rsr );
							if ( null != rsbUI ) 
								ret++;
						}
					}
				}
			}

			return ret;
		}

		#endregion GetChild

		#region GetMarshallingControl
		protected override System.Windows.Forms.Control GetMarshallingControl()
		{
			// Check that the rowsCollection still exists
			return this.rowsCollection == null ? null : this.rowsCollection.Layout.Grid;
		}
		#endregion // GetMarshallingControl

		#region HitTest

		/// <summary>
		/// Hit tests the given screen point and returns an accessible object, if any, under that point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override AccessibleObject HitTest(int x, int y) 
		{
			// Children are tested in order, and the first one whose bounds contain the point wins.
			int numChildren = this.GetChildCount( );
			for ( int i = 0; i < numChildren; i++ ) 
			{
				AccessibleObject child = this.GetChild( i );
				if ( null != child )
				{
					Rectangle r = child.Bounds;
					if ( r.Contains( x, y ) )
						return child;
				}

				// If the row is expanded then also check its child bands.
				//
				UltraGridRow.RowAccessibleObject rowAccObj = AccessibleObjectWrapper.FromAccessibleObject( child ) as UltraGridRow.RowAccessibleObject;
				// For expanded rows, the bounds of child band rows collections are tested too,
				// because they are not direct children.
				if ( null != child && null != rowAccObj && rowAccObj.Row.IsExpanded )
				{
					foreach ( UltraGridChildBand band in rowAccObj.Row.ChildBands )
					{
						Rectangle r = band.RowsCollectionAccessibilityObject.Bounds;
						if ( r.Contains( x, y ) )
							return band.RowsCollectionAccessibilityObject;
					}
				}
			}

			return base.HitTest( x, y );
		}

		#endregion HitTest

		#region Name
		public override string Name
		{
			get
			{
				// An explicitly set name takes precedence, then the band key, then the grid's
				// accessible name.
				string ret = base.Name;
				if ( null != ret && 0 != ret.Length )
					return ret;

				// Return the key of the band as name.
				//
				ret = this.rowsCollection.Band.Key;
				if ( null == ret || 0 == ret.Length )
					return this.Grid.AccessibleName;

				return ret;
			}

			set
			{
				base.Name = value;
			}
		}
		#endregion Name

		#region Parent

		/// <summary>
		/// Gets the parent of this accessible object. This could be a row which owns the rows collection accessibility object or the grid
		/// itself if this is the root rows collection.
		/// </summary>
		public override AccessibleObject Parent
		{
			get
			{
				if ( !this.IsRootRowsCollection )
					return this.rowsCollection.ParentRow.AccessibilityObject;

				return this.Grid.AccessibilityObject;
			}
		}
		#endregion Parent

		#region Role

		/// <summary>
		/// Gets the accessible object role which is AccessibleRole.Table.
		/// </summary>
		public override AccessibleRole Role
		{
			get
			{ 
				return AccessibleRole.Table;
			}
		}
		#endregion Role

		#region Grid
		public UltraGridBase Grid
		{
			get
			{
				// Check that the rowsCollection still exists
				return this.rowsCollection == null ? null : this.rowsCollection.Layout.Grid;
			}
		}
		#endregion Grid

		#region IsRootRowsCollection
		/// <summary>
		/// Gets back a value indicating whether this rows collection the root rows collection.
		/// </summary>
		public bool IsRootRowsCollection
		{
			get
			{
				// The root rows collection is the one without a parent row.
				return null == this.rowsCollection.ParentRow;
			}
		}

		#endregion Root
	}
	#endregion RowsCollectionAccessibleObject

	#endregion RowsCollection
}
