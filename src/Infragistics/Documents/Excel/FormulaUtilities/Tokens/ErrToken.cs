/*
 * Holds an ErrorValue constant within a parsed formula. When evaluated it becomes a calc-engine
 * error value, and it prints through ErrorValue's own ToString. An InvalidCellReference error is
 * treated as a reference operand rather than a value: the constructor sets that class, and the
 * TokenClass getter reports it as well, so the rule holds even if Value is assigned after
 * construction. Visitors reach it through their VisitErrToken overloads.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Error constant token.
    /// </summary>
    internal class ErrToken : OperandToken
    {
        #region Member Variables

        private ErrorValue value;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Leaves value at its default and the class at Value; the Value setter can fill in the
        /// error afterwards.
        /// </summary>
        public ErrToken()
            : base(TokenClass.Value)
        {
        }

        public ErrToken(ErrorValue value)
            : this()
        {
            this.value = value;


            // An invalid reference behaves like a reference operand, so it is given the Reference
            // class from the start.
            if (this.value == ErrorValue.InvalidCellReference)
            {
                TokenClass = TokenClass.Reference;
            }
        }

        #endregion //Constructor

        #region Accept Methods

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitErrToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitErrToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitErrToken(this, argument);
        }

        #endregion //Accept Methods

        #region Base override

        public override object GetCalcValue(FormulaContext context)
        {
            // A circularity error evaluates to the number 0 rather than to an error value; every
            // other error is converted by ToCalcErrorValue.
            if (this.value == ErrorValue.Circularity)
                return 0;

            return value.ToCalcErrorValue();
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (false == base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Only reached once the base comparison has succeeded; the direct cast throws if
            // comparisonToken is not an ErrToken.
            ErrToken other = (ErrToken)comparisonToken;

            return this.value == other.value;
        }

        #region Token

        public override Token Token
        {
            get { return Token.Err; }
        }

        #region TokenClass

        public override TokenClass TokenClass
        {
            get
            {
                // Checked on every read, so assigning InvalidCellReference through Value after
                // construction still reports the Reference class without changing the stored one.
                if (this.Value == ErrorValue.InvalidCellReference)
                    return TokenClass.Reference;

                return base.TokenClass;
            }
        }

        #endregion //TokenClass

        #endregion //Token

        #region ToString

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return value.ToString();
        }

        #endregion //ToString

        #endregion //Base override

        #region Properties

        #region Value

        public ErrorValue Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion //Value

        #endregion //Properties
    }
}
