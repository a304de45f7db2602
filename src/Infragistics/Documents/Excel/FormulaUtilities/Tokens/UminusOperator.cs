/*
 * Unary minus (negation) operator token, offered as two shared instances of value class and array
 * class. It is right-associative with precedence 3, the same as unary plus, and renders as a minus
 * sign. Its token class setter ignores assignments.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class UminusOperator : UnaryOperatorToken
    {
        /// <summary>
        /// Callers choose between these two shared objects by the token class they need instead of
        /// creating new tokens.
        /// </summary>
        public static readonly UminusOperator Instance = new UminusOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        public static readonly UminusOperator InstanceArrayClass = new UminusOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Array);

        private UminusOperator(TokenClass tokenClass) : base(tokenClass)
        {
        }

        public override bool IsRightAssociative
        {
            // Right-associative, so repeated prefixes such as --A1 apply from the right.
            get { return true; }
        }

        public override int Precedence
        {
            // Same precedence as UplusOperator, so the two bind alike when mixed.
            get { return 3; }
        }

        public override Token Token
        {
            get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.Token.Uminus; }
        }

        public override TokenClass TokenClass
        {
            // Ignoring assignments keeps the shared instance's class fixed for every formula that
            // uses it.
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // Shares its text with SubOperator, so the text alone does not show whether the minus
            // is unary or binary.
            return "-";
        }
    }
}
