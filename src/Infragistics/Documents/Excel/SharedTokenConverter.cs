using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Helper class for converting to and from shared tokens
	/// </summary>
	internal class SharedTokenConverter : FormulaTokenVisitor<FormulaToken>
	{
        #region Static Methods

        #region Initialize

        /// <summary>
        /// Creates a new <see cref="SharedTokenConverter"/> instance.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="getSharedTokens"></param>
        /// <returns></returns>
        public static SharedTokenConverter Initialize(FormulaContext context, bool getSharedTokens)
		{
			// There is one reused instance per thread. Each call overwrites Context and the mode,
			// so an instance returned earlier on the same thread sees the new settings. Finish
			// using one conversion before initializing the next.
			if (_instance == null)
				_instance = new SharedTokenConverter();

			_instance.Context = context;
			_instance._getSharedTokens = getSharedTokens;

			return _instance;
		}
		#endregion //Initialize

		#endregion //Static Methods

		#region Variables

		/// <summary>
		/// ThreadStatic gives each thread its own lazily created instance, so threads never share
		/// Context or mode.
		/// </summary>
		[System.ThreadStatic()]
		static SharedTokenConverter _instance;

		/// <summary>
		/// True converts relative references to offset (N) tokens. False converts N tokens back to
		/// absolute tokens.
		/// </summary>
		private bool _getSharedTokens;

		#endregion //Variables

		#region Constructor

		private SharedTokenConverter()
		{
		}
		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Tokens that hold no cell reference pass through unchanged.
		/// </summary>
		public override FormulaToken DefaultVisit(FormulaToken token)
		{
			return token;
		}

		#region Area3DNToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitArea3DNToken(Area3DNToken token)
		{
			// return the abosolute version of this token
			if (!this._getSharedTokens)
				return new Area3DToken(
						token.WorksheetReference,
						token.CellAddressRange.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
						token.TokenClass);

			// When shared tokens are requested, an N token is already in shared form and is
			// returned as is.
			return token;
		}
		#endregion //Area3DNToken

		#region Area3DToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitArea3DToken(Area3DToken token)
		{
			// Only a range with a relative part becomes an N token. A fully absolute range does
			// not depend on the formula's position, so it is kept.
			if (this._getSharedTokens && token.CellAddressRange.HasRelativeAddresses)
			{
				return new Area3DNToken(
					token.WorksheetReference,
					token.CellAddressRange.ToOffset(this.Context),
					token.TokenClass);
			}
			return token;
		}
		#endregion //Area3DToken

		#region AreaNToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitAreaNToken(AreaNToken token)
		{
			// return the abosolute version of this token
			if (!this._getSharedTokens)
				return new AreaToken(
					token.CellAddressRange.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets), 
					token.TokenClass);

			return token;
		}
		#endregion //AreaNToken

		#region AreaToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitAreaToken(AreaToken token)
		{
			// Same rule as the 3D case: only ranges that have a relative part are turned into
			// offsets.
			if (this._getSharedTokens && token.CellAddressRange.HasRelativeAddresses)
				return new AreaNToken(
					token.CellAddressRange.ToOffset(this.Context), 
					token.TokenClass);

			return token;
		}
		#endregion //AreaToken

		#region Ref3DNToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitRef3DNToken(Ref3DNToken token)
		{
			// return the abosolute version of this token
			if (!this._getSharedTokens)
				return new Ref3DToken(
					token.WorksheetReference,
					token.CellAddress.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets),
					token.TokenClass);

			return token;
		}
		#endregion //Ref3DNToken

		#region Ref3DToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitRef3DToken(Ref3DToken token)
		{
			// If we are supposed to get a shared version convert the current
			// instance to a shared instance.
			if (this._getSharedTokens && token.CellAddress.HasRelativeAddresses)
				return new Ref3DNToken(
					token.WorksheetReference,
					token.CellAddress.ToOffset(this.Context),
					token.TokenClass);

			return token;
		}
		#endregion //Ref3DToken

		#region RefNToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitRefNToken(RefNToken token)
		{
			// return the abosolute version of this token
			if (!this._getSharedTokens)
				return new RefToken(token.CellAddress.ToAbsolute(this.Context, token.AreRelativeAddressesOffsets), token.TokenClass);

			return token;
		}
		#endregion //RefNToken

		#region RefToken
		/// <summary>
		/// Visits the specified token, optionally using it as a context for accepting a separate visitor.
		/// </summary>
		public override FormulaToken VisitRefToken(RefToken token)
		{
			// A fully absolute reference is returned as is, even in shared mode.
			if (this._getSharedTokens && token.CellAddress.HasRelativeAddresses)
				return new RefNToken(token.CellAddress.ToOffset(this.Context), token.TokenClass);
			
			return token;
		}
		#endregion //RefToken

		#endregion // Base class overrides
	}
}
