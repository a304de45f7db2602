using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The call of a function with a fixed number of arguments (MS-XLS PtgFunc); the arguments are
	/// the operands before it in the postfix tokens.
	/// </summary>
	internal class FunctionOperator : FormulaToken, IFunctionToken
	{
		#region Member Variables

		private Function function;
		private byte argumentCount;

		#endregion // Member Variables

		#region Constructors

		public FunctionOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public FunctionOperator( Function function, byte argumentCount, TokenClass tokenClass )
			: base( tokenClass )
		{
			this.function = function;
			this.argumentCount = argumentCount;
		}

		#endregion // Constructors

		#region Properties

		public byte ArgumentCount
		{
			get { return this.argumentCount; }
			set { this.argumentCount = value; }
		}

		public Function Function
		{
			get { return this.function; }
			set { this.function = value; }
		}

		FormulaToken IFunctionToken.FormulaToken
		{
			get { return this; }
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:
						return Token.FuncR;
					case TokenClass.Array:
						return Token.FuncA;
					default:
						return Token.FuncV;
				}
			}
		}

		/// <summary>
		/// Gets whether the function makes its formula be calculated on every calculation (RAND, NOW, ...).
		/// </summary>
		public override bool Volatile
		{
			get { return this.function != null && this.function.IsVolatile; }
		}

		#endregion // Properties

		#region Methods

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitFunctionOperator( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitFunctionOperator( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitFunctionOperator( this, argument );
		}

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			FunctionOperator other = (FunctionOperator)comparisonToken;
			return this.function == other.function && this.argumentCount == other.argumentCount;
		}

		// The string generator writes the name with the arguments; the token alone is the name.
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return this.function != null ? this.function.Name : string.Empty;
		}

		#endregion // Methods
	}
}
