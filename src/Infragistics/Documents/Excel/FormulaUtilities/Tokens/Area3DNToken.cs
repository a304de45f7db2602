/*
 * Represents a 3D area reference, paired with a WorksheetReference, whose relative parts are
 * offsets from the owning cell. Evaluation resolves the range against the owning cell and asks the
 * worksheet reference for a calc reference. Text output prefixes the base area text with the
 * worksheet reference name, and the Accept overloads dispatch to VisitArea3DNToken.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class Area3DNToken : AreaNToken
    {
        /// <summary>
        /// Replaceable through the WorksheetReference property; used by evaluation, by text output
        /// and when building the error token.
        /// </summary>
        private WorksheetReference worksheetReference;

        #region Constructor

        public Area3DNToken(WorksheetReference worksheetReference, CellAddressRange range)
            : base(range)
        {
            this.worksheetReference = worksheetReference;
        }

        public Area3DNToken(WorksheetReference worksheetReference, CellAddressRange range, TokenClass tokenClass)
            : base(range, tokenClass)
        {
            this.worksheetReference = worksheetReference;
        }
        #endregion //Constructor

        #region Base Class Overrides

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitArea3DNToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitArea3DNToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitArea3DNToken(this, argument);
        }

        /// <summary>
        /// True makes ToAbsoluteAddress treat relative row and column parts as offsets from the
        /// owning cell rather than fixed addresses.
        /// </summary>
        public override bool AreRelativeAddressesOffsets
        {
            get { return true; }
        }

        /// <summary>
        /// Keeps the same worksheet reference, range and token class, so the error token can take
        /// this token's place in the list.
        /// </summary>
        public override CellReferenceToken CreateEquivalentRefErrorToken()
        {
            return new AreaErr3DToken(this.worksheetReference, this.CellAddressRange, this.TokenClass);
        }

        public override object GetCalcValue(FormulaContext context)
        {
            WorksheetCellAddress cellAddress = context.OwningCellAddress;
            // Without a valid owning cell the offsets cannot be resolved, so no value is produced.
            if (!cellAddress.IsValid)
                return null;

            CellAddressRange range = this.CellAddressRange;
            WorksheetRegionAddress absRegion = range.ToAbsoluteAddress(context, this.AreRelativeAddressesOffsets, true);

            // A resolved region that is not valid evaluates to the reference error instead of a
            // calc reference.
            if (!absRegion.IsValid)
                return Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.ExcelReferenceError.Instance;

            return this.worksheetReference.GetCalcReference(absRegion);
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            string name = this.worksheetReference.GetReferenceName(getFormulaStringInfo, false);
            // A worksheet reference that renders as #REF! is written alone, without the area text
            // after it.
            if (name == "#REF!")
                return name;

            return name + base.ToString(context, getFormulaStringInfo);
        }

        public override WorksheetReference WorksheetReference
        {
            get { return this.worksheetReference; }
            set { this.worksheetReference = value;}
        }
        #endregion //Base Class Overrides
    }
}
