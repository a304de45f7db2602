/*
 * Represents whitespace inside a formula as a character count plus a kind, either spaces or line
 * breaks at given positions. Create hands out one shared instance per count and kind on each
 * thread, keyed by the WhitespaceId struct, whose Equals and GetHashCode let it serve as a
 * Dictionary key. ToString turns the token back into that many spaces or newline characters.
 * AttrSpaceVolitileToken is the same whitespace flagged as volatile.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;

#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	internal class AttrSpaceToken : AttrTokenBase
	{
		#region Ctor

		/// <summary>
		/// Leaves the count at zero and the type at its default, and AttrSpaceVolitileToken's
		/// parameterless constructor also uses this one.
		/// </summary>
		public AttrSpaceToken ( )
			: base( )
		{
		}

		// Use the static Create method to get cached AttrSpaceToken instances.
		protected AttrSpaceToken ( byte numberOfWhitespaceChars, WhitespaceType whitespaceType )
			: this ( )
		{
			this.numberOfWhitespaceChars = numberOfWhitespaceChars;
			this.whitespaceType = whitespaceType;
		}

		#endregion //Ctor

		#region Methods

		#region Public

		public static AttrSpaceToken Create ( byte numberOfWhitespaceChars, WhitespaceType whitespaceType )
		{
			// A ThreadStatic field starts null on every thread, so each thread builds its own
			// dictionary the first time it calls Create.
			if ( AttrSpaceToken._cachedWhitespace == null )
				AttrSpaceToken._cachedWhitespace = new Dictionary<WhitespaceId, AttrSpaceToken>();

			WhitespaceId whitespaceId = new WhitespaceId( whitespaceType, numberOfWhitespaceChars );

			AttrSpaceToken attrSpaceToken;
			// A miss builds and stores a new instance, while a hit returns the stored object. So
			// two Create calls with equal arguments on one thread return one shared token, and
			// setting NumberOfWhitespaceChars or WhitespaceType on it changes it everywhere it is
			// used.
			if ( false == AttrSpaceToken._cachedWhitespace.TryGetValue( whitespaceId, out attrSpaceToken ) )
			{
				attrSpaceToken = new AttrSpaceToken( numberOfWhitespaceChars, whitespaceType );
				AttrSpaceToken._cachedWhitespace[ whitespaceId ] = attrSpaceToken;
			}

			return attrSpaceToken;
		}

		#endregion Public

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitAttrSpaceToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitAttrSpaceToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitAttrSpaceToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region IsEquivalentTo

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext ) 
		{ 
			if ( false == base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
				return false;

			AttrSpaceToken comparisonAttrSpaceToken = (AttrSpaceToken) comparisonToken;

			// AttrSpaceTokens are only equivalent if the properties are the same
			if ( this.numberOfWhitespaceChars != comparisonAttrSpaceToken.numberOfWhitespaceChars )
				return false;
			
			if ( this.whitespaceType != comparisonAttrSpaceToken.whitespaceType )
				return false;
			
			return true;
		}

		#endregion //IsEquivalentTo

		#region ToString

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			// Example: a count of 3 with SpacesBeforeNextToken gives three spaces, and a count of
			// 2 with CarriageReturnsBeforeOpeningParens gives two newline characters.
			switch ( this.whitespaceType )
			{
				case WhitespaceType.SpacesBeforeNextToken:
				case WhitespaceType.SpacesBeforeOpeningParens:
				case WhitespaceType.SpacesBeforeClosingParens:
				case WhitespaceType.SpacesFollowEqualitySign:

					return new String( ' ', this.numberOfWhitespaceChars );

				case WhitespaceType.CarriageReturnsBeforeNextToken:
				case WhitespaceType.CarriageReturnsBeforeOpeningParens:
				case WhitespaceType.CarriageReturnsBeforeClosingParens:

					return new String( '\n', this.numberOfWhitespaceChars );
			}

			// Any type not listed above also yields newline characters.
			return new String( '\n', this.numberOfWhitespaceChars );
		}

		#endregion ToString

		#region Type

		public override AttrTokenBase.AttrType Type
		{
			get { return AttrTokenBase.AttrType.Space; }
		}
        
		#endregion // Type

		#endregion //Delegated

		#region NumberOfWhitespaceChars

		public byte NumberOfWhitespaceChars
		{
			get { return this.numberOfWhitespaceChars; }
			set { this.numberOfWhitespaceChars = value; }
		}

		#endregion NumberOfWhitespaceChars

		#region WhitespaceType

		public WhitespaceType WhitespaceType
		{
			get { return this.whitespaceType; }
			set { this.whitespaceType = value; }
		}

		#endregion ///WhitespaceType

		#endregion //Methods

		#region Member Variables

		private byte numberOfWhitespaceChars;
		private WhitespaceType whitespaceType;

		/// <summary>
		/// Each thread has its own cache, so instances are shared only among formulas handled on
		/// the same thread, and no locking is needed.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<WhitespaceId, AttrSpaceToken> _cachedWhitespace;

		#endregion //Member Variables
	}

	// Used as a key for cached AttrSpaceToken instances.
	internal struct WhitespaceId
	{
		#region Member Variable

		private readonly byte NumberOfWhitespaceChars;
		private readonly WhitespaceType WhitespaceType;

		#endregion //Member Variable

		#region Constructor

		public WhitespaceId( WhitespaceType whitespaceType, byte numberOfWhitespaceChars )
		{
			this.NumberOfWhitespaceChars = numberOfWhitespaceChars;
			this.WhitespaceType = whitespaceType;
		}

		#endregion //Constructor

		#region Methods

		#region Equals

		// Implemented so WhitespaceId can be used as a Dictionary key.
		public override bool Equals( object obj )
		{
			// A null value or any object that is not a WhitespaceId yields an empty nullable, so
			// the method returns false.
			WhitespaceId? whitespaceId = obj as WhitespaceId?;
			if ( false == whitespaceId.HasValue )
				return false;

			if ( whitespaceId.Value.NumberOfWhitespaceChars != this.NumberOfWhitespaceChars )
				return false;

			if ( whitespaceId.Value.WhitespaceType != this.WhitespaceType )
				return false;

			return true;
		}
		#endregion //Equals

		#region GetHashCode

		// The character count is shifted left 8 bits and combined with the whitespace type.
		public override int GetHashCode()
		{
			// Example: a count of 2 and a type whose value is 1 give (2 << 8) | 1 = 513. Because
			// the count is a byte, it never overlaps the low byte that holds the type.
			return ( this.NumberOfWhitespaceChars << 8 ) | (byte) this.WhitespaceType;
		}

		#endregion //GetHashCode

		#endregion //Methods
	}

	#region AttrSpaceVolitileToken

	// A space token that is the same as a regular AttrSpaceToken, but is defined as volatile.
	internal class AttrSpaceVolitileToken : AttrSpaceToken
	{
		#region Constructor

		public AttrSpaceVolitileToken()
			: base()
		{
		}

		/// <summary>
		/// Copies only the count and type from spaceToken, and the result is a new instance outside
		/// the Create cache.
		/// </summary>
		public AttrSpaceVolitileToken( AttrSpaceToken spaceToken )
			: base( spaceToken.NumberOfWhitespaceChars, spaceToken.WhitespaceType )
		{
		}

		#endregion Constructor

		#region Methods

		#region Delegated

		#region Type

		public override AttrType Type
		{
			get { return AttrType.SpaceVolatile; }
		}

		#endregion

		#region Volatile

		/// <summary>
		/// Reports volatile while keeping the space token's ToString and equivalence behaviour.
		/// </summary>
		public override bool Volatile
		{
			get { return true; }
		}

		#endregion Volatile

		#endregion

		#endregion Methods
	}

	#endregion AttrSpaceVolitileToken
}
