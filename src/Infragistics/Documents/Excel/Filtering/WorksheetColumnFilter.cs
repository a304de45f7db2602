/*
 * Represents one column's filter within a worksheet's filter region, pairing a Filter with an
 * address narrowed to a single column. A relative index is turned into an absolute column once,
 * against the filter region's first column, and RelativeColumnIndex turns it back against the
 * current region. ShiftRegion keeps the stored address in step with cell shift operations, and
 * entries compare by absolute column. A change to the filter is handled by asking the worksheet's
 * filter settings to reapply filters, and matching reads the data area's row span from
 * GetDataAreaRowIndexes.
 */
using System;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Filtering
{
    internal class WorksheetColumnFilter : IFilterable, IWorkbookProvider, IWorksheetProvider, IComparable<WorksheetColumnFilter>
    {
        // Fields
        private readonly Worksheet _owner;
        /// <summary>
        /// Single-column address that keeps the filter region's rows as they were when
        /// InitializeRelativeIndex last ran; ShiftRegion replaces it when cells move.
        /// </summary>
        private WorksheetRegionAddress _regionAddress;
        private Filter _filter;

        //------------------------------------------------------------ 
        //  Constructor 
        //------------------------------------------------------------ 
        internal WorksheetColumnFilter(Worksheet owner)
        {
            _owner = owner;
        }

        internal WorksheetColumnFilter(Worksheet owner, int relativeColumnIndex)
            : this(owner)
        {
            InitializeRelativeIndex(relativeColumnIndex);
        }

        //------------------------------------------------------------ 
        //  InitializeFilter Method 
        //------------------------------------------------------------ 
        internal void InitializeFilter(Filter filter)
        {
            _filter = filter;
        }

        //------------------------------------------------------------ 
        //  InitializeRelativeIndex Method 
        //------------------------------------------------------------ 
        internal void InitializeRelativeIndex(int relativeColumnIndex)
        {
            // The filter settings must already have a region here, since its address is read
            // directly; RelativeColumnIndex, by contrast, tolerates a missing region.
            WorksheetRegionAddress sortOrFilterAddress = _owner.FilterSettings.Region.Address;
            // For example, a region starting at column 3 with relative index 2 gives column 5; the
            // cast to short means a sum above short's range wraps.
            short key = (short)(sortOrFilterAddress.FirstColumnIndex + relativeColumnIndex);
            // Both column bounds are set to the same column, so the address is exactly one column
            // wide.
            _regionAddress = sortOrFilterAddress.WithFirstColumnIndex(key).WithLastColumnIndex(key);
        }

        //------------------------------------------------------------ 
        //  Properties 
        //------------------------------------------------------------ 
        /// <summary>
        /// Gets the actual column index (not relative to the filtered area region) associated with this filter
        /// </summary>
        public short ColumnIndex
        {
            get
            {
                return _regionAddress.FirstColumnIndex;
            }
        }

        public Filter Filter
        {
            get
            {
                return _filter;
            }
        }

        public WorksheetRegionAddress Region
        {
            get
            {
                return _regionAddress;
            }
        }

        /// <summary>
        /// Gets the column index relative to the sortorfilter region
        /// </summary>
        public int RelativeColumnIndex
        {
            get
            {
                // With no filter region the offset is 0 and the absolute column is returned; with
                // a region starting at column 3, a filter at column 5 gives 2.
                int relativeStartIndex = _owner.FilterSettings.Region == null ? 0 : _owner.FilterSettings.Region.FirstColumn;
                return this._regionAddress.FirstColumnIndex - relativeStartIndex;
            }
        }

        public Workbook Workbook
        {
            get
            {
                return _owner.Workbook;
            }
        }

        public Worksheet Worksheet
        {
            get
            {
                return _owner;
            }
        }

        //------------------------------------------------------------ 
        //  OnFilterModified Method 
        //------------------------------------------------------------ 
        public void OnFilterModified()
        {
            // Edits to the filter take effect only through this call to the owning worksheet's
            // filter settings.
            _owner.FilterSettings.ReapplyFilters();
        }

        //------------------------------------------------------------ 
        //  ShiftRegion Method 
        //------------------------------------------------------------ 
        internal ShiftAddressResult ShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            WorksheetRegionAddress currentRegion = _regionAddress;
            WorksheetRegionAddress regionToShift = currentRegion;

            // The copy is shifted by reference, so the stored address stays untouched until the
            // comparison below.
            shiftOperation.ShiftRegionAddress(ref regionToShift, false);

            // An unchanged address reports no shift and leaves the field as it is.
            if (currentRegion == regionToShift)
                return ShiftAddressResult.NoShiftResult;

            _regionAddress = regionToShift;
            return ShiftAddressResult.DidShiftResult;
        }

        #region IComparable<WorksheetColumnFilter> Members

        int IComparable<WorksheetColumnFilter>.CompareTo(WorksheetColumnFilter other)
        {
            // A null entry sorts before any filter.
            if (other == null)
                return 1;

            // Ordering uses the absolute column, so it follows the sheet's layout even after
            // shifts.
            return ColumnIndex.CompareTo(other.ColumnIndex);
        }

        #endregion

        #region IFilterable Members

        public void GetDataAreaRowIndexes(out int dataAreaTopRowIndex, out int dataAreaBottomRowIndex)
        {
            // when we call out to the filter to actually match cells, we need to
            // know the first and last data row
            WorksheetRegion dataAreaRegion = _owner.FilterSettings.SortAndFilterAreaRegion;

            // Both outputs stay -1 when there is no sort-and-filter area, which signals to the
            // caller that there are no data rows to match.
            dataAreaTopRowIndex = dataAreaBottomRowIndex = -1;
            if (dataAreaRegion == null)
                return;

            dataAreaTopRowIndex = dataAreaRegion.FirstRow;
            dataAreaBottomRowIndex = dataAreaRegion.LastRow;
        }

        #endregion
    }
}
