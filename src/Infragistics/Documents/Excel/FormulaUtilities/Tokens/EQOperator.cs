/*
 * Models the = comparison operator. It is available only through its two shared instances, which
 * differ only in token class (value or array). It prints as "=" and cannot have its class
 * reassigned.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// The '=' (equal to) operator token.
    /// </summary>
    internal class EQOperator : BinaryOperatorToken
    {
        #region Member Variables

        public static readonly EQOperator Instance = new EQOperator(TokenClass.Value);
        public static readonly EQOperator InstanceArrayClass = new EQOperator(TokenClass.Array);

        #endregion //Member Variables

        private EQOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #region Base Overrides

        #region Precedence

        public override int Precedence
        {
            // Equality returns 8, above both concatenation's 7 and division's 5.
            get { return 8; }
        }

        #endregion //Precedence

        #region Token

        public override Token Token
        {
            get { return Token.EQ; }
        }

        #region TokenClass

        public override TokenClass TokenClass
        {
            // A write here would reach every formula holding the shared instance, so it is
            // discarded; the other class comes from the other static instance.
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
            return "=";
        }

        #endregion //ToString

        #endregion //Base Overrides
    }
}
