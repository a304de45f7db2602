/*
 * Shared base for references that stand for one cell, holding the row object, the column index, an
 * optional formula and a cached address text. The reported value comes from the formula's
 * calculated value when a formula is set, and from the cell's stored value otherwise. SetValue
 * writes results back only into that formula. Initialize lets derived classes point an existing
 * object at another cell, clearing the cached name so it is rebuilt.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal abstract class CellCalcReferenceBase : RefBase
	{
		#region Private Members
		private SingleTargetFormula _formula;

		private string _cachedElementName;
		protected WorksheetRow _rowReadOnly;
		protected Int16 _columnIndexReadOnly;
		#endregion // Private Members

		#region Constructor
		public CellCalcReferenceBase(WorksheetRow row, Int16 columnIndex)
		{
			this._rowReadOnly = row;
			this._columnIndexReadOnly = columnIndex;
		}
		#endregion Constructor

		#region Base class overrides
		#region CanOwnFormula
		public sealed override bool CanOwnFormula
        {
            get { return true; }
        }
		#endregion //CanOwnFormula

		#region ColumnIndex
		public sealed override Int16 ColumnIndex
		{
			get { return this._columnIndexReadOnly; }
		}
		#endregion //ColumnIndex

		#region Context
		public sealed override object Context
        {
            get { return this; }
        } 
		#endregion //Context

		#region ElementName
		public override sealed string ElementName
		{
			get
			{
				// A cached name is reused only while the worksheet name at its start still matches
				// the worksheet's current name, because a rename would otherwise leave it stale.
				if (this._cachedElementName != null)
				{
					// validate the element name as a sheet in the range
					string worksheetName = this.Worksheet.Name;

					// check to see if the name is of the form 'Sheet1'!A1 as opposed to just Sheet1!A1
					// since it didn't actually have to be quoted
					if (worksheetName.Length + 1 < this._cachedElementName.Length)
					{
						// Walks the cached text against the sheet name. A quote may appear only at
						// the start or right after the name, every other character must match in
						// order, and the first character after the name must be '!'. For sheet
						// Data and cached 'Data'!A1, the quotes are skipped, D-a-t-a match and '!'
						// ends the scan, so the cache is kept. After a rename to Dat2 the fourth
						// character differs, so the name is rebuilt.
						int currIndex = 0;
						for (int i = 0; i < _cachedElementName.Length; i++)
						{
							char currChar = this._cachedElementName[i];
							if (currChar == '\'')
							{
								if (currIndex == 0 || currIndex == worksheetName.Length)
									continue;

								this._cachedElementName = null;
								break;
							}
							else if (worksheetName.Length <= currIndex)
							{
								if ('!' == currChar)
									break;

								this._cachedElementName = null;
								break;
							}
							else if (currChar != worksheetName[currIndex++])
							{
								this._cachedElementName = null;
								break;
							}
						}

						if (null != this._cachedElementName)
							return this._cachedElementName;
					}
				}

				// Reached when there is no cache, the check failed, or the cached text was too
				// short to hold the sheet name plus a separator; the text is then rebuilt from the
				// row and column in A1 style.
				this._cachedElementName = _rowReadOnly.GetCellAddressString(_columnIndexReadOnly, CellReferenceMode.A1, true, false, false );
                return _cachedElementName;
			}
		}
		#endregion //ElementName

		#region Formula
		public sealed override SingleTargetFormula Formula
        {
            get { return _formula; }
        }
		#endregion //Formula

		#region GetRegionGroup
		public sealed override IList<WorksheetRegion> GetRegionGroup()
		{
            // A single cell yields a group of one region covering only its own row and column.
            return new WorksheetRegion[] { _rowReadOnly.Worksheet.GetCachedRegion(_rowReadOnly.Index, _columnIndexReadOnly, _rowReadOnly.Index, _columnIndexReadOnly) };
		}
		#endregion //GetRegionGroup
        
		#region IntersectsWith
		public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
		{
			if (this._rowReadOnly.Worksheet != targetWorksheet)
				return false;

			return targetRegionAddress.Contains(_rowReadOnly.Index, _columnIndexReadOnly);
		}
		#endregion //IntersectsWith

		#region Predecessors
		/// <summary>
		/// Uses the base collection only when no formula is assigned.
		/// </summary>
		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			get
			{
				//predecessors of cell bases are formula predecessors themselves
				return (_formula ?? (base.Predecessors));
			}
		}
		#endregion // Predecessors

		#region Row
		public override sealed WorksheetRow Row
		{
			get { return this._rowReadOnly; }
		}
		#endregion //Row

		#region SetFormula
		protected sealed override void SetFormula(SingleTargetFormula formula)
		{
			this._formula = formula;
		}
		#endregion //SetFormula

        #region SetValue
        protected override sealed void SetValue(ExcelCalcValue value)
        {
            SingleTargetFormula formula = this._formula; 
            if (formula == null)
                return;

			object resolvedValue = value.GetResolvedValue();

			// A blank result is stored as the number 0, and a value that becomes a hyperlink only
			// after resolution is stored as its text. The formula therefore keeps a hyperlink only
			// when the value itself was one.
			if (Utilities.IsNullResolved(resolvedValue))
				resolvedValue = 0d;
			else if (resolvedValue is HyperlinkResult && !(value.Value is HyperlinkResult))
				resolvedValue = resolvedValue.ToString();

			formula.CalculatedValue = new ExcelCalcValue(resolvedValue);
        }
        #endregion //SetValue

        #region ValueInternal
        protected override ExcelCalcValue ValueInternal
		{
			get 
			{ 
				// When the worksheet is detached from any workbook, the reference reports a #REF!
				// value instead of reading the cell.
				if (this._rowReadOnly.Worksheet.Workbook == null)
					return ExcelReferenceError.Instance.Value;

				if (this._formula != null)
					return this._formula.CalculatedValue;

				return CalcUtilities.CreateExcelCalcValue(this._rowReadOnly.GetCellValueInternal(this._columnIndexReadOnly));
			}
		}
		#endregion //ValueInternal

		#region Workbook
		public override sealed Workbook Workbook
		{
			get { return this._rowReadOnly.Worksheet.Workbook; }
		}
		#endregion //Workbook
		#endregion // Base class overrides

		#region Methods
		public void GetRelativeAddressesInArrayFormula(out int relativeColumn, out int relativeRow)
		{
			ArrayInteriorFormula formula = this.Formula as ArrayInteriorFormula;
			if (null == formula)
			{
				relativeRow = 0;
				relativeColumn = 0;
			}
			else
			{
				WorksheetRegion cellRange = formula.ArrayFormula.CellRange;
				// Offsets are counted from the array's top-left cell. For an array over rows 2 to
				// 4 and columns 1 to 3, the cell at row 3, column 2 gets offsets 1 and 1. Cells
				// without an array interior formula get 0 and 0.
				relativeRow = _rowReadOnly.Index - cellRange.FirstRow;
				relativeColumn = _columnIndexReadOnly - cellRange.FirstColumn;
			}
		}

		/// <summary>
		/// Forgets the cached element name (the cell's row moved, so its address changed).
		/// </summary>
		internal void DirtyCachedElementName()
		{
			this._cachedElementName = null;
		}

		protected void Initialize(WorksheetRow row, Int16 columnIndex)
		{
			this._cachedElementName = null;
			this._rowReadOnly = row;
			this._columnIndexReadOnly = columnIndex;
		}
		#endregion Methods

		#region Properties
		internal bool HasArrayFormula
		{
			get
			{
				if (this._formula != null)
					return this._formula.IsArrayInteriorFormula;

				return false;
			}
		}

		public bool IsColumnHidden
		{
			get
			{
				return this._rowReadOnly.Worksheet.IsColumnHidden(this._columnIndexReadOnly);
			}
		}

		public bool IsHidden
		{
			get
			{
				if (this._rowReadOnly.Hidden)
					return true;

				return this._rowReadOnly.Worksheet.IsColumnHidden(this._columnIndexReadOnly);
			}
		}

		public bool IsRowHidden
		{
			get
			{
				return this._rowReadOnly.Hidden;
			}
		}
		#endregion //Properties
	}
}
