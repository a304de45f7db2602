namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections.Generic;

	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	// One shift of a block of cells of a worksheet, vertical or horizontal, by a number of rows or columns. The block is
	// RegionAddressBeforeShift; a negative shift moves it over the cells before it (DeletedRegionAddress, which the
	// worksheet clears first) and leaves blank cells at its end (InsertedRegionAddress); a positive shift leaves blank
	// cells at its start and moves over the cells after it. A rotation moves the cells around inside the block.

	/// <summary>
	/// A shift of a block of cells of a worksheet.
	/// </summary>
	internal class CellShiftOperation
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly CellShiftType shiftType;
		private readonly object tableResizeOperation;
		private readonly WorksheetRegionAddress regionAddressBeforeShift;
		private readonly int shiftAmount;
		private readonly bool isUndoOperation;
		private List<WorksheetRegion> tempRegionWorkList;

		#endregion // Member Variables

		#region Constructors

		public CellShiftOperation(Worksheet worksheet, CellShiftType shiftType, int firstRow, int lastRow, short firstColumn, short lastColumn, int shiftAmount)
			: this(worksheet, shiftType, null, firstRow, lastRow, firstColumn, lastColumn, shiftAmount, false)
		{
		}

		/// <param name="tableResizeOperation">The resize of a table the shift is part of, or null.</param>
		public CellShiftOperation(Worksheet worksheet, CellShiftType cellShiftType, object tableResizeOperation, int firstRow, int lastRow,
			short firstColumn, short lastColumn, int shiftAmount, bool isUndoOperation)
		{
			this.worksheet = worksheet;
			this.shiftType = cellShiftType;
			this.tableResizeOperation = tableResizeOperation;
			this.regionAddressBeforeShift = new WorksheetRegionAddress(firstRow, lastRow, firstColumn, lastColumn);
			this.shiftAmount = shiftAmount;
			this.isUndoOperation = isUndoOperation;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The cells the block moves over, which are lost (null when none is).
		/// </summary>
		public WorksheetRegionAddress? DeletedRegionAddress
		{
			get
			{
				if (this.IsRotation || this.shiftAmount == 0)
					return null;

				int first, last;
				if (this.shiftAmount < 0)
				{
					first = Math.Max(this.FirstAlong + this.shiftAmount, 0);
					last = this.FirstAlong - 1;
				}
				else
				{
					first = this.LastAlong + 1;
					last = Math.Min(this.LastAlong + this.shiftAmount, this.MaxAlong - 1);
				}

				if (last < first)
					return null;

				return this.CreateAddress(first, last);
			}
		}

		/// <summary>
		/// The cells the block leaves, which are blank after the shift (null when none is).
		/// </summary>
		public WorksheetRegionAddress? InsertedRegionAddress
		{
			get
			{
				if (this.IsRotation || this.shiftAmount == 0)
					return null;

				int first, last;
				if (this.shiftAmount > 0)
				{
					first = this.FirstAlong;
					last = Math.Min(this.FirstAlong + this.shiftAmount - 1, this.LastAlong);
				}
				else
				{
					first = Math.Max(this.LastAlong + this.shiftAmount + 1, this.FirstAlong);
					last = this.LastAlong;
				}

				return this.CreateAddress(first, last);
			}
		}

		/// <summary>
		/// Whether the cells move up or down (rows), rather than left or right.
		/// </summary>
		public bool IsVertical
		{
			get
			{
				switch (this.shiftType)
				{
					case CellShiftType.Horizontal:
					case CellShiftType.HorizontalShift:
						return false;

					default:
						return true;
				}
			}
		}

		internal bool IsUndoOperation
		{
			get { return this.isUndoOperation; }
		}

		/// <summary>
		/// The block of cells that moves.
		/// </summary>
		public WorksheetRegionAddress RegionAddressBeforeShift
		{
			get { return this.regionAddressBeforeShift; }
		}

		/// <summary>
		/// Where the block is after the shift (a rotation leaves it in place).
		/// </summary>
		public WorksheetRegionAddress RegionAddressAfterShift
		{
			get
			{
				if (this.IsRotation)
					return this.regionAddressBeforeShift;

				return this.CreateAddress(this.FirstAlong + this.shiftAmount, this.LastAlong + this.shiftAmount);
			}
		}

		/// <summary>
		/// Whether whole rows move, so the row objects move with their cells (the row collection moves them).
		/// </summary>
		public bool RowInstancesShift
		{
			get { return this.shiftType == CellShiftType.RowOperation; }
		}

		/// <summary>
		/// The number of rows or columns the block moves (negative: up or left).
		/// </summary>
		public int ShiftAmount
		{
			get { return this.shiftAmount; }
		}

		public CellShiftType ShiftType
		{
			get { return this.shiftType; }
		}

		internal object TableResizeOperation
		{
			get { return this.tableResizeOperation; }
		}

		/// <summary>
		/// A list the callers fill and clear while they work on one shift.
		/// </summary>
		public List<WorksheetRegion> TempRegionWorkList
		{
			get
			{
				if (this.tempRegionWorkList == null)
					this.tempRegionWorkList = new List<WorksheetRegion>();

				return this.tempRegionWorkList;
			}
		}

		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		// The first and last row (vertical) or column (horizontal) of the block, the first and last of the other
		// direction, and the number of rows or columns of the sheet.
		private int FirstAlong
		{
			get { return this.IsVertical ? this.regionAddressBeforeShift.FirstRowIndex : this.regionAddressBeforeShift.FirstColumnIndex; }
		}

		private int LastAlong
		{
			get { return this.IsVertical ? this.regionAddressBeforeShift.LastRowIndex : this.regionAddressBeforeShift.LastColumnIndex; }
		}

		private int FirstAcross
		{
			get { return this.IsVertical ? this.regionAddressBeforeShift.FirstColumnIndex : this.regionAddressBeforeShift.FirstRowIndex; }
		}

		private int LastAcross
		{
			get { return this.IsVertical ? this.regionAddressBeforeShift.LastColumnIndex : this.regionAddressBeforeShift.LastRowIndex; }
		}

		private bool IsRotation
		{
			get { return this.shiftType == CellShiftType.RotateCellsVertically; }
		}

		private int MaxAlong
		{
			get
			{
				WorkbookFormat format = this.worksheet.CurrentFormat;
				return this.IsVertical ? Workbook.GetMaxRowCount(format) : Workbook.GetMaxColumnCount(format);
			}
		}

		#endregion // Properties

		#region Methods

		#region ProcessCellShift

		/// <summary>
		/// Moves the contents of the cells. Whole rows move as row objects (the row collection did that); an override
		/// that performs the shift itself does it; else the contents of each cell of the block move to the cell the
		/// shift gives, and the cells moved over are cleared.
		/// </summary>
		public void ProcessCellShift(ICellShiftOperationOverride operationOverride)
		{
			if (this.shiftAmount == 0 || this.RowInstancesShift)
				return;

			if (operationOverride != null && operationOverride.PerformsShift && operationOverride.PerformShift(this))
				return;

			WorksheetRegionAddress block = this.regionAddressBeforeShift;
			WorksheetRowCollection rows = this.worksheet.Rows;

			// Take the contents of the block out first, so no cell is written before it was read.
			List<KeyValuePair<WorksheetCellAddress, object>> moved = new List<KeyValuePair<WorksheetCellAddress, object>>();
			HashSet<SingleTargetFormula> calculatedFormulas = new HashSet<SingleTargetFormula>();
			foreach (WorksheetRow row in rows.GetItemsInRange(block.FirstRowIndex, block.LastRowIndex))
			{
				for (int column = block.FirstColumnIndex; column <= block.LastColumnIndex; column++)
				{
					object data = CellShiftOperation.TakeCellData(row, (short)column, calculatedFormulas);
					if (data == null)
						continue;

					int rowIndex = row.Index;
					short columnIndex = (short)column;
					ShiftAddressResult result = this.ShiftCellAddress(ref rowIndex, ref columnIndex);
					if (!result.IsDeleted)
						moved.Add(new KeyValuePair<WorksheetCellAddress, object>(new WorksheetCellAddress(rowIndex, columnIndex), data));
				}
			}

			WorksheetRegionAddress? deleted = this.DeletedRegionAddress;
			if (deleted.HasValue)
			{
				WorksheetRegionAddress address = deleted.Value;
				foreach (WorksheetRow row in rows.GetItemsInRange(address.FirstRowIndex, address.LastRowIndex))
				{
					for (int column = address.FirstColumnIndex; column <= address.LastColumnIndex; column++)
						CellShiftOperation.TakeCellData(row, (short)column, null);
				}
			}

			foreach (KeyValuePair<WorksheetCellAddress, object> pair in moved)
			{
				WorksheetRow row = rows[pair.Key.RowIndex];
				row.PutCellData(pair.Key.ColumnIndex, pair.Value);

				// A formula of the calculation network is owned by the calc reference of its new cell.
				SingleTargetFormula formula = pair.Value as SingleTargetFormula;
				if (formula != null && calculatedFormulas.Contains(formula))
					row.SetCellFormulaTarget(pair.Key.ColumnIndex, formula);
			}
		}

		// Takes the contents of a cell; a formula the cell's calc reference owned leaves it (it is kept in
		// calculatedFormulas, when given, to be owned by its new cell's reference).
		private static object TakeCellData(WorksheetRow row, short columnIndex, HashSet<SingleTargetFormula> calculatedFormulas)
		{
			object data = row.TakeCellData(columnIndex);

			SingleTargetFormula formula = data as SingleTargetFormula;
			CellCalcReference reference = formula != null ? formula.TargetReference as CellCalcReference : null;
			if (reference != null && reference.Formula == formula)
			{
				reference.SetFormula(null, false, false, true);

				if (calculatedFormulas != null)
					calculatedFormulas.Add(formula);
			}

			return data;
		}

		#endregion // ProcessCellShift

		#region ShiftCellAddress

		/// <summary>
		/// Moves the address of a cell as the shift moves the cell: a cell of the block moves (a cell moved off the
		/// sheet is lost), a cell the block moves over is lost, other cells stay.
		/// </summary>
		public ShiftAddressResult ShiftCellAddress(ref int rowIndex, ref short columnIndex)
		{
			int along = this.IsVertical ? rowIndex : columnIndex;
			int across = this.IsVertical ? columnIndex : rowIndex;

			if (this.shiftAmount == 0 || across < this.FirstAcross || this.LastAcross < across)
				return ShiftAddressResult.NoShiftResult;

			int newAlong;
			if (this.FirstAlong <= along && along <= this.LastAlong)
			{
				if (this.IsRotation)
				{
					int count = this.LastAlong - this.FirstAlong + 1;
					int offset = ((along - this.FirstAlong + this.shiftAmount) % count + count) % count;
					newAlong = this.FirstAlong + offset;
				}
				else
				{
					newAlong = along + this.shiftAmount;
					if (newAlong < 0 || this.MaxAlong <= newAlong)
						return new ShiftAddressResult(true, this.shiftAmount > 0 ? CellShiftDeleteReason.ShiftedOffWorksheetBottom : CellShiftDeleteReason.CellWasContainedWithinDeletedRange);
				}
			}
			else
			{
				WorksheetRegionAddress? deleted = this.DeletedRegionAddress;
				if (deleted.HasValue && deleted.Value.Contains(rowIndex, columnIndex))
					return new ShiftAddressResult(true, CellShiftDeleteReason.CellWasContainedWithinDeletedRange);

				return ShiftAddressResult.NoShiftResult;
			}

			if (newAlong == along)
				return ShiftAddressResult.NoShiftResult;

			if (this.IsVertical)
				rowIndex = newAlong;
			else
				columnIndex = (short)newAlong;

			return ShiftAddressResult.DidShiftResult;
		}

		public ShiftAddressResult ShiftCellAddress(ref WorksheetCellAddress address)
		{
			int rowIndex = address.RowIndex;
			short columnIndex = address.ColumnIndex;
			ShiftAddressResult result = this.ShiftCellAddress(ref rowIndex, ref columnIndex);
			if (result.DidShift && !result.IsDeleted)
				address = new WorksheetCellAddress(rowIndex, columnIndex);

			return result;
		}

		#endregion // ShiftCellAddress

		#region ShiftRegionAddress

		/// <summary>
		/// Moves the address of a region as the shift moves its cells. A region across the whole block (in the other
		/// direction) moves with it, grows when the blank cells open inside it, shrinks by the cells moved over, and
		/// is lost when all its cells are; a region only partly across the block stays as it is. With verifyOnly the
		/// result is given and the address stays.
		/// </summary>
		public ShiftAddressResult ShiftRegionAddress(ref WorksheetRegionAddress address, bool verifyOnly)
		{
			if (this.shiftAmount == 0)
				return ShiftAddressResult.NoShiftResult;

			bool vertical = this.IsVertical;
			int first = vertical ? address.FirstRowIndex : address.FirstColumnIndex;
			int last = vertical ? address.LastRowIndex : address.LastColumnIndex;
			int firstAcross = vertical ? address.FirstColumnIndex : address.FirstRowIndex;
			int lastAcross = vertical ? address.LastColumnIndex : address.LastRowIndex;

			// Not in the columns (rows) of the block at all, or only partly: it stays.
			if (lastAcross < this.FirstAcross || this.LastAcross < firstAcross)
				return ShiftAddressResult.NoShiftResult;

			if (firstAcross < this.FirstAcross || this.LastAcross < lastAcross)
				return ShiftAddressResult.NoShiftResult;

			int newFirst, newLast;
			if (this.IsRotation)
			{
				// Only a single row of the block moves as a whole.
				if (first != last || first < this.FirstAlong || this.LastAlong < first)
					return ShiftAddressResult.NoShiftResult;

				int row = first;
				short column = (short)firstAcross;
				if (!vertical)
				{
					row = firstAcross;
					column = (short)first;
				}

				this.ShiftCellAddress(ref row, ref column);
				newFirst = newLast = vertical ? row : column;
			}
			else
			{
				int deletedFirst, deletedLast;
				if (this.shiftAmount < 0)
				{
					deletedFirst = this.FirstAlong + this.shiftAmount;
					deletedLast = this.FirstAlong - 1;
				}
				else
				{
					deletedFirst = this.LastAlong + 1;
					deletedLast = this.LastAlong + this.shiftAmount;
				}

				newFirst = this.ShiftRegionEnd(first, deletedFirst, deletedLast, true);
				newLast = this.ShiftRegionEnd(last, deletedFirst, deletedLast, false);

				int maxAlong = this.MaxAlong;
				if (newLast < newFirst || newLast < 0 || maxAlong <= newFirst)
				{
					return new ShiftAddressResult(true, this.shiftAmount > 0
						? CellShiftDeleteReason.ShiftedOffWorksheetBottom
						: CellShiftDeleteReason.CellWasContainedWithinDeletedRange);
				}

				newFirst = Math.Max(newFirst, 0);
				newLast = Math.Min(newLast, maxAlong - 1);
			}

			if (newFirst == first && newLast == last)
				return ShiftAddressResult.NoShiftResult;

			if (!verifyOnly)
			{
				address = vertical
					? new WorksheetRegionAddress(newFirst, newLast, address.FirstColumnIndex, address.LastColumnIndex)
					: new WorksheetRegionAddress(address.FirstRowIndex, address.LastRowIndex, (short)newFirst, (short)newLast);
			}

			return ShiftAddressResult.DidShiftResult;
		}

		// Where the first or last row (column) of a region goes: with the block when in it; to the edge of the
		// block's new place when among the cells it moves over; else nowhere.
		private int ShiftRegionEnd(int index, int deletedFirst, int deletedLast, bool isFirst)
		{
			if (this.FirstAlong <= index && index <= this.LastAlong)
				return index + this.shiftAmount;

			if (deletedFirst <= index && index <= deletedLast)
			{
				if (this.shiftAmount < 0)
					return isFirst ? this.FirstAlong + this.shiftAmount : this.FirstAlong + this.shiftAmount - 1;

				return isFirst ? this.LastAlong + this.shiftAmount + 1 : this.LastAlong + this.shiftAmount;
			}

			return index;
		}

		#endregion // ShiftRegionAddress

		#region VerifyShiftForNonSplittableItem

		/// <summary>
		/// Whether the shift keeps an item that must stay in one piece (a table, a merged region, an array formula,
		/// the filter area) whole. An item the shift touches is split when it lies only partly across the block, or
		/// partly in the block and partly outside both the block and the cells moved over, unless whole rows or
		/// columns move; an item that moves is added to itemsToShift.
		/// </summary>
		public bool VerifyShiftForNonSplittableItem<T>(ICellShiftOperationOverride operationOverride, List<T> itemsToShift, T item, WorksheetRegionAddress itemAddress)
		{
			if (this.shiftAmount == 0)
				return true;

			WorksheetRegionAddress block = this.regionAddressBeforeShift;
			WorksheetRegionAddress? deleted = this.DeletedRegionAddress;

			bool touchesBlock = block.IntersectsWith(itemAddress);
			bool touchesDeleted = deleted.HasValue && deleted.Value.IntersectsWith(itemAddress);
			if (!touchesBlock && !touchesDeleted)
				return true;

			bool vertical = this.IsVertical;
			int firstAcross = vertical ? itemAddress.FirstColumnIndex : itemAddress.FirstRowIndex;
			int lastAcross = vertical ? itemAddress.LastColumnIndex : itemAddress.LastRowIndex;
			bool wholeAcross = this.FirstAcross <= firstAcross && lastAcross <= this.LastAcross;

			// Whole rows or columns move: the item moves, grows or shrinks, but stays in one piece.
			bool wholeLines = this.RowInstancesShift ||
				(operationOverride != null && (vertical ? operationOverride.ShiftsRows : operationOverride.ShiftsColumns));

			if (!wholeLines)
			{
				if (!wholeAcross)
					return false;

				bool inBlock = block.Contains(itemAddress);
				bool inDeleted = deleted.HasValue && deleted.Value.Contains(itemAddress);
				if (!inBlock && !inDeleted)
					return false;
			}

			if (itemsToShift != null && touchesBlock)
				itemsToShift.Add(item);

			return true;
		}

		#endregion // VerifyShiftForNonSplittableItem

		#region Private Methods

		private WorksheetRegionAddress CreateAddress(int firstAlong, int lastAlong)
		{
			if (this.IsVertical)
				return new WorksheetRegionAddress(firstAlong, lastAlong, this.regionAddressBeforeShift.FirstColumnIndex, this.regionAddressBeforeShift.LastColumnIndex);

			return new WorksheetRegionAddress(this.regionAddressBeforeShift.FirstRowIndex, this.regionAddressBeforeShift.LastRowIndex, (short)firstAlong, (short)lastAlong);
		}

		#endregion // Private Methods

		#endregion // Methods
	}
}
