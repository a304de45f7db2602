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
	/// This AttrToken has a special meaning and must be carefully handled. 
	/// This token is part of a choose/if function that is prefixed such that the
	/// optimization can skip parts of the formula when unnecessary.
	/// </summary>
	internal class AttrSkipToken : AttrTokenBase
	{
		#region Constants

		/// <summary>
		/// The number of bytes that this token consumes.
		/// </summary>
		/// <remarks>
		/// The AttrSkipToken consumes 4 logical bytes, 2 for the token id, and 1 for the number of bytes
		/// remaining to skip, and 1 for the next goto index.
		/// </remarks>
		public const byte Size = 4;

		#endregion //Constants

		#region Private Members

		/// <summary>
		/// Plain field with no validation; it is whatever index the creator assigned.
		/// </summary>
		private ushort owningSelectorFunctionIndex;

		#endregion //Private Members

		#region Constructor

		public AttrSkipToken() : base()
		{
		}

		#endregion //Constructor
		
		#region Methods

		#region Delegated

		#region Accept

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAttrSkipToken( this ); }
		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrSkipToken( this ); }
		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrSkipToken( this, argument ); }

		#endregion //Accept

		#region Base class properties - Type
		public override AttrTokenBase.AttrType Type
		{
			get { return AttrTokenBase.AttrType.Skip; }
		}
		#endregion //Base class properties - Type
		#region OwningSelectorFunctionIndex
		/// <summary>
		/// Gets or sets the index of the function token that owns this AttrSkipToken token instance.
		/// </summary>
		public ushort OwningSelectorFunctionIndex
		{
			get { return this.owningSelectorFunctionIndex; }
			set { this.owningSelectorFunctionIndex = value; }
		}
		#endregion //OwningSelectorFunctionIndex
		#endregion //Delegated

		#endregion //Methods
	}
}
