/*
 * Walks a formula's token tree and rewrites calls to add-in functions, returning each token it
 * visits. When a function token carries the add-in placeholder and its name argument is a named
 * token, the function is looked up by that name and a normal named reference is rebound into the
 * workbook's add-in functions reference. All other tokens pass through untouched. Callers obtain
 * the single per-thread instance through Initialize, which sets the context that the rebinding
 * reads.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities
{
    using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
    using System;

    internal class AddInFunctionResolver : FormulaTokenEvaluator<FormulaToken>
    {
        /// <summary>
        /// Thread-static, so each thread reuses its own resolver and concurrent resolutions never
        /// share a Context.
        /// </summary>
        [ThreadStatic]
        private static AddInFunctionResolver _instance;

        private AddInFunctionResolver()
        {
        }

        protected override FormulaToken EvaluateBinaryOperatorToken(BinaryOperatorToken token, FormulaToken firstOperand, FormulaToken secondOperand)
        {
            return token;
        }

        protected override FormulaToken EvaluateFunctionToken(IFunctionToken token, FormulaToken functionName, FormulaToken[] arguments)
        {
            // Only placeholder add-in calls are rewritten; functions that are already known keep
            // their Function and their name token.
            if (token.Function == Function.AddInFunction)
            {
                NameToken token2 = functionName as NameToken;
                if ((token2 != null) && (token2.Name != null))
                {
                    token.Function = Function.GetFunction(token2.Name);
                    NamedReferenceBase namedReference = token2.NamedReference;
                    // Only normal names are moved into the add-in functions reference; other name
                    // types keep their existing binding.
                    if (namedReference.Type == NameType.Normal)
                    {
                        token2.NamedReference = base.Context.Workbook.AddInFunctionsWorkbookReference.GetNamedReference(namedReference.Name, namedReference.Scope, true);
                    }
                }
            }
            return token.FormulaToken;
        }

        protected override FormulaToken EvaluateOperandToken(OperandToken token)
        {
            return token;
        }

        protected override FormulaToken EvaluateParenToken(ParenToken token, FormulaToken contents)
        {
            return token;
        }

        protected override FormulaToken EvaluateUnaryOperatorToken(UnaryOperatorToken token, FormulaToken operand)
        {
            return token;
        }

        public static AddInFunctionResolver Initialize(FormulaContext context)
        {
            if (_instance == null)
            {
                _instance = new AddInFunctionResolver();
            }
            // Context is reassigned on every call, so whatever was left from the thread's previous
            // formula is replaced before evaluation.
            _instance.Context = context;
            return _instance;
        }
    }
}
