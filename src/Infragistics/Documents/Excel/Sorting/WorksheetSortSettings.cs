using System;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// Encapsulates properties and methods used to sort a <see cref="WorksheetRegion">region</see>. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// Once the sort region is assigned using method <see cref="WorksheetSortSettings.SetRegion(string)"/>, 
	/// sort criteria are needed before the sort action could take place. 
	/// These criteria are collections of columns to which sorting could be applied on a condition-by-condition basis. 
	/// </para> 
	/// <para>
	/// The sort conditions are keyed by the zero-based relative column index of the sorting data source.
	/// </para>
	/// <para>
	/// For example, if the origin cell of sort region is B3, 
	/// value 0 represents column B, 1 represents C, 2 represents D, 3 represents E, etc.
	/// </para>
	/// </remarks>
	public class WorksheetSortSettings : RelativeIndexSortSettings, IChangeInfoContext, IWorkbookProvider, ISheetProvider
	{
		internal WorksheetSortSettings( Worksheet owner, Action<RelativeIndex> validateIndex )
			: base( owner, validateIndex )
		{
			_owner = owner;
		} // ctor

		/// <summary>
		/// Clears the sort region.
		/// </summary>
		protected override void InitializeRegion()
		{
			this._regionAddress = null;
		} // InitializeRegion

		internal override Infragistics.Documents.Excel.WorksheetSortType SortTypeInternal { get { return this.SortType; } }

		Worksheet _owner;
		/// <summary>
		/// Gets the region of sorting.
		/// </summary>
		/// <value>Returns region of sorting, or returns <b>null</b> if sort region is not defined.</value> 
		public WorksheetRegion Region
		{
			get { 
				if (this._regionAddress == null)
					return null;
				return _owner.GetCachedRegion(this._regionAddress.Value); 
			}
		} // Region

        /// <summary>
        /// Gets/sets type of sorting. Can be either row sorting or column sorting.
        /// </summary>
        public WorksheetSortType SortType
        {
            get { return this._sortType; }
            set
            {
                if (this._sortType == value)
                    return;
				
				Utilities.VerifyEnumValue( value );

                // Clearing the conditions and changing the type form one transaction, so a single
                // undo restores both.
                object token = this.OnTransactionalChangeBegin( ExcelChangeAction.ClearSortConditions );
                // To maintain compat with Excel, we clear sortconditions when switching from rows to cols or cols to rows.
                if (this.SortConditions.Count > 0)
                    this.ClearSortCriteria();
                else
                    this.OnSortSettingsModified();

				// Goes through the change info so the old type is recorded for undo; the actual
				// write happens in SetSortTypeCore.
				_ChangeInfos[SortTypeID].UpdateProperty( this, value );
                this.OnTransactionalChangeEnd( token );
            }
        } // SortType

        private void SetSortTypeCore(WorksheetSortType value)
        {
            this._sortType = value;
        } // SetSortTypeCore

		/// <summary>
		/// Specifies region of sorting.
		/// </summary>
		private WorksheetRegionAddress RegionAddress
		{
			get
			{
				if ( _regionAddress == null )
					return Infragistics.Documents.Excel.WorksheetRegionAddress.InvalidReference;

				return _regionAddress.Value;
			}
			// An invalid address means "no region". Setting it again when the region is already
			// cleared, or setting an equal address, records nothing.
			set
			{
			    if ( !value.IsValid )
				{
					if ( _regionAddress == null )
						return;
				}
				else
				{
					if ( _regionAddress != null && _regionAddress.Value == value )
						return;
				}

				_ChangeInfos[RegionID].UpdateProperty( this, value );
			}
		} // RegionAddress

		/// <summary>
		/// Any real region change discards an in-progress snapshot, so a stale snapshot is never
		/// applied later.
		/// </summary>
		private void SetRegionAddressCore( WorksheetRegionAddress value )
		{
			if ( !value.IsValid )
				_regionAddress = null;
			else
				_regionAddress = value;

			_isSnapshottingRegion = false;
			_regionAddressSnaphot = null;
		} // SetRegionAddressCore

		WorksheetRegionAddress RegionAddressSnapshot
		{
			get
			{
				if ( _regionAddressSnaphot == null )
					return Infragistics.Documents.Excel.WorksheetRegionAddress.InvalidReference;

				return _regionAddressSnaphot.Value;
			}
			set
			{
				_ChangeInfos[RegionSnapshotID].UpdateProperty( this, value );
			}
		} // RegionAddressSnapshot

		private void SetRegionAddressSnapshotCore( WorksheetRegionAddress value )
		{
			if ( !value.IsValid )
				_regionAddressSnaphot = null;
			else
				_regionAddressSnaphot = value;
		} // SetRegionAddressSnapshotCore

		/// <summary>
		/// Clears the region.
		/// </summary>
		public void ClearRegion()
		{
			SetRegionInternal( null );
		} // ClearRegion

		/// <summary>
		/// Reapplies sort conditions using contents of current sort region.
		/// </summary>
		public void ReapplySortConditions()
		{
			// If we have a region and sort conditions, then reapply the sort conditions on the existing cells...
			if ( _isSnapshottingRegion || _regionAddress == null || this.SortConditions.Count == 0 )
				return;
			ReapplySortConditionsToCells(); 
		} // ReapplySortConditions
        
		/// <summary>
		/// Creates the region to which sort applies, using the cell reference mode of the owning worksheet.
		/// </summary>
		/// <param name="address">The address of the region.</param>
		public void SetRegion( string address )
		{
			SetRegion( address, _owner.CellReferenceMode );
		} // SetRegion

		/// <summary>
		/// Creates region to which sort applies. 
		/// </summary>
		/// <param name="address">
		/// Address of <see cref="WorksheetRegion"/>. Address can be a range address in A1 or R1C1 format (or any other supported address format), e.g. "A1:D10".
		/// </param>
		/// <param name="cellReferenceMode">
		/// <see cref="CellReferenceMode"/> specifying whether the <paramref name="address"/> is
		/// in A1 or R1C1 (or any other supported) reference mode format.  Different formats
		/// can be mixed and matched within the same whole address.  For example:
		/// <br/>
		/// Given an A1-style address "A1:C3", the equivalent R1C1 address
		/// would be "R1C1:R3C3" and the equivalent mixed style address would be "R1C1:C3".
		/// </param>
		/// <remarks>
		/// Specified region must not be a multi area region.
		/// </remarks>
		public void SetRegion( string address, CellReferenceMode cellReferenceMode )
		{
			SetRegionInternal( _owner.GetRegion( address, cellReferenceMode ) );
		} // SetRegion

		internal void SetRegionInternal( WorksheetRegion region )
		{
			WorksheetRegionAddress address;
			if ( region != null ) 
			{
				address = region.Address;
				// Setting the same region again returns early, so the existing conditions are kept
				// rather than cleared.
				if ( _regionAddress != null && _regionAddress.Value == address )
					return;
			}
			else if ( _regionAddress == null )
				return;
			else
				address = WorksheetRegionAddress.InvalidReference;

            if (region != null)
            {
                // All validation runs before the transaction begins, so a rejected region leaves
                // the conditions and the undo history unchanged.
                if (region.Worksheet != this._owner)
                    throw new InvalidOperationException(Utilities.GetString("LE_ArgumentException_RegionMustBeOnSameWorksheet"));

                // Verify that this region does not intersect any tables.
                foreach (WorksheetTable table in this._owner.Tables)
                {
                    if (region.IntersectsWith(table.WholeTableRegion))
                        throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_OverlappingTable"));
                }

                // Also checks each cell for a table link or a blocking value, which the
                // whole-table intersection test above might not catch.
                foreach (var row in this._owner.Rows.GetItemsInRange(region.FirstRow, region.LastRow))
                {
                    for (int i = region.FirstColumnInternal; i <= region.LastColumnInternal; ++i)
                    {
                        // Verify that this region does not intersect any tables.
                        if (row.GetCellAssociatedTableInternal((short)i) != null)
                            throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_OverlappingTable"));

                        var cellValue = row.GetCellValueInternal((short)i) as IRegionBlockingSingleCellComponent;
                        if (cellValue != null)
                            cellValue.OwningValue.ThrowBlockingException();
                    }
                }
            }

            // Conditions are keyed relative to the old region, so they are always cleared when the
            // region changes.
            object token = this.OnTransactionalChangeBegin( ExcelChangeAction.ClearSortConditions );
            try
            {
				// Suspend until after sorting conditions have been gutted.
				this.SuspendSorting();
				this.ClearSortCriteria();
            }
            finally
            {
                // ResumeSorting is in finally, so the suspend count stays balanced even if
                // clearing throws.
                this.ResumeSorting();
            }

			this.RegionAddress = address;
			this.OnTransactionalChangeEnd( token );
		} // SetRegionInternal

		/// <summary>
		/// Runs only when converting from a newer format to the 97-2003 format, which has fewer
		/// rows and columns.
		/// </summary>
		internal void OnCurrentFormatChanged( WorkbookFormat oldFormat )
		{
			if ( _regionAddress == null )
				return;

            if (oldFormat == WorkbookFormat.Excel97To2003 ||
                oldFormat == WorkbookFormat.Excel97To2003Template)
            {
				return;
            }

			WorkbookFormat currentFormat = this._owner.CurrentFormat;
			switch ( currentFormat )
			{
				case WorkbookFormat.Excel97To2003:
				case WorkbookFormat.Excel97To2003Template:
					break;
				default:
					return;
			}

			int maxRows = this._owner.Rows.MaxCount;
			int maxCols = this._owner.Columns.MaxCount;
			WorksheetRegionAddress address = _regionAddress.Value;
			// A region that starts past the smaller grid cannot be kept at all. The row test uses
			// maxRows - 1, so a region starting on the very last row is also dropped.
			if ( address.FirstRowIndex >= maxRows - 1 || address.FirstColumnIndex >= maxCols )
			{
				// Delete it all.
				this._regionAddress = null;
				// Resetting the count to 0 discards any pending suspensions together with the
				// region.
				this._suspendSortingCount = 0;
				this._isSnapshottingRegion = false;
				this._regionAddressSnaphot = null;
				this._regionAddressSnaphotBegin = null;
			}
			else if ( address.LastRowIndex >= maxRows || address.LastColumnIndex >= maxCols )
			{
				if ( address.LastRowIndex >= maxRows )
					address = address.WithLastRowIndex( maxRows - 1 );

				if ( address.LastColumnIndex >= maxCols )
					address = address.WithLastColumnIndex( (short)( maxCols - 1 ) );

				this._regionAddress = address;
				this._suspendSortingCount = 0;
				// Conditions beyond the clipped width are removed. For example, clipping a width
				// of 300 to 256 drops keys 256 to 299.
				this.OnWidthChanged( address.Width);

				this._isSnapshottingRegion = false;
				this._regionAddressSnaphot = null;
				this._regionAddressSnaphotBegin = null;
			}
		} // OnCurrentFormatChanged

		int _suspendSortingCount;
		internal void ResumeSorting()
		{
			// The count is decremented before being tested. Once it reaches 0 or less, a pending
			// sort runs only if something marked it as required.
			_suspendSortingCount--;
			if ( _suspendSortingCount <= 0 && this.SortRequired )
			{
				this.SortRequired = false;
				this.ReapplySortConditions();
			}
		} // ResumeSorting

		/// <summary>
		/// Returns NoShiftResult when the shift does not cover the whole sort region, unless the
		/// shift spans full rows or full columns.
		/// </summary>
		internal ShiftAddressResult ShiftRegion( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			var workbook = _owner.Workbook;
			WorksheetRegionAddress originalFormulaAddress = shiftOperation.RegionAddressBeforeShift;
			WorksheetRegionAddress region = this.RegionAddress;

            if ( !originalFormulaAddress.IsFullColumnAddress( workbook ) &&
                !originalFormulaAddress.IsFullRowAddress( workbook ) &&
                !originalFormulaAddress.Contains( region ) )
            {
                return ShiftAddressResult.NoShiftResult;
            }

			WorksheetRegionAddress shiftedRegion = region;

			bool useRegion = true;
			// During a snapshot, the snapshot address is shifted in place of the live region, and
			// the axis clamping below is skipped.
			bool wasSnapshotting = _isSnapshottingRegion;
			if ( wasSnapshotting )
			{
				if ( _regionAddressSnaphot == null && _regionAddress == null )
					return ShiftAddressResult.NoShiftResult;
				 
				if ( _regionAddressSnaphot != null )
				{
					useRegion = false;
					shiftedRegion = _regionAddressSnaphot.Value;
					shiftOperation.ShiftRegionAddress( ref shiftedRegion, false );
				}
			}
			else
			{
				if ( _regionAddress == null )
					return ShiftAddressResult.NoShiftResult;
			}

			// Any region with fewer than 1 row or column is treated as empty.
			const int shiftThreshold = 1;

			if ( useRegion )
			{
				var result = shiftOperation.ShiftRegionAddress( ref shiftedRegion, false );
				if ( region == shiftedRegion )
					return ShiftAddressResult.NoShiftResult;

                // shifting on only one axis.
                if ( this.SortType == WorksheetSortType.Rows)
                {
                    if ( region.FirstColumnIndex < shiftedRegion.FirstColumnIndex )
                    {
                        // The first column of the sort settings region is inside of the shift region, so the first column 
                        // didn't move at all and we shouldn't allow the sort settings region to shift at all.
                        shiftedRegion = shiftedRegion.WithFirstColumnIndex(Math.Max(region.FirstColumnIndex,
                            shiftOperation.RegionAddressBeforeShift.FirstColumnIndex));
                    }
                }
                else
                {
                    if ( region.FirstRowIndex < shiftedRegion.FirstRowIndex )
                    {
                        // The first row of the sort settings region is inside of the shift region, so the first row 
                        // didn't move at all and we shouldn't allow the sort settings region to shift at all.
                        shiftedRegion = shiftedRegion.WithFirstRowIndex(Math.Max(region.FirstRowIndex,
                            shiftOperation.RegionAddressBeforeShift.FirstRowIndex));
                    }
                }
			}

            // region is still the original, unaltered region address here....
			if ( region == shiftedRegion )
				return ShiftAddressResult.NoShiftResult;

			// No columns and no rows is effectively an empty region.
            if ( shiftedRegion.Width < shiftThreshold || shiftedRegion.Height < shiftThreshold)
            {
                // The region has collapsed, so its conditions are cleared instead of rekeyed.
                ClearSortCriteria();
            }
            else
                this.OnShiftRegion(shiftedRegion, region, shiftOperation);

			if ( wasSnapshotting )
			{
				// While snapshotting, the field is written directly, bypassing the change info so
				// no undo entry is recorded.
				_regionAddress = shiftedRegion.Width < shiftThreshold || shiftedRegion.Height < shiftThreshold ? null : shiftedRegion;
			}
			else
				this.RegionAddress = shiftedRegion.Width < shiftThreshold || shiftedRegion.Height < shiftThreshold ? WorksheetRegionAddress.InvalidReference : shiftedRegion;

			return ShiftAddressResult.DidShiftResult;
		} // ShiftRegion

		/// <summary>
		/// The columns argument is not read here.
		/// </summary>
		internal void SnapshotRegionBegin( bool columns )
		{
			_isSnapshottingRegion = true;
			_regionAddressSnaphotBegin = _regionAddress;
		} // SnapshotRegionBegin

		internal void SnapshotRegionEnd()
		{
			if ( !_isSnapshottingRegion )
				return;

			_isSnapshottingRegion = false;
			// The address from the start of the snapshot becomes the current snapshot value. The
			// property set after it records the current region through undo, so undo returns to
			// the starting address.
			_regionAddressSnaphot = _regionAddressSnaphotBegin;
			this.RegionAddressSnapshot = this.RegionAddress;
			_regionAddressSnaphotBegin = null;
		} // SnapshotRegionEnd

		internal void SuspendSorting()
		{
			_suspendSortingCount++;
		} // SuspendSorting

		private void ClearSortCriteria()
		{
			this.SortConditions.Clear();
		} // ClearSortCriteria

		WorksheetRegionAddress? _regionAddress;
		WorksheetRegionAddress? _regionAddressSnaphot;
		WorksheetRegionAddress? _regionAddressSnaphotBegin;
		bool _isSnapshottingRegion;

		private WorksheetSortFlags _flags;
		private WorksheetSortType _sortType;

		bool GetFlag( WorksheetSortFlags flag )
		{
			// True only if every bit of the flag is set.
			return ((byte)_flags & (byte) flag) == (byte) flag;
		} // GetFlag

		bool SortRequired
		{
			get { return this.GetFlag(WorksheetSortFlags.SortRequired); }
			set { this.SetFlag(WorksheetSortFlags.SortRequired, value); }
		} // SortRequired
		void SetFlag( WorksheetSortFlags flag, bool value )
		{
			if ( value )
				_flags |= flag;
			else 
				_flags &= ~flag;
		} // SetFlag

		private enum WorksheetSortFlags : byte
		{
			SortRequired = 0x1,
		} 	

		void ValidateRelativeColumnIndex( int relativeColumnIndex )
		{
			if ( _regionAddress == null )
				throw new InvalidOperationException("No region specified.");

			// Valid indexes run from 0 to Width - 1. For example, a width of 4 allows 0 to 3.
			if ( relativeColumnIndex < 0 || relativeColumnIndex >= _regionAddress.Value.Width )
				throw new ArgumentOutOfRangeException( "relativeColumnIndex" );
		} // ValidateRelativeColumnIndex

		#region ChangeInfos

		static ChangeInfo CreateChangeInfo<TValue>( string name, ExcelChangeAction action, Func<WorksheetSortSettings, TValue> getter, Action<WorksheetSortSettings, TValue> setter, Action<WorksheetSortSettings, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None )
		{
			return new ChangeInfo<WorksheetSortSettings, TValue>( name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional );
		} 

		static ChangeInfo CreateChangeInfo<TContext, TValue>( string name, ExcelChangeAction action, Func<TContext, TValue> getter, Action<TContext, TValue> setter,
			Action<TContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios )
				where TContext : IChangeInfoContext
		{
			return new ChangeInfo<TContext, TValue>( name, action, getter, setter,setterCore, isUndoable, permissionsRequired, isTransactional );
		} // CreateChangeInfo

		static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		static ChangeInfo[] CreateChangeInfos()
		{
			// The array size comes from NextID, so a new ID must come before NextID and be
			// populated here.
			ChangeInfo[] array = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray( array, RegionID, CreateChangeInfo<WorksheetRegionAddress>("RegionAddress", ExcelChangeAction.AddSortCondition,
																													d => d.RegionAddress,
																													(d, v) => d.RegionAddress = v,
																													(d, v) => d.SetRegionAddressCore( v ), 
																													isTransactional: false,
																													permissionsRequired: WorksheetPermissions.None));
			// This entry reuses the name "RegionAddress" even though it tracks the snapshot
			// property.
			ChangeInfo.PopulateArray( array, RegionSnapshotID, CreateChangeInfo<WorksheetRegionAddress>("RegionAddress", ExcelChangeAction.AddSortCondition,
																													d => d.RegionAddressSnapshot,
																													(d, v) => d.RegionAddressSnapshot = v,
																													(d, v) => d.SetRegionAddressSnapshotCore( v ), 
																													isTransactional: false,
																													permissionsRequired: WorksheetPermissions.None));
			ChangeInfo.PopulateArray( array, SortTypeID, CreateChangeInfo<WorksheetSortType>( "SortType", ExcelChangeAction.AddSortCondition,
																													d => d.SortType,
																													(d, v) => d.SortType = v,
																													(d, v) => d.SetSortTypeCore( v ), 
																													isTransactional: false,
																													permissionsRequired: WorksheetPermissions.None ));

			return array;
		}

		#region ChangeInfoID

		private const int RegionID = 0;
		private const int RegionSnapshotID = 1;
		private const int SortTypeID = 2;
		private const int NextID = 3;

		#endregion // ChangeInfoID
		#endregion // ChangeInfos

		#region Base Class Overrides

		Workbook IWorkbookProvider.Workbook
		{
			get { return _owner.Workbook; }
		} // IWorkbookProvider.Workbook

		Sheet ISheetProvider.Sheet
		{
			get { return _owner; }
		} // ISheetProvider.Sheet

		object IChangeInfoContext.Source { get { return this; } }
		#endregion // Base Class Overrides
	}
}
