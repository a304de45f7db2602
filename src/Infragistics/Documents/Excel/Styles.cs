/*
 * Defines pieces of cell format storage: a block pairing an index with an array of formats, the
 * workbook's cached format collection, and a resolved format for merged regions. The collection
 * notifies each format as it enters or leaves the cache, so the format can track its use of a
 * style. The merged-region resolver answers adjacent border queries from the region's merged
 * border values.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel
{
    #region WorksheetCellFormatBlock Struct

    internal struct WorksheetCellFormatBlock
    {
        public readonly short BlockIndex;

        public readonly WorksheetCellFormatData[] CellFormats;

        public WorksheetCellFormatBlock(short blockIndex, WorksheetCellFormatData[] cellFormats)
        {
            this.BlockIndex = blockIndex;
            this.CellFormats = cellFormats;
        }

    }

    #endregion
    #region WorksheetCellFormatCollection Class

    internal class WorksheetCellFormatCollection : GenericCachedCollectionEx<WorksheetCellFormatData>
    {
        /// <summary>
        /// Passes the workbook's MaxCellFormats through to the cached collection base.
        /// </summary>
        public WorksheetCellFormatCollection(WorksheetCellFormatData defaultElement, Workbook workbook)
            : base(defaultElement, workbook, workbook.MaxCellFormats)
        {
        }

        #region AddDirect

        // This method is used during serialization.
        // 
        internal void AddDirect(WorksheetCellFormatData cellFormat)
        {
            WorksheetCellFormatData dummy;
            // Adds the format to the cache only when no equal item is already there; neither the
            // out item nor the returned flag is used.
            bool isNewItem = this.cache.AddIfItemDoesntExist(cellFormat, out dummy);
        }

        #endregion // AddDirect

        #region OnElementAdded/OnElementRemoved

        // A cell format based on a style is a user of the style while it is in the cache (a built-in style is saved
        // while formats use it).
        internal override void OnElementAdded(WorksheetCellFormatData element)
        {
            base.OnElementAdded(element);
            // Base bookkeeping runs first, then the format is told it has entered the collection.
            element.OnAddedToCellFormats();
        }

        internal override void OnElementRemoved(WorksheetCellFormatData element)
        {
            base.OnElementRemoved(element);
            // Removal follows the same order: base bookkeeping, then the format is told it has
            // left.
            element.OnRemovedFromCellFormats();
        }

        #endregion // OnElementAdded/OnElementRemoved
    }

    #endregion

    #region WorksheetMergedCellFormatDataResolved Class

    internal class WorksheetMergedCellFormatDataResolved : WorksheetCellFormatDataResolved
    {
        #region Private Vars

        private WorksheetMergedCellsRegion _mergedCellRegion;

        #endregion // Private Vars

        #region Constructor

        public WorksheetMergedCellFormatDataResolved(WorksheetMergedCellsRegion mergedCellRegion) : base(mergedCellRegion.CellFormatInternal)
        {
            this._mergedCellRegion = mergedCellRegion;
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region GetAdjacentBorderValue

        internal override bool GetAdjacentBorderValue(CellFormatValue borderProperty, out object value)
        {
            Dictionary<CellFormatValue, object> dictionary = this._mergedCellRegion.GetMergedCellBorderValues(borderProperty, true);

            dictionary.TryGetValue(borderProperty, out value);

            // Returns true only when a found value differs from the property's default; when the
            // key is missing, TryGetValue leaves value null and that null is compared against the
            // default.
            return !object.Equals(value, WorksheetCellFormatData.GetDefaultValue(borderProperty));
        }

        #endregion // GetAdjacentBorderValue
        #endregion // Base Class Overrides
    }

    #endregion // WorksheetMergedCellFormatDataResolved Class
}
