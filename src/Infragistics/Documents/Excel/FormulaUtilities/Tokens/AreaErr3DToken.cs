using System;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// An Area3D token that is relative to a worksheet that no longer exists
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The area3d token denotes a reference of a worksheet. In cases where the worksheet is no longer available, this token is produced. This token represents
    /// this invalid reference. When returned to Excel, all instances when celladdressranges that look like this returned will produce an error.
    /// </p>
    /// </remarks>
    /// <seealso cref="FormulaTokenVisitor"/>
    /// <seealso cref="FormulaContext"/>
    internal class AreaErr3DToken : Area3DToken
    {
        #region Public Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaErr3DToken"/>
        /// </summary>
        /// <param name="tokenClass">The class of the token</param>
        public AreaErr3DToken( TokenClass tokenClass )
            : base( tokenClass )
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaErr3DToken"/>
        /// </summary>
        /// <param name="worksheet">the sheet that references this token</param>
		/// <param name="range">Range this token represents.</param>
        /// <param name="tokenClass">The class of the token</param>
        public AreaErr3DToken( WorksheetReference worksheet, CellAddressRange range, TokenClass tokenClass  )
			: base( worksheet, range, tokenClass )
        { }

        #endregion // Constructors

        #region FormulaTokenVisitor methods

        /// <summary>
        /// Dispatches to its own visitor method, so visitors can tell it apart from a plain
        /// Area3DToken even though it derives from one.
        /// </summary>
        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitAreaErr3DToken( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.VisitAreaErr3DToken( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.VisitAreaErr3DToken( this, argument );
        }

        #endregion // FormulaTokenVisitor methods

        #region AreRelativeAddressesOffsets

        /// <summary>
        /// Kept false like the base. The range is never resolved here, because GetCalcValue ignores
        /// it.
        /// </summary>
        public override bool AreRelativeAddressesOffsets { get { return false; } }

        #endregion	// AreRelativeAddressesOffsets

        #region GetCalcValue

        /// <summary>
        /// Gets the calculation value associated with this token.
        /// </summary>
        /// <param name="context">An instance of <see cref="FormulaContext"/> associated with the current formula.</param>
        /// <returns>The calculation value associated with this token.</returns>
        public override object GetCalcValue( FormulaContext context )
        {
            // Always #REF!, whatever the worksheet reference and range hold.
            return ErrorValue.InvalidCellReference.ToCalcErrorValue();
        }

        #endregion	// GetCalcValue

        /// <summary>
        /// The sheet part and #REF! (Sheet1!#REF!): the range the token keeps is no reference any more.
        /// </summary>
        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            string worksheetReferenceString = this.WorksheetReference.GetReferenceName( getFormulaStringInfo, false );
            return worksheetReferenceString == "#REF!" ? worksheetReferenceString : worksheetReferenceString + "#REF!";
        }

        /// <summary>
        /// Returns true
        /// </summary>
        public override bool IsReferenceError { get { return true; } }

		#region Token

		public override Token Token
		{
			get
			{				
				// Array class maps to the reference code here, not to a separate array code.
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:

						return Token.AreaErr3dR;


					case TokenClass.Value:

						return Token.AreaErr3dV;


					case TokenClass.Array:

						return Token.AreaErr3dR;

				}

				// Any other class falls back to the plain reference-error value code.
				return Token.RefErrV;
			}
		}

		#endregion //Token

		#endregion // Public methods
    }
}
