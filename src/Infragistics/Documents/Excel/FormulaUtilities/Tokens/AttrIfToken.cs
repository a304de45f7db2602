#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// This AttrToken has a special meaning and must be carefully handled.  It serves as an indicator that
	/// the IF() function to improve performance.  It must be followed by the argumentCount byte that normally
	/// follows a function token (such as 0x22 0x03 IF()).  It stores the location of any tokens that should
	/// be skipped.  Tokens are skipped in the If function when the If function index is found and the
	/// subsequent condition causes the skip of a token.
	/// </summary>
	internal class AttrIfToken : AttrTokenBase, ISelectorFunctionOptimizationToken
	{
		#region Constants

		/// <summary>
		/// The number of bytes that this token consumes.
		/// </summary>
		public const byte Size = 4;

		#endregion //Constants

		#region Private Members

		private ushort ifFunctionIndex;
		private List<ushort> skipTokenIndexes;

		#endregion //Private Members

		#region Constructor

		public AttrIfToken() : base()
		{
		}

		#endregion //Constructor

		#region Properties

		#region ISelectorFunctionOptimizationToken Members

		/// <summary>
		/// The shared selector interface reads and writes the same field as IfFunctionIndex.
		/// </summary>
		ushort ISelectorFunctionOptimizationToken.SelectorFunctionTokenIndex
		{
			get { return this.IfFunctionIndex; }
			set { this.IfFunctionIndex = value; }
		}

		#endregion

		#region Delegated Properties
		#region HasFalseCondition

        public bool HasFalseCondition
        {
			// One skip index means only the true branch is recorded. Two or more means a false
			// branch exists too. Reading this also creates the list.
			get { return this.SkipTokenIndexes.Count > 1; }
        }
		#endregion // HasFalseCondition


		#region IfFunctionIndex
		public ushort IfFunctionIndex
		{
			get { return this.ifFunctionIndex; }
			set { this.ifFunctionIndex = value; }
		}
		#endregion //IfFunctionIndex
		#region SkipTokenIndexes
		/// <summary>
		/// Created on first access, so callers never see null. A fresh token reports an empty list.
		/// </summary>
		public List<ushort> SkipTokenIndexes
		{
			get
			{
				if (this.skipTokenIndexes == null)
					this.skipTokenIndexes = new List<ushort>();

				return this.skipTokenIndexes;
			}
		}
		#endregion //SkipTokenIndexes
		#endregion //Delegated Properties

		#endregion //Properties

		#region Methods
        
		#region Delegated

		#region Accept

		#region Base class override - Accept

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAttrIfToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrIfToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrIfToken( this, argument ); }

		#endregion //Base class override - Accept

		#endregion //Accept

		#region Base class properties - Type

		public override AttrTokenBase.AttrType Type
		{
			get { return AttrTokenBase.AttrType.If; }
		}

		#endregion //Base class properties - Type

        #endregion //Delegated
        #endregion //Methods
    }
}
