/*
 * Models the / operator. Because the constructor is private, formulas use one of two shared
 * instances, chosen by whether the value or the array class is wanted. The token prints as "/" and
 * keeps its class fixed.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// The '/' (division) operator token.
    /// </summary>
    internal class DivOperator : BinaryOperatorToken
    {
        #region Member Variables

        public static readonly DivOperator Instance = new DivOperator(TokenClass.Value);
        public static readonly DivOperator InstanceArrayClass = new DivOperator(TokenClass.Array);

        #endregion //Member Variables

        private DivOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #region Base Overrides

        #region Precedence

        public override int Precedence
        {
            // Division's 5 is the lowest of the precedence values returned by the operators here,
            // below concatenation's 7 and equality's 8.
            get { return 5; }
        }

        #endregion //Precedence

        #region Token

        public override Token Token
        {
            get { return Token.Div; }
        }

        #region TokenClass

        public override TokenClass TokenClass
        {
            // Setting the class would alter a singleton seen by every formula, so the value is
            // dropped; switch to InstanceArrayClass or Instance to get the other class.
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
            return "/";
        }

        #endregion //ToString

        #endregion //Base Overrides
    }
}
