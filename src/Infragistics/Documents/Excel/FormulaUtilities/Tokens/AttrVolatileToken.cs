/*
 * Marks a formula as volatile: its Volatile property is fixed at true, its attribute type is
 * Volatile, and visitors reach it through VisitAttrVolatileToken. It carries no data of its own,
 * so every instance behaves the same.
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
	/// <summary>
	/// Attribute token which tells the evaluation engine that this cell should be re-evaluated upon
	/// recalculation of the workbook always.
	/// </summary>
	internal class AttrVolatileToken : AttrTokenBase
	{
		#region Constructor

		public AttrVolatileToken()
			: base()
		{
		}

		#endregion //Constructor
		
		#region Methods

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAttrVolatileToken( this ); }
		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrVolatileToken( this ); }
		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrVolatileToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region IsVolatile

		/// <summary>
		/// Volitile is true
		/// </summary>
		public override bool Volatile
		{
			get { return true; }
		}
		#endregion //IsVolatile
		#region Type
		public override AttrTokenBase.AttrType Type
		{
			// AttrSpaceVolitileToken also returns true from Volatile, but it reports SpaceVolatile
			// as its type instead of this value.
			get { return AttrTokenBase.AttrType.Volatile; }
		}
		#endregion //Type

		#endregion //Delegated

		#endregion //Methods
	}
}
