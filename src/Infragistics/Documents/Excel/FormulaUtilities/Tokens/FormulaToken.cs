using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A token of a parsed formula (MS-XLS, the Ptg structures): formulas are kept as their tokens in
	/// postfix order.
	/// </summary>
	internal abstract partial class FormulaToken
	{
		#region Member Variables

		private TokenClass tokenClass;

		#endregion // Member Variables

		#region Constructor

		protected FormulaToken( TokenClass tokenClass )
		{
			this.tokenClass = tokenClass;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the kind of the token.
		/// </summary>
		public abstract Token Token { get; }

		/// <summary>
		/// Gets or sets the operand class of the token: what it gives the operator or function that takes it.
		/// </summary>
		public virtual TokenClass TokenClass
		{
			get { return this.tokenClass; }
			set { this.tokenClass = value; }
		}

		/// <summary>
		/// Gets whether the token makes its formula be calculated on every calculation.
		/// </summary>
		public virtual bool Volatile
		{
			get { return false; }
		}

		#endregion // Properties

		#region Methods

		public abstract void Accept( FormulaTokenVisitor visitor );

		public abstract TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor );

		public abstract TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument );

		/// <summary>
		/// Gets whether the token, in the formula of the source context, stands for the same as the other token
		/// in the formula of its context: by default, when both are of the same kind.
		/// </summary>
		public virtual bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( comparisonToken == null )
				return false;

			return this.GetType() == comparisonToken.GetType() && this.Token == comparisonToken.Token;
		}

		/// <summary>
		/// Gets the text of the token in a formula string.
		/// </summary>
		public abstract string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo );

		#endregion // Methods
	}
}
