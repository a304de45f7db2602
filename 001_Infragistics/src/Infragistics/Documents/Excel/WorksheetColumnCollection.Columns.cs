using System;

namespace Infragistics.Documents.Excel
{
	// The column collection the worksheet's columns, the calc engine (MaxCount) and the CELL function use: the columns
	// made when first asked for, kept in the collection's load-on-demand tree (the store of the column objects; the
	// worksheet's column blocks keep only the settings). Interim like WorksheetRowCollection.CellValues.cs: the bodies
	// are those of WorksheetColumnCollection.cs, which declares these members and needs the rest of the object model
	// for its inserts and removes of columns (undo, sort and filter snapshots, tables, formulas); this part leaves
	// the build when WorksheetColumnCollection.cs joins (with RowColumnCollectionBase.cs as its base).

	/// <summary>
	/// A collection of worksheet columns.
	/// </summary>
	public partial class WorksheetColumnCollection : WorksheetItemCollection<WorksheetColumn>
	{
		#region Internal Constructor

		internal WorksheetColumnCollection(Worksheet parentWorksheet)
			: base(parentWorksheet, Workbook.GetMaxColumnCount(parentWorksheet.CurrentFormat))
		{
		}

		#endregion Internal Constructor

		#region Base Class Overrides

		internal override WorksheetColumn CreateValue(int index)
		{
			WorksheetColumn worksheetColumn = new WorksheetColumn(this.Worksheet, (short)index);

			return worksheetColumn;
		}

		internal override int GetItemIndex(WorksheetColumn column)
		{
			return column.Index;
		}

		internal override void InitializeItemIndex(WorksheetColumn column, int index, bool applyingChangesToTree)
		{
			column.InitializeIndex(index, applyingChangesToTree);
		}

		internal override bool IsItemStillValid(WorksheetColumn column)
		{
			return !column.WasRemoved;
		}

		/// <summary>
		/// Gets the maximum number of columns supported by the worksheet
		/// </summary>
		protected internal override int MaxCount
		{
			get
			{
				return Workbook.GetMaxColumnCount(this.Worksheet.CurrentFormat);
			}
		}

		internal override void ThrowIndexOutOfRangeException( int index )
		{
			throw new InvalidOperationException( Utilities.GetString("LE_InvalidOperationException_MaxColumns", this.Worksheet.Workbook.MaxColumnCountInternal) );
		}

		internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			foreach (WorksheetColumnBlock block in this.Worksheet.ColumnBlocks)
			{
				block.VerifyFormatLimits(limitErrors, testFormat);
			}
		}

		#endregion Base Class Overrides

		#region Public Indexers
		/// <summary>
		/// Indexer retrieving a specific <see cref="WorksheetColumn"/> object based on its index.
		/// </summary>
		/// <param name="index">The index property of the specific column.</param>
		/// <returns>A worksheet's column object.</returns>
		public WorksheetColumn this[int index]
		{
			get
			{
				return this.InternalIndexer(index);
			}
		}
		#endregion Public Indexers
	}
}
