/*
 * Tracks the references that the calc engine must watch for a formula tied to one target, and
 * evaluates the formula for that target. All references share one list. The leading entries are
 * static references, found by walking the postfix tokens when the target is set. The rest are
 * dynamic references added during evaluation, with cell references kept sorted so they can be
 * binary searched. A bit array marks which dynamic references were used since the last sweep, and
 * ClearStaleDynamicReferences drops the unused ones and unregisters them from the engine.
 * SetTargetReference must run before evaluation or reference queries, because it fills the static
 * part and fixes the static count that all index arithmetic depends on.
 */
namespace Infragistics.Documents.Excel
{
    using Infragistics;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.FormulaUtilities;
    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
    using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal partial class SingleTargetFormula : Formula, IExcelCalcFormula, IExcelCalcReferenceCollectionEx, IExcelCalcReferenceCollection, IEnumerable, IEnumerable<IExcelCalcReference>
    {
        /// <summary>
        /// Value last stored through CalculatedValue; returned directly for data table interior
        /// formulas instead of evaluating the tokens.
        /// </summary>
        private Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue _calculatedValue;
        /// <summary>
        /// One bit per dynamic reference, indexed by dynamic index (list position minus the static
        /// count). A bit is set when a reference is added or seen again, and cleared by
        /// ClearStaleDynamicReferences and SetTargetReference. Null until the first dynamic
        /// reference is marked.
        /// </summary>
        private BitArray _dynamicReferencesAreUsedFlags;
        /// <summary>
        /// Static references occupy indexes 0 to _staticReferenceCount - 1. Dynamic references
        /// follow, with cell references first in sorted order and other reference kinds after them.
        /// </summary>
        private readonly List<IExcelCalcReference> _references;
        /// <summary>
        /// Number of leading entries in _references that are static; set only by
        /// SetTargetReference, from the list count after the static scan.
        /// </summary>
        private int _staticReferenceCount;
        private RefBase _targetReference;

        /// <summary>
        /// Each constructor starts with an empty reference list and no target, so references exist
        /// only once SetTargetReference is called.
        /// </summary>
        internal SingleTargetFormula(byte creationCellReferenceModeEncoded, FormulaType type) : base(creationCellReferenceModeEncoded, type)
        {
            this._references = new List<IExcelCalcReference>();
        }

        internal SingleTargetFormula(ArrayFormula arrayFormula) : base(arrayFormula)
        {
            this._references = new List<IExcelCalcReference>();
        }

        internal SingleTargetFormula(WorksheetDataTable dataTable) : base(dataTable)
        {
            this._references = new List<IExcelCalcReference>();
        }

        /// <summary>
        /// The source formula's target and references are not carried over; only the base formula
        /// state is passed on.
        /// </summary>
        internal SingleTargetFormula(Formula formula, bool forceCloneTokenArray = false) : base(formula, forceCloneTokenArray)
        {
            this._references = new List<IExcelCalcReference>();
        }

        /// <summary>
        /// When the target has no workbook the engine passed on is null, so the reference is
        /// recorded but no dependency is registered with an engine.
        /// </summary>
        bool IExcelCalcFormula.AddDynamicReference(IExcelCalcReference reference)
        {
            ExcelCalcEngine calcEngine = null;
            Workbook workbook = this.TargetReference.Workbook;
            if (workbook != null)
            {
                calcEngine = workbook.CalcEngine;
            }
            return this.AddDynamicReference(reference, calcEngine);
        }

        IExcelCalcReference IExcelCalcFormula.BaseReference =>
            this.TargetReference;

        /// <summary>
        /// Each access builds a new view over the live list rather than a snapshot, so it reflects
        /// later additions and removals; views over the same owner compare equal.
        /// </summary>
        IExcelCalcReferenceCollection IExcelCalcFormula.DynamicReferences =>
            new DynamicReferenceCollection(this);

        /// <summary>
        /// The reference passed in may be a cell other than this formula's target; EvaluateHelper
        /// positions the evaluation at it.
        /// </summary>
        ExcelCalcValue IExcelCalcFormula.Evaluate(IExcelCalcReference reference) =>
            this.EvaluateHelper(this.TargetReference.Workbook, reference, false);

        string IExcelCalcFormula.FormulaString =>
            this.ToString();

        IExcelCalcReferenceCollection IExcelCalcFormula.References =>
            new StaticReferenceCollection(this);

        /// <summary>
        /// Enumerates static and dynamic references together, in list order.
        /// </summary>
        IEnumerator<IExcelCalcReference> IEnumerable<IExcelCalcReference>.GetEnumerator() =>
            this._references.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() =>
            this._references.GetEnumerator();

        /// <summary>
        /// The clone gets no target or references of its own until SetTargetReference is called on
        /// it.
        /// </summary>
        internal override Formula Clone() =>
            new SingleTargetFormula(this, false);

        internal override Workbook Workbook
        {
            get
            {
                if (this._targetReference == null)
                {
                    return null;
                }
                return this._targetReference.Workbook;
            }
        }

        /// <summary>
        /// Prefers the target workbook's format, and falls back to the base value when there is no
        /// target or the target has no workbook.
        /// </summary>
        internal override WorkbookFormat CurrentFormat
        {
            get
            {
                if (this._targetReference != null)
                {
                    Workbook workbook = this._targetReference.Workbook;
                    if (workbook != null)
                    {
                        return workbook.CurrentFormat;
                    }
                }
                return base.CurrentFormat;
            }
        }

        internal override Sheet Sheet
        {
            get
            {
                if (this._targetReference == null)
                {
                    return null;
                }
                return this._targetReference.Sheet;
            }
        }

        /// <summary>
        /// Only the two cell reference kinds have an owning column; any other target, or no target,
        /// yields -1.
        /// </summary>
        internal override short OwningCellColumnIndex
        {
            get
            {
                CellCalcReference targetReference = this._targetReference as CellCalcReference;
                if (targetReference != null)
                {
                    return targetReference.ColumnIndex;
                }
                TempCellCalcReference tempReference = this._targetReference as TempCellCalcReference;
                if (tempReference != null)
                {
                    return tempReference.ColumnIndex;
                }
                return -1;
            }
        }

        /// <summary>
        /// For a temporary cell target the row is looked up by index on its worksheet, which needs
        /// a non-negative row index and a worksheet; otherwise the result is null.
        /// </summary>
        internal override WorksheetRow OwningCellRow
        {
            get
            {
                CellCalcReference targetReference = this._targetReference as CellCalcReference;
                if (targetReference != null)
                {
                    return targetReference.Row;
                }
                TempCellCalcReference tempReference = this._targetReference as TempCellCalcReference;
                if ((tempReference != null) && (tempReference.RowIndex >= 0))
                {
                    Worksheet worksheet = tempReference.Worksheet;
                    if (worksheet != null)
                    {
                        return worksheet.Rows[tempReference.RowIndex];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Any target other than the two cell reference kinds, or no target, gives
        /// WorksheetCellAddress.InvalidReference.
        /// </summary>
        internal override WorksheetCellAddress OwningCellAddress
        {
            get
            {
                CellCalcReference targetReference = this._targetReference as CellCalcReference;
                if (targetReference != null)
                {
                    return new WorksheetCellAddress(targetReference.Row.Index, targetReference.ColumnIndex);
                }
                TempCellCalcReference tempReference = this._targetReference as TempCellCalcReference;
                if (tempReference != null)
                {
                    return new WorksheetCellAddress(tempReference.RowIndex, tempReference.ColumnIndex);
                }
                return WorksheetCellAddress.InvalidReference;
            }
        }

        /// <summary>
        /// Reapplies this formula to its target only if the target still holds this same formula
        /// and an owning row exists. Formulas already replaced on their cell, or attached to
        /// non-cell targets, are left alone.
        /// </summary>
        internal override void RefreshInCalcNetwork()
        {
            if (((this._targetReference != null) && (this._targetReference.Formula == this)) && (this.OwningCellRow != null))
            {
                this._targetReference.SetFormula(this, false, true, false);
            }
        }

        /// <summary>
        /// Returns true only when the reference is newly stored. It returns false without storing
        /// when the reference resolves to an error or an unconnected name, when a static reference
        /// already covers it, or when it is already a dynamic reference. In that last case it is
        /// still marked used, so the next sweep keeps it.
        /// </summary>
        public bool AddDynamicReference(IExcelCalcReference reference, ExcelCalcEngine calcEngine)
        {
            IExcelCalcReference resolvedReference = ExcelCalcEngine.GetResolvedReference(reference);
            if ((resolvedReference is ExcelReferenceError) || (resolvedReference is NamedCalcReferenceUnconnected))
            {
                return false;
            }
            // i is reused below: after this loop it equals the static count, which is where the
            // dynamic scan begins.
            int i = 0;
            for (; i < this._staticReferenceCount; i++)
            {
                if (this._references[i].IsSubsetReference(resolvedReference))
                {
                    return false;
                }
            }
            CellCalcReference cellReference = resolvedReference as CellCalcReference;
            if (cellReference != null)
            {
                // A non-negative result is the total index of a matching cell. A negative result
                // is the bitwise complement of the insertion point that keeps the dynamic cells
                // sorted.
                int searchIndex = this.BinarySearchDynamicCells(cellReference);
                if (0 <= searchIndex)
                {
                    this.OnDynamicReferenceUsed(this.GetDynamicIndex(searchIndex));
                    return false;
                }
                int dynamicIndex = 0;
                this.InsertReference(cellReference, ~searchIndex, out dynamicIndex);
                this.OnDynamicReferenceUsed(dynamicIndex);
            }
            else
            {
                // Non-cell references are not ordered, so they are found by a linear scan of the
                // dynamic part; index tracks the dynamic index alongside the total index i.
                int count = this._references.Count;
                int index = 0;
                while (i < count)
                {
                    IExcelCalcReference other = this._references[i];
                    if (!(other is CellCalcReference) && other.Equals(resolvedReference))
                    {
                        this.OnDynamicReferenceUsed(index);
                        return false;
                    }
                    i++;
                    index++;
                }
                // Appending puts the new reference after all dynamic cells, which matches the
                // binary search treating any non-cell entry as greater than every cell.
                int newDynamicIndex = this.GetDynamicIndex(this._references.Count);
                this._references.Add(resolvedReference);
                this.OnDynamicReferenceUsed(newDynamicIndex);
            }
            // Registers the target as a dependent of the newly stored reference; skipped when no
            // engine is supplied.
            if (calcEngine != null)
            {
                calcEngine.AddDynamicDependency(resolvedReference, this._targetReference);
            }
            return true;
        }

        /// <summary>
        /// Searches only the dynamic part of the list, which starts at GetTotalIndex(0). Entries
        /// are in ascending order of column, then row, then sheet id, and non-cell entries compare
        /// as larger. Returns the total index of a match, or the complement of the total index at
        /// which the cell belongs.
        /// </summary>
        private int BinarySearchDynamicCells(CellCalcReference cellReference)
        {
            int low = this.GetTotalIndex(0);
            int high = this._references.Count - 1;
            while (low <= high)
            {
                // Computes the midpoint without adding low and high, so the sum cannot overflow
                // int.
                int middle = low + ((high - low) / 2);
                int comparison = CompareCells(cellReference, this._references[middle] as CellCalcReference);
                if (comparison == 0)
                {
                    return middle;
                }
                // comparison is entry minus sought cell, so a negative value means the entry sorts
                // before the sought cell and the search moves right. Example: an entry at column 2
                // and a sought cell at column 5 give -3, so low becomes middle + 1.
                if (comparison < 0)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle - 1;
                }
            }
            // ~low is negative for any low of 0 or more, so callers can tell a miss from a hit and
            // get the insertion point back by applying ~ again.
            return ~low;
        }

        /// <summary>
        /// Removes each dynamic reference whose used bit is clear and unregisters it from the
        /// engine. It then clears all bits, so the next evaluation marks afresh. Nothing is removed
        /// while the bit array is null or there are no dynamic references.
        /// </summary>
        public void ClearStaleDynamicReferences(ExcelCalcEngine calcEngine)
        {
            int dynamicReferenceCount = this.GetDynamicReferenceCount();
            if ((this._dynamicReferencesAreUsedFlags != null) && (dynamicReferenceCount != 0))
            {
                // Walking from the end means a removal only shifts entries that were already
                // checked, so each remaining unchecked bit still lines up with its reference.
                for (int i = dynamicReferenceCount - 1; i >= 0; i--)
                {
                    if (!this._dynamicReferencesAreUsedFlags.Get(i))
                    {
                        int dynamicIndex = this.GetTotalIndex(i);
                        IExcelCalcReference dependent = this._references[dynamicIndex];
                        this._references.RemoveAt(dynamicIndex);
                        calcEngine.RemoveDynamicPredecessor(dependent, this._targetReference);
                    }
                }
                this._dynamicReferencesAreUsedFlags.SetAll(false);
            }
        }

        /// <summary>
        /// Orders cells by column, then row index, then worksheet SheetId, with the sign following
        /// entry minus sought cell. A null entry, which is what a non-cell reference in the list
        /// becomes after the cast, compares as 1, so it sorts after every cell.
        /// </summary>
        private static int CompareCells(CellCalcReference cellReference, CellCalcReference testValue)
        {
            // The same instance counts as a match without comparing any fields.
            if (cellReference == testValue)
            {
                return 0;
            }
            if (testValue == null)
            {
                return 1;
            }
            int difference = testValue.ColumnIndex - cellReference.ColumnIndex;
            if (difference != 0)
            {
                return difference;
            }
            difference = testValue.Row.Index - cellReference.Row.Index;
            if (difference != 0)
            {
                return difference;
            }
            return (testValue.Worksheet.SheetId - cellReference.Worksheet.SheetId);
        }

        /// <summary>
        /// Grows the bit array so that dynamicIndex is a valid position, at least doubling it to
        /// limit repeated resizing. Example: a length of 4 and an index of 4 give max(5, 8) = 8.
        /// BitArray fills the added bits with false.
        /// </summary>
        private void EnsureDynamicReferencesSize(int dynamicIndex)
        {
            if (this._dynamicReferencesAreUsedFlags == null)
            {
                this._dynamicReferencesAreUsedFlags = new BitArray(dynamicIndex + 1);
            }
            else if (this._dynamicReferencesAreUsedFlags.Length <= dynamicIndex)
            {
                this._dynamicReferencesAreUsedFlags.Length = Math.Max(dynamicIndex + 1, this._dynamicReferencesAreUsedFlags.Length * 2);
            }
        }

        /// <summary>
        /// Targets that are named references are not evaluated here and give null; any other target
        /// is evaluated at its own position.
        /// </summary>
        public Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue Evaluate(Workbook workbook)
        {
            if (this._targetReference.IsNamedReference)
            {
                return null;
            }
            return this.EvaluateHelper(workbook, this._targetReference, false);
        }

        /// <summary>
        /// ultimateTargetReference is the reference the result is for, which may differ from this
        /// formula's target; it decides the sheet, row and column used for the evaluation context.
        /// Any exception thrown during evaluation is returned as the value instead of being
        /// rethrown.
        /// </summary>
        public Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue EvaluateHelper(Workbook workbook, IExcelCalcReference ultimateTargetReference, bool isInOptimizableSelector)
        {
            // Interior cells of a data table return the value stored through CalculatedValue
            // rather than running the tokens.
            if (base.IsDataTableInteriorFormula)
            {
                return this._calculatedValue;
            }
            // A target caught in a circularity made only of named references gets a Name error
            // without evaluating.
            if (this.TargetReference.IsInNamedReferenceOnlyCircularity)
            {
                return new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue(new Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorValue(Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorCode.Name));
            }
            Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue value = null;
            ExcelCalcNumberStack results = null;
            try
            {
                FormulaContext context;
                results = new ExcelCalcNumberStack(ultimateTargetReference, this);
                results.IsInOptimizableSelector = isInOptimizableSelector;
                // When evaluating for its own target, the context comes from the formula alone.
                // For a cell or temporary cell, the context is positioned at that cell. Any other
                // reference kind falls back to the formula-only context.
                if (this._targetReference == ultimateTargetReference)
                {
                    context = new FormulaContext(workbook, base.FormulaOwningTokensToEvaluate);
                }
                else
                {
                    CellCalcReference reference = ultimateTargetReference as CellCalcReference;
                    if (reference != null)
                    {
                        context = new FormulaContext(workbook, reference.Worksheet, reference.Row, reference.ColumnIndex, base.FormulaOwningTokensToEvaluate);
                    }
                    else
                    {
                        TempCellCalcReference tempReference = ultimateTargetReference as TempCellCalcReference;
                        if (tempReference != null)
                        {
                            context = new FormulaContext(tempReference.Sheet, tempReference.RowIndex, tempReference.ColumnIndex, workbook.CurrentFormat, base.FormulaOwningTokensToEvaluate, workbook.CultureResolved, workbook.CellReferenceMode);
                        }
                        else
                        {
                            context = new FormulaContext(workbook, base.FormulaOwningTokensToEvaluate);
                        }
                    }
                }
                Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.FormulaEvaluator evaluator = Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.FormulaEvaluator.Initialize(context, this.TargetReference, results);
                evaluator.VisitAll();
                // An evaluation that leaves nothing on the stack yields a Value error.
                if (results.Count() == 0)
                {
                    value = new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue(new Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorValue(Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorCode.Value));
                }
                else
                {
                    value = results.Pop();
                    // An error exception carried as a value is turned into an ordinary error value
                    // with the same code.
                    if (value.Value is UltraCalcErrorException)
                    {
                        value = new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue(new Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorValue(((UltraCalcErrorException) value.Value).Value.Code));
                    }
                }
            }
            catch (Exception exception)
            {
                value = new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue(exception);
            }
            return value;
        }

        /// <summary>
        /// Example: 7 entries with 3 static references give 4 dynamic references.
        /// </summary>
        public int GetDynamicReferenceCount() =>
            (this._references.Count - this._staticReferenceCount);

        /// <summary>
        /// Converts a list position to a dynamic position; with 3 static references, total index 5
        /// is dynamic index 2. GetTotalIndex is its inverse.
        /// </summary>
        private int GetDynamicIndex(int totalIndex) =>
            (totalIndex - this._staticReferenceCount);

        private int GetTotalIndex(int dynamicReferenceIndex) =>
            (dynamicReferenceIndex + this._staticReferenceCount);

        /// <summary>
        /// Reconnects the loaded formula's references to the workbook before scanning, since the
        /// finder evaluates reference tokens to obtain calc references. Unlike SetTargetReference,
        /// this does not clear the list or update the static count.
        /// </summary>
        internal void InitializeLoadedFormula(Workbook workbook)
        {
            base.ReconnectReferences(workbook);
            FormulaContext context = new FormulaContext(workbook, this);
            StaticReferenceFinder finder = StaticReferenceFinder.Initialize(context, this);
            finder.VisitAll();
        }

        /// <summary>
        /// referenceIndex is a total index from the binary search, and dynamicIndex returns its
        /// dynamic position. Bits at and above that position are shifted up one before the insert,
        /// so each bit stays with its reference. Example: with 3 dynamic references and insertion
        /// at dynamic index 1, bit 2 is copied to 3 and bit 1 to 2.
        /// </summary>
        private void InsertReference(IExcelCalcReference resolvedReference, int referenceIndex, out int dynamicIndex)
        {
            dynamicIndex = this.GetDynamicIndex(referenceIndex);
            if (this._dynamicReferencesAreUsedFlags != null)
            {
                int dynamicReferenceCount = this.GetDynamicReferenceCount();
                // Sizing to the current count makes that count a valid position, which is the
                // highest destination of the shift.
                this.EnsureDynamicReferencesSize(dynamicReferenceCount);
                for (int i = dynamicReferenceCount - 1; i >= dynamicIndex; i--)
                {
                    this._dynamicReferencesAreUsedFlags.Set(i + 1, this._dynamicReferencesAreUsedFlags.Get(i));
                }
            }
            this._references.Insert(referenceIndex, resolvedReference);
        }

        /// <summary>
        /// Marks a dynamic reference as used so that ClearStaleDynamicReferences keeps it, creating
        /// or growing the bit array as needed.
        /// </summary>
        private void OnDynamicReferenceUsed(int dynamicIndex)
        {
            this.EnsureDynamicReferencesSize(dynamicIndex);
            this._dynamicReferencesAreUsedFlags.Set(dynamicIndex, true);
        }

        /// <summary>
        /// Does nothing when the target is unchanged. Otherwise it detaches from the previous
        /// target and clears all references and used bits. For a non-null new target it reconnects
        /// tokens if needed and rescans static references. The static count becomes whatever the
        /// scan added, or 0 for a null target.
        /// </summary>
        public void SetTargetReference(RefBase targetReference, Workbook workbook, bool isShiftingCells = false)
        {
            if (this._targetReference != targetReference)
            {
                RefBase previousReference = this._targetReference;
                this._targetReference = targetReference;
                if (previousReference != null)
                {
                    // Shared formulas are not disconnected here. The worksheet is told the shared
                    // formula was removed only when the formula loses its target outright and
                    // cells are not being shifted.
                    if (base.IsSharedFormula)
                    {
                        if (((targetReference == null) && (previousReference.Worksheet != null)) && !isShiftingCells)
                        {
                            previousReference.Worksheet.OnSharedFormulaRemoved(this, true);
                        }
                    }
                    else
                    {
                        base.DisconnectReferences();
                    }
                }
                this._references.Clear();
                if (this._dynamicReferencesAreUsedFlags != null)
                {
                    this._dynamicReferencesAreUsedFlags.SetAll(false);
                }
                if (this._targetReference != null)
                {
                    if (!base.IsConnected)
                    {
                        base.ReconnectReferences(new FormulaContext(this._targetReference.Workbook, this));
                    }
                    // Reference formulas get no static references.
                    if (!base.FormulaOwningTokensToEvaluate.IsReferenceFormula)
                    {
                        FormulaContext context = new FormulaContext(workbook, base.FormulaOwningTokensToEvaluate);
                        StaticReferenceFinder finder = StaticReferenceFinder.Initialize(context, this);
                        finder.VisitAll();
                    }
                }
                // Later additions are all dynamic, so from here on this count splits the list into
                // its two parts.
                this._staticReferenceCount = this._references.Count;
            }
        }

        public Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue CalculatedValue
        {
            get =>
                this._calculatedValue;
            // When the target asks to ignore the next value, the flag is consumed. The incoming
            // value is then discarded if a value already exists and the target is not dirty;
            // otherwise it is stored.
            set
            {
                if ((this._targetReference != null) && this._targetReference.IgnoreNextCalculatedValue)
                {
                    this._targetReference.IgnoreNextCalculatedValue = false;
                    if ((this._calculatedValue != null) && !this._targetReference.IsDirty)
                    {
                        return;
                    }
                }
                this._calculatedValue = value;
            }
        }

        /// <summary>
        /// Mirrors the base formula's RecalculateAlways.
        /// </summary>
        public bool HasAlwaysDirty =>
            this.RecalculateAlways;

        public RefBase TargetReference =>
            this._targetReference;

        /// <summary>
        /// Overridable; this class always reports true.
        /// </summary>
        public virtual bool IsTargetThePrimaryOwnerOfValue =>
            true;

        /// <summary>
        /// Live view of the dynamic part, from the static count to the end of the list. Its hash
        /// equals that of StaticReferenceCollection for the same owner, but Equals tells the two
        /// apart by type.
        /// </summary>
        private class DynamicReferenceCollection : IExcelCalcReferenceCollection, IEnumerable
        {
            private readonly SingleTargetFormula _owner;

            public DynamicReferenceCollection(SingleTargetFormula owner)
            {
                this._owner = owner;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                // The count is read again on each step, so entries added or removed during
                // enumeration are seen.
                int index = this._owner._staticReferenceCount;
                while (true)
                {
                    if (index >= this._owner._references.Count)
                    {
                        yield break;
                    }
                    object reference = this._owner._references[index];
                    yield return reference;
                    index++;
                }
            }

            public override bool Equals(object obj)
            {
                DynamicReferenceCollection other = obj as DynamicReferenceCollection;
                if (other == null)
                {
                    return false;
                }
                return this._owner == other._owner;
            }

            public override int GetHashCode() =>
                (this._owner.GetHashCode() + 1);
        }

        /// <summary>
        /// Live view of the first _staticReferenceCount entries of the owner's list.
        /// </summary>
        private class StaticReferenceCollection : IExcelCalcReferenceCollection, IEnumerable
        {
            private readonly SingleTargetFormula _owner;

            public StaticReferenceCollection(SingleTargetFormula owner)
            {
                this._owner = owner;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this._owner._staticReferenceCount; i++)
                {
                    object reference = this._owner._references[i];
                    yield return reference;
                }
            }

            public override bool Equals(object obj)
            {
                StaticReferenceCollection other = obj as StaticReferenceCollection;
                if (other == null)
                {
                    return false;
                }
                return this._owner == other._owner;
            }

            public override int GetHashCode() =>
                (this._owner.GetHashCode() + 1);
        }

        /// <summary>
        /// Walks a formula's postfix tokens to work out which reference tokens will be
        /// dereferenced, and records them as static references of the formula. An operand stack
        /// holds token indexes: each operand pushes its own index. Each function pops its
        /// arguments, asks the function whether each parameter is dereferenced and what class it
        /// expects, and pushes its own index as the result. Recorded references are added to the
        /// formula's list once the walk ends.
        /// </summary>
        private sealed class StaticReferenceFinder : FormulaTokenVisitor
        {
            /// <summary>
            /// One cached finder per thread. Initialize hands it out unless its Context is already
            /// set; in that case a new finder is made, so a nested scan does not disturb the
            /// running one.
            /// </summary>
            [ThreadStatic]
            private static SingleTargetFormula.StaticReferenceFinder _instance;
            private SingleTargetFormula _formula;
            private UltraCalcFunctionFactory _functionFactory;
            private readonly Stack<int> _operandIndexStack = new Stack<int>();
            private FormulaToken[] _postfixTokenList;
            /// <summary>
            /// Maps each recorded token index to the parameter class expected where that token is
            /// used; OnVisitAllCompleted turns these entries into references.
            /// </summary>
            private readonly Dictionary<int, TokenClass> _staticTokenReferenceIndexesAndClasses;

            private StaticReferenceFinder()
            {
                this._staticTokenReferenceIndexesAndClasses = new Dictionary<int, TokenClass>();
            }

            public override void Reset()
            {
                this._staticTokenReferenceIndexesAndClasses.Clear();
                this._functionFactory = null;
                this._postfixTokenList = null;
                this._formula = null;
                base.Reset();
            }

            /// <summary>
            /// The operand left on the stack is the formula's result, so it is treated as
            /// dereferenced with the class expected for the target. References are then added in
            /// ascending token order, so the static part follows the order of the postfix tokens.
            /// </summary>
            protected override void OnVisitAllCompleted()
            {
                if (this._operandIndexStack.Count != 0)
                {
                    this.OnOperandAccessedStatically(this._operandIndexStack.Pop(), true, CalcUtilities.GetExpectedFormulaResultTokenClass(this._formula.TargetReference));
                }
                for (int i = 0; i < this._postfixTokenList.Length; i++)
                {
                    TokenClass tokenClass;
                    if (this._staticTokenReferenceIndexesAndClasses.TryGetValue(i, out tokenClass))
                    {
                        this.AddStaticReference(i, tokenClass);
                    }
                }
                base.OnVisitAllCompleted();
            }

            /// <summary>
            /// The CHOOSE index operand is popped and treated as a dereferenced value. The CHOOSE
            /// function's token index is then pushed as the operand for the whole choice, and
            /// CurrentTokenIndex is set to it.
            /// </summary>
            public override void VisitAttrChooseToken(AttrChooseToken token)
            {
                this.OnOperandAccessedStatically(this._operandIndexStack.Pop(), true, TokenClass.Value);
                this._operandIndexStack.Push(token.ChooseFunctionIndex);
                this.CurrentTokenIndex = token.ChooseFunctionIndex;
            }

            /// <summary>
            /// The IF condition operand is popped and treated as a dereferenced value. The IF
            /// function's token index is then pushed as the operand for the whole IF, and
            /// CurrentTokenIndex is set to it.
            /// </summary>
            public override void VisitAttrIfToken(AttrIfToken token)
            {
                this.OnOperandAccessedStatically(this._operandIndexStack.Pop(), true, TokenClass.Value);
                this._operandIndexStack.Push(token.IfFunctionIndex);
                this.CurrentTokenIndex = token.IfFunctionIndex;
            }

            /// <summary>
            /// Skip tokens do nothing here; they neither push nor pop operands.
            /// </summary>
            public override void VisitAttrSkipToken(AttrSkipToken token)
            {
            }

            /// <summary>
            /// Binary operators consume two operands; the function is looked up through the
            /// workbook's function factory.
            /// </summary>
            public override void VisitBinaryOperatorToken(BinaryOperatorToken token)
            {
                this.ProcessFunction(token.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), 2);
            }

            public override void VisitFunctionOperator(FunctionOperator token)
            {
                this.ProcessFunction(token.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
            }

            public override void VisitFunctionToken(IFunctionToken token)
            {
                this.ProcessFunction(token.FormulaToken.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
            }

            public override void VisitFunctionVOperator(FunctionVOperator token)
            {
                this.ProcessFunction(token.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), token.ArgumentCount);
            }

            /// <summary>
            /// Names of add-in functions are not passed to the base visitor; all other names are.
            /// </summary>
            public override void VisitNameToken(NameToken token)
            {
                if (token.NamedReference.Type != NameType.AddInFunctionName)
                {
                    base.VisitNameToken(token);
                }
            }

            /// <summary>
            /// Each operand pushes its own token index, which the function that consumes it later
            /// pops.
            /// </summary>
            public override void VisitOperandToken(OperandToken token)
            {
                this._operandIndexStack.Push(this.CurrentTokenIndex);
            }

            public override void VisitUnaryOperatorToken(UnaryOperatorToken token)
            {
                this.ProcessFunction(token.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory), 1);
            }

            /// <summary>
            /// Evaluates the reference token in the finder's context and adds the result to the
            /// formula's references, skipping tokens that do not yield a reference. For value-class
            /// parameters, array formulas drop multi-cell regions. Other formulas replace a region
            /// that misses the owning cell with a cell in the owning cell's row or column.
            /// </summary>
            private void AddStaticReference(int index, TokenClass expectedParameterClass)
            {
                IExcelCalcReference reference = ((ReferenceToken) this._postfixTokenList[index]).GetCalcValue(base.Context) as IExcelCalcReference;
                if (reference == null)
                {
                    return;
                }
                // An array formula keeps a value-class reference only when it is a single cell:
                // either one single-cell region, or a list holding exactly one single-cell region.
                // Other context kinds pass through unchanged.
                if ((base.Context.Formula.Type == FormulaType.ArrayFormula) && (expectedParameterClass == TokenClass.Value))
                {
                    object context = reference.Context;
                    WorksheetRegion region = context as WorksheetRegion;
                    if ((region != null) && !region.IsSingleCell)
                    {
                        return;
                    }
                    List<WorksheetRegion> regions = context as List<WorksheetRegion>;
                    if ((regions != null) && ((regions.Count != 1) || !regions[0].IsSingleCell))
                    {
                        return;
                    }
                }
                else if (expectedParameterClass == TokenClass.Value)
                {
                    // The replacement applies only when the formula has a valid owning cell and
                    // the region is on the same worksheet.
                    WorksheetCellAddress owningCellAddress = base.Context.OwningCellAddress;
                    if (owningCellAddress.IsValid)
                    {
                        WorksheetRegion region = reference.Context as WorksheetRegion;
                        if ((region != null) && (region.Worksheet == base.Context.Worksheet))
                        {
                            int rowIndex = owningCellAddress.RowIndex;
                            short columnIndex = owningCellAddress.ColumnIndex;
                            if (!region.IntersectsWith(rowIndex, columnIndex, rowIndex, columnIndex))
                            {
                                // If the owning row falls within the region's rows, the cell in
                                // that row at the region's first column is used. Otherwise, if the
                                // owning column falls within the region's columns, the cell in the
                                // region's first row at that column is used. Example: an owning
                                // cell at row 5, column 4 and a region of rows 2 to 8 in column 0
                                // give the cell at row 5, column 0. A region sharing neither keeps
                                // the original reference.
                                if (region.FirstRow <= rowIndex && region.LastRow >= rowIndex)
                                    reference = region.Worksheet.Rows[rowIndex].GetCellCalcReference((short)region.FirstColumn);
                                else if (region.FirstColumn <= columnIndex && region.LastColumn >= columnIndex)
                                    reference = region.Worksheet.Rows[region.FirstRow].GetCellCalcReference(columnIndex);
                            }
                        }
                    }
                }
                this._formula._references.Add(reference);
            }

            /// <summary>
            /// Prepares a finder for one scan: it sets the context, target formula, function
            /// factory and postfix tokens, clears the recorded indexes, and verifies the formula's
            /// token references. Callers then run VisitAll.
            /// </summary>
            public static StaticReferenceFinder Initialize(FormulaContext context, SingleTargetFormula formula)
            {
                if (_instance == null)
                {
                    _instance = new StaticReferenceFinder();
                }
                StaticReferenceFinder finder = _instance;
                if (finder.Context != null)
                {
                    finder = new StaticReferenceFinder();
                }
                finder.Context = context;
                finder._formula = formula;
                finder._functionFactory = context.Workbook.CalcEngine.FunctionFactory;
                finder._postfixTokenList = context.Formula.PostfixTokenList;
                finder._staticTokenReferenceIndexesAndClasses.Clear();
                finder.Context.Formula.VerifyTokenReferences();
                return finder;
            }

            /// <summary>
            /// Records a token only when the function dereferences that parameter and the token is
            /// a reference token. Tokens with relative addresses are skipped when the target is a
            /// named reference, and so are names of add-in functions.
            /// </summary>
            private void OnOperandAccessedStatically(int tokenIndex, bool willParameterBeDereferenced, TokenClass expectedParameterClass)
            {
                if (willParameterBeDereferenced && (this._postfixTokenList[tokenIndex] is ReferenceToken))
                {
                    ReferenceToken token = (ReferenceToken) this._postfixTokenList[tokenIndex];
                    if ((this._formula.TargetReference.IsNamedReference && token.HasRelativeAddresses) ||
                        ((token is NameToken) && (((NameToken) token).NamedReference.Type == NameType.AddInFunctionName)))
                    {
                        return;
                    }
                    this._staticTokenReferenceIndexesAndClasses.Add(tokenIndex, expectedParameterClass);
                }
            }

            /// <summary>
            /// Arguments are popped from last to first, because the last argument was pushed most
            /// recently, so j matches the parameter position. An unknown function flags the formula
            /// as having missing functions and discards its arguments. In both cases the function's
            /// own token index is pushed as its result operand.
            /// </summary>
            private void ProcessFunction(ExcelCalcFunction function, int argumentCount)
            {
                if (function == null)
                {
                    base.Context.Formula.HasMissingFunctions = true;
                    for (int i = argumentCount - 1; i >= 0; i--)
                    {
                        this._operandIndexStack.Pop();
                    }
                }
                else
                {
                    for (int j = argumentCount - 1; j >= 0; j--)
                    {
                        this.OnOperandAccessedStatically(this._operandIndexStack.Pop(), function.WillParameterBeDereferenced(j), function.GetExpectedParameterClass(j));
                    }
                }
                this._operandIndexStack.Push(this.CurrentTokenIndex);
            }
        }
    }
}
