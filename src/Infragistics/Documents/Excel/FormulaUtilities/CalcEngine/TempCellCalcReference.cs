/*
 * Holds a formula evaluated outside the workbook's calculation network, posing as a cell reference
 * at a fixed sheet and address. It reports no predecessors, never contains, intersects or is a
 * subset of another reference, and equals only itself. SetFormula stores the formula, SetValue
 * writes each evaluated result into that formula's CalculatedValue, and ValueInternal reads it
 * back from there. Hash codes come from a per-thread counter rather than from the address.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    #region TempCellCalcReference Class

    internal class TempCellCalcReference : RefBase
    {
        private SingleTargetFormula _formula;
        /// <summary>
        /// Fixed at construction from the thread-static counter, e.g. the first instance created on
        /// a thread gets 0 and the next gets 1.
        /// </summary>
        private int _hashCode;

        /// <summary>
        /// Each thread has its own counter starting at 0, so instances built on different threads
        /// can share a hash code; equality still depends on reference identity.
        /// </summary>
        [ThreadStatic]
        static int _NextHashCode;

        private Sheet _sheet;
        private Worksheet _worksheet;
        private WorksheetCellAddress _cellAddress;

        public TempCellCalcReference(bool requiresScalar, Sheet sheet, WorksheetCellAddress cellAddress)
        {
            _sheet = sheet;
            // Stays null for any sheet whose type is not Worksheet, and Worksheet then returns
            // null.
            this._worksheet = sheet.Type == SheetType.Worksheet ? (Worksheet)sheet : null;
            _cellAddress = cellAddress;
            this._hashCode = _NextHashCode++;
            this.RequiresScalar = requiresScalar;
        }

        public sealed override bool CanOwnFormula
        {
            get { return true; }
        }

        public sealed override short ColumnIndex
        {
            get { return _cellAddress.ColumnIndex; }
        }

        public override bool ContainsReference(IExcelCalcReference inReference)
        {
            return false;
        }
        
        public sealed override object Context
        {
            get { return this; }
        }

        public sealed override string ElementName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Two temporary references at the same address are still unequal unless they are the same
        /// object.
        /// </summary>
        protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
        {
            TempCellCalcReference reference = resolvedReference as TempCellCalcReference;
            if (reference == null)
                return false;

            return this == reference;
        }
        
        public sealed override SingleTargetFormula Formula
        {
            get { return _formula; }
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }

        public sealed override IList<WorksheetRegion> GetRegionGroup()
        {
            return null;
        }

        public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
        {
            return false;
        }

        public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
        {
            return false;
        }

        public override IExcelCalcReferenceCollectionEx Predecessors
        {
            get { return EmptyReferencesCollection.Instance; }
        }

        public sealed override WorksheetRow Row
        {
            // A negative row index gives null; otherwise the row is looked up through the
            // worksheet's Rows collection.
            get { return this._cellAddress.RowIndex < 0 ? null : this._worksheet.Rows[this._cellAddress.RowIndex]; }
        }

        protected sealed override void SetFormula(SingleTargetFormula formula)
        {
            _formula = formula;
        }

        protected override bool ShouldAddFormulaToCalcNetwork
        {
            get { return false; }
        }

        protected sealed override void SetValue(ExcelCalcValue value)
        {
            // With no formula set there is nowhere to store the result, so the value is dropped.
            if (_formula == null)
                return;

            object resolvedValue = value.GetResolvedValue();

            if (Utilities.IsNullResolved(resolvedValue))
            {
                // A null-resolved result is stored as numeric zero.
                resolvedValue = (double)0;
            }
            else if (resolvedValue is HyperlinkResult && (value.Value is HyperlinkResult) == false)
            {
                // If resolvedValue is blank, BaseContext.GetHyperlinkResult may resolve it back to the HyperlinkResult and actually set the actual cell value from the HyperlinkResult.
                resolvedValue = resolvedValue.ToString();
            }

            _formula.CalculatedValue = new ExcelCalcValue(resolvedValue);
        }

        protected sealed override ExcelCalcValue ValueInternal
        {
            // Reads Formula without a null check, so SetFormula must have been called before the
            // value is read.
            get { return this.Formula.CalculatedValue; }
        }

        public sealed override Workbook Workbook
        {
            get { return _sheet.Workbook; }
        }

        public override Worksheet Worksheet
        {
            get { return _worksheet; }
        }

        internal bool HasArrayFormula
        {
            get
            {
                // Without a formula this reports no array formula.
                return _formula == null ? false : _formula.IsArrayInteriorFormula;
            }
        }

        public bool IsHidden
        {
            get { return false; }
        }

        public bool RequiresScalar
        {
            get;
            private set;
        }

        public sealed override int RowIndex
        {
            get { return _cellAddress.RowIndex; }
        }

        public override Sheet Sheet
        {
            get { return _sheet; }
        }
    }

    #endregion
}
