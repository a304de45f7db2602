namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Used to indicate a resulting outcome from shifting a cell address.
	/// </summary>
	internal class ShiftAddressResult
	{
		/// <summary>
		/// Shared instances for the common cases; both carry CellShiftDeleteReason.Undefined, so
		/// IsDeleted is false for each and only DidShift differs.
		/// </summary>
		readonly public static ShiftAddressResult NoShiftResult		= new ShiftAddressResult( false );
		readonly public static ShiftAddressResult DidShiftResult		= new ShiftAddressResult( true );

		private bool _didShift;
		private CellShiftDeleteReason _deleteReason;

		/// <summary>
		/// Chains to the public constructor with Undefined, so a result built this way never
		/// reports a deletion.
		/// </summary>
		private ShiftAddressResult( bool didShift )
			: this( didShift, CellShiftDeleteReason.Undefined )
		{
		}

		/// <summary>
		/// Required constructor.
		/// </summary>
		/// <param name="didShift">Whether the address was shifted from it's original typed value.</param>
		/// <param name="deleteReason">Whether the cell was marked for deletion due to being contained in a deleted range or overlapping with a deleted range.</param>
		public ShiftAddressResult( bool didShift, CellShiftDeleteReason deleteReason )
		{
			this._didShift = didShift;
			this._deleteReason = deleteReason;
		}

        /// <summary>
        /// Whether the address was shifted from it's original typed value.
        /// </summary>
        public bool DidShift
        {
            get { return _didShift; }
        }

        /// <summary>
        /// The <see cref="CellShiftDeleteReason"/> enum value that represents the reason the cell was deleted as a result of a shift.
        /// </summary>
		public CellShiftDeleteReason DeleteReason
		{
			get { return _deleteReason; }
		}

        /// <summary>
        /// Returns a boolean value that indicates whether the cell was deleted as a result of a shift.
        /// </summary>
        public bool IsDeleted
        {
            // Deletion is inferred from the reason alone: any value other than Undefined counts as
            // deleted, whether or not DidShift is true.
            get { return _deleteReason != CellShiftDeleteReason.Undefined; }
        }
	}
}
