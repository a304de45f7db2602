/*
 * Formula token that marks a cell inside a data table, holding the source cell address and built
 * with the control token class. Equivalence needs both the base check to pass and the same
 * worksheet and address. For display it resolves the address against the worksheet and shows the
 * owning data table's formula, or a placeholder text when that cannot be resolved.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class TblToken : SpecialFormulaToken
    {
        private CellAddress cellAddress;

        public TblToken() : base(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Control)
        {
        }

        /// <summary>
        /// Note the argument order: the column comes first here but the row comes first in the
        /// CellAddress constructor, and both flags passed are false.
        /// </summary>
        public TblToken(short firstColumn, int firstRow) : this(new CellAddress(firstRow, false, firstColumn, false))
        {
        }

        public TblToken(CellAddress cellAddress) : this()
        {
            this.cellAddress = cellAddress;
        }

        public CellAddress CellAddress
        {
            get { return cellAddress; }
            set { cellAddress = value; }
        }

        /// <summary>
        /// Reported as a cell reference although its token class is control.
        /// </summary>
        public override bool IsCellReference
        {
            get { return true; }
        }

        public override Token Token
        {
            get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.Token.Tbl; }
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitTblToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitTblToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitTblToken(this, argument);
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            // The cast to TblToken below is reached only after this base check passes; the cast
            // throws for a token of another type.
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Compares sheets by reference, so the same address on two different worksheets is not
            // equivalent.
            if (!object.ReferenceEquals(sourceContext.Worksheet, comparisonContext.Worksheet))
                return false;

            TblToken other = (TblToken)comparisonToken;
            return cellAddress.Equals(other.cellAddress);
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // Turns the stored address into an absolute worksheet address for this context before
            // the lookup.
            WorksheetCellAddress address = cellAddress.ToAbsoluteAddress(context, false, true);
            // Only a context with a worksheet and a valid resolved address can reach the data
            // table; otherwise the placeholder below is returned.
            if (context.Worksheet != null && address.IsValid)
            {
                WorksheetRow row = context.Worksheet.Rows[address.RowIndex];
                WorksheetDataTable dataTable = row.GetCellAssociatedDataTableInternal(address.ColumnIndex);
                return dataTable.GetDisplayFormula();
            }

            // For example, with no worksheet in the context the result is the placeholder text
            // followed by the address formatted for the context and a closing angle bracket.
            return "<Data Table Interior, Source: " + cellAddress.ToString(context, false) + ">";
        }
    }
}
