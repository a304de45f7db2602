/*
 * Unary plus operator token, offered as two shared instances of value class and array class. Like
 * unary minus it is right-associative with precedence 3, renders as a plus sign, and ignores any
 * attempt to change its token class.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class UplusOperator : UnaryOperatorToken
    {
        /// <summary>
        /// Callers choose between these two shared instances by the token class required.
        /// </summary>
        public static readonly UplusOperator Instance = new UplusOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        public static readonly UplusOperator InstanceArrayClass = new UplusOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Array);

        private UplusOperator(TokenClass tokenClass) : base(tokenClass)
        {
        }

        public override bool IsRightAssociative
        {
            // Right-associative, so stacked prefix signs apply from the right.
            get { return true; }
        }

        public override int Precedence
        {
            // Same precedence as UminusOperator, so mixed unary signs bind equally.
            get { return 3; }
        }

        public override Token Token
        {
            get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.Token.Uplus; }
        }

        public override TokenClass TokenClass
        {
            // Assignments are dropped so the shared instance keeps its class.
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "+";
        }
    }
}
