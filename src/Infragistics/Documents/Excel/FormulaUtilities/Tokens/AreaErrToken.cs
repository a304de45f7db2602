using System;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// A cell reference token that is relative to a cell that no longer exists.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// This token is produced when it contains a reference to a cell that is no longer. This static token denotes that invalid reference formula. When the formula
    /// is serialized back to excel, the appropriate error codes instead of the this token. This token has no values associated with it.
    /// </p>
    /// </remarks>
    /// <seealso cref="CellReferenceToken"/>
    /// <seealso cref="FormulaTokenVisitor"/>
    /// <seealso cref="FormulaContext"/>
    internal class AreaErrToken : CellReferenceToken
    {
        #region Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaErrToken"/>
        /// </summary>
        /// <param name="tokenClass">The class of the token</param>
        public AreaErrToken( TokenClass tokenClass )
            : base( tokenClass )
        { }

        #endregion // Constructors

        #region FormulaTokenVisitor methods

        /// <summary>
        /// Visitors get a dedicated call, so they need no range or sheet data from this token.
        /// </summary>
        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitAreaErrToken( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.VisitAreaErrToken( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.VisitAreaErrToken( this, argument );
        }

        #endregion // FormulaTokenVisitor methods

        // Error tokens return false; errors don't need to be incremented.
        #region AreRelativeAddressesOffsets

        public override bool AreRelativeAddressesOffsets { get { return false; } }

        #endregion	// AreRelativeAddressesOffsets

        #region CreateEquivalentRefErrorToken

        /// <summary>
        /// Already a reference error, so it returns itself rather than a copy. Callers may get back
        /// the same instance they passed in.
        /// </summary>
        public override CellReferenceToken CreateEquivalentRefErrorToken()
        {
            return this;
        }

        #endregion	// CreateEquivalentRefErrorToken

        #region GetCalcValue

        /// <summary>
        /// Returns #REF!
        /// </summary>
        /// <param name="context">The formula context object.</param>
        public override object GetCalcValue( FormulaContext context )
        {
            // Always the #REF! error; there is no range to resolve.
            return ErrorValue.InvalidCellReference.ToCalcErrorValue();
        }

        #endregion	// GetCalcValue

		/// <summary>
		/// Returns true
		/// </summary>
		public override bool IsReferenceError { get { return true; } }
        
        #region Token

        /// <summary>
        /// Gets the token represented by this instance of <see cref="AreaErrToken"/>
        /// </summary>
        public override Token Token
        {
            get
            {				
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:

						return Token.AreaErrR;


					case TokenClass.Value:

						return Token.AreaErrV;


					case TokenClass.Array:

						return Token.AreaErrA;

				}

				// Any class outside the three handled cases falls back to the plain
				// reference-error value code.
				return Token.RefErrV;
            }
        }

        #endregion // Token

		#region ToString

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			// Always renders #REF!, because this token holds no range text to print.
			return "#REF!";
		}

		#endregion //ToString

		#endregion // Public methods
    }
}
