/*
 * Marks a cell whose formula is defined elsewhere and holds the address of the source cell of the
 * shared or array formula that covers it. The token counts as a cell reference and belongs to the
 * Control class. It is equivalent to another such token only when both contexts are on the same
 * worksheet and both addresses are equal. Its text form is a descriptive placeholder rather than
 * formula syntax.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// A token that references the shared formula parent in a cell.
    /// </summary>
    internal class ExpToken : SpecialFormulaToken
    {
        #region Member Variables

        private CellAddress cellAddress;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// The address stays at its default until CellAddress is assigned.
        /// </summary>
        public ExpToken()
            : base(TokenClass.Control)
        {
        }

        /// <summary>
        /// Column comes first in this signature but row comes first in CellAddress's constructor;
        /// for column 2 and row 10, the address is built as CellAddress(10, false, 2, false).
        /// </summary>
        public ExpToken(short firstColumn, int firstRow)
            : this(new CellAddress(firstRow, false, firstColumn, false))
        {
        }

        public ExpToken(CellAddress cellAddress)
            : this()
        {
            this.cellAddress = cellAddress;
        }

        #endregion //Constructor

        #region Accept Methods

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitExpToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitExpToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitExpToken(this, argument);
        }

        #endregion //Accept Methods

        #region Base Overrides

        public override bool IsCellReference
        {
            get { return true; }
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (false == base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // References to other sheets cannot be equivalent
            if (sourceContext.Worksheet != comparisonContext.Worksheet)
                return false;

            ExpToken other = (ExpToken)comparisonToken;

            // Reached only when both contexts share a worksheet, so equal addresses here mean the
            // same source cell.
            return this.cellAddress.Equals(other.cellAddress);
        }

        #region Token

        public override Token Token
        {
            get { return Token.Exp; }
        }

        #endregion //Token

        #region ToString

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // Produces a readable placeholder, not text that parses back as a formula; the address
            // is rendered by CellAddress.ToString with false as its second argument.
            return "<Array Interior Or Shared Formula, Source: " + cellAddress.ToString(context, false) + ">";
        }

        #endregion //ToString

        #endregion //Base Overrides

        #region Properties

        #region CellAddress

        public CellAddress CellAddress
        {
            get { return this.cellAddress; }
            set { this.cellAddress = value; }
        }

        #endregion //CellAddress

        #endregion //Properties
    }
}
