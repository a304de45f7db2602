using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region ConditionBase Class

	/// <summary>
	/// Base class for the conditions of a conditional format.
	/// </summary>
	public abstract class ConditionBase : ISupportFormulaShifts,
		IChangeInfoContext, IWorkbookProvider, ISheetProvider,
		System.ComponentModel.INotifyPropertyChanged, IRaisePropChangeEvent
	{
		#region Private/Internal Members

		/// <summary>
		/// Static array of ChangeInfo's for property changes.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;

		internal const string StopIfTruePropertyName = "StopIfTrue";
		internal const string PriorityPropertyName = "Priority";

		/// <summary>
		/// Stores the type of this condition.
		/// </summary>
		private FormatConditionType _conditionType;

		/// <summary>
		/// Stores the stop if true flag.
		/// </summary>
		private bool _stopIfTrue;

		/// <summary>
		/// Flag indicating that this condition has been removed from its collection.
		/// </summary>
		private bool _isRemovedFromCollection;

		/// <summary>
		/// Stores the collection of 'Applies To' regions.
		/// </summary>
		private ObservableCollection<WorksheetRegion> _regionsinternal;

		/// <summary>
		/// Readonly collection of regions to expose through the public API.
		/// </summary>
		private ReadOnlyCollection<WorksheetRegion> _regions;

		/// <summary>
		/// Storage for Worksheet.
		/// </summary>
		private Worksheet _worksheet;

		/// <summary>
		/// Flag indicating whether the condition is for a pivot table.
		/// </summary>
		private bool _isPivotTable;

        /// <summary>
        /// Flag indicating whether the we are installing formulas from source during initialization.
        /// </summary>
        private bool _isInInitializeFrom;

		private const int RegionsID = 0;
		private const int StopIfTrueID = 1;

		/// <summary>
		/// One past the last id used here; CreateChangeInfos allocates exactly this many entries.
		/// </summary>
		private const int NextID = 2;

		#endregion // Private/Internal Members

		static ConditionBase()
		{
			ConditionBase._ChangeInfos = CreateChangeInfos();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ConditionBase"/> class.
		/// </summary>
		protected ConditionBase() { }

		internal ConditionBase(IList<WorksheetRegion> regions, FormatConditionType conditionType)
		{
			this.InitializeRegions(regions);
			
			this._conditionType = conditionType;
			this._stopIfTrue = false;
		}

		/// <summary>
		/// Returns the parent <see cref="Worksheet"/> of the conditonal format.
		/// This is equivalent to the worksheet containing the first cell of the first range of this format condition.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet; }
		}

		/// <summary>
		/// Returns the parent Workbook of the conditional format.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				// If we are being initialized quasi-independently, the region will be disassociated from a worksheet.
				// In this case, the workbook will be null.
				if (this._worksheet == null)
					return null;

				return this._worksheet.Workbook;
			}
		}

		/// <summary>
		/// Returns the 'Applies To' region collection of the conditonal format.
		/// </summary>
		public ReadOnlyCollection<WorksheetRegion> Regions
		{
			get { return this._regions; }
		}

		/// <summary>
		/// Gets a value indicating whether a condition can match on blank values.
		/// </summary>
		internal virtual bool CanMatchOnBlanks
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the type of <see cref="ConditionBase"/>.
		/// </summary>
		public FormatConditionType ConditionType
		{
			get { return this._conditionType; }
		}

		/// <summary>
		/// Indicates whether this condition has been removed from its collection.
		/// </summary>
		internal bool IsRemovedFromCollection
		{
			get { return this._isRemovedFromCollection; }
		}

		/// <summary>
		/// Gets a value indicating whether a notification is required based on this condition property.
		/// </summary>
		internal virtual FormatConditionNotificationType NotificationType
		{
			get { return FormatConditionNotificationType.NoneRquired; }
		}

		/// <summary>
		/// Gets or sets the condition's priority.
		/// </summary>
		public int Priority
		{
			// Priority is one-based: the position in the worksheet's ConditionalFormats plus one.
			get { return this.Worksheet.ConditionalFormats.IndexOf(this) + 1; }
			set
			{
				// The setter does nothing when the value is unchanged, the condition is detached,
				// or it has been removed.
				if (value != this.Priority && this.Worksheet != null && !this.IsRemovedFromCollection)
					this.Worksheet.ConditionalFormats.SetPriority(value, this);
			}
		}

		/// <summary>
		/// Indicates whether the condition requires a cell reference to evaluate. Will be <c>true</c> for formula.
		/// </summary>
		internal virtual bool RequiresCellReference
		{
			get { return false; }
		}

		/// <summary>
		/// Indicates whether the condition requires the worksheet row to evaluate. Will be <c>true</c> for formula.
		/// </summary>
		internal virtual bool RequiresWorksheetRow
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether to stop processing after this rule if the specified condition is true.
		/// </summary>
		public bool StopIfTrue
		{
			get { return this._stopIfTrue; }
			set
			{
				// The value goes through the shared ChangeInfo instead of a direct assignment, so
				// the change takes part in its change handling.
				if (value != this._stopIfTrue)
					ConditionBase._ChangeInfos[ConditionBase.StopIfTrueID].UpdateField(this, ref this._stopIfTrue, value, false);
			}
		}

		/// <summary>
		/// Indicates whether the condition has at least one operand which is a number.
		/// </summary>
		internal virtual bool TestsNumbers
		{
			get { return true; }
		}

		/// <summary>
		/// Indicates whether the condition has at least one operand which is a string.
		/// </summary>
		internal virtual bool TestsStrings
		{
			get { return false; }
		}

		/// <summary>
		/// Indicates whether this condition is for a pivot table.
		/// </summary>
		internal bool IsPivotTable
		{
			get { return this._isPivotTable; }
			set { this._isPivotTable = value; }
		}

		/// <summary>
		/// Gets whether the condition's formula contains a cross-sheet reference.
		/// </summary>
		internal virtual bool HasCrossSheetReference
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the character to use as the union operator between regions based on the worksheet's culture.
		/// </summary>
		internal char RegionUnionOperatorResolved
		{
			get { return ConditionBase.GetRegionUnionOperatorResolved(this.Worksheet); }
		}

		internal static char GetRegionUnionOperatorResolved(Worksheet ws)
		{
			// With no worksheet, the current culture decides the union character.
			CultureInfo culture = ws == null ? CultureInfo.CurrentCulture : ws.Culture;
			return FormulaParser.GetUnionOperatorResolved(culture);
		}

		/// <summary>
		/// Determines whether a conditional format instance meets the specified critera
		/// using the specified string and cell value.
		/// </summary>
		/// <param name="cellValue">The cell's value.</param>
		/// <param name="rowIndex">The cell's row index.</param>
		/// <param name="columnIndex">The cell's column index.</param>
		/// <param name="cellRef">The cell's reference.</param>
		/// <returns>True if the conditional format meets the criteria otherwise false.</returns>
		internal abstract ConditionMatchResult MeetsCriteria(
			object cellValue, int rowIndex, int columnIndex, RefBase cellRef);

		internal abstract ConditionBase CreateInstance();

		internal abstract void DirtyCachedValues();

		/// <summary>
		/// Clones the current instance without cloning the source and optionally cloning the formatting. It is used to clone the 
		/// conditional formatting containing this condition from one worksheet to another.
		/// </summary>
		internal ConditionBase Clone(IEnumerable<WorksheetRegion> regions, bool keepSourceFormatting = false)
		{
			// The regions must be set before InitializeFrom, because they fix the new condition's
			// worksheet and workbook.
			ConditionBase condition = this.CreateInstance();

			// Replace the regions the first regions of the new condition.
			condition.InitializeRegions(regions);
			condition._conditionType = this._conditionType;
			condition._stopIfTrue = this._stopIfTrue;

            // Let the worksheet know we are in InitializeFrom.
            condition._isInInitializeFrom = true;

			condition.InitializeFrom(this, keepSourceFormatting);

            // We finished InitializeFrom.
            condition._isInInitializeFrom = false;

			return condition;
        }

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name, Func<ConditionBase, TValue> getter, Action<ConditionBase, TValue> setter,
			Action<ConditionBase, TValue> setterCore = null, bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ConditionBase, TValue>(name, ExcelChangeAction.ConditionalFormat,
				getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		private static ChangeInfo CreateRegionChangeInfo<TValue>(
			string name, ExcelChangeAction changeType, Func<RegionChangeContext, TValue> getter, Action<RegionChangeContext, TValue> setter,
			Action<RegionChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, 
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<RegionChangeContext, TValue>(name, changeType, getter, setter, setterCore, 
				isUndoable, permissionsRequired, isTransactional, null, null);
		}

		private static ChangeInfo CreateShiftChangeInfo<TValue>(
			string name, ExcelChangeAction changeType, Func<ShiftChangeContext, TValue> getter, 
			Action<ShiftChangeContext, TValue> setter, Action<ShiftChangeContext, TValue> setterCore = null, 
			bool isUndoable = true, bool isTransactional = true, 
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ShiftChangeContext, TValue>(name, changeType, getter, setter, setterCore,
				isUndoable, permissionsRequired, isTransactional, null, null);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[2];
			
			ChangeInfo.PopulateArray(changeInfos, ConditionBase.RegionsID,
				ConditionBase.CreateRegionChangeInfo<ConditionBase>(
					"Regions",
					ExcelChangeAction.ConditionalFormat,
					context => context._condition,
					(context, v) => ConditionBase.UndoRegions(context, v),
					isUndoable: true));

			ChangeInfo.PopulateArray(changeInfos, ConditionBase.StopIfTrueID,
				ConditionBase.CreateChangeInfo(
					StopIfTruePropertyName,
					d => d.StopIfTrue, (d, v) => d.StopIfTrue = v));

			return changeInfos;
		}

		/// <summary>
		/// Expands a given region to the given row and column index.
		/// </summary>
		/// <returns>true if a region was found to touch the row and column; otherwise false.</returns>
		internal bool ExpandRegion(int rowToInclude, short columnToInlcude, bool adjustVertically)
		{
			// The method stops at the first region that the row or column touches. That region is
			// grown in place only when it is a single column (or single row) and the new cell sits
			// directly past its end. Otherwise a one-cell region is appended. Example: A1:A5 with
			// row 5, column 0, vertical becomes A1:A6. B1:D5 with row 5, column 2 keeps B1:D5 and
			// adds C6.
			for (int i = 0; i < this._regionsinternal.Count; i++)
			{
				WorksheetRegion region = this._regionsinternal[i];
				bool shouldExpand = false;
				bool rowsOrColumnsTouched = false;
				if (adjustVertically)
				{
					// Only the column span and Height > 2 decide whether the region is touched.
					// The row distance matters only for the in-place growth test.
					if (region.FirstColumn <= columnToInlcude &&
						region.LastColumn >= columnToInlcude && region.Height > 2)
					{
						rowsOrColumnsTouched = true;
						if (rowToInclude == region.LastRow + 1 && region.FirstColumn == region.LastColumn)
							shouldExpand = true;
					}
				}
				else
				{
					if (region.FirstRow <= rowToInclude &&
						region.LastRow >= rowToInclude && region.Width > 2)
					{
						rowsOrColumnsTouched = true;
						if (columnToInlcude == region.LastColumn + 1 && region.FirstRow == region.LastRow)
							shouldExpand = true;
					}
				}

				if (rowsOrColumnsTouched)
				{
					// We need to expand the region, but need to create a new collection because the coll prop is 
					// readonly and we don't want to expose and internal list to the public.
					List<WorksheetRegion> newRegionList = new List<WorksheetRegion>();
					for (int j = 0; j < this._regionsinternal.Count; j++)
					{
						if (shouldExpand && j == i)
						{
							WorksheetRegionAddress newAddress = this._regionsinternal[j].Address;
							if (adjustVertically)
							{
								newAddress = newAddress.WithLastRowIndex(rowToInclude);
							}
							else
							{
								newAddress = newAddress.WithLastColumnIndex(columnToInlcude);
							}

							newRegionList.Add(this.Worksheet.GetCachedRegion(newAddress));
						}
						else
							newRegionList.Add(this._regionsinternal[j]);
					}

					if (shouldExpand == false)
						newRegionList.Add(this.Worksheet.GetCachedRegion(rowToInclude, columnToInlcude, rowToInclude, columnToInlcude));

					// This goes through ReplaceRegions so the change is recorded for undo and redo
					// and the workbook is notified.
					this.ReplaceRegions(newRegionList, true);

					return true;
				}
			}

			return false;
		}

		internal void FixupAddresses(IEnumerable<WorksheetRegionAddress> regionAddresses)
		{
			// We need to create a new list so that the internal 'Regions' collection doesn't get messed up
			List<WorksheetRegion> regions = new List<WorksheetRegion>();

			foreach (WorksheetRegionAddress changeInfoAddress in regionAddresses)
				regions.Add(this._worksheet.GetCachedRegion(changeInfoAddress));

			this.InitializeRegions(regions);
		}

		internal static double GetComparableCellValue(Workbook workbook, object cellValue)
		{
			// Strings give NaN even when they contain digits. Only IConvertible values are
			// converted.
			if (cellValue is string)
				return double.NaN;

			IConvertible convertible = cellValue as IConvertible;
			if (convertible == null)
				return double.NaN;

			double number;
			Utilities.TryGetNumericValue(workbook, cellValue, out number);
			return number;
		}

		internal static double GetCellValueForComparision(
			Workbook workbook, object cellValue, RefBase cellRef, SingleTargetFormula formula = null)
		{
			if (cellValue == null && formula == null)
				return Double.NaN;

			// A formula takes precedence over cellValue. A null value with no formula gives NaN.
			if (formula != null)
			{
				// Retargeting is done only when a cell reference is given; otherwise the formula
				// keeps its current target.
				if (cellRef != null)
					formula.SetTargetReference(cellRef, workbook, false);

				ExcelCalcValue value = formula.Evaluate(workbook);
				if (value.IsError || value.IsNull)
					return double.NaN;

				double formulaValue;
				if (value.ToDouble(out formulaValue))
					return formulaValue;

				return Double.NaN;
			}

			return ConditionBase.GetComparableCellValue(workbook, cellValue);
		}

		internal double GetScalarFromFormula(SingleTargetFormula formula, int rowIndex, int columnIndex,
			ref RefBase cellRef)
		{
			if (formula != null)
			{
				// A missing reference is created for this cell and handed back through ref, so
				// later calls can reuse it.
				if (cellRef == null)
					cellRef = new TempCellCalcReference(true, this.Worksheet, new WorksheetCellAddress(rowIndex, (short)columnIndex));
			
				// We don't need a full clone because this is our own formula
				if (formula.Type != FormulaType.ConditionalFormatFormula)
					formula.SetTargetReference(cellRef, this.Workbook, false);

				ExcelCalcValue value = formula.EvaluateHelper(this.Workbook, cellRef, false);

				double formulaValue;
				// Errors, blanks and non-numeric results all become NaN.
				if (value.IsError == false && value.IsNull == false && value.ToDouble(out formulaValue))
					return formulaValue;
			}

			return double.NaN;
		}

		/// <summary>
		/// The row and column minimums are taken separately, so the result may not lie in any
		/// region. B5:B6 with D2:D3 gives B2. With no regions, the result is InvalidReference.
		/// </summary>
		internal WorksheetCellAddress GetUpperLeftCell()
		{
			if (this._regionsinternal.Count == 0)
				return WorksheetCellAddress.InvalidReference;

			int firstRow = this.Regions[0].FirstRow;
			short firstColumn = this.Regions[0].FirstColumnInternal;

			for (int i = 1; i < this.Regions.Count; i++)
			{
				WorksheetRegion region = this.Regions[i];

				if (firstRow > region.FirstRow)
					firstRow = region.FirstRow;

				if (firstColumn > region.FirstColumnInternal)
					firstColumn = region.FirstColumnInternal;
			}

			return new WorksheetCellAddress(firstRow, firstColumn);
		}

		internal Workbook GetWorkbook()
		{
			return this.Workbook;
		}

		internal static bool HasCrossSheetReferenceHelper(Formula formula, Worksheet worksheet)
		{
			// With a null formula or worksheet, the result is false.
			if (formula == null || worksheet == null)
				return false;

			// Local references are compared with the worksheet by instance, and unconnected
			// references by name. Any other token type is ignored.
			FormulaToken[] tokenList = formula.PostfixTokenList;
			for (int i = 0; i < tokenList.Length; i++)
			{
				FormulaToken token = tokenList[i];
				ReferenceToken refToken = token as ReferenceToken;

				WorksheetReferenceLocal refLocal = refToken != null ?
					refToken.WorksheetReference as WorksheetReferenceLocal : null;

				if (refLocal != null && refLocal.Worksheet != worksheet)
					return true;

				WorksheetReferenceSingleUnconnected refSingleUnConn = refToken != null ?
					refToken.WorksheetReference as WorksheetReferenceSingleUnconnected : null;

				if (refSingleUnConn != null && refSingleUnConn.Name != worksheet.Name)
					return true;
			}

			return false;
		}

		internal virtual void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
		}

		/// <summary>
		/// Initalizes the 'Applies To' collections used by all conditions.
		/// </summary>
		/// <param name="regions">The regions the condition applies to.</param>
		private void InitializeRegions(IEnumerable<WorksheetRegion> regions)
		{
			// On the first call, regions is enumerated twice, so it must be re-enumerable. Later
			// calls clear the existing collection and refill it, which keeps the public
			// ReadOnlyCollection valid. A later call that throws leaves the collection cleared or
			// only partly refilled.
			if (regions == null)
				throw new ArgumentNullException("regions");

			if (this._regionsinternal != null)
				this._regionsinternal.Clear();

			foreach (WorksheetRegion newRegion in regions)
			{
				// If we haven't set the worksheet property yet then use the worksheet
				// for the first region to be set as the worksheet property.
				if (this._worksheet == null)
				{
					// The worksheet is taken from the first region only once. Every region after
					// that, on this call or later ones, must belong to the same worksheet.
					this._worksheet = newRegion.Worksheet;

					// Can't create conditional format unless region has a 
					// worksheet associated with it.
					if (this._worksheet == null)
						throw new ArgumentException("regions");
				}
				else if (newRegion.Worksheet != this._worksheet)
				{
					// Make sure they all have the same worksheet too.
					throw new ArgumentException("regions");
				}

				if (this._regionsinternal != null)
					this._regionsinternal.Add(
						new WorksheetRegion(this._worksheet, newRegion.FirstRow, newRegion.FirstColumn, newRegion.LastRow, newRegion.LastColumn, false));
			}

			// An empty sequence throws, but only on the first call. Later calls keep the earlier
			// worksheet and accept an empty list.
			if (this._worksheet == null)
				throw new ArgumentException("regions");

			if (this._regionsinternal != null)
				return;

			this._regionsinternal = new ObservableCollection<WorksheetRegion>();
			foreach (WorksheetRegion newRegion in regions)
			{
				this._regionsinternal.Add(
					new WorksheetRegion(this._worksheet, newRegion.FirstRow, newRegion.FirstColumn, newRegion.LastRow, newRegion.LastColumn, false));
			}

			this._regions = new ReadOnlyCollection<WorksheetRegion>(this._regionsinternal);
		}

		internal bool IntersectsWith(WorksheetRegionAddress address)
		{
			if (this._regionsinternal != null)
			{
				for (int i = 0, count = this._regionsinternal.Count; i < count; ++i)
				{
					if (this._regionsinternal[i].IntersectsWith(
						address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex))
					{
						return true;
					}
				}
			}

			return false;
		}

		internal bool IntersectsWith(WorksheetRegionAddress[] addresses)
		{
			// A null array, or a condition whose regions were never set, gives false.
			if (null != addresses
				&& null != this._regionsinternal)
			{
				for (int i = 0; i < addresses.Length; ++i)
				{
					if (this.IntersectsWith(addresses[i]))
					{
						return true;
					}
				}
			}

			return false;
		}

		internal bool IsCellInRegion(int rowIndex, short columnIndex)
		{
			for (int i = 0; i < this._regionsinternal.Count; i++)
			{
				WorksheetRegion region = this._regionsinternal[i];

				if (region.Contains(rowIndex, columnIndex) == true)
					return true;
			}

			return false;
		}

		/// <summary>
		/// This method checks if the value is in inclusive range between 0 and 100.
		/// </summary>
		internal static bool IsPercentageOrPercentileValueInRange(double value)
		{
			// Both 0 and 100 are accepted. NaN fails both comparisons and is rejected.
			return value >= 0 && value <= 100;
		}

		internal virtual void IterateFormulas(Action<Worksheet, Formula> callback)
		{
		}

		internal void NotifyWorkbookOnConditonalFormatChanged()
		{
            // Don't notify the workbook while we are initializing from another condition. This is very inefficient and causes
            // cross sheet references to not get initialized.
            if (this._worksheet != null && this._worksheet.IsLoading == false && this._isInInitializeFrom == false)
            {
                this.OnCellInRegionChanged();

                this.DirtyCachedValues();

				Workbook workbook = this.Workbook;
                foreach (WorksheetRegion region in _regions)
                    workbook.OnConditonalFormatChanged(region);
            }
		}

		internal virtual void OnCellInRegionChanged()
		{
		}

		internal void OnConvertToExcel97To2003Format()
		{
			int maxRows		= this._worksheet.Rows.MaxCount;
			int maxColumns	= this._worksheet.Columns.MaxCount;

			for (int i = 0; i < this._regionsinternal.Count; i++)
			{
				WorksheetRegion region = this._regionsinternal[i];

				// A region starting beyond the row or column limit is dropped. One that only
				// extends past a limit is clipped to the last valid row or column.
				if (region.FirstRow >= maxRows || region.FirstColumn >= maxColumns)
				{
					// The step back keeps i on the element that moved into the freed slot.
					this._regionsinternal.RemoveAt(i--);
					continue;
				}

				if (region.LastRow < maxRows && region.LastColumn < maxColumns)
					continue;

				WorksheetRegionAddress address = region.Address;
				if (region.LastRow >= maxRows)
					address = address.WithLastRowIndex(maxRows - 1);

				if (region.LastColumn >= maxColumns)
					address = address.WithLastColumnIndex((short)(maxColumns - 1));

				this._regionsinternal[i] = this._worksheet.GetCachedRegion(address);
			}
		}

		/// <summary>
		/// A method that derived classes can override to perform additional work
		/// when a relevant property is changeded.
		/// </summary>
		/// <remarks>
		/// This method is called when a property is changed on this object or
		/// when an item is added/removed from any collection directly within
		/// this object.
		/// </remarks>
		internal virtual void OnPropertyChanged(string propname)
		{
            // Nothing happens while loading or when no worksheet is set. Cached values end up
            // dirtied twice, here and again inside the notification.
            if (this._worksheet != null && this._worksheet.IsLoading == false)
            {
                this.DirtyCachedValues();

                this.NotifyWorkbookOnConditonalFormatChanged();
            }
		}

		internal virtual void OnRemoved()
		{
		}

		internal virtual void OnUndoRemove()
		{
		}

		internal SingleTargetFormula ParseSingleTargetFormula(string formula, CellReferenceMode? cellReferenceMode)
		{
            // Get the source row and column for the parse. This is only used for common/array formulas, which conditional formats do not
            // have, but we might as well keep the logic in tact. 
            WorksheetCellAddress upperLeft = this.GetUpperLeftCell();
            SingleTargetFormula formulaParsed = ConditionBase.ParseSingleTargetFormula(formula, this.Workbook, cellReferenceMode,
				FormulaType.ConditionalFormatFormula, upperLeft.RowIndex, upperLeft.ColumnIndex, null);

            return InitializeTargetReference(formulaParsed);
        }

        internal SingleTargetFormula InitializeTargetReference(SingleTargetFormula f)
        {
            if (f != null)
            {
                WorksheetCellAddress upperLeft = this.GetUpperLeftCell();
                TempCellCalcReference tempRef = new TempCellCalcReference(true, this.Worksheet, upperLeft);

                f.SetTargetReference(tempRef, this.Workbook, false);
            }

			return f;
		}

		internal static SingleTargetFormula ParseSingleTargetFormula(
			 string formula, Workbook workbook, CellReferenceMode? cellReferenceMode,
			 FormulaType formulaType = FormulaType.Formula,
			 int sourceRowIndex = 0, short sourceColumnIndex = 0,
			 List<WorkbookReferenceBase> indexedReferencesDuringLoad = null)
		{
			// Null text gives a null formula, not an exception.
			if (null == formula)
				return null;

			// Resolve the reference mode and store the value in new local variable.
			cellReferenceMode = ResolveCellReferenceMode(cellReferenceMode, workbook);

			FormulaParseException exception = null;

			// Use the invariant culture while the workbook is loading.
			CultureInfo culture = workbook.IsLoading == false ?
				workbook.CultureResolved :
				CultureInfo.InvariantCulture;

			// The FormulaType.Formula type must be parsed using Formula.Parse.
			Formula result;
			// Only FormulaType.Formula goes through Formula.Parse. Other types use the parser with
			// the source cell.
			if (formulaType == FormulaType.Formula)
			{
				result = Formula.Parse(
					formula, cellReferenceMode.Value, formulaType, workbook.CurrentFormat,
					culture, indexedReferencesDuringLoad);
			}
			else
			{
				result = FormulaParser.ParseFormula(
					formula,
					cellReferenceMode.Value,
					formulaType,
					workbook.CurrentFormat,
					culture,
					indexedReferencesDuringLoad,
					sourceRowIndex,
					sourceColumnIndex,
					out exception);
			}

			if (exception != null)
				throw exception;

			SingleTargetFormula singleTargetFormula = result as SingleTargetFormula;

			// A parse result that is not a single-target formula throws. A null result is returned
			// as null.
			if (result != null && singleTargetFormula == null)
				throw new FormulaParseException(Utilities.GetString("LE_NotSingleTargetFormula"));

			return singleTargetFormula;
		}

		internal void ProcessMergedCellAdd(WorksheetCellAddress topLeft, WorksheetReferenceCollection nonTopLeft)
		{
			List<WorksheetRegion> regionListNew = null;

			// The new list is created only when the first intersecting region is found. It is then
			// seeded with the untouched regions before that one. If no region intersects, nothing
			// is replaced.
			for (int index = 0; index < this._regionsinternal.Count; index++)
			{
				WorksheetRegion region = this._regions[index];
				bool isIntersect = false;

				for (int i = 0; i < nonTopLeft.Regions.Count; i++)
				{
					WorksheetRegionAddress worksheetReference = nonTopLeft.Regions[i];
					isIntersect = worksheetReference.IntersectsWith(region.Address);
					if (isIntersect)
						break;
				}

				if (isIntersect)
				{
					if (regionListNew == null)
					{
						regionListNew = new List<WorksheetRegion>();
						if (index > 0)
						{
							for (int i = 0; i < index; i++)
								regionListNew.Add(this._regionsinternal[i]);
						}
					}

					// An intersecting region is replaced by what remains after removing every
					// non-top-left merged area.
					WorksheetReferenceCollection remainRegions = new WorksheetReferenceCollection(region);
					for (int i = 0; i < nonTopLeft.Regions.Count; i++)
					{
						remainRegions.Remove(nonTopLeft.Regions[i]);
					}

					regionListNew.AddRange(remainRegions);
				}
				else
				{
					if (regionListNew != null)
						regionListNew.Add(region);
				}
			}

			if (regionListNew == null)
				return;

			// The change is recorded without redo support.
			this.ReplaceRegions(regionListNew, false);
		}

		/// <summary>
		/// Raise the PropertyChangedEvent related to ConditionBase.
		/// </summary>
		/// <param name="propname">The name of the changed property.</param>
		internal void RaisePropertyChangedNotification(string propname)
		{
			this.OnPropertyChanged(propname);

			// Notify whether PropertyChanged event is not null.
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
		}

		/// <summary>
		/// Removes the conditional format without notifying the Worksheet.
		/// </summary>
		internal void Remove()
		{
			// The flag is set before OnRemoved, and the regions are cleared after it, so overrides
			// still see the regions. The worksheet is not notified.
			this._isRemovedFromCollection = true;
			this.OnRemoved();
			this._regionsinternal.Clear();
		}

		internal void ReplaceAddresses(Worksheet ws, WorksheetRegionAddress[] newAddresses)
		{
			// Regions are rebuilt directly, with no undo record, no notification and no worksheet
			// check.
			this._regionsinternal.Clear();
			for (int i = 0; i < newAddresses.Length; i++)
			{
				WorksheetRegionAddress newAddress = newAddresses[i];

                this._regionsinternal.Add(new WorksheetRegion(ws,
					newAddress.FirstRowIndex, newAddress.FirstColumnIndex,
					newAddress.LastRowIndex, newAddress.LastColumnIndex, false));
			}
		}

		#region ReplaceRegions

		private void ReplaceRegions(List<WorksheetRegion> newRgns, bool supportsRedo)
		{
			ChangeInfo changeInfo = ConditionBase._ChangeInfos[ConditionBase.RegionsID];

			// The context records the current regions as A1 text when it is created, so it must be
			// built before the collection is cleared.
			RegionChangeContext context = new RegionChangeContext(this, supportsRedo);
			object changeState = changeInfo.OnBeforeChange(this._worksheet.Workbook, this._worksheet, changeInfo.Name);

			// The upper-left cell is captured before the change. Formulas are retargeted only when
			// a valid new corner differs from the old one or the old one was invalid.
			WorksheetCellAddress oldUpperLeft = this.GetUpperLeftCell();

			this._regionsinternal.Clear();
			for (int i = 0; i < newRgns.Count; i++)
			{
				this._regionsinternal.Add(newRgns[i]);
			}

			// The target reference of the formulas must be updated when the upper left cell changes.
			WorksheetCellAddress newUpperLeft = this.GetUpperLeftCell();
			if (newUpperLeft.IsValid)
			{
				if (oldUpperLeft.IsValid == false || oldUpperLeft != newUpperLeft)
					this.OnFormulaTargetReferenceChanged();
			}

			changeInfo.OnChangeProcessed<RegionChangeContext, ConditionBase>(context, this, null);

			// OnAfterChange is called only when OnBeforeChange returned state to pass back.
			if (changeState != null)
				changeInfo.OnAfterChange(this._worksheet.Workbook, changeState);

			this.NotifyWorkbookOnConditonalFormatChanged();
		}

		#endregion // ReplaceRegions

		internal virtual void OnFormulaTargetReferenceChanged()
		{
		}

		internal void UndoRemove(IEnumerable<WorksheetRegionAddress> regionAddresses)
		{
			// The flag is cleared first. The regions are then rebuilt from the saved addresses
			// before OnUndoRemove runs.
			this._isRemovedFromCollection = false;
			this.FixupAddresses(regionAddresses);
			this.OnUndoRemove();
		}

		/// <summary>
		/// Sets the 'Apply To' collection of the conditonal format.
		/// </summary>
		/// <param name="regionAddress">A list of cell references.</param>
		/// <param name="cellReferenceMode">The reference mode used to parse the addresses; the worksheet's mode when null.</param>
		public void SetRegions(string regionAddress, CellReferenceMode? cellReferenceMode)
		{
			List<WorksheetRegion> newRegions = new List<WorksheetRegion>();

			WorksheetRegion[] regions;
			// A null mode falls back to the worksheet's mode.
			regions = this._worksheet.GetRegions(regionAddress, cellReferenceMode.HasValue ?
				cellReferenceMode.Value : this._worksheet.CellReferenceMode);

			for (int i = 0; i < regions.Length; i++)
			{
				WorksheetRegion newRegion = regions[i];
				// The new region must belong to the condition's worksheet.
				if (newRegion.Worksheet != this._worksheet)
					throw new ArgumentException("regionAddress");
				// Create new regions to be a deep copy of the sent in regions.
				else
					newRegions.Add(new WorksheetRegion(this._worksheet, newRegion.FirstRow, newRegion.FirstColumn, newRegion.LastRow, newRegion.LastColumn, false));
			}
			
			if (newRegions.Count == 0)
				throw new ArgumentException("regionAddress");

			this.ReplaceRegions(newRegions, true);
		}

		#region ShiftRegions

		internal bool ShiftRegions(bool isInCellInsertDelete, CellShiftOperation shiftOperation, 
			ICellShiftOperationOverride operationOverride, List<WorksheetRegionAddress> originalAddresses)
		{
			bool isShifted = false;

			for (int i = 0; i < this._regionsinternal.Count; i++)
			{
				// ShiftRegionAddress takes the address by ref, so it works on a clone. The stored
				// region is replaced or removed only when DidShift is true.
				WorksheetRegionAddress resultAddress = this._regionsinternal[i].Address.Clone();

				ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref resultAddress, false);
				if (shiftResult.DidShift)
				{
					isShifted = true;

					// If entire range was deleted
					if (shiftResult.IsDeleted)
					{
						// The step back keeps i on the element that moved into the freed slot.
						this._regionsinternal.RemoveAt(i);
						i--;
					}
					else
					{
						this._regionsinternal[i] = new WorksheetRegion(this.Worksheet,
							resultAddress.FirstRowIndex, resultAddress.FirstColumnIndex, resultAddress.LastRowIndex, resultAddress.LastColumnIndex, false);
					}
				}
			}

			if (isShifted)
				this.OnCellInRegionChanged();

			// The split and clip pass runs only for cell insert or delete, and only while regions
			// remain. Plain shifts are fully handled by the first loop.
			if (this._regionsinternal.Count == 0 || isInCellInsertDelete == false)
				return isShifted;

			int shiftAmount = shiftOperation.ShiftAmount;
			bool isVertical = shiftOperation.IsVertical;
			bool isNegative = shiftAmount < 0;

			WorksheetRegionAddress deleted = shiftOperation.RegionAddressBeforeShift;

			int maxColumns = this.Worksheet.Columns.MaxCount;
			int maxRows = this.Worksheet.Rows.MaxCount;

			List<WorksheetRegion> tempRegionWorkList = shiftOperation.TempRegionWorkList;
			for (int i = 0; i < this._regionsinternal.Count; i++)
			{
				WorksheetRegion region = this._regionsinternal[i];

				WorksheetRegionAddress originalAddress;
				// When supplied, originalAddresses is matched by position to the list as it stands
				// after the first loop, not as it stood before.
				if (originalAddresses == null)
					originalAddress = this._regionsinternal[i].Address;
				else
					originalAddress = originalAddresses[i];

				WorksheetRegionAddress? address1 = null;
				WorksheetRegionAddress? address2 = null;
				WorksheetRegionAddress? address3 = null;

				bool isIntersecting = true;

				if (isVertical)
				{
					if (deleted.FirstRowIndex > region.LastRow || deleted.LastColumnIndex < region.FirstColumn || deleted.FirstColumnIndex > region.LastColumn)
						isIntersecting = false;

					if (isIntersecting)
					{
						// The four cases compare the deleted column span with the region's
						// columns. The region either lies fully inside it, overhangs on the right,
						// overhangs on the left, or overhangs on both sides. Only address2, the
						// part inside the span, moves.
						if (deleted.FirstColumnIndex <= region.FirstColumn && deleted.LastColumnIndex >= region.LastColumn)
						{
							// The shift only moves the region.
							address2 = originalAddress;
						}
						else if (deleted.FirstColumnIndex <= region.FirstColumn)
						{
							// The shift moves the region and clips a portion of it.
							address2 = originalAddress.WithLastColumnIndex(deleted.LastColumnIndex);
							address3 = originalAddress.WithFirstColumnIndex((short)(deleted.LastColumnIndex + 1));
						}
						else if (deleted.FirstColumnIndex > region.FirstColumn && deleted.LastColumnIndex >= region.LastColumn)
						{
							// The shift clips a portion of the region and moves the remaining portion.
							address1 = originalAddress.WithLastColumnIndex((short)(deleted.FirstColumnIndex - 1));
							address2 = originalAddress.WithFirstColumnIndex(deleted.FirstColumnIndex);
						}
						else
						{
							// The shift splits the region into 3 portions and moves the middle one.
							address1 = originalAddress.WithLastColumnIndex((short)(deleted.FirstColumnIndex - 1));
							address2 = originalAddress.WithFirstColumnIndex(deleted.FirstColumnIndex).WithLastColumnIndex(deleted.LastColumnIndex);
							address3 = originalAddress.WithFirstColumnIndex((short)(deleted.LastColumnIndex + 1));
						}

						int firstRowShifted = originalAddress.FirstRowIndex;

						if (isNegative)
						{
							// Worked example for a row delete with shiftAmount -3 and
							// deleted.FirstRowIndex 10, so diff = 7 - first row. A first row of 8
							// gives diff -1, so the region keeps its top and only moves up by the
							// one row that was cut: the first row becomes 7. A first row of 12
							// gives diff -5, which is not greater than -3, so the whole shift
							// applies and the first row becomes 9. A first row of 5 gives diff 2,
							// and the first row stays 5.
							int diff = (deleted.FirstRowIndex + shiftAmount) - originalAddress.FirstRowIndex;
							if (diff > shiftAmount)
							{
								// The region is partially clipped, so shift only by the clipped portion.
								if (diff < 0)
									firstRowShifted = firstRowShifted + diff;
							}
							else
							{
								firstRowShifted = originalAddress.FirstRowIndex + shiftAmount;
							}
						}
						else if (deleted.FirstRowIndex <= originalAddress.FirstRowIndex)
						{
							firstRowShifted = originalAddress.FirstRowIndex + shiftAmount;
						}

						// The last row always moves by the full shift amount, while the first row
						// uses the clipped value computed above. The result can be inverted or
						// outside the sheet; the emptiness check and clamping below deal with
						// that.
						address2 = address2.Value.WithLastRowIndex(originalAddress.LastRowIndex + shiftAmount).WithFirstRowIndex(firstRowShifted);
					}
				}
				else
				{
					if (deleted.FirstColumnIndex > region.LastColumn || deleted.LastRowIndex < region.FirstRow || deleted.FirstRowIndex > region.LastRow)
						isIntersecting = false;

					if (isIntersecting)
					{
						if (deleted.FirstRowIndex <= region.FirstRow && deleted.LastRowIndex >= region.LastRow)
						{
							// The shift only moves the region.
							address2 = originalAddress;
						}
						else if (deleted.FirstRowIndex <= region.FirstRow)
						{
							// The shift moves the region and clips a portion of it.
							address2 = originalAddress.WithLastRowIndex(deleted.LastRowIndex);
							address3 = originalAddress.WithFirstRowIndex(deleted.LastRowIndex + 1);
						}
						else if (deleted.FirstRowIndex > region.FirstRow && deleted.LastRowIndex >= region.LastRow)
						{
							// The shift clips a portion of the region and moves the remaining portion.
							address1 = originalAddress.WithLastRowIndex(deleted.FirstRowIndex - 1);
							address2 = originalAddress.WithFirstRowIndex(deleted.FirstRowIndex);
						}
						else
						{
							// The shift splits the region into 3 portions and moves the middle one.
							address1 = originalAddress.WithLastRowIndex(deleted.FirstRowIndex - 1);
							address2 = originalAddress.WithFirstRowIndex(deleted.FirstRowIndex).WithLastRowIndex(deleted.LastRowIndex);
							address3 = originalAddress.WithFirstRowIndex(deleted.LastRowIndex + 1);
						}

						int firstColumnShifted = originalAddress.FirstColumnIndex;

						if (isNegative)
						{
							// Same rule as the vertical case, applied to columns. The first column
							// moves only by the part of the shift that reaches it, and by the full
							// amount when it lies past the deleted columns.
							int diff = (deleted.FirstColumnIndex + shiftAmount) - originalAddress.FirstColumnIndex;
							if (diff > shiftAmount)
							{
								// The region is partially clipped, so shift only by the clipped portion.
								if (diff < 0)
									firstColumnShifted = firstColumnShifted + diff;
							}
							else
							{
								firstColumnShifted = originalAddress.FirstColumnIndex + shiftAmount;
							}
						}
						else if (deleted.FirstColumnIndex <= originalAddress.FirstColumnIndex)
						{
							firstColumnShifted = originalAddress.FirstColumnIndex + shiftAmount;
						}

						address2 = address2.Value.WithLastColumnIndex((short)(originalAddress.LastColumnIndex + shiftAmount)).WithFirstColumnIndex((short)firstColumnShifted);
					}
				}

				// This fallback runs only on a negative shift where the region is outside
				// RegionAddressBeforeShift but overlaps DeletedRegionAddress. The moved part is
				// then cut to end just before the deleted rows (or columns), and the parts beside
				// it are kept.
				if (address2.HasValue == false && isNegative)
				{
					// Try the intersection of the original region with the deleted region.
					WorksheetRegionAddress? deletedRegion = shiftOperation.DeletedRegionAddress;
					if (deletedRegion.HasValue && deletedRegion.Value.IntersectsWith(originalAddress))
					{
						WorksheetRegionAddress deletedRegionAddress = deletedRegion.Value;
						if (isVertical)
						{
							if (deletedRegionAddress.FirstColumnIndex <= region.FirstColumn)
							{
								address2 = originalAddress.WithLastColumnIndex(deletedRegionAddress.LastColumnIndex);
								address3 = originalAddress.WithFirstColumnIndex((short)(deletedRegionAddress.LastColumnIndex + 1));
							}
							else if (deletedRegionAddress.FirstColumnIndex > region.FirstColumn && deletedRegionAddress.LastColumnIndex >= region.LastColumn)
							{
								address1 = originalAddress.WithLastColumnIndex((short)(deletedRegionAddress.FirstColumnIndex - 1));
								address2 = originalAddress.WithFirstColumnIndex(deletedRegionAddress.FirstColumnIndex);
							}
							else
							{
								address1 = originalAddress.WithLastColumnIndex((short)(deletedRegionAddress.FirstColumnIndex - 1));
								address2 = originalAddress.WithFirstColumnIndex(deletedRegionAddress.FirstColumnIndex).WithLastColumnIndex(deletedRegionAddress.LastColumnIndex);
								address3 = originalAddress.WithFirstColumnIndex((short)(deletedRegionAddress.LastColumnIndex + 1));
							}

							address2 = address2.Value.WithLastRowIndex(deletedRegionAddress.FirstRowIndex - 1);
						}
						else
						{
							if (deletedRegionAddress.FirstRowIndex <= region.FirstRow)
							{
								address2 = originalAddress.WithLastRowIndex(deletedRegionAddress.LastRowIndex);
								address3 = originalAddress.WithFirstRowIndex(deletedRegionAddress.LastRowIndex + 1);
							}
							else if (deletedRegionAddress.FirstRowIndex > region.FirstRow && deletedRegionAddress.LastRowIndex >= region.LastRow)
							{
								address1 = originalAddress.WithLastRowIndex(deletedRegionAddress.FirstRowIndex - 1);
								address2 = originalAddress.WithFirstRowIndex(deletedRegionAddress.FirstRowIndex);
							}
							else
							{
								address1 = originalAddress.WithLastRowIndex(deletedRegionAddress.FirstRowIndex - 1);
								address2 = originalAddress.WithFirstRowIndex(deletedRegionAddress.FirstRowIndex).WithLastRowIndex(deletedRegionAddress.LastRowIndex);
								address3 = originalAddress.WithFirstRowIndex(deletedRegionAddress.LastRowIndex + 1);
							}

							address2 = address2.Value.WithLastColumnIndex((short)(deletedRegionAddress.FirstColumnIndex - 1));
						}
					}
				}

				// A region this pass does not touch is carried over unchanged. Without this, it
				// would be lost when the list is rebuilt.
				if (address2.HasValue == false)
				{
					tempRegionWorkList.Add(region);
				}
				else
				{
					isShifted = true;

					// Pieces with zero or negative width or height are dropped. For example,
					// address1 is empty when the deleted area starts at the region's first column.
					if (address1.HasValue &&
						address1.Value.LastColumnIndex >= address1.Value.FirstColumnIndex &&
						address1.Value.LastRowIndex >= address1.Value.FirstRowIndex)
					{
						tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(address1.Value));
					}

					if (address2.Value.LastColumnIndex >= address2.Value.FirstColumnIndex &&
						address2.Value.LastRowIndex >= address2.Value.FirstRowIndex)
					{
						// Clamping applies only along the shift axis. The other axis comes from
						// originalAddress or the deleted area, so it is already inside the sheet.
						if (isVertical)
						{
							if (address2.Value.LastRowIndex < 0) address2 = address2.Value.WithLastRowIndex(0);
							if (address2.Value.FirstRowIndex < 0) address2 = address2.Value.WithFirstRowIndex(0);
							else if (address2.Value.FirstRowIndex >= maxRows) address2 = address2.Value.WithFirstRowIndex(maxRows - 1);
							if (address2.Value.LastRowIndex >= maxRows) address2 = address2.Value.WithLastRowIndex(maxRows - 1);
						}
						else
						{
							if (address2.Value.LastColumnIndex < 0) address2 = address2.Value.WithLastColumnIndex(0);
							if (address2.Value.FirstColumnIndex < 0) address2 = address2.Value.WithFirstColumnIndex(0);
							else if (address2.Value.FirstColumnIndex >= maxColumns) address2 = address2.Value.WithFirstColumnIndex((short)(maxColumns - 1));
							if (address2.Value.LastColumnIndex >= maxColumns) address2 = address2.Value.WithLastColumnIndex((short)(maxColumns - 1));
						}

						tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(address2.Value));
					}

					if (address3.HasValue &&
						address3.Value.LastColumnIndex >= address3.Value.FirstColumnIndex &&
						address3.Value.LastRowIndex >= address3.Value.FirstRowIndex)
					{
						tempRegionWorkList.Add(this.Worksheet.GetCachedRegion(address3.Value));
					}
				}
			}

			if (isShifted)
			{
				// tempRegionWorkList holds every surviving piece in order. InitializeRegions
				// clears the live collection and refills it with copies, so the ReadOnlyCollection
				// wrapper stays the same object.
				this.InitializeRegions(tempRegionWorkList);
				this.OnCellInRegionChanged();
			}

			// The work list belongs to the shift operation and is shared, so it must be empty
			// before the next condition uses it.
			tempRegionWorkList.Clear();
			return isShifted;
		}

		#endregion // ShiftRegions

		#region ShiftFormulas

		internal virtual void ShiftFormulasImpl(Action<ISupportFormulaShifts,object,string> callback,
			CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
		}

		internal void ShiftFormulaHelper(Action<ISupportFormulaShifts, object, string> callback, object context,
			ref SingleTargetFormula formula, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (formula != null)
			{
				// The target is detached while references shift and put back afterwards. The text
				// from before the shift goes to the callback only when OnCellsShifted reports a
				// change.
				RefBase oldTargetRef = formula.TargetReference;
				if (oldTargetRef != null)
					formula.SetTargetReference(null, this.Workbook, false);

				string oldFormulaText = formula.ToString(CellReferenceMode.A1);
				if (formula.OnCellsShifted(this.Worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
				{
					callback(this, context, oldFormulaText);
				}

				if (oldTargetRef != null)
					formula.SetTargetReference(oldTargetRef, this.Workbook, false);
			}
		}

		#endregion // ShiftFormulas

		#region RegionChangeContext|RegionsToString && RegionsToStringStatic Methods

		internal string RegionsToString(
			CellReferenceMode crm = CellReferenceMode.A1, bool includeWorksheetName = false)
		{
			return ConditionBase.RegionsToStringHelper(
				this.Worksheet, this.Regions, crm, includeWorksheetName);
		}

		/// <summary>
		/// Generates a string for all of the regions in the format
		/// [R1];[R2];[R3] or to be more explicit, [ws name!]$D$4:$D$7;[ws name!]$A$1:$A$7
		/// </summary>
		internal static string RegionsToStringHelper(
			Worksheet ws, IList<WorksheetRegion> regions,
			CellReferenceMode crm = CellReferenceMode.A1, bool includeWorksheetName = false,
			bool useRelative = false, IList<string> list = null, char? unionOperator = null)
		{
			// Null regions give an empty string. When list is given, it receives each region's
			// text separately.
			if (regions == null)
				return string.Empty;

			string regionString = null;

			if (regions.Count == 1)
			{
				// useRelative is passed for both rows and columns. A single region gets no union
				// operator.
				regionString = regions[0].ToString(crm, includeWorksheetName, useRelative, useRelative);
				if (list != null)
					list.Add(regionString);

				return regionString;
			}

            // An explicit operator wins. Otherwise the operator follows the worksheet's culture,
            // or the current culture when there is no worksheet.
            char regionUnionOperator = unionOperator ?? GetRegionUnionOperatorResolved(ws);
            StringBuilder regionStringBuilder = new StringBuilder();

			for (int i = 0; i < regions.Count; i++)
			{
				WorksheetRegion wr = regions[i];
                if (i > 0)
                    regionStringBuilder.Append(regionUnionOperator);

				regionString = wr.ToString(crm, includeWorksheetName, useRelative, useRelative);
				regionStringBuilder.Append(regionString);
				if (list != null)
					list.Add(regionString);
			}

			return regionStringBuilder.ToString();
		}

		#endregion // RegionChangeContext|RegionsToString && RegionsToStringStatic Methods

		#region ResolveCellReferenceMode

		internal static CellReferenceMode ResolveCellReferenceMode(CellReferenceMode? value, Workbook wb)
		{
			// An explicit mode is used first, then the workbook's mode, then A1.
			return value ?? ((null != wb) ? wb.CellReferenceMode : CellReferenceMode.A1);
		}

		#endregion // ResolveCellReferenceMode

		#region UndoRegions

		private static void UndoRegions(RegionChangeContext context, ConditionBase oldCondition)
		{
			ConditionBase condition = context._condition;

			// First parse the old address before we trash the current address.
			// This should reformat the address in the normal A1 way.
			WorksheetRegion[] parsedRegion = ((Worksheet)context.Sheet).GetRegions(context._oldRegions, CellReferenceMode.A1);

			// Now replace the regions with the regions parsed from the old regions.
			if (context._supportsRedo)
			{
				// Use this to replace the regions indirectly - for case where Redo is possible
				List<WorksheetRegion> replaceList = new List<WorksheetRegion>();
				replaceList.AddRange(parsedRegion);
				condition.ReplaceRegions(replaceList, true);
			}
			else
			{
				// Do this directly for Undo only since we're not propagating
				condition._regionsinternal.Clear();
				foreach (WorksheetRegion newRegion in parsedRegion)
				{
					condition._regionsinternal.Add(newRegion);
				}
			}
		}

		#endregion // UndoRegions

		#region RegionChangeContext Structure

		private struct RegionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			#region Member Variables

			internal readonly ConditionBase _condition;
			internal readonly string _oldRegions;
			internal readonly bool _supportsRedo;
			#endregion // Member Variables

			#region Constructor

			internal RegionChangeContext(ConditionBase condition, bool supportsRedo)
			{
				this._condition = condition;
				this._supportsRedo = supportsRedo;
				this._oldRegions = condition.RegionsToString(CellReferenceMode.A1, false);
			}
			#endregion // Constructor

			#region Members of IChangeInfoContext

			public Workbook Workbook
			{
				get { return this._condition.Workbook; }
			}

			public Sheet Sheet
			{
				get { return this._condition.Worksheet; }
			}

			public object Source
			{
				get { return this._condition; }
			}
			#endregion // Members of IChangeInfoContext
		}
		#endregion // RegionChangeContext Structure 

		#region ShiftChangeContext Structure

		private struct ShiftChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			#region Member Variables

			internal readonly ConditionBase _condition;
			internal readonly Tuple<int, int, WorksheetRegionAddress>[] _changeInfo;

			#endregion // Member Variables

			#region Constructor

			internal ShiftChangeContext(ConditionBase condition, Tuple<int, int, WorksheetRegionAddress>[] changeInfo)
			{
				this._condition = condition;
				this._changeInfo = changeInfo;
			}
			#endregion // Constructor

			#region Members of IChangeInfoContext

			public Workbook Workbook
			{
				get { return this._condition.Workbook; }
			}

			public Sheet Sheet
			{
				get { return this._condition.Worksheet; }
			}

			public object Source
			{
				get { return this._condition; }
			}
			#endregion // Members of IChangeInfoContext
		}
		#endregion // ShiftChangeContext Structure

        #region ISupportFormulaShifts Members

		void ISupportFormulaShifts.ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback,
			CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			this.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}

		string ISupportFormulaShifts.UndoFormulaShift(object context, string originalFormula)
		{
			return this.UndoFormulaShiftImpl(context, originalFormula);
		}

		#endregion

		#region UndoFormulaShift

		internal virtual string UndoFormulaShiftImpl(object context, string originalFormula)
		{
			return null;
		}

		internal string UndoFormulaShiftHelper(string originalFormula, ref SingleTargetFormula formula)
		{
			// The formula's text is captured before it is replaced by the re-parsed original. That
			// captured text is what gets returned.
			string formulaText = null == formula
					? null : formula.ToString(CellReferenceMode.A1, this.Workbook.CultureResolved);

			formula = this.ParseSingleTargetFormula(originalFormula, CellReferenceMode.A1);
            // The re-parsed formula gets a target at the upper-left cell if parsing left it
            // without one.
            if (formula != null && formula.TargetReference == null)
                this.InitializeTargetReference(formula);

			return formulaText;
		}

		#endregion // UndoFormulaShift

		#region IChangeInfoContext Members

		object IChangeInfoContext.Source
		{
			get { return this; }
		}

		#endregion

		#region ISheetProvider Members

		Sheet ISheetProvider.Sheet
		{
			get { return this._worksheet; }
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Event fired when a property on this object is modified
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion // INotifyPropertyChanged members

		#region IRaisePropChangeEvent Members

		void IRaisePropChangeEvent.RaisePropertyChanged(string property)
		{
			this.RaisePropertyChangedNotification(property);
		}

		#endregion // IRaisePropChangeEvent Members

		#region SetFirst/LastPriority Methods

		/// <summary>
		/// Sets the priority of the current format condition to be first in the listing of conditional formattings.
		/// </summary>
		/// <remarks>
		/// Setting the priority to first results in the condition being given the highest priority.
		/// Order wins hence this results in the format condition being evaluated before all other conditional format instances.
		/// </remarks>
		public void SetFirstPriority()
		{
			if (!this.IsRemovedFromCollection)
				this.Worksheet.ConditionalFormats.SetPriority(0, this);
		}

		/// <summary>
		/// Sets the priority of the current format condition to be last (1 more than number of existing conditional format instances).
		/// </summary>
		public void SetLastPriority()
		{
            if (!this.IsRemovedFromCollection)
                this.Worksheet.ConditionalFormats.SetPriority(this.Worksheet.ConditionalFormats.Count + 1, this);
		}

		#endregion // SetFirst/LastPriority Methods
    }

	#endregion // ConditionBase Class
}
