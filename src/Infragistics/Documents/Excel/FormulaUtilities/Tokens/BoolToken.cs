/*
 * Represents a TRUE or FALSE constant inside a parsed formula. It evaluates to the stored bool,
 * prints as the upper-cased word, and sends each visitor to its VisitBoolToken overload. Two
 * shared instances cover the common constants, while the public constructor and Value setter let a
 * token be built first and filled in afterwards.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Boolean literal token.
    /// </summary>
    internal class BoolToken : OperandToken
    {
        #region Member Variables

        /// <summary>
        /// Starts as false, so a token made with the parameterless constructor stands for FALSE
        /// until Value is assigned.
        /// </summary>
        private bool value;

        #endregion //Member Variables

        #region Static Members

        /// <summary>
        /// Ready-made tokens for the two literals, created once when the type is first used.
        /// </summary>
        public static readonly BoolToken FalseInstance = new BoolToken(false);
        public static readonly BoolToken TrueInstance = new BoolToken(true);

        #endregion //Static Members

        #region Constructor

        /// <summary>
        /// Every bool token is a Value-class operand.
        /// </summary>
        public BoolToken()
            : base(TokenClass.Value)
        {
        }

        private BoolToken(bool value)
            : this()
        {
            this.value = value;
        }

        #endregion //Constructor

        #region Accept Methods

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitBoolToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitBoolToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitBoolToken(this, argument);
        }

        #endregion //Accept Methods

        #region Base Overrides

        public override object GetCalcValue(FormulaContext context)
        {
            return this.value;
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (false == base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Only reached once the base comparison has returned true; the direct cast throws if
            // comparisonToken is some other token type.
            BoolToken other = (BoolToken)comparisonToken;

            return this.value == other.value;
        }

        #region Token

        public override Token Token
        {
            get { return Token.Bool; }
        }

        #endregion //Token

        #region ToString

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // bool.ToString gives "True" or "False", and upper-casing with the context culture
            // turns these into the formula text TRUE or FALSE.
            return this.value.ToString().ToUpper(context.Culture);
        }

        #endregion //ToString

        #endregion //Base Overrides

        #region Properties

        #region Value

        public bool Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        #endregion //Value

        #endregion //Properties
    }
}
