/*
 * Keeps a worksheet's ordered list of sparkline groups and makes adding, removing and cell-shift
 * changes undoable through the workbook's change machinery. Add parses the location and data text
 * and builds a group whose sparklines are filled in by callbacks from Utilities.SplitRegions. It
 * then inserts the group through AddCore. RemoveAt, Clear and the undo handlers go through the Add
 * and Remove ChangeInfo entries, whose context structs carry the collection, group and index
 * needed to reverse each step. OnShiftRegion moves or drops sparklines and groups when cells
 * shift, saves their earlier state in thread-static scratch lists, and records one Shift change
 * whose ShiftChangeContext.Undo restores that state and records the reverse change. Loading skips
 * undo: groups are appended through AddInternal or InitializeFrom and then finished by
 * OnLoadComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Sparklines
{
    public class SparklineGroupCollection : IEnumerable<SparklineGroup>
    {
        #region Private/Internal Members
        #region Constants
        /// <summary>
        /// Indexes into _ChangeInfos; CreateChangeInfos stores each entry at the slot named by
        /// these constants.
        /// </summary>
        private const int AddID = 0;
        private const int RemoveID = 1;
        private const int ShiftID = 2;
        /// <summary>
        /// Its value, 3, equals the length of the _ChangeInfos array.
        /// </summary>
        private const int NextID = 3;

        #endregion // Constants
        #region Member Variables
        private Worksheet _owner;
        private List<SparklineGroup> _sparklineGroups;
        /// <summary>
        /// When true, every group in the collection is kept with a Guid; the setter and
        /// OnLoadComplete fill in missing ones.
        /// </summary>
        private bool _generateGuidsForGroups;

        /// <summary>
        /// Per-thread scratch list, created on first use in OnShiftRegion, filled during one shift
        /// or undo pass and cleared afterwards; each ShiftChangeContext copies it with ToArray
        /// before it is cleared.
        /// </summary>
        [ThreadStatic] internal static List<GroupModifyInfo> _ModifiedSparklineGroupsWork;
        /// <summary>
        /// Each tuple pairs a group removed by a shift with the index it had before that shift
        /// pass, so Undo can insert it back at the same position.
        /// </summary>
        [ThreadStatic] internal static List<Tuple<SparklineGroup, int>> _DeletedSparklineGroupsWork;
        /// <summary>
        /// Holds one group's sparklines as they were before the current shift; it is cleared at the
        /// start of each group.
        /// </summary>
        [ThreadStatic] internal static List<Sparkline> _OriginalSparklinesWork;

        #endregion // Member Variables
        #region ChangeInfos
        /// <summary>
        /// Built once per type; Add and Remove entries hold a group as their value, and the Shift
        /// entry holds no value and undoes by calling ShiftChangeContext.Undo.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        /// <summary>
        /// Wraps a ChangeInfo whose context is CollectionChangeContext; by default the change is
        /// undoable, transactional and needs FormatCells permission.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<CollectionChangeContext, TValue> getter, Action<CollectionChangeContext, TValue> setter, Action<CollectionChangeContext, TValue> setterCore = null, Boolean isUndoable = true, Boolean isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<CollectionChangeContext, TValue>
                (name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
        }

        /// <summary>
        /// Same as CreateChangeInfo, but the context is ShiftChangeContext, which carries a whole
        /// shift pass instead of one group.
        /// </summary>
        private static ChangeInfo CreateShiftChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<ShiftChangeContext, TValue> getter, Action<ShiftChangeContext, TValue> setter, Action<ShiftChangeContext, TValue> setterCore = null, Boolean isUndoable = true, Boolean isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<ShiftChangeContext, TValue>
                (name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Three entries: Add, Remove and Shift.
            ChangeInfo[] changeInfos = new ChangeInfo[3];

            // NOTE: The order of these changeInfos must match their array indexes!
            ChangeInfo.PopulateArray(changeInfos, AddID, CreateChangeInfo<SparklineGroup>
                ("Add", ExcelChangeAction.SparklineGroupAdd, d => d._group, UndoAdd));
            // Undoing a Remove calls UndoRemove, which puts the group back at its recorded index.
            ChangeInfo.PopulateArray(changeInfos, RemoveID, CreateChangeInfo<SparklineGroup>
                ("Remove", ExcelChangeAction.SparklineGroupRemove, d => d._group, UndoRemove));
            // The getter returns null and the setter ignores the value; undoing just replays the
            // saved shift state through the context.
            ChangeInfo.PopulateArray(changeInfos, ShiftID, CreateShiftChangeInfo<Object>
                ("Shift", ExcelChangeAction.SparklineGroupRemove, d => null, (d, v) => d.Undo()));
            return changeInfos;
        }
        #endregion // ChangeInfos

        #region Constructor
        /// <summary>
        /// Starts empty with Guid generation off; groups arrive through Add, AddInternal or
        /// InitializeFrom.
        /// </summary>
        internal SparklineGroupCollection(Worksheet owner)
        {
            this._owner = owner;
            this._sparklineGroups = new List<SparklineGroup>();
        }
        #endregion // Constructor
        #endregion // Private/Internal Members
        #region Public Members
        #region Properties
        #region Public
        #region Count
        /// <summary>
        /// Gets the number of <see cref="SparklineGroup"/> instances contained in the collection.
        /// </summary>
        public int Count
        {
            get { return this._sparklineGroups.Count; }
        }
        #endregion // Count
        #region GenerateGuidsForGroups
        /// <summary>
        /// Gets/sets whether new <see cref="SparklineGroup"/> instances which are created and added to this collection should be 
        /// automatically setting their <see cref="SparklineGroup.Guid"/> property to a unique value.
        /// </summary>
        public bool GenerateGuidsForGroups
        {
            get { return this._generateGuidsForGroups; }
            set
            {
                // Setting the value it already has does nothing, so no groups get new Guids.
                if (value != this._generateGuidsForGroups)
                {
                    int count = this._sparklineGroups.Count;

                    if (!value && count > 0)
                    {
                        // Only the first group is checked, relying on the all-or-none Guid rule;
                        // if it has a Guid, turning generation off throws ArgumentException.
                        if (this._sparklineGroups[0].Guid.HasValue)
                            throw new ArgumentException(Utilities.GetString("LE_AllMustHavGuidsIfAnyHasThem"));
                    }

                    this._generateGuidsForGroups = value;

                    // When turning generation on, groups that already have a Guid keep it and only
                    // the others get a new one, so a list with 2 of 5 Guids ends with all 5 set.
                    if (this._generateGuidsForGroups)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            SparklineGroup group = this._sparklineGroups[i];
                            if (!group.Guid.HasValue)
                                group.Guid = Guid.NewGuid();
                        }
                    }
                }
            }
        }
        #endregion // GenerateGuidsForGroups
        #region this[index]
        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        public SparklineGroup this[int index]
        {
            get { return this._sparklineGroups[index]; }
        }
        #endregion // this[index]
        #endregion // Public
        #region Internal
        #region Workbook
        internal Workbook Workbook
        {
            get { return this._owner.Workbook; }
        }
        #endregion // Workbook
        #region Worksheet
        internal Worksheet Worksheet
        {
            get { return this._owner; }
        }
        #endregion // Worksheet
        #endregion // Internal
        #endregion // Properties
        #region Methods
        #region Public
        #region Add

        /// <summary>
        /// Creates a new <see cref="SparklineGroup"/> and adds it to this collection.
        /// </summary>
        /// <param name="type">The type of <see cref="SparklineType"/> that will be created for the new group.</param>
        /// <param name="locationRange">A regular or sparkline region on this worksheet that represents the location for the sparkline instances that will be created. May not be null.</param>
        /// <param name="dataRange">A regular or sparkline region that represents the data source for the sparkline group.  May not be null.  
        /// When formatted as A1, it should not have the leading '=' character.</param>
        /// <param name="groupInitializer">An optional delegate that will be invoked with the new group instance just prior to it being added to this collection.  This allows for the new group to be customizes before it's processed by this collection.</param>
        /// <param name="cellReferenceMode">The optional <see cref="CellReferenceMode"/> that is to be used to determine how <paramref name="locationRange"/> and <paramref name="dataRange"/> are treated. If null, the value of the <see cref="Workbook.CellReferenceMode"/> property of the worksheet's workbook will be used instead.</param>
        public SparklineGroup Add(SparklineType type, string locationRange, string dataRange, Action<SparklineGroup> groupInitializer = null, CellReferenceMode? cellReferenceMode = null)
        {
            // Type and both range strings are checked before anything is parsed, so bad arguments
            // throw before any group is created.
            Utilities.VerifyEnumValue(type, "type");
            Core.Utilities.VerifyNotNull(locationRange, "locationRange");
            Core.Utilities.VerifyNotNull(dataRange, "dataRange");

            if (cellReferenceMode != null)
                Utilities.VerifyEnumValue(cellReferenceMode.Value, "cellReferenceMode");

            Worksheet workbookSheet = this.Worksheet;
            // An explicit cellReferenceMode wins; otherwise the workbook's mode decides how both
            // strings are parsed.
            CellReferenceMode refMode = cellReferenceMode ?? workbookSheet.Workbook.CellReferenceMode;

            var location = workbookSheet.GetRegion(locationRange, refMode);

            // A null or invalid parsed location throws ArgumentException for locationRange.
            if (location == null || !location.Address.IsValid)
                throw new ArgumentException(Utilities.GetString("LE_InvalidRegion"), "locationRange");

            // The location must lie on this collection's worksheet, not on another sheet named in
            // the text.
            if (location.Worksheet != this._owner)
                throw new ArgumentException(Utilities.GetString("LE_LocationWorksheetMismatch"), "locationRange");

            SparklineGroup newGroup = null;

            // SplitRegions passes the location width test as its flag and calls back: first to
            // create the group (and run groupInitializer), then either once for a single sparkline
            // over the whole location, or once for each piece it splits out.
            Utilities.SplitRegions(workbookSheet, dataRange, location.Width == 1, false, location, refMode,
                (x) =>
                {
                    // multiple groups
                    newGroup = new SparklineGroup(this._owner, type);

                    if (groupInitializer != null)
                        groupInitializer(newGroup);
                },
                () =>
                {
                    // single group
                    Sparkline line = new Sparkline();
                    // The single-sparkline path keeps dataRange exactly as the caller wrote it, as
                    // the sparkline's formula text.
                    newGroup.Sparklines.AddCore(0, line, location, null, dataRange, false);
                },
                (rgnWS, lineLocationAddress, dataAddress, rgnName) =>
                {
                    // each node represents a new group
                    Sparkline line = new Sparkline();
                    // The region built from lineLocationAddress on this worksheet is passed in the
                    // same argument position as location in the single-sparkline call.
                    WorksheetRegion dataRgn = this._owner.GetCachedRegion(lineLocationAddress);

                    // convert the data to a formula
                    WorksheetRegion sparklineRgn = rgnWS?.GetCachedRegion(dataAddress);
                    // The data text is built one of three ways: from the cached region, from the
                    // sheet name plus the A1 address, or from rgnName plus the A1 address when no
                    // worksheet was found.
                    String dataFormula;

                    // The second argument of ToString is true only when the data lies on a
                    // different worksheet from this collection.
                    if (sparklineRgn != null)
                        dataFormula = sparklineRgn.ToString(CellReferenceMode.A1, rgnWS != this.Worksheet);
                    else if (rgnWS != null)
                        dataFormula = String.Format("{0}{1}", Utilities.CreateReferenceString(null, rgnWS.Name), dataAddress.ToString(false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1));
                    else
                        dataFormula = rgnName + dataAddress.ToString(false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1);

                    // Each split sparkline is appended at the current end of the group, so pieces
                    // keep the order in which SplitRegions reports them.
                    newGroup.Sparklines.AddCore(newGroup.Sparklines.Count, line, dataRgn, sparklineRgn, dataFormula, false);
                });

            // The group is inserted and its Add change recorded first; InitializeGroup then
            // assigns a Guid (if generation is on) and calls OnInitialized.
            this.AddCore(this.Count, newGroup, newGroup.DateRange);
            this.InitializeGroup(newGroup);

            return newGroup;
        }
        #endregion // Add
        #region Clear
        /// <summary>
        /// Removes all groups from the collection.
        /// </summary>
        public void Clear()
        {

            // A transaction is opened only for two or more groups, so clearing one group records a
            // single Remove and clearing none records nothing.
            object key = this._sparklineGroups.Count > 1
                ? this.OnTransactionalChangeBegin(ExcelChangeAction.SparklineRemove)
                : null;

            // Removing from the end keeps the remaining indexes valid; each removal goes through
            // RemoveAt and so records its own Remove change.
            for (int i = this._sparklineGroups.Count - 1; i >= 0; i--)
                this.RemoveAt(i);

            // A null key is ignored, covering the cases with no transaction.
            this.OnTransactionalChangeEnd(key);
        }
        #endregion // Clear
        #region Contains
        /// <summary>
        /// Determines whether a specific group instance is in this collection.
        /// </summary>
        /// <param name="group">The group to be searched for in this collection.</param>
        /// <returns>True if <paramref name="group"/> is contained in the collection.</returns>
        public bool Contains(SparklineGroup group)
        {
            return this._sparklineGroups.Contains(group);
        }
        #endregion // Contains
        #region GetEnumerator
        /// <summary>
        /// Returns an <see cref="IEnumerator{T}"/> that can be used to enumerate the objects in this collection.
        /// </summary>
        public IEnumerator<SparklineGroup> GetEnumerator()
        {
            return this._sparklineGroups.GetEnumerator();
        }
        #endregion // GetEnumerator
        #region IEnumerable.GetEnumerator
        /// <summary>
        /// Returns an <see cref="IEnumerator"/> that can be used to enumerate the objects in this collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._sparklineGroups.GetEnumerator();
        }
        #endregion // IEnumerable.GetEnumerator
        #region IndexOf
        /// <summary>
        /// Returns the index of the specific group.
        /// </summary>
        /// <param name="group">The group to be searched for in the collection.</param>
        /// <returns>The index of the group if found in the collection; otherwise -1.</returns>
        public int IndexOf(SparklineGroup group)
        {
            return this._sparklineGroups.IndexOf(group);
        }
        #endregion // IndexOf
        #region Remove
        /// <summary>
        /// Removes the specified group from the collection.
        /// </summary>
        /// <param name="group">The group to remove.</param>
        /// <returns>True if the group existed in the collection and was removed; otherwise false.</returns>
        public bool Remove(SparklineGroup group)
        {
            // Lookup uses the list's own equality test; a group not in the list returns false and
            // records no change.
            int index = this._sparklineGroups.IndexOf(group);

            if (index < 0)
                return false;

            this.RemoveAt(index);

            return true;
        }
        #endregion // Remove
        #region RemoveAt
        /// <summary>
        /// Removes the group at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the group to remove.</param>
        public void RemoveAt(int index)
        {
            SparklineGroup group = this._sparklineGroups[index];
            // A null token from OnBeforeChange means no undo step is recorded, but the group is
            // still removed and the change still reported.
            ChangeInfo changeInfo = _ChangeInfos[RemoveID];

            Object undo = changeInfo.OnBeforeChange(this.Workbook, this.Worksheet, changeInfo.Name);
            this._sparklineGroups.RemoveAt(index);
            // The context keeps the old index so UndoRemove can put the group back where it was;
            // the value moves from group to null.
            changeInfo.OnChangeProcessed(new CollectionChangeContext(this, group, index), group, null);

            if (undo != null)
                changeInfo.OnAfterChange(this.Workbook, undo);

            // The workbook is told about the removal only after the list and the undo record are
            // updated.
            group.NotifyWorkbookOnSparklineChanged();
        }
        #endregion // RemoveAt
        #endregion // Public

        #region Internal

        #region AddInternal
        /// <summary>
        /// Appends with no undo record, no Guid assignment and no OnInitialized call;
        /// OnLoadComplete later does the initialization.
        /// </summary>
        internal SparklineGroup AddInternal(SparklineType type)
        {
            SparklineGroup group = new SparklineGroup(this._owner, type);

            this._sparklineGroups.Add(group);
            return group;
        }
        #endregion
        #region OnLoadComplete
        /// <summary>
        /// Runs after loading: each group is initialized, then Guid generation is turned on if any
        /// loaded group has a Guid.
        /// </summary>
        internal void OnLoadComplete()
        {
            // post deserialization steps
            int count = this.Count;
            int guidCount = 0;
            for(int i = 0; i < count; i++ )
            {
                SparklineGroup group = this._sparklineGroups[i];
                group.OnInitialized();

                if (group.Guid != null)
                    guidCount++;
            }

            // For example, 3 groups with 1 Guid give guidCount 1, so generation is turned on and
            // the other 2 groups get new Guids below.
            this._generateGuidsForGroups = guidCount > 0;

            // if we are automatically managing the guids then ensure the ones loaded are handled
            if (this._generateGuidsForGroups && guidCount != count)
            {
                for(int i = 0; i < count; i++ )
                {
                    SparklineGroup group = this._sparklineGroups[i];
                    if (group.Guid == null)
                        group.Guid = Guid.NewGuid();
                }
            }
        }
        #endregion // OnLoadComplete
        #region OnShiftRegion
        /// <summary>
        /// Shifts the location and data address of each sparkline on the shifted worksheet and the
        /// date range of each group, drops sparklines whose location cell is deleted, drops groups
        /// left empty, and records one undoable Shift change holding the earlier state.
        /// </summary>
        internal void OnShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            // We'll track the sparklines that have been modified so we can create info and raise an event so it 
            // is persisted by an undo unit.
            //
            if (_ModifiedSparklineGroupsWork == null)
                _ModifiedSparklineGroupsWork = new List<GroupModifyInfo>();
            else
                _ModifiedSparklineGroupsWork.Clear();

            if (_DeletedSparklineGroupsWork == null)
                _DeletedSparklineGroupsWork = new List<Tuple<SparklineGroup, int>>();
            else
                _DeletedSparklineGroupsWork.Clear();

            if (_OriginalSparklinesWork == null)
                _OriginalSparklinesWork = new List<Sparkline>();
            else
                _OriginalSparklinesWork.Clear();

            Worksheet ws = shiftOperation.Worksheet;

            // The bound is read on every pass because groups may be removed inside the loop.
            for (int g = 0; g < this._sparklineGroups.Count; g ++)
            {
                var group = this._sparklineGroups[g];

                bool didShift = false;
                _OriginalSparklinesWork.Clear();

                SparklineCollection sparklines = group.Sparklines;
                // Indexes are collected first and removed afterwards so the loop over sparklines
                // stays in step.
                HashSet<int> deletedSparklines = new HashSet<int>();

                for (int s = 0; s < sparklines.Count; s++)
                {
                    var sparkline = sparklines[s];

                    // The sparkline is saved before any shifted copy replaces it, so the snapshot
                    // holds the state before the shift.
                    _OriginalSparklinesWork.Add(sparkline);

                    bool shouldDelete = false;

                    // Only sparklines placed on the shifted worksheet move; those on other sheets
                    // can still have their data shifted below.
                    if (sparkline.LocationWorksheet == ws)
                    {
                        int rowIndex = sparkline.LocationAddress.RowIndex;
                        short colIndex = sparkline.LocationAddress.ColumnIndex;

                        var result = shiftOperation.ShiftCellAddress(ref rowIndex, ref colIndex);

                        if (result.DidShift)
                        {
                            didShift = true;

                            if (result.IsDeleted)
                            {
                                shouldDelete = true;
                            }
                            else
                            {
                                // Sparklines are replaced by a shifted copy instead of being
                                // changed in place, so the saved originals stay as they were.
                                sparkline = sparkline.WithLocationAddress(rowIndex, colIndex);
                                sparklines[s] = sparkline;
                            }
                        }
                    }

                    // A sparkline whose location cell is deleted skips the data shift, since it is
                    // about to be removed.
                    if (shouldDelete == false)
                    {
                        if (sparkline.DataRegionWorksheet == ws)
                        {
                            WorksheetRegionAddress rgn = sparkline.DataRegionAddress.Clone();
                            var result = shiftOperation.ShiftRegionAddress(ref rgn, false);

                            if (result.DidShift)
                            {
                                // Deleted data does not remove the sparkline; its data address
                                // becomes InvalidReference instead.
                                if (result.IsDeleted)
                                    rgn = WorksheetRegionAddress.InvalidReference;

                                didShift = true;
                                sparkline = sparkline.WithDataRegionAddress(rgn);

                                sparklines[s] = sparkline;
                            }
                        }
                    }

                    if (shouldDelete)
                        deletedSparklines.Add(s);
                }

                if (deletedSparklines.Count > 0)
                {
                    // Removing from the highest index down keeps the lower indexes in
                    // deletedSparklines valid.
                    for (int r = sparklines.Count - 1; r >= 0; r--)
                    {
                        if (deletedSparklines.Contains(r))
                            sparklines.RemoveAt(r);
                    }
                }

                // A group is removed only if it had sparklines before this pass and has none now;
                // groups that were already empty stay.
                if (group.Sparklines.Count == 0 && _OriginalSparklinesWork.Count > 0)
                {
                    // track our deletion so it can be undone
                    _DeletedSparklineGroupsWork.Add(Tuple.Create(group, g + _DeletedSparklineGroupsWork.Count));

                    // The recorded index is g plus earlier removals, which gives the position
                    // before this pass: with groups A, B, C where A and C empty out, A records 0
                    // and C records 1 + 1 = 2, so inserting them back in that order rebuilds A, B,
                    // C.
                    this._sparklineGroups.RemoveAt(g);
                    g--;
                }
                else
                {
                    var origDataAddress = group.DateRangeAddress;
                    WorksheetRegionAddress newDataAddress = origDataAddress;

                    // Only a date range on the shifted worksheet is moved, and only when its
                    // address is valid.
                    if (group.DateRangeWorksheet == ws)
                    {
                        var rgn = group.DateRangeAddress;

                        if (rgn.IsValid)
                        {
                            WorksheetRegionAddress rgnShifted = rgn.Clone();
                            var result = shiftOperation.ShiftRegionAddress(ref rgnShifted, false);

                            if (result.DidShift)
                            {
                                if (result.IsDeleted)
                                {
                                    // A deleted date range becomes InvalidReference; below it is
                                    // turned into a null date region.
                                    rgnShifted = WorksheetRegionAddress.InvalidReference;
                                }

                                didShift = true;
                                newDataAddress = rgnShifted;
                            }
                        }
                    }

                    if (didShift)
                    {
                        // The leading '=' is removed so Undo can compare the stored text with a
                        // later formula written the same way.
                        String dateRangeFormulaStr = group.DateRangeFormula?.ToString(CellReferenceMode.A1);
                        if (dateRangeFormulaStr != null && dateRangeFormulaStr.Length > 1 && dateRangeFormulaStr[0] == '=')
                            dateRangeFormulaStr = dateRangeFormulaStr.Substring(1);

                        // Saved before the group's date range is changed, so it holds the formula
                        // text, date address and sparklines from before the shift.
                        _ModifiedSparklineGroupsWork.Add(new GroupModifyInfo(group, dateRangeFormulaStr, group.DateRangeAddress, _OriginalSparklinesWork.ToArray()));

                        if (group.DateRangeWorksheet == ws)
                        {
                            // The date range formula and region are updated only when the date
                            // address actually moved.
                            if (origDataAddress != newDataAddress)
                            {
                                if (group.DateRangeFormula != null)
                                    group.DateRangeFormula.OnCellsShifted(ws, shiftOperation, ReferenceShiftType.MaintainReference);


                                group.InitializeDateRegion(newDataAddress.IsValid ? ws.GetCachedRegion(newDataAddress) : null);
                            }
                        }
                    }
                }
            }

            _OriginalSparklinesWork.Clear();

            // A Shift change is recorded only when something moved or a group was removed.
            if (_ModifiedSparklineGroupsWork.Count > 0 || _DeletedSparklineGroupsWork.Count > 0)
            {
                // attempt to enable the undo history (if it was disabled)
                bool preventUndoUnitCreation = this._owner.Workbook.PreventUndoUnitCreation;
                // Undo unit creation is turned on for this one OnChange call and the earlier
                // setting is then restored.
                this._owner.Workbook.PreventUndoUnitCreation = false;

                var changeInfo = (ChangeInfo<ShiftChangeContext, Object>)_ChangeInfos[ShiftID];
                // The context copies the scratch lists into arrays, so clearing them below does
                // not touch the recorded state; no added groups are passed.
                ShiftChangeContext context = new ShiftChangeContext(this, _ModifiedSparklineGroupsWork, _DeletedSparklineGroupsWork, null);

                changeInfo.OnChange(context, null, null);

                this._owner.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;
            }

            _ModifiedSparklineGroupsWork.Clear();
            _DeletedSparklineGroupsWork.Clear();
        }
        #endregion // OnShiftRegion
        #region OnSparklineAdded
        /// <summary>
        /// Keeps one sparkline for each top-left cell across all groups: any other sparkline whose
        /// location starts at the same row and column as the new one is removed, and groups left
        /// empty are removed. Does nothing while the workbook is loading.
        /// </summary>
        internal void OnSparklineAdded(Sparkline sparkline)
        {
            Workbook wb = this.Workbook;

            if (wb != null && wb.IsLoading)
                return;

            for (int g = 0; g < this.Count; g ++)
            {
                var group = this._sparklineGroups[g];
                bool didRemove = false;

                // find any other sparklines in the group that are in the same location
                for (int i = 0; i < group.Sparklines.Count; i++)
                {
                    var existing = group.Sparklines[i];

                    // Only the first row and column are compared, and the new sparkline itself is
                    // skipped, so it is never removed.
                    if (existing != sparkline && 
                        existing.Location.FirstRow == sparkline.Location.FirstRow &&
                        existing.Location.FirstColumn == sparkline.Location.FirstColumn)
                    {
                        // remove the existing one
                        group.Sparklines.RemoveAt(i);
                        // Steps the index back so the sparkline that moved into slot i is checked
                        // too.
                        i--;
                        didRemove = true;
                    }
                }

                // Only groups emptied by this call are removed, through RemoveAt so the removal
                // can be undone; g steps back to match.
                if (didRemove && group.Sparklines.Count == 0)
                {
                    this.RemoveAt(g);
                    g--;
                }
            }
        }
        #endregion // OnSparklineAdded

        #region InitializeFrom
        /// <summary>
        /// Appends the given groups in order with no undo record, Guid handling or notification.
        /// </summary>
        internal void InitializeFrom(IList<SparklineGroup> source)
        {
            foreach (var group in source)
                this._sparklineGroups.Add(group);
        }
        #endregion // InitializeFrom
        #endregion // Internal

        #region Private
        #region AddCore

        /// <summary>
        /// Shared by Add and UndoRemove: the undo token is taken before the list changes, the date
        /// region is set before the group is inserted, and the workbook is told last.
        /// </summary>
        private void AddCore(int insertAtIndex, SparklineGroup group, WorksheetRegion dateRange, bool notify = true)
        {
            ChangeInfo changeInfo = _ChangeInfos[AddID];
            CollectionChangeContext context = new CollectionChangeContext(this, group, insertAtIndex);

            Object undo = changeInfo.OnBeforeChange(this.Workbook, this.Worksheet, changeInfo.Name);
            group.InitializeDateRegion(dateRange);
            this._sparklineGroups.Insert(insertAtIndex, group);
            // The value moves from null to the group; the context keeps the index so UndoAdd can
            // find and remove the group.
            changeInfo.OnChangeProcessed(context, null, group);

            if (undo != null)
                changeInfo.OnAfterChange(this.Workbook, undo);

            // With notify false the group is inserted and recorded, but the workbook is not told
            // of a sparkline change.
            if (notify)
                group.NotifyWorkbookOnSparklineChanged();
        }

        #endregion // AddCore
        #region InitializeGroup
        /// <summary>
        /// Called after AddCore, so a Guid assigned here is set after the Add change has been
        /// recorded.
        /// </summary>
        private void InitializeGroup(SparklineGroup group)
        {
            if (this.GenerateGuidsForGroups)
            {
                if (!group.Guid.HasValue)
                    group.Guid = Guid.NewGuid();
            }

            group.OnInitialized();
        }
        #endregion InitializeGroup
        #region OnTransactionalChangeBegin

        private Object OnTransactionalChangeBegin(ExcelChangeAction changeType)
        {
            Workbook wb = this.Worksheet.Workbook;

            // With no workbook, or a workbook with no owner, there is no transaction and null is
            // returned.
            if (wb == null || !wb.HasOwner)
                return null;

            return wb.OnTransactionalChangeBegin(this.Worksheet, changeType, null);
        }
        #endregion // OnTransactionalChangeBegin
        #region OnTransactionalChangeEnd
        private void OnTransactionalChangeEnd(Object beginReturnValue)
        {
            if (beginReturnValue != null)
            {
                Workbook wb = this.Worksheet.Workbook;

                if (wb != null)
                    wb.OnTransactionalChangeEnd(beginReturnValue);
            }
        }
        #endregion // OnTransactionalChangeEnd

        #region UndoAdd
        /// <summary>
        /// Finds the group again instead of using the saved index, since later changes may have
        /// moved it; if it is no longer present nothing happens.
        /// </summary>
        private static void UndoAdd(CollectionChangeContext context, SparklineGroup oldGroup)
        {
            int index = context._collection.IndexOf(context._group);

            if (index >= 0)
            {
                // Goes through the public RemoveAt, so removing the group reports its own Remove
                // change.
                context._collection.RemoveAt(index);
            }
        }
        #endregion UndoAdd
        #region UndoRemove
        private static void UndoRemove(CollectionChangeContext context, SparklineGroup oldGroup)
        {
            SparklineGroup group = context._group;
            // Puts the group back at its saved index with its current date range; List.Insert
            // throws ArgumentOutOfRangeException if that index is past the current count.
            context._collection.AddCore(context._index, group, group.DateRange, true);
        }
        #endregion UndoRemove
        #endregion // Private
        #endregion // Methods
        #endregion // Public Members

        #region Nested/Private Types

        #region GroupModifyInfo
        /// <summary>
        /// Snapshot of one group for shift undo: the date range formula text without '=', the date
        /// address and the array of sparklines to restore.
        /// </summary>
        internal struct GroupModifyInfo
        {
            internal readonly SparklineGroup _group;
            internal readonly String _dateRangeFormula;
            internal readonly WorksheetRegionAddress _dateRangeAddress;
            internal readonly Sparkline[] _sparklines;

            internal GroupModifyInfo(SparklineGroup group, String dateRangeFormula, WorksheetRegionAddress dateRangeAddress, Sparkline[] sparklines)
            {
                this._group = group;
                this._dateRangeFormula = dateRangeFormula;
                this._dateRangeAddress = dateRangeAddress;
                this._sparklines = sparklines;
            }
        }
        #endregion // GroupModifyInfo
        #region CollectionChangeContext
        /// <summary>
        /// Small immutable context for one Add or Remove: the collection, the group and its index;
        /// Source is the owning worksheet.
        /// </summary>
        private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            internal readonly Int32 _index;
            internal readonly SparklineGroupCollection _collection;
            internal readonly SparklineGroup _group;

            internal CollectionChangeContext(SparklineGroupCollection collection, SparklineGroup group, Int32 index)
            {
                this._collection = collection;
                this._group = group;
                this._index = index;
            }

            #region IChangeInfoContext Members
            public Workbook Workbook { get { return _collection.Workbook; } }
            public Sheet Sheet { get { return _collection.Worksheet; } }
            public Object Source { get { return _collection._owner; } }
            #endregion
        }
        #endregion // CollectionChangeContext

        #region ShiftChangeContext
        /// <summary>
        /// Holds one shift pass for undo: groups whose sparklines or date range changed, groups
        /// removed with their former indexes, and groups to remove again; each is null when empty.
        /// </summary>
        private struct ShiftChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            internal readonly SparklineGroupCollection _collection;
            internal readonly GroupModifyInfo[] _modified;
            internal readonly Tuple<SparklineGroup, Int32>[] _deleted;
            internal readonly SparklineGroup[] _added;

            internal ShiftChangeContext(SparklineGroupCollection collection, List<GroupModifyInfo> modifiedGroups, List<Tuple<SparklineGroup, int>> deletedGroups, List<SparklineGroup> addedGroups)
            {
                this._collection = collection;
                // Copying to arrays lets the shared thread-static lists be cleared and reused
                // after the context is built.
                this._modified = modifiedGroups != null && modifiedGroups.Count > 0 ? modifiedGroups.ToArray() : null;
                this._deleted = deletedGroups != null && deletedGroups.Count > 0 ? deletedGroups.ToArray() : null;
                this._added = addedGroups != null && addedGroups.Count > 0 ? addedGroups.ToArray() : null;
            }

            /// <summary>
            /// Turns the saved state back: added groups are taken out, removed groups are put back
            /// at their indexes, and modified groups get their saved sparklines and date range. It
            /// then records the reverse change so it can be redone.
            /// </summary>
            public void Undo()
            {
                Worksheet ws = (Worksheet)this.Sheet;

                if (ws == null)
                    return;

                // The thread-static lists are reused to gather the state from before this undo.
                _ModifiedSparklineGroupsWork.Clear();
	            _DeletedSparklineGroupsWork.Clear();

                // attempt to enable the undo history (if it was disabled)
                bool preventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
                this.Workbook.PreventUndoUnitCreation = false;

                // create lists for tracking before and after groups - created lazily
                List<SparklineGroup> deletedGroups = _deleted != null ? new List<SparklineGroup>(_deleted.Length) : null;
                // Groups taken out here are stored in the deleted-groups list shape, so the next
                // undo can put them back at the same positions.
                List<Tuple<SparklineGroup, Int32>> addedGroups = _added != null ? _DeletedSparklineGroupsWork : null;
                List<GroupModifyInfo> modifiedGroups = _modified != null ? _ModifiedSparklineGroupsWork : null;

                // we need to exclude any added groups
                if (_added != null)
                {
                    // Looping backward while inserting at the front keeps addedGroups in the same
                    // order as _added.
                    for (int i = _added.Length - 1; i >= 0; i--)
                    {
                        SparklineGroup group = _added[i];
                        int pos = this._collection.IndexOf(group);

                        // Groups no longer in the collection are skipped; found ones are taken out
                        // of the list directly, with no Remove change recorded.
                        if (pos >= 0)
                        {
                            // treat as new
                            addedGroups.Insert(0, Tuple.Create(group, pos));
                            // just remove it - do not remove the references
                            this._collection._sparklineGroups.RemoveAt(pos);
                        }
                    }
                }

                if (_deleted != null)
                {
                    foreach (var g in _deleted)
                    {
                        // Groups are put back in the order they were recorded, which matches the
                        // rising indexes saved by OnShiftRegion.
                        this._collection._sparklineGroups.Insert(g.Item2, g.Item1);
                        deletedGroups.Add(g.Item1);
                    }
                }

                if (_modified != null)
                {
                    foreach (var info in _modified)
                    {
                        var group = info._group;
                        // ReplaceAll puts back the saved sparklines and returns the ones it
                        // replaced, which become the snapshot for the reverse change.
                        var sparklines = group.Sparklines.ReplaceAll(info._sparklines);

                        // check to see if the date range has changed is so adjust it
                        var origDataAddress = group.DateRangeAddress;

                        String dataRangeFormulaStr = group.DateRangeFormula?.ToString(CellReferenceMode.A1);
                        if (dataRangeFormulaStr != null && dataRangeFormulaStr.Length > 1 && dataRangeFormulaStr[0] == '=')
                            dataRangeFormulaStr = dataRangeFormulaStr.Substring(1);

                        // The saved date text and address are applied only if the address differs
                        // from the current one.
                        String dataRangeFormula = info._dateRangeFormula;
                        WorksheetRegionAddress dataAddress = info._dateRangeAddress;

                        if (origDataAddress != dataAddress)
                            group.ResetDateRange(dataRangeFormula, dataAddress);

                        // Records the current state, taken before the restore, so undoing this
                        // undo brings it back.
                        modifiedGroups.Add(new GroupModifyInfo(group, dataRangeFormulaStr, origDataAddress, sparklines));
                    }
                }

                // notify the workbook so the change is persisted in an undo unit
                var changeInfo = (ChangeInfo<ShiftChangeContext, Object>)_ChangeInfos[ShiftID];
                // The lists change roles: groups put back here are passed as added, and groups
                // taken out are passed as deleted, so the next Undo reverses this one.
                ShiftChangeContext newContext = new ShiftChangeContext(this._collection, modifiedGroups, addedGroups, deletedGroups);
                changeInfo.OnChange(newContext, null, null);

                this.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;

                // The new context has already copied the lists, so they can be cleared for the
                // next pass.
                _ModifiedSparklineGroupsWork.Clear();
                _DeletedSparklineGroupsWork.Clear();
            }

            #region IChangeInfoContext Members
            public Workbook Workbook { get { return _collection.Workbook; } }
            public Sheet Sheet { get { return _collection.Worksheet; } }
            public Object Source { get { return _collection._owner; } }
            #endregion
        }
        #endregion // ShiftChangeContext

        #endregion // Nested/Private Types
    }
}
