/*
 * Union operator token combining references, available as a single shared instance of reference
 * class. It is marked as a reference operator with precedence 2, and its text comes from the
 * formula parser, resolved from the culture's decimal separator.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class UnionOperator : BinaryOperatorToken
    {
        /// <summary>
        /// Only one instance exists, because union works only on references and needs no value or
        /// array variant.
        /// </summary>
        public static readonly UnionOperator Instance = new UnionOperator();

        private UnionOperator() : base(Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference)
        {
        }

        public override bool IsReferenceOperator
        {
            get { return true; }
        }

        public override int Precedence
        {
            get { return 2; }
        }

        public override Token Token
        {
            get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.Token.Union; }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // The operator character depends on the culture's decimal separator, so the same
            // formula can render with a different union character in another culture.
            char unionOperator = FormulaParser.GetUnionOperatorResolved(context.Culture.NumberFormat.NumberDecimalSeparator);
            return unionOperator.ToString();
        }
    }
}
