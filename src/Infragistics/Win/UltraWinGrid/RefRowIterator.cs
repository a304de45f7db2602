using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid;
using System.Diagnostics;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Provides a way to enumerate over the rows that correspond to a given reference.
	/// </summary>
	internal class RefRowIterator
	{
		#region Private Variables

		private UltraGridBand band;
		private RefTuple tuple;
		private RefTuple childTuple;
		private RefRowIterator child;
		private RowsCollection rows;
		private UltraGridRow row;
		private bool firstTime = true;
		private bool recalcDeferredIterator;
		private bool usedInRangeRecalc;
		private FormulaRowIndexSource rowIndexType;
		private bool isCalcDeferredSummary;
		private List<UltraGridRow> recalcDeferredRowsList;
		private UltraGridRow[] rowsSortedByListIndex;
		private int rowIndexInRowsSortedByListIndex = -1;

		#endregion Private Variables

		#region Constructor

		private RefRowIterator(UltraGridBand band, RefTuple tuple)
		{
			this.band = band;
			this.tuple = tuple;
			this.rowIndexType = this.band.FormulaRowIndexSourceResolved;
		}

		#endregion Constructor

		#region Factory

		/// <summary>
		/// Builds a chain of iterators, one per band level in the normalized tuple list, and
		/// returns the head. It returns null when the list is empty.
		/// </summary>
		internal static RefRowIterator CreateRowIterator(UltraGridLayout layout, RefParser rp, UltraGridRefBase referenceBeingEnumerated)
		{
			// Determine the band for this reference.
			UltraGridBand band = null;
			if (referenceBeingEnumerated is SummarySettingsReference)
				band = ((SummarySettingsReference)referenceBeingEnumerated).Summary.Band;
			else if (referenceBeingEnumerated is NestedSummarySettingsReference)
				band = ((NestedSummarySettingsReference)referenceBeingEnumerated).Summary.Band;

			// Determine whether the column reference is used in a range recalc based on list indexes.
			bool usedInRangeRecalc = false;
			if (referenceBeingEnumerated is ColumnReference || referenceBeingEnumerated is NestedColumnReference)
			{
				UltraGridColumn column = referenceBeingEnumerated.ColumnContext;
				if (column != null && FormulaRowIndexSource.ListIndex == column.Band.FormulaRowIndexSourceResolved)
				{
					RowsCollection rowsCollection = (referenceBeingEnumerated is ColumnReference)
						? layout.Rows
						: ((NestedColumnReference)referenceBeingEnumerated).Rows;
					if (rowsCollection != null)
					{
						// The range-recalc flag is set only when the column's rows are at the top
						// level or belong to another band, meaning the reference spans a range.
						if (rowsCollection.Band != column.Band || rowsCollection.IsTopLevel)
						{
							usedInRangeRecalc = true;
						}
					}
				}
			}

			// Get the normalized list
			List<RefTuple> tupleList = RefUtils.InsertGroupByColumnTuples(layout, rp, band);

			// If the tuplelist is empty, then return nothing..
			if (tupleList == null || tupleList.Count == 0)
				return null;

			// Workout the tupleList properties - e.g. RecalcDeferred etc..
			bool recalcDeferred = referenceBeingEnumerated.RecalcDeferred;

			// Initialize loop variables
			UltraGridBand prevTupleBand = null;
			RefTuple prevTuple = null;
			RefRowIterator firstRowIterator = null;
			RefRowIterator prevRowIterator = null;
			bool prevTupleWasChildBand = false;
			bool isCalcDeferredSummary = false;

			foreach (RefTuple tuple in tupleList)
			{
				// Determine if this tuple (or the referenceBeingEnumerated) is an X:All tuple,
				// as opposed to an Irange or just a variable.
				bool tupleScopeIsSummary = RefTuple.RefScope.SummaryValue == tuple.Scope;
				// Deferred recalc survives only while every tuple is an All, Index or SummaryValue
				// scope; any other scope turns it off for the whole chain.
				recalcDeferred = recalcDeferred && (RefTuple.RefScope.All == tuple.Scope ||
							RefTuple.RefScope.Index == tuple.Scope ||
						tupleScopeIsSummary);
				isCalcDeferredSummary = recalcDeferred && tupleScopeIsSummary;

				// Determine the UltraGridBand from the scope names.
				// Note that only the scope names in the first tuple should be UltraGridBand/UltraGridColumn keys;
				// the subsequent ones would refer to a sub-element of an UltraGridBand.

				UltraGridColumn prevTupleColumn = (null != prevTupleBand && RefTuple.RefScope.SummaryValue != tuple.Scope)
					? RefUtils.GetColumn(prevTupleBand, tuple.Name, false)
					: null;

				UltraGridBand newTupleBand = null;
				RefRowIterator newRowIterator = null;

				// A band name starts a new level only for the first tuple or after a chaptered
				// column; group-by bands get no iterator of their own here.
				if (null == prevTupleBand || (null != prevTupleColumn && prevTupleColumn.IsChaptered))
				{
					prevTupleBand = RefUtils.GetBand(layout, prevTupleBand, tuple.Name);
					prevTuple = tuple;

					prevTupleWasChildBand = false;
					if (!prevTupleBand.HasGroupBySortColumns)
					{
						newRowIterator = new RefRowIterator(prevTupleBand, tuple);
						prevTupleWasChildBand = true;
					}
				}
				else
				{
					// If this tuple is a sub-tuple, then store it in the previous tuple;
					// or, create a new RefRowIterator if we are starting a new UltraGridBand-specific tuple set.
					if (false == prevTupleWasChildBand)
					{
						if ((RefTuple.RefScope.SummaryValue != tuple.Scope && prevTupleBand.NormalizedCalcReferenceName == tuple.Name))
						{
							prevTupleWasChildBand = true;
							newRowIterator = new RefRowIterator(prevTupleBand, tuple);
						}
						else if (null != prevTupleColumn && (prevTupleColumn.IsGroupByColumn))
						{
							newRowIterator = new RefRowIterator(prevTupleBand, tuple);
						}
						else
						{
							prevTupleWasChildBand = true;
							// A column tuple that does not name a band becomes the child tuple of
							// a new iterator over the previous band tuple.
							newRowIterator = new RefRowIterator(prevTupleBand, prevTuple);
							newRowIterator.childTuple = tuple;
						}
					}
					else
					{
						prevRowIterator.childTuple = tuple;
					}
				}

				if (null != newRowIterator)
				{
					if (null == firstRowIterator)
						firstRowIterator = newRowIterator;

					if (null != prevRowIterator)
					{
						prevRowIterator.child = newRowIterator;
						prevRowIterator.childTuple = newRowIterator.tuple;
					}

					prevRowIterator = newRowIterator;
				}
			}

			RefRowIterator rri = firstRowIterator;

			// Every level shares the same range and deferred flags, but only the head receives the
			// layout's root rows; the child levels get their rows from MoveNext.
			while (null != rri)
			{
				rri.usedInRangeRecalc = usedInRangeRecalc;
				rri.recalcDeferredIterator = recalcDeferred;
				rri = rri.child;
			}

			firstRowIterator.rows = layout.Rows;
			firstRowIterator.isCalcDeferredSummary = isCalcDeferredSummary;

			return firstRowIterator;
		}

		#endregion Factory

		#region Properties

		private UltraGridLayout Layout { get { return this.band.Layout; } }

		#region Current

		public UltraGridRow Current
		{
			get
			{
				return (null != this.child) ? this.child.Current : this.row;
			}
		}

		#endregion Current

		#region CurrentRowsCollection

		/// <summary>
		/// Returns the <see cref="RowsCollection"/> containing the current row.
		/// </summary>
		public RowsCollection CurrentRowsCollection
		{
			get
			{
				return (null != this.child) ? this.child.CurrentRowsCollection : this.rows;
			}
		}

		#endregion CurrentRowsCollection

		#endregion Properties

		#region Methods

		#region GetFirstRow

		UltraGridRow GetFirstRow( )
		{
			FormulaRowIndexSource rowIndexType = this.rowIndexType;
			if (FormulaRowIndexSource.ListIndex == rowIndexType)
			{
				if (null == this.child)
				{
					// The sorted array is rebuilt each time a walk starts, so it never reflects an
					// earlier collection.
					rowsSortedByListIndex = null;
					rowIndexInRowsSortedByListIndex = -1;

					if (this.usedInRangeRecalc)
					{
						// Only the first unsorted row is tested for descent from this collection;
						// when it fails, the walk ends with no rows rather than scanning further.
						var firstUnsortedRow = this.rows.UnSortedActualRows.Count > 0 ? this.rows.UnSortedActualRows.GetItem(0, true) : null;
						if (null != firstUnsortedRow && firstUnsortedRow.IsDescendantOf(this.rows))
						{
							// Get the list of sorted and filtered rows in their "unsorted" order.
							rowsSortedByListIndex = this.rows.UnSortedActualRows.ToArray(true, true);
						}
						else
						{
							// Even the first unsorted row is not a descendant, so no need to look further.
							return null;
						}
					}
					else
					{
						// If we have GroupBy rows, we already keep the rows list sorted by ListIndex.
						if (false == rows.IsGroupByRows)
						{
							// Get the list of unfiltered rows in their sorted order.
							this.rowsSortedByListIndex = (UltraGridRow[])rows.All;

							// Sort the rows.
							Utilities.SortMerge(rowsSortedByListIndex, new RowsCollection.ListIndexComparer( ) );
						}
					}

					if (null != rowsSortedByListIndex)
					{
						if (rowsSortedByListIndex.Length > 0)
							return this.rowsSortedByListIndex[this.rowIndexInRowsSortedByListIndex = 0];

						rowsSortedByListIndex = null;
						return null;
					}
				}

				// Assign FormulaRowIndexSource to RowIndex - which means that we'll be recalculating the rows in the order
				// of their indexes, and these ranges will recalculate properly. In other words, recalculating an I formula
				// that refers to an X range of rows will be safe.
				//
				rowIndexType = FormulaRowIndexSource.RowIndex;
			}

			UltraGridRow row = RefUtils.GetRow( rows, 0, rowIndexType );

			return row;
		}

		#endregion GetFirstRow

		#region GetNextRow

		UltraGridRow GetNextRow( )
		{
			FormulaRowIndexSource rowIndexType = this.rowIndexType;

			if ( FormulaRowIndexSource.ListIndex == rowIndexType )
			{
				// Group-by rows and parent levels cannot use the flat list-index array, so they
				// fall through to the row-index lookup below.
				if ( null == this.child && false == this.row.IsGroupByRow )
				{
					++rowIndexInRowsSortedByListIndex;

					// Past the end of the sorted array, or when no array was built because the
					// rows are group-by rows, this returns null and the walk stops.
					return null != this.rowsSortedByListIndex && this.rowIndexInRowsSortedByListIndex < this.rowsSortedByListIndex.Length
						? this.rowsSortedByListIndex[this.rowIndexInRowsSortedByListIndex]
						: null;
				}

				// Switch to RowIndex mode because GetRowCalcIndex will always return a correct row index in that mode.
				rowIndexType = FormulaRowIndexSource.RowIndex;
			}

			int i = RefUtils.GetRowCalcIndex(this.row, rowIndexType);
			if (i < 0)
				return null;

			UltraGridRow row = RefUtils.GetRow( this.rows, ++i, rowIndexType );

			return row;
		}

		#endregion GetNextRow

		#region MoveNext

		public bool MoveNext( )
		{
			// After the first call, the innermost level is advanced first; this level only moves
			// on once the child has run out of rows, like an odometer.
			if (null != this.child && !this.firstTime && this.child.MoveNext())
				return true;

			bool firstTime;
			do
			{
				firstTime = this.firstTime;
				this.firstTime = false;
				if ( this.recalcDeferredIterator )
				{
					if ( firstTime )
						recalcDeferredRowsList = this.Layout.GetVisibleRowsFromAllScrollRegions( rows, false, false, true );

					do
					{
						// IndexOf returns -1 for a row that is no longer in the snapshot, so the
						// index becomes 0 and the walk restarts from the first visible row.
						int index = null == this.row ? 0 : 1 + this.recalcDeferredRowsList.IndexOf( this.row );
						this.row = index < 0 || index >= this.recalcDeferredRowsList.Count ? null : this.recalcDeferredRowsList[index];
						// For an index scope, rows whose calc index differs from the scope index
						// are skipped; for example, with ScopeIndex 3, only the row whose calc
						// index is 3 is returned.
						if ( null != row && RefTuple.RefScope.Index == tuple.Scope &&
							tuple.ScopeIndex != RefUtils.GetRowCalcIndex( row ) )
							continue;
						break;
					}
					while ( true );
				}
				else
				{
					RefTuple.RefScope tupleScope = this.tuple.Scope;

					if ( null != this.childTuple )
					{
						if ( RefTuple.RefScope.All == this.childTuple.Scope )
						{
							// if the childTuple Scope were all it is pointless to recalculate this tuple because it will always
							// evaluate to the same list no matter what the index is.
							tupleScope = RefTuple.RefScope.All;
						}
						else if ( RefTuple.RefScope.SummaryValue == this.childTuple.Scope && !firstTime )
						{
							// There is no reason to recalculate the summary value more than once.
							// 
							row = null;
							return false;
						}
					}

					switch ( tupleScope )
					{
						case RefTuple.RefScope.Any:
						case RefTuple.RefScope.All:
							row = firstTime
								? GetFirstRow( )
								: GetNextRow( );
							// If the row is null and the child is x:All, then return true so that we evaluate
							// the formula once since the x:All propgates the Null into cells where the scope bands are.
							if ( firstTime && null == row && null != childTuple && RefTuple.RefScope.SummaryValue == childTuple.Scope )
								return true;
							break;

						case RefTuple.RefScope.Index:
							// An index scope yields at most one row: the second call sets the row
							// to null and ends the walk.
							row = firstTime ? RefUtils.GetRow( this.rows, tuple.ScopeIndex ) : null;

							// In list-index mode the row found by index may belong to another
							// collection, so it is dropped unless its parent is the collection
							// being walked.
							if (FormulaRowIndexSource.ListIndex == this.rowIndexType 
								&& null != row
								&& this.rows != ( null != row ? row.ParentCollection : null ))
							{
								// If we are processing ListIndex based formulas, then get the target row based on the 
								// list index order and then check whether it is a child of the current rows collection because
								// that's why we are doing this to begin with.
								// 
								row = null;
							}
							break;

						case RefTuple.RefScope.Identifier:
							{
								this.row = firstTime ? GetFirstRow( ) : GetNextRow( );
								RefParser.NameValuePair[] nvpairs = null;
								if (null != this.row)
								{
									// Group-by rows are matched by their column's reference name
									// against the scope ID as a whole; other rows parse the scope
									// ID into name-value pairs, and a parse error throws.
									if (this.row.IsGroupByRow)
									{
										nvpairs = new RefParser.NameValuePair[] { 
											 new RefParser.NameValuePair(
												( (UltraGridGroupByRow)this.row ).Column.FormulaHolder.NormalizedCalcReferenceName, tuple.ScopeID ) };
									}
									else
									{
										string errStr;
										nvpairs = RefParser.ParseNameValuePairs( tuple.ScopeID, out errStr );

										if ( null != errStr )
											throw new UltraCalcException( errStr );
									}
								}

								// Loop while we don't find a row matching the corresponding column's value.
								while ( null != this.row && false == RefUtils.DoesRowMatchCriteria( this.row, nvpairs ) )
									this.row = GetNextRow( );
							}
							break;

						case RefTuple.RefScope.RelativeIndex:
						default:
							throw new UltraCalcException(SR.GetString("LER_Calc_InvalidReference_InvalidScope", tuple.ToString()));
					}
				}

				// If the row is not null and we have a child (key if we are enumerating for a range ref) 
				// then init the rows collection so that we can enumerate over the children recalculating.
				if ( null != this.row && null != this.child )
					this.child.InitRowsCollection( this.row.ChildBands[ this.child.band ].Rows );
			}
			while ( null != this.row && null != this.child && false == this.child.MoveNext( ) );

			return null != this.row;
		}

		#endregion MoveNext

		#region Reset

		/// <summary>
		/// Resets the last returned row such that next call to <see cref="MoveNext"/> will
		/// return the first row enumerated.
		/// </summary>
		public void Reset( )
		{
			this.row = null;
			this.firstTime = true;
		}

		#endregion Reset

		#region InitRowsCollection

		private void InitRowsCollection( RowsCollection rows )
		{
			this.rows = rows;
			this.Reset( );
		}

		#endregion InitRowsCollection

		#endregion Methods

		#region IsCalcDeferredSummary

		internal bool IsCalcDeferredSummary
		{
			get { return this.isCalcDeferredSummary; }
		}

		#endregion IsCalcDeferredSummary

		#region GetSummarySettingsReference

		private static SummarySettingsReference GetSummarySettingsReference( UltraGridRefBase subReference )
		{
			NestedSummarySettingsReference nsr = subReference as NestedSummarySettingsReference;
			if (nsr != null)
				return nsr.SummaryReference;

			GroupLevelSummarySettingsReference glssr = subReference as GroupLevelSummarySettingsReference;
			if (glssr != null)
				return glssr.Summary.CalcReference;

			return null;
		}

		#endregion GetSummarySettingsReference
	}
}
