namespace Infragistics.Documents.Excel
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;


	partial class WorksheetRowCollection
	{
		#region Insert

		/// <summary>
		/// Inserts row objects at the specified index. The <i>index</i> parameter must be within the range of the worksheet rows collection.
		/// </summary>
		/// <param name="index">The index of the row at which to insert.</param>
		/// <param name="count">The number of rows to insert. Default is 1.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It needs to be called by the sheet for initialization.")]
		public void Insert(int index, int count = 1)
		{
			this.VerifyWorkbook();

			int maxRowCount = this.MaxCount;
			if (index < 0)
				throw new IndexOutOfRangeException("index");
			if (count < 1)
				throw new ArgumentOutOfRangeException("count");

			// Rows shifted past the end are dropped, but index + count itself must stay within
			// MaxCount.
			if (index + count > maxRowCount)
				throw new InvalidOperationException("Max rows exceeded");

			this.InsertInternal(index, count);
		}

		#endregion // Insert

		#region Remove
		/// <summary>
		/// Removes row objects at the specified index.
		/// </summary>
		/// <param name="index">The index of the row to remove.</param>
		/// <param name="count">The number of rows to remove. Default value is 1.</param>
		public void Remove(int index, int count = 1)
		{
			this.VerifyWorkbook();

			int maxRowCount = this.MaxCount;
			if (index < 0)
				throw new IndexOutOfRangeException("index");
			if (count < 1)
				throw new ArgumentOutOfRangeException("count");

			// Rows can only be removed from within the sheet.
			if (index + count > maxRowCount)
				throw new InvalidOperationException("Max rows exceeded");


			WorksheetRow rowCleared = null;
			int tablesIntersected = 0;
			WorksheetTable wholeTable = null;
			WorksheetRegionAddress removeRequest = new WorksheetRegionAddress(index, index + count - 1, 0, (short)(this.Worksheet.Columns.MaxCount - 1));
			// A table may lose only whole data rows. Removing part of more than one table, or
			// removing the header row, fails as a split table.
			foreach (WorksheetTable table in this.Worksheet.Tables)
			{
				if (table.WholeTableAddress.IntersectsWith(removeRequest))
				{
					++tablesIntersected;
					if (!removeRequest.Contains(table.WholeTableAddress))
					{
						if (wholeTable != null)
							this.ProcessCellShiftResult(CellShiftResult.ErrorSplitTable);
						else
							wholeTable = table;
					}
				}
			}

			if (wholeTable != null)
			{
				if (tablesIntersected > 1)
					this.ProcessCellShiftResult(CellShiftResult.ErrorSplitTable);

				if (wholeTable.IsHeaderRowVisible)
				{
					int headerRowIndex = wholeTable.HeaderRowRegion.FirstRow;
					if (removeRequest.Contains(headerRowIndex, wholeTable.WholeTableAddress.FirstColumnIndex))
						this.ProcessCellShiftResult(CellShiftResult.ErrorSplitTable);
				}

				// A table's data area cannot become empty. The first data row is cleared and
				// kept instead of being deleted, and the rest of the range is removed.
				if (removeRequest.Contains(wholeTable.DataAreaRegion.Address))
				{
					int rowsAboveData = wholeTable.DataAreaRegion.FirstRow - index;
					if (rowsAboveData > 0)
					{
						this.RemoveInternal(index, rowsAboveData, rowToClear: null);
						count -= rowsAboveData;
					}

					rowCleared = this.GetIfCreated(index);
					if (count == 1)
					{
						if (rowCleared != null)
							rowCleared.ClearCellContents();
						return;
					}
					else
					{
						index++;
						count--;
					}
				}
			}

			this.RemoveInternal(index, count, rowToClear: rowCleared);
		}


		#endregion //Remove	
	}
}
