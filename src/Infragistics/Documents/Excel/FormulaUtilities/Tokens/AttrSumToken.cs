/*
 * Stands for a SUM over one argument in token form. It presents itself as a function token through
 * IFunctionToken, so code working with function tokens sees SUM with one argument. Its string form
 * is only the SUM function's name.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class AttrSumToken : AttrTokenBase, IFunctionToken
    {
        #region Constructor

        public AttrSumToken( )
            : base( )
        {
            // Takes its token class from SUM's return class rather than from a constructor
            // argument.
            this.TokenClass = Function.SUM.ReturnClass;
        }

        #endregion //Constructor

        #region IFunctionToken Members

        byte IFunctionToken.ArgumentCount
        {
            // Fixed at one, with no field behind it.
            get { return 1; }
        }

        Function IFunctionToken.Function
        {
            get { return Function.SUM; }
            // Assignments are ignored, so Function always reads back as SUM.
            set { }
        }

        FormulaToken IFunctionToken.FormulaToken
        {
            get { return this; }
        }

        #endregion // IFunctionToken Members

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept( FormulaTokenVisitor visitor ) { visitor.VisitAttrSumToken( this ); }
		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrSumToken( this ); }
		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrSumToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

        #region ToString

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            // Returns just the name, with no parentheses or arguments.
            return Function.SUM.Name;
        }

        #endregion // ToString

        #region Type

        public override AttrTokenBase.AttrType Type
		{
			get { return AttrTokenBase.AttrType.Sum; }
		}
        
		#endregion // Type

		#endregion //Delegated
    }
}
