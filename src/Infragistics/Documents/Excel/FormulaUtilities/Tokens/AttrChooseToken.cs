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
	/// the CHOOSE() function to improve performance.  It must be followed by the argumentCount byte that normally
	/// follows a function token (such as 0x22 0x03 CHOOSE()).  It stores the location of any tokens that should
	/// be skipped.  Tokens are skipped in the Choose function when the Choose function index is found and the
	/// subsequent condition causes the skip of a token.
	/// </summary>
	internal class AttrChooseToken : AttrTokenBase, ISelectorFunctionOptimizationToken
	{
		#region Private Members

		private ushort chooseFunctionIndex;
		private List<ushort> skipTokenIndexes;

		#endregion //Private Members

		#region Constructor

		public AttrChooseToken ( )
			: base( )
		{
		}

		#endregion //Constructor

		#region Properties

		#region ISelectorFunctionOptimizationToken Members

		/// <summary>
		/// The shared selector interface reads and writes the same field as ChooseFunctionIndex.
		/// </summary>
		ushort ISelectorFunctionOptimizationToken.SelectorFunctionTokenIndex
		{
			get { return this.ChooseFunctionIndex; }
			set { this.ChooseFunctionIndex = value; }
		}

		#endregion

		#region Delegated Properties
		#region ChooseFunctionIndex
		public ushort ChooseFunctionIndex
		{
			get { return this.chooseFunctionIndex; }
			set { this.chooseFunctionIndex = value; }
		}
		#endregion //ChooseFunctionIndex
		#region SkipTokenIndexes
		/// <summary>
		/// Created on first access, so callers never see null. An untouched token reports an empty
		/// list.
		/// </summary>
		public List<ushort> SkipTokenIndexes
		{
			get
			{
				if ( this.skipTokenIndexes == null )
				{
					this.skipTokenIndexes = new List<ushort>( );
				}

				return this.skipTokenIndexes;
			}
		}
		#endregion //SkipTokenIndexes
		#endregion //Delegated Properties

		#endregion //Properties

		#region Methods

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAttrChooseToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrChooseToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrChooseToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region Base class properties - Type

		public override AttrTokenBase.AttrType Type
		{
			get { return AttrTokenBase.AttrType.Choose; }
		}

		#endregion //Base class properties - Type

		#endregion //Delegated

		#endregion //Methods
	}
}
