/*
 * Keeps an ordered set of sparklines for a group and lets callers add, remove and undo them. Each
 * sparkline stores worksheets and addresses and turns them into cached regions only when asked;
 * Clone and the With methods return changed copies and leave the original as it was. Add parses a
 * text reference, accepts only a single area one row tall or one column wide, and then adds the
 * item. While the owning group is not initialized, adds and removals edit the list directly. Once
 * it is, each edit is wrapped in an Add or Remove ChangeInfo whose context snapshot lets UndoAdd
 * and UndoRemove reverse it, and the group is told to notify the workbook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Sparklines
{
	/// <summary>
	/// Represents an individual sparkline in a <see cref="SparklineGroup"/>.
	/// </summary>
	public class Sparkline
	{
        #region Member Variables

        /// <summary>
        /// Worksheet that holds the display cell; null when no location was given, and Location
        /// then returns null.
        /// </summary>
        private Worksheet _locationWs;
        /// <summary>
        /// Single cell where the sparkline is drawn; InvalidReference when there is no location.
        /// </summary>
        private WorksheetCellAddress _locationAddress;
        /// <summary>
        /// Worksheet of the data range, kept apart from the location sheet because the data may sit
        /// on a different sheet.
        /// </summary>
        private Worksheet _dataRegionWs;
        /// <summary>
        /// Address of the data range; together with the worksheet it is resolved into a region only
        /// when DataRegion is read.
        /// </summary>
        private WorksheetRegionAddress _dataRegionAddress;
        /// <summary>
        /// Text of the data reference, stored as given and not rebuilt when InitializeRegions sets
        /// the addresses.
        /// </summary>
        private string _dataRegionName;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Fields stay unset until InitializeRegions or Clone fills them, so a new instance reports
        /// null regions.
        /// </summary>
        internal Sparkline() { }

        #endregion // Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets the data range that gets used in displaying the sparkline, or null if the sparkline is not part of a worksheet.
        /// </summary>
        public WorksheetRegion DataRegion 
        {
            get
            {
                // Both a worksheet and a valid address are needed, so an instance with
                // InvalidReference returns null and never asks a sheet for a region.
                if (_dataRegionWs != null && _dataRegionAddress.IsValid)
                {
                    return _dataRegionWs.GetCachedRegion(_dataRegionAddress);
                }

                return null;
            }
        }


        /// <summary>
        /// Gets the name of the data range that gets used in displaying the sparkline, or null if the sparkline is not part of a worksheet.
        /// </summary>
        public string DataRegionName 
        {
            get
            {
                return _dataRegionName;
            }
        }                

        /// <summary>
        /// Gets the location where the sparkline gets displayed within its worksheet.
        /// </summary>
        public WorksheetRegion Location
        {
            get
            {
                // A location holds one cell, so it becomes a region whose first and last row and
                // column are the same, for example row 4, column 2 to row 4, column 2.
                if (_locationWs != null && _locationAddress.IsValid)
                {
                    return _locationWs.GetCachedRegion(_locationAddress.RowIndex, _locationAddress.ColumnIndex, _locationAddress.RowIndex, _locationAddress.ColumnIndex);
                }

                return null;
            }
        }

        #endregion // Public

        #region Internal

        internal WorksheetRegionAddress DataRegionAddress
        {
            get
            {
                return _dataRegionAddress;
            }
        }

        internal Worksheet DataRegionWorksheet 
        {
            get
            {
                return _dataRegionWs;
            }
        }

        internal WorksheetCellAddress LocationAddress
        {
            get
            {
                return _locationAddress;
            }
        }

        internal Worksheet LocationWorksheet 
        {
            get
            {
                return _locationWs;
            }
        }

        #endregion // Internal

        #endregion // Properties

        #region Methods

        #region Internal

        /// <summary>
        /// Copies all five fields one by one; the worksheets are shared with the copy and not
        /// duplicated.
        /// </summary>
        internal Sparkline Clone()
		{
            Sparkline clone = new Sparkline();

            clone._dataRegionAddress = _dataRegionAddress;
            clone._dataRegionName = _dataRegionName;
            clone._dataRegionWs = _dataRegionWs;
            clone._locationAddress = _locationAddress;
            clone._locationWs = _locationWs;

            return clone;
		}

        /// <summary>
        /// A null region yields a null worksheet and InvalidReference, so the matching public
        /// property later returns null.
        /// </summary>
        internal void InitializeRegions(WorksheetRegion location, WorksheetRegion dataRegion, string dataRegionName)
        {
            _locationWs = location != null ? location.Worksheet : null;
            // Only the top-left cell of the location region is kept; a location of B2:D5 is stored
            // as B2.
            _locationAddress = location != null ? new WorksheetCellAddress(location.Address.FirstRowIndex, location.Address.FirstColumnIndex) : WorksheetCellAddress.InvalidReference;
            _dataRegionWs = dataRegion != null ? dataRegion.Worksheet : null;
            _dataRegionAddress = dataRegion != null ? dataRegion.Address : WorksheetRegionAddress.InvalidReference;
            _dataRegionName = dataRegionName;
        }

        /// <summary>
        /// Returns a changed copy, so the sparkline still held by a collection keeps its old
        /// address.
        /// </summary>
        internal Sparkline WithDataRegionAddress(WorksheetRegionAddress newAddress)
		{
			Sparkline clone = this.Clone();
            clone._dataRegionAddress = newAddress;
            WorksheetRegion dataRegion = clone.DataRegion;
            // The name is rebuilt from the new address in A1 style, so it tracks the moved range
            // and not the text first given; with no worksheet it becomes null.
            clone._dataRegionName = dataRegion != null ? dataRegion.ToString(CellReferenceMode.A1, true, false, false) : null;
            return clone;
		}

        /// <summary>
        /// Changes only the cell and keeps the location worksheet, so the copy stays on the same
        /// sheet.
        /// </summary>
        internal Sparkline WithLocationAddress(int row, short column)
        {
            Sparkline clone = this.Clone();
            clone._locationAddress = new WorksheetCellAddress(row, column);
            return clone;
        }

        #endregion // Internal
        #endregion // Methods
    }

    /// <summary>
	/// Represents a collection of <see cref="Sparkline"/> objects.
	/// </summary>
	public class SparklineCollection : IEnumerable<Sparkline>
	{
        #region Constants

        /// <summary>
        /// Slots in _ChangeInfos; NextID equals the number of slots that CreateChangeInfos fills.
        /// </summary>
        private const int AddID = 0;
        private const int RemoveID = 1;
        private const int NextID = 2;

        #endregion // Constants

        #region Static Variables

        /// <summary>
        /// Built once in the static constructor and shared by every collection, since the entries
        /// read all their state from the context they are given.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos;

        #endregion // Static Variables

        #region CollectionChangeContext struct

        /// <summary>
        /// Snapshot of one add or removal, taken while the sparkline is still in the list, which
        /// UndoRemove uses to rebuild it.
        /// </summary>
        private struct CollectionChangeContext : IChangeInfoContext
        {
            internal readonly int _index;
            internal readonly SparklineCollection _collection;
            internal readonly Sparkline _sparkline;
            internal readonly int _row;
            internal readonly short _column;
            internal readonly string _dataRegionName;
            internal readonly WorksheetRegionAddress? _dataRegion;
            internal readonly Worksheet _dataRegionWorksheet;

            internal CollectionChangeContext(SparklineCollection collection, Sparkline sparkline, int index)
            {
                _collection = collection;
                _index = index;
                _sparkline = sparkline;
                // Reads Location, so the sparkline must already have its regions set when the
                // context is built.
                _row = sparkline.Location.FirstRow;
                _column = sparkline.Location.FirstColumnInternal;
                _dataRegionName = sparkline.DataRegionName;
                // The data address and worksheet are copied out as values, so an undo can fetch
                // the region again from the sheet.
                _dataRegion = sparkline.DataRegion == null ? null : new WorksheetRegionAddress?(sparkline.DataRegion.Address);
                _dataRegionWorksheet = sparkline.DataRegion == null ? null : sparkline.DataRegion.Worksheet;
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return _collection.Workbook; }
            }

            public Sheet Sheet 
            {
                get { return _collection.Worksheet; }
            }

            /// <summary>
            /// Reports the owning group, not the collection, as the source of the change.
            /// </summary>
            public object Source
            {
                get { return _collection._owner; }
            }

            #endregion
        }

        #endregion // CollectionChangeContext struct

        #region Member Variables

        /// <summary>
        /// The parent <see cref="SparklineGroup"/>
        /// </summary>
        private SparklineGroup _owner;
        
        /// <summary>
        /// Order matters: the context index and AddCore's insert position both refer to positions
        /// in this list.
        /// </summary>
        List<Sparkline> _sparklines;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Runs once, before any collection is used, so RemoveAt and AddCore can index _ChangeInfos
        /// without checks.
        /// </summary>
        static SparklineCollection()
        {
            _ChangeInfos = CreateChangeInfos();
        }

        internal SparklineCollection(SparklineGroup owner)
		{
            _owner = owner;
            _sparklines = new List<Sparkline>();
		}

        /// <summary>
        /// Copies the array into a new list, so later changes to the array do not reach the
        /// collection.
        /// </summary>
        internal SparklineCollection(SparklineGroup owner, Sparkline[] lines)
        {
            _owner = owner;
            _sparklines = new List<Sparkline>(lines);
        }

        #endregion // Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets the number of <see cref="Sparkline"/>s in this collection.
        /// </summary>
        public int Count { get { return _sparklines.Count; } }

        /// <summary>
        /// Gets the <see cref="Sparkline"/> at the specified index.
        /// </summary>
        /// <param name="index">Index of sparkline collection. </param>
        /// <returns>Sparkline item at specified index.</returns>
        public Sparkline this[int index] 
        { 
            get
            {
                return _sparklines[index];
            }

            // Swaps the item in place with no change record and no notification, unlike Add and
            // RemoveAt.
            internal set
            {
                _sparklines[index] = value;
            }
        }

        #endregion // Public

        #region Internal

        internal Workbook Workbook { get { return _owner.Workbook; } }
        internal Worksheet Worksheet { get { return _owner.Worksheet; } }

        #endregion // Internal
        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Adds a new sparkline to the parent group (<see cref="SparklineGroup"/>).
        /// </summary>
        /// <param name="row">
        /// The row in which this sparkline will be inserted.
        /// </param>
        /// <param name="column">
        /// The column in which this sparkline will be inserted.
        /// </param>
        /// <param name="dataRegion">
        /// A string representation of the reference of the data for this sparkline.
        /// </param>
        /// <param name="cellReferenceMode">
        /// Sets the <see cref="CellReferenceMode"/> to be used in interpreting the cell references in the 
        /// <i>dataRegion</i> parameter.
        /// </param>
        /// <returns>
        /// The new <see cref="Sparkline"/>.
        /// </returns>
        public Sparkline Add(int row, int column, string dataRegion, CellReferenceMode? cellReferenceMode = null)
        {
            // Despite its name, this variable holds the owning worksheet; its Workbook property
            // supplies the default reference mode.
            var workbook      = this.Worksheet;

            Infragistics.Documents.Core.Utilities.VerifyNotNull(dataRegion, "dataRegion");

            if (cellReferenceMode != null)
                Utilities.VerifyEnumValue<CellReferenceMode>(cellReferenceMode.Value, "cellReferenceMode");

            // A null mode falls back to the workbook's current mode, so "A1:A5" is read in the A1
            // style when the workbook uses it.
            cellReferenceMode = cellReferenceMode ?? workbook.Workbook.CellReferenceMode;

            WorksheetRegion dataRange = null;
            var worklist = Worksheet.TempRegionAddressWorkList;
            WorksheetRegionAddress dataRegionAddr;
            Formula formula;

            try
            {
                // Cleared before parsing so no entries from an earlier caller are counted in the
                // single-region check below.
                worklist.Clear();
                formula = Utilities.ParseRegionAddressAsFormula(dataRegion, workbook, row, (short)column, cellReferenceMode.Value, "dataRange", "LE_InvalidRegion", worklist);

                // The text must parse and name exactly one valid area; a union such as two ranges
                // gives two entries and is rejected.
                if (formula == null || worklist.Count != 1 || !worklist[0].Item2.IsValid)
                    throw new ArgumentException(Utilities.GetString("LE_InvalidRegion"), "dataRegion");

                // Item1 is the sheet the reference points to; when it is present, the address is
                // written as text and looked up there to get the region.
                if (worklist[0].Item1 != null)
                {
                    dataRange = worklist[0].Item1.GetRegion(worklist[0].Item2.ToString(false, false, WorkbookFormat.Excel2007, cellReferenceMode.Value, null));
                }

                dataRegionAddr = worklist[0].Item2;
            }
            finally
            {
                // Cleared again even when parsing throws, so the list is left empty for the next
                // user.
                worklist.Clear();
            }

            // Only a single row or single column is accepted: A1:A10 (width 1, height 10) passes,
            // while A1:B10 (width 2, height 10) throws.
            bool validLength = dataRegionAddr.Width > 0 && dataRegionAddr.Height > 0;
            bool validSparkData = validLength && (dataRegionAddr.Width == 1 || dataRegionAddr.Height == 1);

            if(!validSparkData)
            {
                throw new InvalidOperationException(Utilities.GetString("LE_LocationOrDataAreaInvalid"));
            }
            
            // The location is the one cell at row and column on this collection's worksheet.
            WorksheetRegion location = workbook.GetCachedRegion(row, column, row, column);

            var newUserSparkline = new Sparkline();

            // Before the group is initialized there is no change recording; after that, AddCore
            // appends at Count and records an undoable add.
            if (!_owner.IsInitialized)
            {
                newUserSparkline.InitializeRegions(location, dataRange, dataRegion);
                _sparklines.Add(newUserSparkline);
            }
            else
            {
                this.AddCore(this.Count, newUserSparkline, location, dataRange, dataRegion);
            }

            return newUserSparkline;
        }

        /// <summary>
		/// Removes all sparklines from the parent group (<see cref="SparklineGroup"/>).
		/// </summary>
        public void Clear()
        {
            if (!_owner.IsInitialized)
            {
                _sparklines.Clear();
                return;
            }

            // A transaction is opened only for two or more items, so several removals form one
            // unit; with zero or one item the value stays null.
            object transRetValue = _sparklines.Count > 1 ? this.OnTransactionalChangeBegin(ExcelChangeAction.SparklineRemove) : null;
            
            // Goes from last to first so the indexes still to be removed are not shifted by
            // earlier removals.
            for (int i = _sparklines.Count - 1; i >= 0; i--)
            {
               RemoveAt(i);
            }

            // Does nothing when no transaction was opened.
            this.OnTransactionalChangeEnd(transRetValue);
        }

        /// <summary>
		/// Determines whether the parent group collection contains a specific <see cref="Sparkline"/>.
		/// </summary>
        /// <param name="sparkline">
        /// The sparkline to locate in the parent group's collection of sparklines.
        /// </param>
        /// <returns>
        /// True if the <see cref="Sparkline"/> is found in the group's collection; Otherwise, false.
        /// </returns>
        public bool Contains(Sparkline sparkline)
		{
			return _sparklines.Contains(sparkline);
		}

        #region IEnumerable<Sparkline> Members

        /// <summary>
        /// Returns an enumerator over the <see cref="Sparkline"/>s in this collection.
        /// </summary>
        public IEnumerator<Sparkline> GetEnumerator()
        {
            return _sparklines.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _sparklines.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Searches for the specified <see cref="Sparkline"/> and returns the Index of its first occurrence.
        /// </summary>
        /// <param name="sparkline">
        /// This is the sparkline to search for in this collection.
        /// </param>
        /// <returns>The Index of the sparkline</returns>
        public int IndexOf(Sparkline sparkline)
        {
            return _sparklines.IndexOf(sparkline);
        }

        /// <summary>
		/// Removes a specific sparkline from the parent group's collection of sparklines.
		/// </summary>
        /// <param name="sparkline">
        /// The sparkline to remove from the parent group's collection.
        /// </param>
        /// <returns>
        /// True if the specified <see cref="Sparkline"/> was found and removed; Otherwise, false. 
        /// </returns>
        public bool Remove(Sparkline sparkline)
		{
            // Finds the first matching occurrence, so with a duplicate only the first copy is
            // removed.
            int sparkIndex = this.IndexOf(sparkline);

            if (sparkIndex < 0)
            {
                return false;
            }
            else
            {
                this.RemoveAt(sparkIndex);
                return true;
            }
		}

        /// <summary>
		/// Removes the sparkline at the specified index.
		/// </summary>
        /// <param name="index">
        /// The zero-based index of the sparkline to remove.
        /// </param>
        public void RemoveAt(int index)
        {
            // An uninitialized group removes the item directly, with no undo record and no
            // workbook notice.
            if (!_owner.IsInitialized)
            {
                _sparklines.RemoveAt(index);
                return;
            }

            var sparkline = _sparklines[index];

            ChangeInfo removeInfo = _ChangeInfos[RemoveID];
            // The snapshot is taken before removal so it still holds the index, cell and data
            // range that UndoRemove needs.
            var context = new CollectionChangeContext(this, sparkline, index);

            // Returns a token that is null when nothing needs finishing, in which case
            // OnAfterChange is skipped.
            object da = removeInfo.OnBeforeChange(this.Workbook, this.Worksheet, removeInfo.Name);

            _sparklines.RemoveAt(index);

            // Records the index going from its old position to -1, the value used for "not in the
            // list".
            removeInfo.OnChangeProcessed<CollectionChangeContext, int>(context, index, -1);


            if (da != null)
                removeInfo.OnAfterChange(this.Workbook, da);

            // Runs after the list changes so whatever the workbook does sees the removal.
            _owner.NotifyWorkbookOnSparklineChanged();
        }

        #endregion // Public

        #region Internal

        /// <summary>
        /// Shared by Add and UndoRemove; notify lets a caller hold back the group notice.
        /// </summary>
        internal void AddCore(int insertAtIndex, Sparkline sparkline, WorksheetRegion location, WorksheetRegion dataRange, string dataRegionName, bool notify = true)
        {
            // Regions are set before the initialized check, so both branches insert a fully set up
            // sparkline.
            sparkline.InitializeRegions(location, dataRange, dataRegionName);

            if (!_owner.IsInitialized)
            {
                _sparklines.Insert(insertAtIndex, sparkline);
                return;
            }

            ChangeInfo changeInfo = _ChangeInfos[AddID];
            CollectionChangeContext context = new CollectionChangeContext(this, sparkline, insertAtIndex);
            object da = changeInfo.OnBeforeChange(this.Workbook, this.Worksheet, changeInfo.Name);

            _sparklines.Insert(insertAtIndex, sparkline);
            // Tells the worksheet's group collection about the new item after it is inserted and
            // before the change is recorded.
            this.Worksheet.SparklineGroups.OnSparklineAdded(sparkline);
            
            // Mirror of RemoveAt: records the index going from -1 to its new position.
            changeInfo.OnChangeProcessed<CollectionChangeContext, int>(context, -1, insertAtIndex);
            
            if (da != null)
                changeInfo.OnAfterChange(this.Workbook, da);

            if (notify) _owner.NotifyWorkbookOnSparklineChanged();
        }

        /// <summary>
        /// Swaps the whole contents with no change record or notice and returns the old items as an
        /// array; passing null leaves the list empty.
        /// </summary>
        internal Sparkline[] ReplaceAll(Sparkline[] newSparklines)
        {
            var prevSparkLines = _sparklines.ToArray();
            _sparklines.Clear();

            if (newSparklines != null)
                _sparklines.AddRange(newSparklines);

            return prevSparkLines;
        }
        #endregion // Internal

        #region Private

        /// <summary>
        /// Wraps the getter and setter in a ChangeInfo for this context type; permissionsRequired
        /// defaults to FormatCells.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType,
            Func<CollectionChangeContext, TValue> getter,
            Action<CollectionChangeContext, TValue> setter,
            Action<CollectionChangeContext, TValue> setterCore = null,
            bool isUndoable = true, bool isTransactional = true,
            Infragistics.Documents.Excel.WorksheetPermissions permissionsRequired = Infragistics.Documents.Excel.WorksheetPermissions.FormatCells)
        {
            // The constructor takes the permissions before isTransactional, so the order here
            // differs from this method's parameters.
            return new ChangeInfo<CollectionChangeContext, TValue>(name,
                changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized for the two ids, AddID and RemoveID; NextID is not used as an index.
            var changeInfos = new ChangeInfo[2];

            // The getter returns the context index, and the setter reverses the add when the
            // change is undone.
            ChangeInfo.PopulateArray(changeInfos, AddID, CreateChangeInfo(
                "Add",
                ExcelChangeAction.SparklineAdd,
                context => context._index,
                (context, value) => UndoAdd(context, value),
                permissionsRequired: Infragistics.Documents.Excel.WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(changeInfos, RemoveID, CreateChangeInfo(
                "Remove",
                ExcelChangeAction.SparklineRemove,
                context => context._index,
                (context, value) => UndoRemove(context, value),
                permissionsRequired: Infragistics.Documents.Excel.WorksheetPermissions.FormatCells));
            return changeInfos;
        }

        /// <summary>
        /// Returns null when there is no workbook or it has no owner, so the matching end call does
        /// nothing.
        /// </summary>
        private object OnTransactionalChangeBegin(ExcelChangeAction changeType)
        {
            Workbook workbook = this.Worksheet.Workbook;

            if (workbook == null || false == workbook.HasOwner)
                return null;

            return workbook.OnTransactionalChangeBegin(this.Worksheet, changeType, null);
        }

        private void OnTransactionalChangeEnd(object beginReturnValue)
        {
            if (beginReturnValue != null)
            {
                Workbook workbook = this.Worksheet.Workbook;

                if (workbook != null)
                    workbook.OnTransactionalChangeEnd(beginReturnValue);
            }
        }

        /// <summary>
        /// Removes by reference through Remove, so the item is found wherever it now sits and the
        /// removal follows the same recorded path as RemoveAt.
        /// </summary>
        private static void UndoAdd(CollectionChangeContext context, int index)
        {
            context._collection.Remove(context._sparkline);
        }

        private static void UndoRemove(CollectionChangeContext context, int index)
        {
            // Rebuilds the one-cell location from the saved row and column on this collection's
            // worksheet.
            var location = context._collection.Worksheet.GetCachedRegion(context._row, context._column, context._row, context._column);
            // Uses the saved data worksheet, so a data range on another sheet is restored there;
            // with no saved address the region is null.
            var dataRegion = context._dataRegion == null ? null : context._dataRegionWorksheet.GetCachedRegion(context._dataRegion.Value);
            // Inserts the same Sparkline instance at its old index with its old name, through the
            // recorded add path.
            context._collection.AddCore(context._index, context._sparkline, location, dataRegion, context._dataRegionName);
        }

        #endregion // Private

        #endregion // Methods
    }
}
