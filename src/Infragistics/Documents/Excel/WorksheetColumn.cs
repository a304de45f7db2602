namespace Infragistics.Documents.Excel
{
	// A column of a worksheet. The column object is made when it is first asked for through Worksheet.Columns[index]
	// and is kept by the column collection; its settings stand in the worksheet's column block that covers its
	// index, so a change to one column splits that block around it and merges the blocks again afterwards.

	/// <summary>
	/// A column of a worksheet.
	/// </summary>
	/// <seealso cref="WorksheetColumnCollection"/>
	public class WorksheetColumn : RowColumnBase, IWorksheetCellFormatProxyOwner
	{
		#region Constructor

		internal WorksheetColumn( Worksheet worksheet, short index )
			: base( worksheet, index )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets or sets whether the column is hidden.
		/// </summary>
		public override bool Hidden
		{
			get { return this.Worksheet.IsColumnHidden( this.IndexInternal ); }
			set
			{
				if ( this.Hidden == value )
					return;

				this.OnBeforeColumnChange().Hidden = value;
				this.OnAfterColumnChange();
			}
		}

		internal short IndexInternal
		{
			get { return (short)this.Index; }
		}

		/// <summary>
		/// True when the column is no longer the column of its index in the worksheet (its columns were removed).
		/// </summary>
		internal bool WasRemoved
		{
			get { return this.Worksheet.Columns.GetItem( this.Index, false ) != this; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Called after a setting of the column changed: its block is merged with the blocks beside it where their
		/// settings are the same; returns the block that now covers the column.
		/// </summary>
		internal WorksheetColumnBlock OnAfterColumnChange()
		{
			return this.Worksheet.TryMergeColumnBlock( this.IndexInternal );
		}

		/// <summary>
		/// Called before a setting of the column changes: returns a block that covers this column only, split from
		/// the block that covered it.
		/// </summary>
		internal WorksheetColumnBlock OnBeforeColumnChange()
		{
			return this.Worksheet.SplitColumnBlock( this.IndexInternal, this.IndexInternal );
		}

		/// <summary>
		/// Called when the workbook's format changed (for each column that exists): a column keeps nothing that
		/// depends on the format (its settings are in the worksheet's blocks, which the worksheet adjusts).
		/// </summary>
		internal void OnCurrentFormatChanged()
		{
		}

		/// <summary>
		/// Called when an undo puts the removed column back at its index (before the collection takes it again): a
		/// column is valid exactly while the collection holds it (WasRemoved), so nothing is to be reset.
		/// </summary>
		internal void OnReAddedToCollection( Worksheet worksheet, byte changeId )
		{
		}

		#endregion // Methods

		#region IWorksheetCellFormatProxyOwner Members

		// The format of the column is the format of its block (WorksheetColumnOwnedFormatProxy): a left or right border
		// is shared with the column beside it, whose format is the one that resolves it.
		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution( WorksheetCellFormatProxy sender, CellFormatValue borderValue )
		{
			int adjacentIndex;
			switch ( borderValue )
			{
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.LeftBorderStyle:
					adjacentIndex = this.Index - 1;
					break;

				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.RightBorderStyle:
					adjacentIndex = this.Index + 1;
					break;

				default:
					return null;
			}

			if ( adjacentIndex < 0 || this.Worksheet.Columns.MaxCount <= adjacentIndex )
				return null;

			return this.Worksheet.GetColumnBlock( (short)adjacentIndex ).CellFormat;
		}

		// The column's format proxy writes a change into the column's block itself (BeforeSet/AfterSet) and dirties the
		// measured row height; the column has nothing more to do before or after a change.
		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged( WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options )
		{
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging( WorksheetCellFormatProxy sender, CellFormatValue values )
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions( WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions )
		{
		}

		#endregion // IWorksheetCellFormatProxyOwner Members
	}
}
