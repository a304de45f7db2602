using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// The intersection operator, a space between two references (MS-XLS PtgIsect, 0x0F). Like the union it only
    /// exists in the reference class, so there is one instance.
    /// </summary>
    internal class IsectOperator : BinaryOperatorToken
    {
        public static readonly IsectOperator Instance = new IsectOperator();

        private IsectOperator() : base(TokenClass.Reference)
        {
        }

        public override bool IsReferenceOperator
        {
            get { return true; }
        }

        /// <summary>
        /// Binds after the range operator and before the union.
        /// </summary>
        public override int Precedence
        {
            get { return 1; }
        }

        public override Token Token
        {
            get { return Token.Isect; }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return " ";
        }
    }
}
