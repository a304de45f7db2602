/*
 * Base class for calculation references, holding the bookkeeping the calc network keeps per
 * reference. That bookkeeping covers the state flags packed into one byte, a doubly linked
 * position in the network order, a lazily created successor list and a finish time. Reads go
 * through GetValue, which may swap in a data table input cell, may register a dynamic reference
 * with the owning formula and stamps the reference's CalculationContext on the result. SetFormula
 * detaches any old formula from the workbook and the reference before attaching a new one, and in
 * manual calculation mode it evaluates the new one at once. DynamicReference wraps another RefBase
 * and forwards to it, but reads values with dynamic-reference registration enabled and ignores
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    // IExcelCalcReference implementation:

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1")]
    internal abstract class RefBase : IExcelCalcReference
    {
        /// <summary>
        /// Copied onto every non-null value returned by GetValue, so the consumer of the value sees
        /// the context in which it was read.
        /// </summary>
        public CalculationContext CalculationContext;

        /// <summary>
        /// Shared empty result returned by GetSuccessors when no successor list has been created,
        /// so no array is allocated per call.
        /// </summary>
        public static readonly RefBase[] EmptyArray = new RefBase[0];
        /// <summary>
        /// Only stored here; the value is written and read through CalcNetworkFinishTime by other
        /// code.
        /// </summary>
        int _calcNetworkFinishTime;
        /// <summary>
        /// The low two bits hold the NodeState and each higher bit is one boolean from
        /// InternalFlags, so all the calc-network state fits in one byte.
        /// </summary>
        InternalFlags _flags;
        /// <summary>
        /// Together with the previous-reference field this forms a doubly linked list through the
        /// calc network; ResetCalcNetworkInfo sets both links to null.
        /// </summary>
        RefBase _nextReferenceInCalcNetwork;
        RefBase _previousReferenceInCalcNetwork;
        /// <summary>
        /// Stays null until the first AddSuccessor; null and empty both mean "no successors" to
        /// HasSuccessors and GetSuccessors.
        /// </summary>
        List<RefBase> _successors;

        protected abstract bool EqualsReferenceHelper(IExcelCalcReference resolvedReference);

        public abstract override int GetHashCode();

        public abstract bool ContainsReference(IExcelCalcReference inReference);

        public abstract bool IsSubsetReference(IExcelCalcReference inReference);

        /// <summary>
        /// Prefixes ElementName with "//"; for an ElementName of A1 the result is //A1.
        /// </summary>
        public string AbsoluteName
        {
            [
                SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters",
                    MessageId = "System.String.Concat(System.String,System.String)")]
            get { return "//" + ElementName; }
        }

        public abstract short ColumnIndex { get; }
        public abstract string ElementName { get; }

        public virtual SingleTargetFormula Formula
        {
            get { return null; }
        }

        public int CalcNetworkFinishTime
        {
            get { return _calcNetworkFinishTime; }
            set { _calcNetworkFinishTime = value; }
        }

        public NodeState CalcNetworkSortState
        {
            // Masks off the boolean bits; with _flags of 0x19 the mask leaves 1, so the state is
            // NodeState 1 while IsDirty and IsInCalcNetwork are also set.
            get { return (NodeState)(_flags & InternalFlags.NodeStateMask); }
            set
            {
                // The old state bits are cleared before the OR, otherwise a change from 1 to 2
                // would leave 3; the new value must lie in 0 to 3 or it would set boolean flag
                // bits.
                _flags &= ~InternalFlags.NodeStateMask;
                _flags |= (InternalFlags)value;
            }
        }

        public virtual bool CanOwnFormula
        {
            get { return false; }
        }

        public virtual object Context
        {
            get { return null; }
        }

        public bool HasNewFormulaToBeCalculated
        {
            get { return GetFlag(InternalFlags.HasNewFormulaToBeCalculated); }
            set { SetFlag(InternalFlags.HasNewFormulaToBeCalculated, value); }
        }

        public bool HasSuccessors
        {
            get { return _successors != null && _successors.Count > 0; }
        }

        public bool IgnoreNextCalculatedValue
        {
            get { return GetFlag(InternalFlags.IgnoreNextCalculatedValue); }
            set { SetFlag(InternalFlags.IgnoreNextCalculatedValue, value); }
        }

        public bool IsDirty
        {
            get { return GetFlag(InternalFlags.IsDirty); }
            set { SetFlag(InternalFlags.IsDirty, value); }
        }

        public virtual bool IsEnumerable
        {
            get { return false; }
        }

        public bool IsInCalcNetwork
        {
            get { return GetFlag(InternalFlags.IsInCalcNetwork); }
            set { SetFlag(InternalFlags.IsInCalcNetwork, value); }
        }

        public bool IsInCircularity
        {
            get { return GetFlag(InternalFlags.IsInCircularity); }
            set { SetFlag(InternalFlags.IsInCircularity, value); }
        }

        public virtual bool IsNamedReference
        {
            get { return false; }
        }

        public bool IsInNamedReferenceOnlyCircularity
        {
            get { return GetFlag(InternalFlags.IsInNamedReferenceOnlyCircularity); }
            set { SetFlag(InternalFlags.IsInNamedReferenceOnlyCircularity, value); }
        }

        public RefBase NextReferenceInCalcNetwork
        {
            get { return _nextReferenceInCalcNetwork; }
            set { _nextReferenceInCalcNetwork = value; }
        }

        public string NormalizedAbsoluteName
        {
            // Lowercases with ToLower, which uses the current culture.
            get { return AbsoluteName.ToLower(); }
        }

        public virtual IExcelCalcReferenceCollectionEx Predecessors
        {
            // Falls back to the shared empty collection so callers can enumerate predecessors
            // without a null check.
            get { return References ?? EmptyReferencesCollection.Instance; }
        }

        public RefBase PreviousReferenceInCalcNetwork
        {
            get { return _previousReferenceInCalcNetwork; }
            set { _previousReferenceInCalcNetwork = value; }
        }

        public abstract WorksheetRow Row { get; }

        public virtual IExcelCalcReferenceCollectionEx References
        {
            get { return null; }
        }

        public virtual RefBase ResolvedReference
        {
            get { return this; }
        }

        public virtual int RowIndex
        {
            // Returns -1 when the reference has no row, rather than throwing.
            get
            {
                var worksheetRow = Row;
                if (worksheetRow == null)
                    return -1;

                return worksheetRow.Index;
            }
        }

        public virtual Sheet Sheet
        {
            get { return Worksheet; }
        }

        protected virtual bool ShouldAddFormulaToCalcNetwork
        {
            get { return true; }
        }

        public virtual ExcelCalcValue Value
        {
            get { return GetValue(false); }
            set { SetValue(value); }
        }

        public virtual Workbook Workbook
        {
            get
            {
                var sheet = Sheet;
                return sheet != null ? sheet.Workbook : null;
            }
        }

        public virtual Worksheet Worksheet
        {
            get
            {
                var worksheetRow = Row;
                return worksheetRow != null ? worksheetRow.Worksheet : null;
            }
        }

        /// <summary>
        /// Yields a reference only when both workbook and sheet exist and the sheet is a worksheet;
        /// any other sheet type or a detached reference gives null.
        /// </summary>
        public virtual WorksheetReference WorksheetReference
        {
            get
            {
                var workbook = Workbook;
                var sheet = Sheet;
                if (workbook != null && sheet != null && sheet.Type == SheetType.Worksheet)
                    return workbook.CurrentWorkbookReference.GetWorksheetReference(((Worksheet)sheet).Index);
                else
                    return null;
            }
        }

        protected abstract ExcelCalcValue ValueInternal { get; }

        /// <summary>
        /// Explicit interface members expose the strongly typed virtual properties through
        /// IExcelCalcReference.
        /// </summary>
        IExcelCalcFormula IExcelCalcReference.Formula
        {
            get { return Formula; }
        }

        IExcelCalcReferenceCollection IExcelCalcReference.References
        {
            get { return References; }
        }

        /// <summary>
        /// Sealed so that every subclass compares through EqualsReferenceHelper. The other object
        /// is first passed through ExcelCalcEngine.GetResolvedReference, and anything that is not
        /// an IExcelCalcReference is unequal.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var refBase = obj as IExcelCalcReference;

            if (refBase == null)
                return false;

            return EqualsReferenceHelper(ExcelCalcEngine.GetResolvedReference(refBase));
        }

        public override string ToString()
        {
            return this.GetType().Name + "-" + AbsoluteName;
        }

        /// <summary>
        /// No duplicate check: adding the same successor twice stores it twice, and
        /// RemoveSuccessor, using List.Remove, drops only the first occurrence.
        /// </summary>
        public virtual void AddSuccessor(RefBase successor)
        {
            if (_successors == null)
                _successors = new List<RefBase>(1);

            _successors.Add(successor);
        }

        ///<summary>
        ///    Create an IExcelCalcReference within the context of the receiver's row and worksheet.
        ///</summary>
        ///<param name = "inReference">A string denoting a worksheet reference, a cell name, or a range of cells; e.g. Sheet1!A1:A3.</param>
        ///<seealso cref = "RefBase.ColumnIndex" />
        ///<seealso cref = "Row" />
        public IExcelCalcReference CreateReference(string inReference)
        {
            // Relative addresses in the text are resolved against this reference's row, column,
            // worksheet and workbook.
            return CalcUtilities.GetReference(inReference, Row, ColumnIndex, Worksheet, Workbook);
        }

        public virtual WorksheetRegion GetLastRegionGroup()
        {
            // Returns the last region of the group, or null when there is no group or it is empty.
            var allRegions = GetRegionGroup();
            return allRegions != null && allRegions.Count > 0 ? allRegions[allRegions.Count - 1] : null;
        }

        public virtual IList<WorksheetRegion> GetRegionGroup()
        {
            return null;
        }

        public IEnumerable<RefBase> GetSuccessors()
        {
            return _successors ?? (IEnumerable<RefBase>)RefBase.EmptyArray;
        }

        /// <summary>
        /// Only regions on the target worksheet are compared; a reference with no region group
        /// never intersects.
        /// </summary>
        public virtual bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
        {
            var regionGroup = GetRegionGroup();
            if (regionGroup != null)
            {
                var rSize = regionGroup.Count;
                for (var i = 0; i < rSize; i++)
                {
                    var oneOwnerRegion = regionGroup[i];
                    if (oneOwnerRegion.Worksheet == targetWorksheet)
                    {
                        var oneOwnerRegionAddress = oneOwnerRegion.Address;
                        if (oneOwnerRegionAddress.IntersectsWith(targetRegionAddress))
                            return true;
                    }
                }
            }

            return false;
        }

        public void RemoveSuccessor(RefBase successor)
        {
            if (_successors != null)
                _successors.Remove(successor);
        }

        /// <summary>
        /// Returns the reference to the unvisited, not-in-network state. The successor list is
        /// cleared but kept allocated, and CalcNetworkFinishTime is left as it was.
        /// </summary>
        public void ResetCalcNetworkInfo()
        {
            NextReferenceInCalcNetwork = null;
            PreviousReferenceInCalcNetwork = null;
            HasNewFormulaToBeCalculated = false;
            IsDirty = false;
            IsInCircularity = false;
            IsInCalcNetwork = false;
            IsInNamedReferenceOnlyCircularity = false;
            CalcNetworkSortState = NodeState.NotVisited;

            if (_successors != null)
                _successors.Clear();
        }

        /// <summary>
        /// Three early exits return this unchanged: no splitting requested, a context that does not
        /// expect a value, or a formula owner that is not a cell with an array formula; only the
        /// remaining case reaches ResolveReferenceForArrayFormula.
        /// </summary>
        public virtual RefBase ResolveReference(ref CalculationContext context, bool splitArraysForValueParameters, out ExcelCalcErrorValue errorValue)
        {
            errorValue = null;

            if (!splitArraysForValueParameters)
                return this;

            // We only want to do this if this function call is expecting a value and owner cell that is calling us has an array formula.
            // Passing the context that exists on the number stack (assuming it exists), all we need to know is if the the target formula owner
            // is a cell reference with an array formula.
            if (context.ExpectedTokenClass != TokenClass.Value)
                return this;

            // GetFormulaOwner yields null when the context has no number stack, so the cast fails
            // and this is returned.
            var cellReference = CalculationContext.GetFormulaOwner(ref context) as CellCalcReference;
            if (cellReference == null || !cellReference.HasArrayFormula)
                return this;

            return ResolveReferenceForArrayFormula(cellReference, out errorValue);
        }

        public void SetFormula(SingleTargetFormula newFormula,
            bool canClearPreviouslyCalculatedValue,
            bool forceSet = false, bool isShiftingCells = false)
        {
            // Reassigning the formula already held is skipped unless forceSet is true.
            if (!forceSet && newFormula == this.Formula)
                return;

            // References that cannot own a formula ignore the call entirely, including any removal
            // of an existing formula.
            if (CanOwnFormula == false)
                return;

            // The old formula is detached even when the new one is null or the workbook is
            // missing, so passing null clears the formula.
            RemoveFormula(isShiftingCells);
            var workbook = this.Workbook;
            if (newFormula != null && workbook != null)
            {
                // The target is set before the formula is stored and added to the workbook, so the
                // network sees a formula already bound to this reference.
                newFormula.SetTargetReference(this, workbook, isShiftingCells);
                SetFormula(newFormula);

                if (ShouldAddFormulaToCalcNetwork)
                    workbook.AddFormula(newFormula);

                // PERF: If we're in manual calc mode and we need to add this formula
                // to the calc network we might as well go ahead and re-evaluate it
                // here since we'll need to do it anyways when the calculations are invoked.
                if (canClearPreviouslyCalculatedValue &&
                    workbook.AreCalculationsSuspended == false &&
                    workbook.CalculationMode == CalculationMode.Manual)
                {
                    workbook.CalcEngine.VerifyCalcNetwork();
                    this.Value = newFormula.Evaluate(workbook);
                }
            }
        }

        /// <summary>
        /// Wraps this reference; DynamicReference overrides this method to return itself, so
        /// wrapping never nests.
        /// </summary>
        public virtual RefBase ToDynamic()
        {
            return new DynamicReference(this);
        }

        /// <summary>
        /// True only when every bit of the flag is set, which for the single-bit flags used here
        /// means that bit is on.
        /// </summary>
        private bool GetFlag(InternalFlags flag)
        {
            return (_flags & flag) == flag;
        }

        /// <summary>
        /// The flag argument comes from DynamicReference's Value getter, which passes true; the
        /// base Value getter passes false.
        /// </summary>
        protected ExcelCalcValue GetValue(bool addDynamicReferences)
        {
            var reference = this;
            var workbook = Workbook;
            if (workbook != null)
                workbook.CalcEngine.TryReplaceDataTableInputCell(ref reference);

            // Registration is gated on this reference's own context flag, while the formula owner
            // is taken from the context of the possibly replaced reference.
            if (addDynamicReferences && CalculationContext.WillUseValueInCalculations)
            {
                var formulaOwner = CalculationContext.GetFormulaOwner(ref reference.CalculationContext);
                if (formulaOwner != null)
                {
                    // Dynamic references are applicable for array formulas now that
                    // we will be incrementally evaluating nested array references since it can potentially
                    // pull down additional values for nested array functions like Subtotal.
                    var formula = formulaOwner.Formula as SingleTargetFormula;
                    // A SingleTargetFormula is registered through the overload that takes the calc
                    // engine; any other formula uses the interface method without it.
                    if (formula != null && workbook != null)
                        formula.AddDynamicReference(reference, workbook.CalcEngine);
                    else if (formulaOwner.Formula != null)
                        formulaOwner.Formula.AddDynamicReference(reference);
                }
            }

            // A null internal value becomes ExcelCalcValue.Empty, and no context is stamped on it
            // in that case.
            var calcValue = reference.ValueInternal;

            if (calcValue != null)
                calcValue.CalculationContext = reference.CalculationContext;
            else
                calcValue = ExcelCalcValue.Empty;

            return calcValue;
        }

        /// <summary>
        /// Base behaviour performs no array splitting and reports no error; subclasses override
        /// this to pick the part of an array that applies.
        /// </summary>
        protected virtual RefBase ResolveReferenceForArrayFormula(CellCalcReference formulaOwner, out ExcelCalcErrorValue errorValue)
        {
            errorValue = null;
            return this;
        }

        /// <summary>
        /// The formula is removed from the workbook before its target is cleared, and the stored
        /// formula is cleared last.
        /// </summary>
        void RemoveFormula(bool isShiftingCells = false)
        {
            var oldFormula = Formula;
            if (oldFormula == null)
                return;

            var workbook = this.Workbook;
            if (workbook != null)
                workbook.RemoveFormula(oldFormula);

            oldFormula.SetTargetReference(null, workbook, isShiftingCells);

            SetFormula(null);
        }

        /// <summary>
        /// Storage hook with no storage in the base class, so Formula stays null unless a subclass
        /// overrides both members.
        /// </summary>
        protected virtual void SetFormula(SingleTargetFormula formula)
        {
        }

        /// <summary>
        /// Likewise a no-op in the base class: setting Value has no effect unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual void SetValue(ExcelCalcValue value)
        {
        }

        void SetFlag(InternalFlags flag, bool value)
        {
            if (value)
                _flags |= flag;
            else
                _flags &= ~flag;
        }

        /// <summary>
        /// Stored as a byte; values 0 to 3 belong to NodeState and bits 2 to 7 are independent
        /// booleans.
        /// </summary>
        [Flags]
        private enum InternalFlags : byte
        {
            //May contain the values from NodeState only
            NodeStateMask = 3,
            HasNewFormulaToBeCalculated = 1 << 2,
            IsDirty = 1 << 3,
            IsInCalcNetwork = 1 << 4,
            IsInCircularity = 1 << 5,
            IsInNamedReferenceOnlyCircularity = 1 << 6,
            IgnoreNextCalculatedValue = 1 << 7
        }

        // Wrapper class for IExcelCalcReference.
        // All calls are delegated to the underlying reference instance; setting the value
        // through the wrapper has no effect.
        private sealed class DynamicReference : RefBase
        {
            readonly RefBase _baseReference;

            public DynamicReference(RefBase baseReference)
            {
                _baseReference = baseReference;
                // CalculationContext is a struct, so this copies the base's context as it is now;
                // later changes to the base's context are not seen by the wrapper.
                this.CalculationContext = _baseReference.CalculationContext;
            }

            public override SingleTargetFormula Formula
            {
                get { return _baseReference.Formula; }
            }

            public override bool CanOwnFormula
            {
                get
                {
                    return _baseReference.CanOwnFormula;
                }
            }

            public override short ColumnIndex
            {
                get { return _baseReference.ColumnIndex; }
            }

            public override bool ContainsReference(IExcelCalcReference inReference)
            {
                return _baseReference.ContainsReference(inReference);
            }

            public override object Context
            {
                get { return _baseReference.Context; }
            }

            public override string ElementName
            {
                get { return _baseReference.ElementName; }
            }

            protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
            {
                return _baseReference.EqualsReferenceHelper(resolvedReference);
            }

            public override int GetHashCode()
            {
                return _baseReference.GetHashCode();
            }

            public override WorksheetRegion GetLastRegionGroup()
            {
                return _baseReference.GetLastRegionGroup();
            }

            public override IList<WorksheetRegion> GetRegionGroup()
            {
                return _baseReference.GetRegionGroup();
            }

            public override bool IsEnumerable
            {
                get { return _baseReference.IsEnumerable; }
            }

            public override bool IsNamedReference
            {
                get { return _baseReference.IsNamedReference; }
            }

            public override bool IsSubsetReference(IExcelCalcReference inReference)
            {
                return _baseReference.IsSubsetReference(inReference);
            }

            public override IExcelCalcReferenceCollectionEx References
            {
                get { return _baseReference.References; }
            }

            /// <summary>
            /// Yields the wrapped reference so that code resolving references works with the
            /// underlying object rather than the wrapper.
            /// </summary>
            public override RefBase ResolvedReference
            {
                get
                {
                    // Since this is the DynamicReference we don't want to return it from the call, 
                    // return the baseReference instead.
                    return _baseReference;
                }
            }

            /// <summary>
            /// Forwarded as-is, so the early exits return the base reference rather than the
            /// wrapper.
            /// </summary>
            public override RefBase ResolveReference(ref CalculationContext context, bool splitArraysForValueParameters, out ExcelCalcErrorValue errorValue)
            {
                return _baseReference.ResolveReference(ref context, splitArraysForValueParameters, out errorValue);
            }

            protected override RefBase ResolveReferenceForArrayFormula(CellCalcReference formulaOwner, out ExcelCalcErrorValue errorValue)
            {
                return _baseReference.ResolveReferenceForArrayFormula(formulaOwner, out errorValue);
            }

            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
            public sealed override WorksheetRow Row
            {
                get { return _baseReference.Row; }
            }

            public sealed override int RowIndex
            {
                get { return _baseReference.RowIndex; }
            }

            protected override void SetFormula(SingleTargetFormula formula)
            {
                _baseReference.SetFormula(formula);
            }

            /// <summary>
            /// Already dynamic, so no new wrapper is created.
            /// </summary>
            public override RefBase ToDynamic()
            {
                return this;
            }

            public override ExcelCalcValue Value
            {
                // Reads through the base with dynamic-reference registration enabled; the base's
                // own CalculationContext, not the wrapper's copy, decides whether registration
                // happens.
                get { return _baseReference.GetValue(true); }
                // Writes through the wrapper are discarded so that a dynamic reference cannot
                // change the underlying value.
                set { /* no-op */ }
            }

            protected override ExcelCalcValue ValueInternal
            {
                get { return _baseReference.ValueInternal; }
            }

            public override WorksheetReference WorksheetReference
            {
                get
                {
                    return _baseReference.WorksheetReference;
                }
            }

            public override Workbook Workbook
            {
                get
                {
                    return _baseReference.Workbook;
                }
            }
        }
    }
}
