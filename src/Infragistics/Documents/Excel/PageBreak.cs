namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A manual page break of a worksheet (ECMA-376 Part 1, 18.3.1.14 CT_Break; the .xls HORIZONTALPAGEBREAKS and
	/// VERTICALPAGEBREAKS records): the row or column a new page starts at, across a range of columns or rows, or across
	/// one of the worksheet's print areas.
	/// </summary>
	public abstract class PageBreak
	{
		private int id;
		private readonly int? min;
		private readonly int? max;
		private WorksheetRegion printArea;
		private bool manuallyCreated = true;
		private bool createdByPivotTable;

		internal PageBreak( int id, int? min, int? max )
		{
			this.id = id;
			this.min = min;
			this.max = max;
		}

		internal PageBreak( int id, WorksheetRegion printArea )
		{
			this.id = id;
			this.printArea = printArea;
		}

		/// <summary>
		/// The first row (a break between rows) or column (between columns) of the page after the break.
		/// </summary>
		public int Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// The first column (row) the break runs across, or null when it is not given.
		/// </summary>
		public int? Min
		{
			get { return this.min; }
		}

		/// <summary>
		/// The last column (row) the break runs across, or null when it is not given.
		/// </summary>
		public int? Max
		{
			get { return this.max; }
		}

		/// <summary>
		/// The print area the break lies in, or null.
		/// </summary>
		public WorksheetRegion PrintArea
		{
			get { return this.printArea; }
			internal set { this.printArea = value; }
		}

		/// <summary>
		/// Whether the break was set by hand (the .xlsx man attribute); true for a break made in code.
		/// </summary>
		internal bool ManuallyCreated
		{
			get { return this.manuallyCreated; }
			set { this.manuallyCreated = value; }
		}

		/// <summary>
		/// Whether a pivot table made the break (the .xlsx pt attribute).
		/// </summary>
		internal bool CreatedByPivotTable
		{
			get { return this.createdByPivotTable; }
			set { this.createdByPivotTable = value; }
		}

		/// <summary>
		/// The first column (row) the break runs across: the one given, else the print area's, else the first one.
		/// </summary>
		internal int MinResolved
		{
			get
			{
				if ( this.min.HasValue )
					return this.min.Value;

				if ( this.printArea != null )
					return this.GetFirstAcross( this.printArea );

				return 0;
			}
		}

		/// <summary>
		/// The last column (row) the break runs across: the one given, else the print area's, else the last one of an
		/// .xlsx worksheet (the .xls save cuts it to its own last one).
		/// </summary>
		internal int MaxResolved
		{
			get
			{
				if ( this.max.HasValue )
					return this.max.Value;

				if ( this.printArea != null )
					return this.GetLastAcross( this.printArea );

				return this.GetMaxAcrossCount( WorkbookFormat.Excel2007 ) - 1;
			}
		}

		internal void SetId( int value )
		{
			this.id = value;
		}

		// The first and last index across the break in the region (columns for a break between rows).
		internal abstract int GetFirstAcross( WorksheetRegion region );

		internal abstract int GetLastAcross( WorksheetRegion region );

		// The number of columns (rows) of a worksheet of the format.
		internal abstract int GetMaxAcrossCount( WorkbookFormat format );
	}
}
