using System;
using System.Collections.Generic;
using Infragistics.Win.CalcEngine;
using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A class that enables us to enumerate over a <see cref="SummarySettings"/>
	/// sub references recalculating the <see cref="SummaryValue"/> corresponding
	/// to the reference.
	/// </summary>
	internal class RefSummaryValueCollection:IUltraCalcReferenceCollection, System.Collections.IEnumerable
	{
		private class RefSummaryValueCollectionEnumerator:System.Collections.IEnumerator
		{
			RefSummaryValueCollection							collection;
			
			RefRowIterator									    rowIterator;

			bool												isCalcDeferredSummary;

			List<SummaryValue>									summaryValues;

			int													index = -1;

			internal RefSummaryValueCollectionEnumerator(RefSummaryValueCollection   collection)
			{
				this.collection = collection;

				UltraGridLayout layout = this.collection.summarySettings.Layout;
				UltraGridRefBase referenceBeingEnumerated = this.collection.referenceBeingEnumerated;
				
				this.rowIterator = RefRowIterator.CreateRowIterator(layout, 
																	collection.scopeRP,
																	referenceBeingEnumerated);

                // Summary values are listed ahead of time only in deferred-summary mode; otherwise
                // each step asks the row iterator for the current collection's summary value.
                this.isCalcDeferredSummary = null != this.collection.referenceBeingEnumerated && this.rowIterator.IsCalcDeferredSummary;

                if (this.isCalcDeferredSummary)
                    this.summaryValues = GetAllMatchingSummaryValues(layout.Grid, referenceBeingEnumerated);
            }

            #region GetAllMatchingSummaryValues

            /// <summary>
            /// Collects the distinct rows collections of every visible row in all scroll regions,
            /// including a group-by row's own children, and keeps the summary values that the
            /// reference contains. Duplicates are skipped, and values without a reference are
            /// ignored.
            /// </summary>
            internal static List<SummaryValue> GetAllMatchingSummaryValues(UltraGridBase grid, UltraGridRefBase referenceBeingEnumerated)
            {
                // Get all the rows collections on all scroll regions, including group by rows collections.
                HashSet<RowsCollection> visibleRowsCollections = new HashSet<RowsCollection>();
                foreach (RowScrollRegion rowScrollRegion in grid.DisplayLayout.RowScrollRegions)
                {
                    foreach (VisibleRow visibleRow in rowScrollRegion.VisibleRows)
                    {
                        UltraGridRow row = visibleRow.Row;
                        visibleRowsCollections.Add(row.ParentCollection);

                        UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
                        if (groupByRow != null)
                            visibleRowsCollections.Add(groupByRow.Rows);
                    }
                }

                // Get the scoped summary values from all the rowcollections associated with a visible row that
                // correspond to the specified reference.
                List<SummaryValue> matchingSummaryValues = new List<SummaryValue>();
                foreach (RowsCollection rows in visibleRowsCollections)
                {
                    foreach (SummaryValue sv in rows.SummaryValues)
                    {
                        // The Contains test is linear, so this costs quadratic time in the number
                        // of matching values; it keeps each summary value listed only once.
                        if (sv.CalcReference != null && referenceBeingEnumerated.ContainsReference(sv.CalcReference) && false == matchingSummaryValues.Contains(sv))
                            matchingSummaryValues.Add(sv);
                    }
                }

                return matchingSummaryValues;
            }

            #endregion //GetAllMatchingSummaryValues

            public object Current
			{
				get
				{
                    if (isCalcDeferredSummary)
                        return summaryValues[index].CalcReference;

                    return RefUtils.GetSummaryValueReference(this.rowIterator.CurrentRowsCollection, this.collection.summarySettings);
                }
			}

            public bool MoveNext()
            {
                // RefRowIterator does everything for us.
                if (isCalcDeferredSummary)
                {
                    // Index -1 means the walk has not started; an empty list returns false at
                    // once.
                    if (index == -1)
                    {
                        if (summaryValues.Count > 0)
                        {
                            index = 0;
                            return true;
                        }
                        return false;
                    }

                    return summaryValues.Count > ++index;
                }
                return rowIterator.MoveNext();
            }

            /// <summary>
            /// Reset clears whichever mode is in use; the two modes never switch after
            /// construction.
            /// </summary>
            public void Reset()
            {
                // RefRowIterator does everything for us.
                if (isCalcDeferredSummary)
                    index = -1;
                else 
                    rowIterator.Reset();
            }
		}

		#region Private Variables

		private		SummarySettings			summarySettings;
		private		RefParser				scopeRP;

		private		UltraGridRefBase		referenceBeingEnumerated;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Intializes a new instance of the RefSummaryValueCollection class.
		/// </summary>
		/// <param name="referenceBeingEnumerated">The reference being enumerated.</param>
		/// <param name="summarySettings">The associated <see cref="SummarySettings"/>.</param>
		/// <param name="scopeRP">The <see cref="RefParser"/> that represents the scope.</param>
		public RefSummaryValueCollection(
			UltraGridRefBase referenceBeingEnumerated,
			SummarySettings summarySettings, 
			RefParser scopeRP)
		{
			// Validate the summary settings.
			if ( null == summarySettings ) 
				throw new ArgumentNullException( "summarySettings" );

			this.summarySettings = summarySettings;
			this.referenceBeingEnumerated = referenceBeingEnumerated;
			this.scopeRP = scopeRP;
		}

		#endregion Constructor

		#region IEnumerable Members

		/// <summary>
		/// Return an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Each call builds a new enumerator, which also builds a new row iterator, so separate
			// enumerations do not share any state.
			return new RefSummaryValueCollection.RefSummaryValueCollectionEnumerator( this );
        }

        #endregion //IEnumerable Members            
	}
}
