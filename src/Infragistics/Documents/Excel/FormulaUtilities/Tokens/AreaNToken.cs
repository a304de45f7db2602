/*
 * Describes a range token with no worksheet part. In this file it differs from its base AreaToken
 * only by reporting true from AreRelativeAddressesOffsets, mapping its token class to the AreaN
 * token ids, and dispatching to VisitAreaNToken.
 */
#region Using directives

using System;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;


#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class AreaNToken : AreaToken
    {
		#region Ctor

		public AreaNToken ( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public AreaNToken ( CellAddressRange range )
			: base( range )
		{
		}

		public AreaNToken ( CellAddressRange range, TokenClass tokenClass )
			: base( range, tokenClass )
		{
		}

		#endregion //Ctor

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAreaNToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAreaNToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAreaNToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region AreRelativeAddressesOffsets pr

		/// <summary>
		/// Returns true, whereas Area3DToken reports false and passes that value to
		/// ToAbsoluteAddress.
		/// </summary>
		public override bool AreRelativeAddressesOffsets { get { return true; } }

		#endregion	// AreRelativeAddressesOffsets pr

		#region Token

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:

						return Token.AreaNR;


					case TokenClass.Value:

						return Token.AreaNV;


					case TokenClass.Array:

						return Token.AreaNA;
				}

				// Any class other than Reference, Value or Array maps to AreaNV.
				return Token.AreaNV;
			}
		}

		#endregion //Token

		#endregion //Delegated

    }

}
