namespace Infragistics.Documents.Excel
{
	// The format of a cell. The row keeps the format of each cell that has one (WorksheetRow.Join.cs); a cell without
	// one reads as the workbook's default format, and its first change gives it a format of its own.

	/// <summary>
	/// The format of a cell of a row.
	/// </summary>
	internal sealed class WorksheetCellOwnedFormatProxy : WorksheetCellFormatProxy
	{
		#region Member Variables

		private static readonly ChangeInfo[] _ChangeInfos = WorksheetCellFormatProxy.CreateChangeInfos(
			ExcelChangeAction.CellFormat, WorksheetPermissions.FormatCells );

		private readonly WorksheetRow row;
		private readonly short columnIndex;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetCellOwnedFormatProxy( WorksheetRow row, short columnIndex )
			: base( WorksheetCellOwnedFormatProxy.GetStoredElement( row, columnIndex ), row.Worksheet.Workbook.CellFormats, row )
		{
			this.row = row;
			this.columnIndex = columnIndex;
		}

		#endregion // Constructor

		#region Properties

		internal short ColumnIndex
		{
			get { return this.columnIndex; }
		}

		protected override ChangeInfo[] ChangeInfos
		{
			get { return _ChangeInfos; }
		}

		protected internal override ExcelChangeAction ChangeType
		{
			get { return ExcelChangeAction.CellFormat; }
		}

		/// <summary>
		/// The format the row keeps for the cell (the workbook's default when the cell has none of its own).
		/// </summary>
		public override WorksheetCellFormatData Element
		{
			get
			{
				this.element = WorksheetCellOwnedFormatProxy.GetStoredElement( this.row, this.columnIndex );
				return this.element;
			}
		}

		protected internal override Worksheet Worksheet
		{
			get { return this.row.Worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// After a change the (new) element is the cell's own format in the row.
		/// </summary>
		public override void AfterSet( GenericCachedCollection<WorksheetCellFormatData> collection )
		{
			base.AfterSet( collection );
			this.row.SetCellFormatElement( this.columnIndex, this.element, null );
		}

		/// <summary>
		/// Before a change the element is the cell's own format (a copy of the default for a cell without one).
		/// </summary>
		public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet( bool willModifyElement )
		{
			WorksheetCellFormatData stored = this.row.TryGetCellFormat( this.columnIndex );
			GenericCachedCollectionEx<WorksheetCellFormatData> formats = this.row.Worksheet.Workbook.CellFormats;

			if ( stored == null )
			{
				// The cell has no format to release: it goes on with a copy of the default.
				this.element = formats.DefaultElement.CloneInternal();
				return formats;
			}

			this.element = stored;
			return base.BeforeSet( willModifyElement );
		}

		private static WorksheetCellFormatData GetStoredElement( WorksheetRow row, short columnIndex )
		{
			return row.TryGetCellFormat( columnIndex ) ?? row.Worksheet.Workbook.CellFormats.DefaultElement;
		}

		#endregion // Methods
	}
}
