using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// The range operator, a colon between two references giving the smallest area that holds both (MS-XLS
    /// PtgRange, 0x11). Like the union it only exists in the reference class, so there is one instance.
    /// </summary>
    internal class RangeOperator : BinaryOperatorToken
    {
        public static readonly RangeOperator Instance = new RangeOperator();

        private RangeOperator() : base(TokenClass.Reference)
        {
        }

        public override bool IsReferenceOperator
        {
            get { return true; }
        }

        /// <summary>
        /// Binds first of all operators.
        /// </summary>
        public override int Precedence
        {
            get { return 0; }
        }

        public override Token Token
        {
            get { return Token.Range; }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return ":";
        }
    }
}
