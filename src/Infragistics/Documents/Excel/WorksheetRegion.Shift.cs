namespace Infragistics.Documents.Excel
{
	// The region moves, grows or shrinks with the cells of the shift as the shift operation moves a region address.
	public partial class WorksheetRegion
	{
		/// <summary>
		/// Moves the region as the shift moves its cells. A region whose cells are all lost keeps its bounds; with
		/// <paramref name="detachIfDeleted"/> it also leaves its worksheet (the worksheet's cache then drops it).
		/// </summary>
		internal ShiftAddressResult ShiftRegion( CellShiftOperation shiftOperation, bool detachIfDeleted )
		{
			if ( _worksheet == null || shiftOperation.Worksheet != _worksheet )
				return ShiftAddressResult.NoShiftResult;

			WorksheetRegionAddress address = this.Address;
			ShiftAddressResult result = shiftOperation.ShiftRegionAddress( ref address, false );

			if ( result.DidShift )
			{
				if ( result.IsDeleted )
				{
					if ( detachIfDeleted )
						_worksheet = null;
				}
				else
				{
					this.SetBounds( address );
				}
			}

			return result;
		}

		/// <summary>
		/// Gives the region the bounds of the address (an undo of a shift puts a region back this way).
		/// </summary>
		internal void SetBounds( WorksheetRegionAddress address )
		{
			_firstRow = address.FirstRowIndex;
			_lastRow = address.LastRowIndex;
			_firstColumn = address.FirstColumnIndex;
			_lastColumn = address.LastColumnIndex;
		}
	}
}
