/*
 * Models the & operator that joins two operands as text. The constructor is private, so the two
 * shared instances, one for the value class and one for the array class, are the only way to
 * obtain it. It prints as "&" and ignores any attempt to change its token class.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// The '&amp;' (concatenation) operator token.
    /// </summary>
    internal class ConcatOperator : BinaryOperatorToken
    {
        #region Member Variables

        public static readonly ConcatOperator Instance = new ConcatOperator(TokenClass.Value);
        public static readonly ConcatOperator InstanceArrayClass = new ConcatOperator(TokenClass.Array);

        #endregion //Member Variables

        private ConcatOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #region Base Overrides

        #region Precedence

        public override int Precedence
        {
            // Compared against other operators' precedences; concatenation's 7 sits between
            // division's 5 and equality's 8.
            get { return 7; }
        }

        #endregion //Precedence

        #region Token

        public override Token Token
        {
            get { return Token.Concat; }
        }

        #region TokenClass

        public override TokenClass TokenClass
        {
            // Ignored because both instances are shared: letting one formula reassign the class
            // would change it for every formula using that instance. A different class is obtained
            // by picking the other instance instead.
            set
            {
                // Do nothing.
            }
        }

        #endregion //TokenClass

        #endregion //Token

        #region ToString

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "&";
        }

        #endregion //ToString

        #endregion //Base Overrides
    }
}
