namespace Infragistics.Documents.Excel
{
	// The table's flags kept for the file and the range of its filter.
	public sealed partial class WorksheetTable
	{
		private bool isInsertRowVisible;
		private bool wereCellsShiftedToShowInsertRow;
		private bool hasTotalsRowEverBeenVisible;
		private bool published;
		private bool isFilterUIVisible = true;

		/// <summary>
		/// Whether the table shows its insert row (insertRow).
		/// </summary>
		internal bool IsInsertRowVisible
		{
			get { return this.isInsertRowVisible; }
			set { this.isInsertRowVisible = value; }
		}

		/// <summary>
		/// Whether the cells below the table were shifted down to show the insert row (insertRowShift).
		/// </summary>
		internal bool WereCellsShiftedToShowInsertRow
		{
			get { return this.wereCellsShiftedToShowInsertRow; }
			set { this.wereCellsShiftedToShowInsertRow = value; }
		}

		/// <summary>
		/// Whether the totals row has ever been shown (totalsRowShown); a table whose totals row shows has shown it.
		/// </summary>
		internal bool HasTotalsRowEverBeenVisible
		{
			get { return this.hasTotalsRowEverBeenVisible || this.isTotalsRowVisible; }
			set { this.hasTotalsRowEverBeenVisible = value; }
		}

		/// <summary>
		/// Whether the table is published to a server (published).
		/// </summary>
		internal bool Published
		{
			get { return this.published; }
			set { this.published = value; }
		}

		/// <summary>
		/// Whether the header cells show the filter buttons (the table has an autoFilter).
		/// </summary>
		public bool IsFilterUIVisible
		{
			get { return this.isFilterUIVisible; }
			set { this.isFilterUIVisible = value; }
		}

		/// <summary>
		/// Gets the cells the table's filter covers: the header row and the data rows.
		/// </summary>
		internal WorksheetRegion FilterRegion
		{
			get { return this.SortAndHeadersRegion; }
		}
	}
}
