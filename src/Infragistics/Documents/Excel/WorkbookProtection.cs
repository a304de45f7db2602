using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Provides access to the workbook protection options.
    /// </summary>
    /// <seealso cref="Workbook.ProtectionInfo"/>
    public class WorkbookProtection
    {
        private Workbook _workbook;

        #region PasswordInfo

        internal readonly WorkbookPasswordInfo PasswordInfo;

        #endregion //PasswordInfo

        #region Constructor

        /// <summary>
        /// The password state calls OnIsProtectedChanged on each protection change, so the flag
        /// reset below always runs when protection is removed.
        /// </summary>
        internal WorkbookProtection(Workbook workbook)
        {
            _workbook = workbook;
            PasswordInfo = new WorkbookPasswordInfo(OnIsProtectedChanged);
        }

        #endregion //Constructor

        #region Properties

        #region AllowEditStructure

        /// <summary>
        /// Starts as true so an unprotected workbook permits structural edits. OnIsProtectedChanged
        /// sets it back to true whenever protection is removed.
        /// </summary>
        private bool _allowEditStructure = true;

        /// <summary>
        /// Returns a <see cref="System.Boolean"/> indicating whether the worksheets in the workbook can be edited structurally (inserting and/or deleting).
        /// </summary>
        public bool AllowEditStructure
        {
            get { return _allowEditStructure; }
            internal set { _allowEditStructure = value; }
        }

        #endregion //AllowEditStructure

        #region AllowEditWindows

        private bool _allowEditWindows = true;

        /// <summary>
        /// Returns a flag indicating whether the workbook windows can be edited.
        /// </summary>
        public bool AllowEditWindows
        {
            get { return _allowEditWindows; }
            internal set { _allowEditWindows = value; }
        }

        #endregion //AllowEditWindows
    
        #endregion //Properties

        #region Methods

        #region Protect

        /// <summary>
        /// Does nothing if the workbook is already protected, so the options of an existing
        /// protection can't be changed without unprotecting first. By default the structure is
        /// locked and windows stay editable.
        /// </summary>
        internal void Protect(object password, bool allowEditStructure = false, bool allowEditWindows = true)
        {
            if (PasswordInfo.IsProtected == true)
                return;

            AllowEditStructure = allowEditStructure;
            AllowEditWindows = allowEditWindows;

            // Protection is applied only if at least one action is forbidden. With both allowed
            // there is nothing to enforce, so any password state is dropped. For example,
            // Protect(pw, true, true) leaves the workbook unprotected.
            if (AllowEditStructure == false || AllowEditWindows == false)
                PasswordInfo.Protect(password);
            else
                PasswordInfo.Unprotect();
        }

        #endregion // Protect

        #endregion Methods

        #region Private Methods

        /// <summary>
        /// When protection is removed, both options go back to true, so reads report an
        /// unrestricted workbook. The reset happens before the workbook is notified, so the
        /// workbook already sees the restored values.
        /// </summary>
        private void OnIsProtectedChanged()
        {
            if (PasswordInfo.IsProtected == false)
            {
                AllowEditStructure = true;
                AllowEditWindows = true;
            }

            _workbook.OnIsProtectedChanged();
        }

        #endregion //Private Methods
    }

    #region WorksheetProtectedRangeRegionCollection

    /// <summary>
    /// Regions of one protected range. They must belong to the owning range's worksheet, but only
    /// once the owner is attached to a sheet. Duplicates are not rejected.
    /// </summary>
    internal class WorksheetProtectedRangeRegionCollection : ICollection<WorksheetRegion>
    {
        private WorksheetProtectedRange _owner = null;
        private List<WorksheetRegion> _items = null;

        internal WorksheetProtectedRangeRegionCollection(WorksheetProtectedRange owner)
        {
            _owner = owner;
            _items = new List<WorksheetRegion>();
        }

        public void Add(WorksheetRegion item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // This check is skipped while the owning range has no worksheet.
            // WorksheetProtectedRangeCollection.Insert checks every region against the sheet when
            // the range is attached.
            if (_owner.Worksheet != null &&
                item.Worksheet != _owner.Worksheet)
            {
                throw new ArgumentException(
                    Utilities.GetString("LE_ArgumentException_RangeFromOtherWorksheetThanProtectedRange"), "item");
            }
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(WorksheetRegion item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(WorksheetRegion[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(WorksheetRegion item)
        {
            return _items.Remove(item);
        }

        public IEnumerator<WorksheetRegion> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    #endregion //WorksheetProtectedRangeRegionCollection

    #region WorksheetProtectedRangeCollection

    /// <summary>
    /// Represents a collection of ranges a user can specify that are allowed to edit when a worksheet object is protected.
    /// </summary>
    /// <seealso cref="WorksheetProtection.AllowedEditRanges"/>
    /// <seealso cref="WorksheetProtection.AllowEditObjects"/>
    /// <seealso cref="WorksheetProtection.AllowEditScenarios"/>
    /// <seealso cref="WorksheetProtection.AllowFiltering"/>
    /// <seealso cref="WorksheetProtection.AllowFormattingCells"/>
    /// <seealso cref="WorksheetProtection.AllowFormattingColumns"/>
    /// <seealso cref="WorksheetProtection.AllowFormattingRows"/>
    /// <seealso cref="WorksheetProtection.AllowInsertingColumns"/>
    /// <seealso cref="WorksheetProtection.AllowInsertingHyperlinks"/>
    /// <seealso cref="WorksheetProtection.AllowInsertingRows"/>
    /// <seealso cref="WorksheetProtection.AllowUsingPivotTables"/>
    /// <seealso cref="WorksheetProtection.AllowSorting"/>
    /// <seealso cref="WorksheetProtection.AllowDeletingColumns"/>
    /// <seealso cref="WorksheetProtection.AllowDeletingRows"/>
    /// <seealso cref="WorksheetProtection"/>
    /// <seealso cref="Worksheet.ProtectionInfo"/>
    public class WorksheetProtectedRangeCollection : ICollection<WorksheetProtectedRange>
    {
        private readonly List<WorksheetProtectedRange> _ranges;
        private readonly Worksheet _worksheet;

        /// <summary>
        /// Ranges are owned by exactly one worksheet. Insert sets each range's Worksheet, and
        /// RemoveAtHelper clears it.
        /// </summary>
        internal WorksheetProtectedRangeCollection(Worksheet worksheet)
        {
            _worksheet = worksheet;
            _ranges = new List<WorksheetProtectedRange>();
        }

        #region Properties

        #region Count

        /// <summary>
        /// Gets a count of the ranges a user can specify that are allowed to edit when a Worksheet is protected.
        /// </summary>
        /// <seealso cref="WorksheetProtectedRangeCollection"/>
        public int Count
        {
            get { return _ranges.Count; }
        }

        #endregion // Count

        #region Item

        ///<summary>
        ///Retrieves a range at the specified index that a user can specify is allowed to Edit when a worksheet is protected.
        ///</summary>
        ///<param name="index">The index of the range to return.</param>
        ///<value>
        ///<b>Readonly.</b> Returns 
        ///<see cref="WorksheetProtectedRange"/> 
        ///value.  The method will throw an exception if the index is invalid.
        ///</value>
        ///<seealso cref="WorksheetProtectedRangeCollection"/>
        ///<seealso cref="WorksheetProtectedRange"/>
        public WorksheetProtectedRange this[int index]
        {
            get
            {
                // Valid indexes are 0 to Count - 1. An empty collection rejects every index.
                if (index < 0 || Count <= index)
                {
                    throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
                }
                return _ranges[index];
            }
        }

        #endregion // Item

        #endregion // Properties

        #region Methods

        #region Add
        ///<summary>
        ///Adds a range that a user can specify is allowed to Edit when a worksheet is protected.
        ///</summary>
        ///<param name="item">The protected range to add.</param>
        /// <exception cref="ArgumentNullException">
        /// If range is null.
        /// </exception>
        ///<seealso cref="WorksheetProtectedRangeCollection"/>
        public void Add(WorksheetProtectedRange item)
        {
            // Appends through Insert, so the same ownership, worksheet and title checks apply.
            Insert(Count, item);
        }
        #endregion Add

        #region Clear

        ///<summary>
        ///Removes all ranges that a user can specify is allowed to Edit when a worksheet is protected.
        ///</summary>
        ///<seealso cref="WorksheetProtectedRangeCollection"/>
        public void Clear()
        {
            VerifyCanChange();
            // reset in reverse order to prevent unnecessary array shifting
            for (int index = _ranges.Count - 1; 0 <= index; index--)
            {
                // Each range is detached and loses IsProtected, so a cleared range can be added to
                // a collection again.
                RemoveAtHelper(index);
            }
        }

        #endregion Clear

        #region Contains

        /// <summary>
        /// Returns true if the collection contains the specified range.
        /// </summary>
        /// <param name="range">The range a user can specify is allowed to Edit when a worksheet is protected.</param>
        /// <returns>True if the collection contains the specified range; otherwise, false.</returns>
        /// <seealso cref="WorksheetProtectedRangeCollection"/>
        public bool Contains(WorksheetProtectedRange range)
        {
            return _ranges.Contains(range);
        }

        #endregion Contains

        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="WorksheetProtectedRangeCollection"/>
        public IEnumerator<WorksheetProtectedRange> GetEnumerator()
        {
            return _ranges.GetEnumerator();
        }
        #endregion GetEnumerator

        #region Insert
        /// <summary>
        /// Inserts an item at a given position in the collection.
        /// </summary>
        /// <param name="index">The zero based index of where to insert the item in the collection.</param>
        /// <param name="range">The item to insert in the collection.</param>
        /// <exception cref="ArgumentNullException">
        /// If range is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// If any of the RegionLists in range are not from the target collection's Worksheet.
        /// </exception>
        /// <seealso cref="WorksheetProtectedRangeCollection"/>
        public void Insert(int index, WorksheetProtectedRange range)
        {
            // Count itself is accepted here so that Insert can append. The indexer and RemoveAt
            // reject Count.
            if (index < 0 || Count < index)
            {
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
            }

            if (range == null)
            {
                throw new ArgumentNullException("range");
            }

            // A range may belong to only one collection. A non-null Worksheet means it is already
            // owned, including by this same collection, so inserting it twice throws.
            if (range.Worksheet != null)
            {
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_EditRangeAlreadyOwned"), "range");
            }

            // Every region must come from this collection's worksheet. The check is done here
            // because the region collection skips it while the range is unowned.
            foreach (WorksheetRegion editRange in range.Ranges)
            {
                if (editRange.Worksheet != _worksheet)
                {
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_EditRangeHasRangeFromOtherWorksheet"));
                }
            }

            // Titles must be unique, ignoring case under the current culture. "Budget" and
            // "BUDGET" clash, and a second range with a null title clashes with the first.
            WorksheetProtectedRange existing = Find(range.Title);
            if (existing != null)
            {
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DuplicateWorksheetProtectedRangeTitle", range.Title));
            }

            // Nothing changes until every check has passed, so a rejected insert leaves both the
            // collection and the range untouched.
            _ranges.Insert(index, range);
            range.Worksheet = _worksheet;
            // A range counts as protected only while the sheet is protected and the range has a
            // password.
            range.IsProtected = _worksheet.IsProtected ? range.HasPassword : false;
        }
        #endregion Insert

        #region Remove
        /// <summary>
        /// Removes the specified range that a user could specify is allowed to Edit when a worksheet is protected.
        /// </summary>
        /// <param name="range">
        /// The range a user could specify is allowed to Edit when a worksheet is protected.
        /// </param>
        /// <returns>
        /// True if the range was found and removed from the collection.
        /// </returns>
        /// <seealso cref="WorksheetProtectedRangeCollection"/>
        public bool Remove(WorksheetProtectedRange range)
        {
            bool result;
            // Lookup uses the list's equality. A null or missing range returns false rather than
            // throwing.
            int index = _ranges.IndexOf(range);
            if (index < 0)
            {
                result = false;
            }
            else
            {
                RemoveAtHelper(index);
                result = true;
            }
            return result;
        }
        #endregion Remove

        #region RemoveAt

        ///<summary>
        ///Removes the specified range at the specified index the user can specify is allowed to Edit when a worksheet is protected.
        ///</summary>
        ///<param name="index">
        ///The index of the range a user could specify is allowed to Edit when a worksheet is protected.
        ///</param>
        ///<seealso cref="WorksheetProtectedRangeCollection"/>
        /// <exception cref="ArgumentOutOfRangeException">
        ///  If index is less than zero or greater than or equal to the value of the Count property.
        /// </exception>
        public void RemoveAt(int index)
        {
            if (index < 0 || Count <= index)
            {
                throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
            }
            RemoveAtHelper(index);
        }

        #endregion RemoveAt

        #region Find

        /// <summary>
        /// Returns the first range whose title matches ignoring case, or null if none matches.
        /// </summary>
        internal WorksheetProtectedRange Find(string caseInsensitiveTitle)
        {
            foreach (WorksheetProtectedRange range in this)
            {
                if (string.Equals(caseInsensitiveTitle, range.Title, StringComparison.CurrentCultureIgnoreCase))
                {
                    return range;
                }
            }
            return null;
        }

        #endregion //Find

        #region RemoveAtHelper

        /// <summary>
        /// Does no bounds check, so callers must validate index first. The removed range is
        /// detached and unprotected so it no longer reflects a sheet it has left.
        /// </summary>
        internal void RemoveAtHelper(int index)
        {
            WorksheetProtectedRange range = _ranges[index];
            _ranges.RemoveAt(index);
            range.Worksheet = null;
            range.IsProtected = false;
        }

        #endregion //RemoveAtHelper

        #region VerifyCanChange
        private void VerifyCanChange()
        {
        }
        #endregion VerifyCanChange
        #endregion // Methods

        #region IEnumerable Members

        /// <summary>
        /// Returns an IEnumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ICollection<WorksheetProtectedRange> Members

        /// <summary>
        /// Copies the contents of the collection to the specified 1 dimentional array starting at the specified index.
        /// </summary>
        /// <param name="array">The array to copy the items to.</param>
        /// <param name="arrayIndex">The index at which copying begins.</param>
        void ICollection<WorksheetProtectedRange>.CopyTo(WorksheetProtectedRange[] array, int arrayIndex)
        {
            _ranges.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns true if the collection is read-only; otherwise false.
        /// </summary>
        bool ICollection<WorksheetProtectedRange>.IsReadOnly
        {
            get { return false; }
        }

        #endregion
    }

    #endregion //WorksheetProtectedRangeCollection
}
