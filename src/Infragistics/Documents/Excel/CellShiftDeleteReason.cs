namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An enumeration indicating a reason for a cell deletion resulting from a shift.
	/// </summary>
	public enum CellShiftDeleteReason
	{
		/// <summary>
		/// This value is used when the cell was not deleted.
		/// </summary>
		Undefined,

		/// <summary>
		/// This value indicates that the cell was deleted as a result of a shift because 
		/// the shift range contained the cell.
		/// </summary>
		CellWasContainedWithinDeletedRange,

		/// <summary>
		/// This value indicates that the cell was deleted as a result of a shift because
		/// the cell was not involved in the deletion, but the cell overlapped with the 
		/// area that was left vacant when other cells were shifted. Because it overlapped with
		/// a shifted region it was simply deleted.
		/// </summary>
		CellOverlappedWithShiftRegion,

		/// <summary>
		/// This value indicates that the cell was deleted as a result of a shift because
		/// the cell was moved as a result of the deletion (in the direction specified, Left and Up),
		/// but the new address from the shift already had a cell, so this cell was deleted.
		/// </summary>
		CellWasMovedBecauseItOverlapped,

		/// <summary>
		/// The cell was moved past the last row or column of the worksheet by a shift.
		/// </summary>
		ShiftedOffWorksheetBottom
	}
}
