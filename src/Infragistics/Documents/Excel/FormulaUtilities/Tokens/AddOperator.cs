/*
 * Implements the binary + operator token as two shared instances, one of Value class and one of
 * Array class. Because the TokenClass setter discards assignments, TokenClassResolver switches
 * class by replacing the list entry with the other instance. The token prints as "+" with
 * precedence 6.
 */
using System;


using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities;



using Infragistics.Documents.Excel.Serialization;



namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class AddOperator : BinaryOperatorToken
    {
        #region Singleton Instance

        public static readonly AddOperator Instance = new AddOperator(TokenClass.Value);
        public static readonly AddOperator InstanceArrayClass = new AddOperator(TokenClass.Array);

        private AddOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #endregion Singleton Instance

        public override int Precedence
        {
            get
            {
                return 6;
            }
        }

        public override Token Token
        {
            get
            {
                return Token.Add;
            }
        }

        /// <summary>
        /// Empty setter: each instance's class is fixed by its constructor and cannot change
        /// afterwards.
        /// </summary>
        public override TokenClass TokenClass
        {
            set
            {
            }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "+";
        }
    }
}
