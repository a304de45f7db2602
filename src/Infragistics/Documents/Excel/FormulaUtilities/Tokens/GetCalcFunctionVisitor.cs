/*
 * Looks up the calc-engine function that carries out a formula token, using the
 * UltraCalcFunctionFactory passed as the visit argument. Arithmetic, comparison, concatenation and
 * unary operators map to the factory's operator functions. The intersection, union and range
 * operators, along with every function token, are found by name. Parentheses and any other token
 * yield null. The shared Instance keeps no state, so Reset has nothing to clear.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class GetCalcFunctionVisitor : FormulaTokenVisitor<UltraCalcFunctionFactory, ExcelCalcFunction>
    {
        public static readonly GetCalcFunctionVisitor Instance = new GetCalcFunctionVisitor();

        #region Methods

        public override ExcelCalcFunction DefaultVisit(FormulaToken token, UltraCalcFunctionFactory functionFactory)
        {
            return null;
        }

        public override void Reset()
        {
        }

        #region VisitBinaryOperatorToken

        public override ExcelCalcFunction VisitBinaryOperatorToken(BinaryOperatorToken token, UltraCalcFunctionFactory functionFactory)
        {
            // Switches on the Token code because every binary operator arrives here as a
            // BinaryOperatorToken; codes not listed return null.
            switch (token.Token)
            {
                case Token.Add:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Add);

                case Token.Sub:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Subtract);

                case Token.Mul:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Multiply);

                case Token.Div:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Divide);

                case Token.Power:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Exponent);

                case Token.Concat:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Concatenate);

                case Token.LT:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.LessThan);

                case Token.LE:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.LessThanOrEqual);

                case Token.EQ:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Equal);

                case Token.GE:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.GreaterThanOrEqual);

                case Token.GT:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.GreaterThan);

                case Token.NE:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.NotEqual);

                // These three reference operators are fetched from the factory by name instead of
                // through GetOperator.
                case Token.Intersection:
                    return functionFactory["xlintersect"];

                case Token.Union:
                    return functionFactory["xlunion"];

                case Token.Range:
                    return functionFactory["xlrange"];

                default:
                    return null;
            }
        }

        #endregion //VisitBinaryOperatorToken

        #region VisitFunctionToken

        public override ExcelCalcFunction VisitFunctionToken(IFunctionToken token, UltraCalcFunctionFactory functionFactory)
        {
            Function function = token.Function;

            // The factory is indexed by this name, so it must match the key the factory uses.
            string name = function.Name;

            // Only for the function with ID 261, the first '.' is removed from the name before
            // lookup. The name is expected to contain one, because IndexOf returns -1 otherwise
            // and Substring(0, -1) throws.
            if (function.ID == 261)
            {
                int index = name.IndexOf('.');
                // Trace: for a name "AB.CD", index is 2, giving "AB" + "CD" = "ABCD".
                name = name.Substring(0, index) + name.Substring(index + 1);
            }


            // Every function token goes through the indexer, so what it returns for a name it does
            // not know becomes the result.
            return functionFactory[name];
        }

        #endregion //VisitFunctionToken

        #region VisitParenToken

        public override ExcelCalcFunction VisitParenToken(ParenToken token, UltraCalcFunctionFactory argument)
        {
            // Parentheses are a syntax element and do not need to map to a function.
            // The respective calc functions are already mapped through the operators.
            return null;
        }

        #endregion //VisitParenToken

        #region VisitUnaryOperatorToken

        public override ExcelCalcFunction VisitUnaryOperatorToken(UnaryOperatorToken token, UltraCalcFunctionFactory functionFactory)
        {
            // Only the unary plus, unary minus and percent codes map to operators; any other unary
            // code returns null.
            switch (token.Token)
            {
                case Token.UAdd:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.UnaryPlus);

                case Token.USub:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.UnaryMinus);

                case Token.Percent:
                    return functionFactory.GetOperator(UltraCalcOperatorFunction.Percent);

                default:
                    return null;
            }
        }

        #endregion //VisitUnaryOperatorToken

        #endregion //Methods
    }
}
