using System;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Provides protection information for a worksheet object.
    /// </summary>
    public class WorksheetProtection : SheetProtection
    {
        #region scalars
        /// <summary>
        /// SelectionModeID indexes _ChangeInfos. NextID is the number of entries and sizes the
        /// array, so a new tracked property takes NextID's current value and NextID goes up by one.
        /// </summary>
        const int SelectionModeID = 0;
        const int NextID = 1;
        #endregion // scalars

        #region Member Variables

        WorksheetProtectedSelectionMode _selectionMode;
        WorksheetProtectedRangeCollection _allowedEditRanges;
        /// <summary>
        /// Starts at zero, so every Allow* property reads false until its flag is set.
        /// </summary>
        WorksheetProtectionType _flags;
        /// <summary>
        /// Static and built once, so the entries are shared by all WorksheetProtection instances.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
        #endregion

        #region Constructor

        internal WorksheetProtection(Worksheet worksheet) : base(worksheet)
        {
            _allowedEditRanges = new WorksheetProtectedRangeCollection(worksheet);
        } 

        #endregion

        #region Private Properties

        #region AllowedFeatures

        internal WorksheetProtectionType AllowedFeatures
        {
            get { return _flags; }
        }

        #endregion      //AllowedFeatures

        #region SelectLockedCells

        /// <summary>
        /// Locked cells can be selected only in AllCells mode.
        /// </summary>
        internal bool SelectLockedCells
        {
            get { return SelectionMode == WorksheetProtectedSelectionMode.AllCells; }
        }

        #endregion      //SelectLockedCells

        #region SelectUnlockedCells

        /// <summary>
        /// Unlocked cells can be selected in every mode except NoCells.
        /// </summary>
        internal bool SelectUnlockedCells
        {
            get { return SelectionMode != WorksheetProtectedSelectionMode.NoCells; }
        }

        #endregion      //SelectUnlockedCells

        #endregion      //Private Properties

        #region Public Properties

        #region AllowDeletingColumns

        /// <summary>
        /// Returns or sets a boolean indicating whether deleting columns are allowed when the <see cref="Worksheet"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowDeletingColumns
        {
            get { return GetFlag(WorksheetProtectionType.DeleteColumns); }
            internal set { SetFlag(WorksheetProtectionType.DeleteColumns, value); }
        }

        #endregion //AllowDeletingColumns

        #region AllowDeletingRows

        /// <summary>
        /// Returns or sets a boolean indicating whether deleting rows are allowed when the <see cref="Worksheet"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowDeletingRows
        {
            get { return GetFlag(WorksheetProtectionType.DeleteRows); }
            internal set { SetFlag(WorksheetProtectionType.DeleteRows, value); }
        }

        #endregion //AllowDeletingRows

        #region AllowedEditRanges

        /// <summary>
        /// Returns a collection of ranges that can be edited when a sheet object is protected.
        /// </summary>
        /// <value>
        /// <b>Readonly.</b>  <see cref="WorksheetProtectedRangeCollection"/>.
        /// </value>
        public WorksheetProtectedRangeCollection AllowedEditRanges
        {
            get { return _allowedEditRanges; }
        }
        #endregion //AllowedEditRanges
        
        #region AllowEditObjects

        /// <summary>
        /// Returns or sets a boolean indicating whether objects can be edited when the <see cref="Workbook"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowEditObjects
        {
            get { return GetFlag(WorksheetProtectionType.Objects); }
            internal set { SetFlag(WorksheetProtectionType.Objects, value); }
        }

        #endregion //AllowEditObjects

        #region AllowEditScenarios

        /// <summary>
        /// Returns or sets a boolean indicating whether scenarios can be edited when the <see cref="Workbook"/> object is protected.
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowEditScenarios
        {
            get { return GetFlag(WorksheetProtectionType.Scenarios); }
            internal set { SetFlag(WorksheetProtectionType.Scenarios, value); }
        }

        #endregion //AllowEditScenarios

        #region AllowFiltering

        /// <summary>
        /// Returns or sets a flag indicating whether filtering is allowed when the <see cref="Workbook"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowFiltering
        {
            get { return GetFlag(WorksheetProtectionType.AutoFilter); }
            internal set { SetFlag(WorksheetProtectionType.AutoFilter, value); }
        }

        #endregion //AllowFiltering

        #region AllowFormattingCells

        /// <summary>
        /// Returns or sets a boolean indicating whether formatting the cells in the <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected.  
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        /// <seealso cref="AllowFormattingColumns"/>
        /// <seealso cref="AllowFormattingRows"/>
        public bool AllowFormattingCells
        {
            get { return GetFlag(WorksheetProtectionType.FormatCells); }
            internal set { SetFlag(WorksheetProtectionType.FormatCells, value); }
        }

        #endregion //AllowFormattingCells

        #region AllowFormattingColumns

        /// <summary>
        /// Returns or sets a flag indicating whether formatting columns in a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        /// <seealso cref="Workbook.ProtectStructure"/>
        /// <seealso cref="AllowFormattingCells"/>
        /// <seealso cref="AllowFormattingRows"/>
        public bool AllowFormattingColumns
        {
            get { return GetFlag(WorksheetProtectionType.FormatColumns); }
            internal set { SetFlag(WorksheetProtectionType.FormatColumns, value); }
        }

        #endregion //AllowFormattingColumns

        #region AllowFormattingRows

        /// <summary>
        /// Returns or sets a boolean indicating whether formatting rows in a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected.
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        /// <seealso cref="AllowFormattingCells"/>
        /// <seealso cref="AllowFormattingColumns"/>
        public bool AllowFormattingRows
        {
            get { return GetFlag(WorksheetProtectionType.FormatRows); }
            internal set { SetFlag(WorksheetProtectionType.FormatRows, value); }
        }

        #endregion //AllowFormattingRows

        #region AllowInsertingColumns

        /// <summary>
        /// Returns or sets a boolean indicating whether inserting columns in a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected.
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowInsertingColumns
        {
            get { return GetFlag(WorksheetProtectionType.InsertColumns); }
            internal set { SetFlag(WorksheetProtectionType.InsertColumns, value); }
        }

        #endregion //AllowInsertingColumns

        #region AllowInsertingHyperlinks

        /// <summary>
        /// Returns or sets a boolean indicating whether inserting hyperlinks in a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected. 
        /// </summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowInsertingHyperlinks
        {
            get { return GetFlag(WorksheetProtectionType.InsertHyperlinks); }
            internal set { SetFlag(WorksheetProtectionType.InsertHyperlinks, value); }
        }

        #endregion //AllowInsertingHyperlinks

        #region AllowInsertingRows

        ///<summary>
        ///Returns or sets a boolean indicating whether inserting rows in a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected.  
        ///</summary>
        /// <seealso cref="SheetProtection.ProtectSheet"/>
        /// <seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowInsertingRows
        {
            get { return GetFlag(WorksheetProtectionType.InsertRows); }
            internal set { SetFlag(WorksheetProtectionType.InsertRows, value); }
        }

        #endregion //AllowInsertingRows

        #region AllowSorting

        ///<summary>
        ///Returns or sets a boolean indicating whether sorting items on a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected. 
        ///</summary>
        ///<value>
        ///<b>Read/Write.</b>  Returns or sets a boolean indicating whether sorting items on a <see cref="Worksheet"/> object is allowed when the <see cref="Worksheet"/> object is protected. 
        ///</value>
        ///<seealso cref="SheetProtection.ProtectSheet"/>
        ///<seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowSorting
        {
            get { return GetFlag(WorksheetProtectionType.Sort); }
            internal set { SetFlag(WorksheetProtectionType.Sort, value); }
        }

        #endregion //AllowSorting

        #region AllowUsingPivotTables

        ///<summary>
        ///Returns or sets a flag indicating whether pivot tables are editable when the <see cref="Worksheet"/> object is protected.  
        ///</summary>
        ///<seealso cref="SheetProtection.ProtectSheet"/>
        ///<seealso cref="SheetProtection.UnprotectSheet"/>
        public bool AllowUsingPivotTables
        {
            get { return GetFlag(WorksheetProtectionType.PivotTables); }
            internal set { SetFlag(WorksheetProtectionType.PivotTables, value); }
        }

        #endregion //AllowUsingPivotTables

        #region SelectionMode
        /// <summary>
        /// Returns or sets the selection mode for a protected worksheet.
        /// </summary>
        public WorksheetProtectedSelectionMode SelectionMode
        {
            get { return _selectionMode; }
            set 
            {
                if (value != _selectionMode)
                {
                    // Assignment goes through the SelectionModeID ChangeInfo entry, which receives
                    // the field by reference. The equality test above skips that call when the
                    // value doesn't change.
                    _ChangeInfos[SelectionModeID].UpdateField<WorksheetProtection, WorksheetProtectedSelectionMode>(this, ref _selectionMode, value);
                }
            }
        }

        #endregion //SelectionMode
        #endregion //Properties

        #region Private Methods

        #region GetFlags

        private bool GetFlag(WorksheetProtectionType flag)
        {
            // Requires every bit of flag, so a combined flag reads true only if all of its bits
            // are set.
            return (_flags & flag) == flag;
        }

        #endregion //GetFlags

        #region InitializeIsProtectedOfRanges

        /// <summary>
        /// A range's IsProtected follows the sheet: it is the range's HasPassword while the sheet
        /// is protected, and false otherwise.
        /// </summary>
        internal void InitializeIsProtectedOfRanges()
        {
            foreach (WorksheetProtectedRange editRange in AllowedEditRanges)
            {
                editRange.IsProtected = Sheet.IsProtected ? editRange.HasPassword : false;
            }
        }

        #endregion //InitializeIsProtectedOfRanges

        #region InitializeSelectionMode

        internal void InitializeSelectionMode(bool selectLockedCells, bool selectUnlockedCells)
        {
            SelectionMode = (selectLockedCells ? (selectUnlockedCells ? WorksheetProtectedSelectionMode.AllCells : WorksheetProtectedSelectionMode.LockedCells)
                    : (selectUnlockedCells ? WorksheetProtectedSelectionMode.UnlockedCells : WorksheetProtectedSelectionMode.NoCells));
            
        }

        #endregion //InitializeSelectionMode

        #region CreateChangeInfo
        /// <summary>
        /// Entries default to not undoable, not transactional and no required permissions. All of
        /// them are tagged with the WorksheetProtection change action.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, 
            System.Func<WorksheetProtection, TValue> getter,
            System.Action<WorksheetProtection, TValue> setter,
            System.Action<WorksheetProtection, TValue> setterCore = null,
            bool isUndoable = false,
            bool isTransactional = false,
            WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            return new ChangeInfo<WorksheetProtection, TValue>(
                name, ExcelChangeAction.WorksheetProtection, getter, setter, setterCore, 
                isUndoable, permissionsRequired, isTransactional, null, null);
        }
        #endregion //CreateChangeInfo

        #region CreateChangeInfos
        private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] info = new ChangeInfo[NextID];
            info.PopulateArray(SelectionModeID, CreateChangeInfo<
                WorksheetProtectedSelectionMode>("SelectionMode",
                (d) => d.SelectionMode, (d, v) => d.SelectionMode = v));           
            return info;
        }
        #endregion //CreateChangeInfos

        #region SetFlag

        private void SetFlag(WorksheetProtectionType flag, bool value)
        {
            if (value)
            {
                // Only the bits of flag are touched; other options keep their values.
                _flags |= flag;
            }
            else
            {
                _flags &= ~flag;
            }
        }

        #endregion //SetFlag

        #region SetProperty
        /// <summary>
        /// A null value leaves the flag as it is, so Protect changes only the options the caller
        /// passes.
        /// </summary>
        private void SetProperty(WorksheetProtectionType flag, bool? newValue)
        {
            if (newValue != null)
            {
                this.SetFlag(flag, newValue.Value);
            }
        }
        #endregion // SetProperty
        #endregion //Private Methods

        #region Internal Methods

        internal override void OnIsProtectedChanged()
        {
            // Ranges are updated before the sheet is notified, so the sheet sees the new range
            // state when it handles the change.
            InitializeIsProtectedOfRanges();
            base.OnIsProtectedChanged();
        }

        internal void Protect(object password, bool? allowDeletingColumns = null, bool? allowDeletingRows = null,
            bool? allowEditObjects = null, bool? allowEditScenarios = null, bool? allowFiltering = null,
            bool? allowFormattingCells = null, bool? allowFormattingColumns = null, bool? allowFormattingRows = null,
            bool? allowInsertingColumns = null, bool? allowInsertingHyperlinks = null, bool? allowInsertingRows = null,
            bool? allowSorting = null, bool? allowUsingPivotTables = null)
        {
            // Does nothing if the sheet is already protected. Options passed in that case are
            // ignored.
            if (PasswordInfo.IsProtected == true)
                return;

            SetProperty(WorksheetProtectionType.DeleteColumns, allowDeletingColumns);
            SetProperty(WorksheetProtectionType.DeleteRows, allowDeletingRows);
            SetProperty(WorksheetProtectionType.Objects, allowEditObjects);
            SetProperty(WorksheetProtectionType.Scenarios, allowEditScenarios);
            SetProperty(WorksheetProtectionType.AutoFilter, allowFiltering);
            SetProperty(WorksheetProtectionType.FormatCells, allowFormattingCells);
            SetProperty(WorksheetProtectionType.FormatColumns, allowFormattingColumns);
            SetProperty(WorksheetProtectionType.FormatRows, allowFormattingRows);
            SetProperty(WorksheetProtectionType.InsertColumns, allowInsertingColumns);
            SetProperty(WorksheetProtectionType.InsertHyperlinks, allowInsertingHyperlinks);
            SetProperty(WorksheetProtectionType.InsertRows, allowInsertingRows);
            SetProperty(WorksheetProtectionType.Sort, allowSorting);
            SetProperty(WorksheetProtectionType.PivotTables, allowUsingPivotTables);

            // Options are set before protecting, so the change callback fired by the protect step
            // runs with them already in place.
            PasswordInfo.Protect(password);
        }

        #endregion //Internal Methods
    }
}
