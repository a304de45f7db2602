/*
 * Binary subtraction operator token, offered as two shared instances that differ only in token
 * class (value or array). Its text is a minus sign, and the token class cannot be changed after
 * construction.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class SubOperator : BinaryOperatorToken
    {
        /// <summary>
        /// Shared singletons: callers pick Instance or InstanceArrayClass instead of creating or
        /// retyping a token.
        /// </summary>
        public static readonly SubOperator Instance = new SubOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        public static readonly SubOperator InstanceArrayClass = new SubOperator(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Array);

        private SubOperator(TokenClass tokenClass) : base(tokenClass)
        {
        }

        public override int Precedence
        {
            // Relative to the other operators here, union is 2, unary plus and minus are 3, and
            // subtraction is 6.
            get { return 6; }
        }

        public override Token Token
        {
            get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.Token.Sub; }
        }

        public override TokenClass TokenClass
        {
            // Assignments are discarded, so a shared instance keeps the class it was built with.
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "-";
        }
    }
}
