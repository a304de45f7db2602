using System;
using System.Text;

using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Writes the text of a formula from its postfix tokens: operands as their text, operators between (or, for
	/// the unary ones, before - % after) their operands, parentheses where the formula has them, functions as
	/// NAME(argument, ...), and an equals sign in front. One instance is kept per thread.
	/// </summary>
	internal class FormulaStringGenerator : FormulaTokenEvaluator<string>
	{
		#region Member Variables

		[ThreadStatic]
		private static FormulaStringGenerator _instance;

		private bool useCultureListSeparator;

		#endregion // Member Variables

		#region Constructor

		protected FormulaStringGenerator()
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Gets the generator of the text of the formula of the context, in the context's culture (its list
		/// separator between function arguments).
		/// </summary>
		public static FormulaStringGenerator Initialize( FormulaContext context )
		{
			if ( _instance == null )
				_instance = new FormulaStringGenerator();

			FormulaStringGenerator.InitializeHelper( _instance, context, true );
			return _instance;
		}

		/// <summary>
		/// Prepares a generator for the formula of the context; with useCultureListSeparator the arguments of
		/// functions are separated by the list separator of the context's culture, else by commas (as the
		/// file formats store formulas).
		/// </summary>
		protected static void InitializeHelper( FormulaStringGenerator generator, FormulaContext context, bool useCultureListSeparator )
		{
			generator.Reset();
			generator.Context = context;
			generator.useCultureListSeparator = useCultureListSeparator;
		}

		#endregion // Initialize

		#region Properties

		/// <summary>
		/// Gets whether the text starts with an equals sign.
		/// </summary>
		protected virtual bool ShouldIncludeEqualsSign
		{
			get { return true; }
		}

		private string ListSeparator
		{
			get
			{
				if ( this.useCultureListSeparator && this.Context != null && this.Context.Culture != null )
					return this.Context.Culture.TextInfo.ListSeparator;

				return ",";
			}
		}

		#endregion // Properties

		#region Methods

		public override EvaluationResult<string> Evaluate()
		{
			bool includeEqualsSign = this.ShouldIncludeEqualsSign;
			EvaluationResult<string> result = base.Evaluate();

			if ( result.Completed && includeEqualsSign )
				return new EvaluationResult<string>( "=" + result.Result );

			return result;
		}

		/// <summary>
		/// Gets the text of a token.
		/// </summary>
		protected virtual string GetTokenString( FormulaToken token )
		{
			return token.ToString( this.Context, null );
		}

		protected override string CreateFunctionNameStackItem( IFunctionToken token, string functionName )
		{
			return functionName;
		}

		protected override string EvaluateBinaryOperatorToken( BinaryOperatorToken token, string firstOperand, string secondOperand )
		{
			return firstOperand + this.GetTokenString( token ) + secondOperand;
		}

		protected override string EvaluateFunctionToken( IFunctionToken token, string functionName, string[] arguments )
		{
			StringBuilder text = new StringBuilder( functionName );
			text.Append( '(' );

			string separator = this.ListSeparator;
			for ( int i = 0; i < arguments.Length; i++ )
			{
				if ( i > 0 )
					text.Append( separator );

				text.Append( arguments[ i ] );
			}

			text.Append( ')' );
			return text.ToString();
		}

		protected override string EvaluateOperandToken( OperandToken token )
		{
			return this.GetTokenString( token );
		}

		protected override string EvaluateParenToken( ParenToken token, string contents )
		{
			return "(" + contents + ")";
		}

		protected override string EvaluateUnaryOperatorToken( UnaryOperatorToken token, string operand )
		{
			string operatorText = this.GetTokenString( token );

			if ( token.Token == Token.Percent )
				return operand + operatorText;

			return operatorText + operand;
		}

		#endregion // Methods
	}
}
