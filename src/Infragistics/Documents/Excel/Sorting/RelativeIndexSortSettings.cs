/*
 * Keeps sort conditions keyed by relative index in line with the owner's sort region when that
 * region changes. OnShiftRegion re-keys conditions after cells are inserted or deleted across the
 * sorted axis. OnWidthChanged drops conditions past a narrowed width. OnWorkbookLoaded discards
 * all conditions when the loaded region overlaps a table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.Sorting
{
    /// <summary>
    /// Encapsulates sort settings used to sort a range of cells.
    /// </summary>
    /// <seealso cref="WorksheetSortSettings"/>
	public class RelativeIndexSortSettings : SortSettings<RelativeIndex>
	{
		/// <summary>
		/// Set only while OnShiftRegion's try block runs, and reset in its finally block even if
		/// re-keying throws.
		/// </summary>
		bool _isShiftingRegion;

		internal RelativeIndexSortSettings( ISortSettingsOwner owner, Action<RelativeIndex> validateItem )
            : base( owner, validateItem )
		{
		} // ctor

		/// <summary>
		/// Called by relative index sort settings to notify that a modification has occurred.
		/// </summary>
		internal override void OnSortSettingsModified()
		{
			// While a shift runs, the owner is not told about, and so does not re-sort for, each
			// intermediate remove and add.
			if ( !_isShiftingRegion )
				base.OnSortSettingsModified();
		} // OnSortSettingsModified

		/// <summary>
		/// Called when the associated sort region is reinitialized. The derived class should reinitialize its sortsettings here as well.
		/// </summary>
		protected virtual void InitializeRegion()
		{
		} // InitializeRegion

		/// <summary>
		/// newAddress is the region after the shift and oldAddress the region before it. When rows
		/// are sorted, conditions are keyed by column, so only column extents matter and an
		/// unchanged width returns at once. Sorting columns mirrors this with rows and height.
		/// </summary>
		internal void OnShiftRegion( WorksheetRegionAddress newAddress, WorksheetRegionAddress oldAddress, Infragistics.Documents.Excel.CellShiftOperation shiftOperation )
		{
            bool isSortingRows = SortTypeInternal == WorksheetSortType.Rows;
            // A value of -1 means nothing was inserted or deleted on this axis; the later tests
            // check for >= 0.
            int insertedFirstRelIndex = -1;
            int deletedFirstRelIndex = -1;
            int deletedLastRelIndex = -1;

            int oldWidthOrHeight, oldWidthOrHeightEnd;
            int newWidthOrHeight, newWidthOrHeightEnd;

            if ( isSortingRows )
            {
                if ( newAddress.Width == oldAddress.Width )
                    return;

                oldWidthOrHeight = oldAddress.FirstColumnIndex;
                oldWidthOrHeightEnd = oldAddress.LastColumnIndex;
                newWidthOrHeight = newAddress.FirstColumnIndex;
                newWidthOrHeightEnd = newAddress.LastColumnIndex;

                WorksheetRegionAddress? addressesInvolved = shiftOperation.InsertedRegionAddress;
                if (addressesInvolved != null)
                    insertedFirstRelIndex = addressesInvolved.Value.FirstColumnIndex;
                addressesInvolved = shiftOperation.DeletedRegionAddress;
                if (addressesInvolved != null)
                {
                    deletedFirstRelIndex = addressesInvolved.Value.FirstColumnIndex;
                    deletedLastRelIndex = addressesInvolved.Value.LastColumnIndex;
                }
            }
            else
            {
                if (newAddress.Height == oldAddress.Height)
                    return;

                oldWidthOrHeight = oldAddress.FirstRowIndex;
                oldWidthOrHeightEnd = oldAddress.LastRowIndex;
                newWidthOrHeight = newAddress.FirstRowIndex;
                newWidthOrHeightEnd = newAddress.LastRowIndex;

                WorksheetRegionAddress? addressesInvolved = shiftOperation.InsertedRegionAddress;
                if (addressesInvolved != null)
                    insertedFirstRelIndex = addressesInvolved.Value.FirstRowIndex;
                addressesInvolved = shiftOperation.DeletedRegionAddress;
                if (addressesInvolved != null)
                {
                    deletedFirstRelIndex = addressesInvolved.Value.FirstRowIndex;
                    deletedLastRelIndex = addressesInvolved.Value.LastRowIndex;
                }
            }

            // determine how far sort conditions should be moved.
            int? shiftAmountNullable = null;
            // See if the sort region has been moved, making the SortCondition appear at a different location.
            if (deletedFirstRelIndex >= 0 && deletedFirstRelIndex < oldWidthOrHeight && deletedLastRelIndex > oldWidthOrHeight)
                shiftAmountNullable = shiftOperation.ShiftAmount + (oldWidthOrHeight - deletedFirstRelIndex);
            // If cells were inserted and the region's start moved forward, the part of the shift
            // that only carried the whole region along is subtracted. For example, ShiftAmount 3
            // with the start moving from 2 to 5 gives 0.
            if (!shiftAmountNullable.HasValue && insertedFirstRelIndex >= 0 && newWidthOrHeight > oldWidthOrHeight)
                shiftAmountNullable = shiftOperation.ShiftAmount - (newWidthOrHeight - oldWidthOrHeight);
            // Without either adjustment the raw ShiftAmount applies. The deletion case above adds
            // back the gap between the deleted start and the old region start: with old start 5
            // and deletion from 3, the amount is ShiftAmount + 2.
            int shiftAmount = shiftAmountNullable == null ? shiftOperation.ShiftAmount : shiftAmountNullable.Value;

            _isShiftingRegion = true;
            try
            {
                // Conditions to re-key are collected before any change, so the collection is not
                // modified while it is enumerated.
                var conditionsToMove = new List<KeyValuePair<RelativeIndex, SortCondition>>();
                if (insertedFirstRelIndex >= 0)
                {
                    foreach (KeyValuePair<RelativeIndex, SortCondition> kvp in SortConditions)
                    {
                        RelativeIndex index = kvp.Key;
                        // Positions here are measured from the new start, and a condition at or
                        // past the first inserted cell moves. For example, with new start 4 and an
                        // insert at 6, index 2 (position 6) moves and index 1 stays.
                        if (index.Index + newWidthOrHeight >= insertedFirstRelIndex)
                            conditionsToMove.Add(kvp);
                    }
                }
                if (deletedFirstRelIndex >= 0)
                {
                    List<RelativeIndex> indexesToRemove = new List<RelativeIndex>();
                    foreach (KeyValuePair<RelativeIndex, SortCondition> kvp in SortConditions)
                    {
                        RelativeIndex index = kvp.Key;
                        // For a deletion, positions are measured from the old start, where the
                        // cells stood before they were removed.
                        int newIndex = index.Index + oldWidthOrHeight;
                        if (newIndex >= deletedFirstRelIndex)
                        {
                            // A condition inside the deleted span is dropped, and taken off the
                            // move list if the insertion pass put it there. A condition past the
                            // span is moved.
                            if (newIndex <= deletedLastRelIndex)
                            {
                                if (conditionsToMove.Count > 0)
                                    conditionsToMove.Remove(kvp);
                                indexesToRemove.Add(index);
                            }
                            else
                                conditionsToMove.Add(kvp);
                        }
                    }
                    if (indexesToRemove.Count > 0)
                    {
                        foreach (RelativeIndex indexToRemove in indexesToRemove)
                            SortConditions.Remove(indexToRemove);
                    }
                }
                // Every moved key is removed before any is added back, so a new index cannot
                // collide with an old key that is itself moving. Undo-unit creation is held off
                // meanwhile and restored afterwards.
                if (conditionsToMove.Count > 0)
                {
                    // we have to shift the SortConditions
                    bool oldPreventUndoUnitCreation = Owner.Workbook.PreventUndoUnitCreation;
                    Owner.Workbook.PreventUndoUnitCreation = true;
                    foreach (KeyValuePair<RelativeIndex, SortCondition> kvp in conditionsToMove)
                        SortConditions.Remove(kvp.Key);
                    foreach (KeyValuePair<RelativeIndex, SortCondition> kvp in conditionsToMove)
                    {
                        // Math.Max keeps the index from going below 0 when a negative shift is
                        // larger than the index.
                        SortConditions.Add(new RelativeIndex(Math.Max(0, kvp.Key.Index + shiftAmount)), kvp.Value, false);
                    }
                    Owner.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;
                }
            }
            finally
            {
                _isShiftingRegion = false;
            }
		} // OnShiftRegion

		/// <summary>
		/// Drops conditions at relative index newWidth or beyond, without undo; for example,
		/// newWidth 3 removes 3 and 4 and keeps 0 to 2. The list is created only when something
		/// must go, and removals wait until the enumeration ends.
		/// </summary>
		internal void OnWidthChanged( int newWidth )
		{
			if ( this.SortConditions.Count == 0 )
				return;

			List<RelativeIndex> indexesToRemove = null;
			foreach ( KeyValuePair<RelativeIndex, SortCondition> kvp in this.SortConditions )
			{
				if ( kvp.Key.Index >= newWidth )
				{
					if ( indexesToRemove == null )
						indexesToRemove = new List<RelativeIndex>();
					indexesToRemove.Add( kvp.Key );
				}
			}
			if ( indexesToRemove != null )
			{
				foreach ( RelativeIndex remaining in indexesToRemove )
					this.SortConditions.RemoveNoUndo( remaining );
			}
		} // OnWidthChanged

		/// <summary>
		/// A loaded sort region that overlaps any table's whole region invalidates the settings.
		/// Its conditions are cleared without undo, and InitializeRegion lets the derived class
		/// reset its region.
		/// </summary>
		internal void OnWorkbookLoaded()
		{
			WorksheetRegion sortWorksheetRegion = this.Owner.SortRegion;
			if (sortWorksheetRegion != null)
			{
				bool sortRegionIntersectsTable = false;
				foreach (var table in sortWorksheetRegion.Worksheet.Tables)
				{
					if (sortWorksheetRegion.IntersectsWith(table.WholeTableRegion))
					{
						sortRegionIntersectsTable = true;
						break;
					}
				}
				if (sortRegionIntersectsTable)
				{
					this.SortConditions.ClearNoUndo();
					this.InitializeRegion();
				}
			}
		}
    } // RelativeIndexSortSettings
}
