/*
 * Answers, for an operator or function token and an operand position, which token class that
 * operand should have. Reference operators want references, functions defer to their Function
 * definition for the given index, and every other token expects a plain value.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class ExpectedParameterClassVisitor : FormulaTokenVisitor<int, TokenClass>
    {
        public static readonly ExpectedParameterClassVisitor Instance = new ExpectedParameterClassVisitor();

        #region Methods

        public override TokenClass DefaultVisit(FormulaToken token, int index)
        {
            return TokenClass.Value;
        }

        public override void Reset()
        {
        }

        public override TokenClass VisitBinaryOperatorToken(BinaryOperatorToken token, int index)
        {
            // The index is not consulted: both operands of a reference operator expect Reference,
            // and both operands of any other binary operator expect Value.
            if (token.IsReferenceOperator)
                return TokenClass.Reference;
            return TokenClass.Value;
        }

        public override TokenClass VisitFunctionToken(IFunctionToken token, int index)
        {
            // The Function decides per argument position, so different arguments of one function
            // can expect different classes.
            return token.Function.GetExpectedParameterClass(index);
        }

        public override TokenClass VisitUnaryOperatorToken(UnaryOperatorToken token, int index)
        {
            return TokenClass.Value;
        }

        #endregion //Methods
    }
}
