/*
 * Provides three abstract visitor bases for formula tokens: one whose Visit methods return
 * nothing, one that returns a TResult, and one that also carries a TArgument through every call.
 * The first two hold the formula context and the index of the token being visited. The no-argument
 * visitor walks the formula's tokens in order and then runs a completion hook. The TResult visitor
 * walks until the first token that reports an error and hands back that token's index. The
 * argument-taking visitor holds no state and is reached only through a token's Accept; Context
 * must be set before a walk, and Reset clears the state for reuse.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	// The visitors of formula tokens. A token's Accept calls the Visit method of its type; by default each
	// Visit method passes the token on to the method of the kind it belongs to (an area to the cell references,
	// a cell reference to the references, a reference to the operands, a function operator to the function
	// tokens), and the last of them to DefaultVisit, so a visitor overrides only the kinds it handles.
	// The visitors without an argument also walk the postfix tokens of their context's formula.

	#region FormulaTokenVisitor

	internal abstract class FormulaTokenVisitor
	{
		#region Member Variables

		/// <summary>
		/// The context whose formula VisitAll walks. It must be set before VisitAll, which reads
		/// Context.Formula without a null check; Reset sets it back to null.
		/// </summary>
		private FormulaContext context;

		// The index of the token being visited in the formula's postfix tokens. A visitor may set it to go
		// on after another token (e.g. after the function a selector's branches lead to).
		protected ushort _currentTokenIndex;

		#endregion // Member Variables

		#region Properties

		public FormulaContext Context
		{
			get { return this.context; }
			set { this.context = value; }
		}

		/// <summary>
		/// Setting this during a visit moves the walk, because the loop increments the index after
		/// each Accept: setting it to 4 makes the token at index 5 the next one visited.
		/// </summary>
		public ushort CurrentTokenIndex
		{
			get { return this._currentTokenIndex; }
			set { this._currentTokenIndex = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Visits the postfix tokens of the context's formula in order, then calls OnVisitAllCompleted.
		/// </summary>
		public void VisitAll()
		{
			// The token array is fetched once before the loop, and its length bounds the walk.
			FormulaToken[] tokens = this.context.Formula.PostfixTokenList;

			// The loop variable is the field itself. A Visit method that reads CurrentTokenIndex
			// sees the position of the token it was given, and one that writes it changes where
			// the walk resumes.
			for ( this._currentTokenIndex = 0; this._currentTokenIndex < tokens.Length; this._currentTokenIndex++ )
				tokens[ this._currentTokenIndex ].Accept( this );

			// Runs once per VisitAll, after the last token, so a visitor can act on what it
			// gathered from the whole formula.
			this.OnVisitAllCompleted();
		}

		protected virtual void OnVisitAllCompleted()
		{
		}

		/// <summary>
		/// Clears the context and index so the visitor can be reused for another formula. An
		/// override that gathers its own state can clear that state here too.
		/// </summary>
		public virtual void Reset()
		{
			this.context = null;
			this._currentTokenIndex = 0;
		}

		/// <summary>
		/// The end of every forwarding chain. Because it does nothing, a token kind that no
		/// override handles is passed over without effect.
		/// </summary>
		public virtual void DefaultVisit( FormulaToken token )
		{
		}

		/// <summary>
		/// Chains run from the most specific kind upward. A 3D relative area goes to the relative
		/// area method, then to the area, cell reference, reference and operand methods, and then
		/// to DefaultVisit, so an override of VisitAreaToken also catches it.
		/// </summary>
		public virtual void VisitArea3DNToken( Area3DNToken token )
		{
			this.VisitAreaNToken( token );
		}

		public virtual void VisitArea3DToken( Area3DToken token )
		{
			this.VisitAreaToken( token );
		}

		/// <summary>
		/// The 3D area error token goes through the 3D area method and then the area method, so an
		/// override of VisitAreaToken sees it.
		/// </summary>
		public virtual void VisitAreaErr3DToken( AreaErr3DToken token )
		{
			this.VisitArea3DToken( token );
		}

		/// <summary>
		/// Unlike the 3D area error token, the plain area error token skips VisitAreaToken and goes
		/// straight to the cell reference method.
		/// </summary>
		public virtual void VisitAreaErrToken( AreaErrToken token )
		{
			this.VisitCellReferenceToken( token );
		}

		public virtual void VisitAreaNToken( AreaNToken token )
		{
			this.VisitAreaToken( token );
		}

		public virtual void VisitAreaToken( AreaToken token )
		{
			this.VisitCellReferenceToken( token );
		}

		public virtual void VisitArrayToken( ArrayToken token )
		{
			this.VisitOperandToken( token );
		}

		public virtual void VisitAttrChooseToken( AttrChooseToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitAttrIfToken( AttrIfToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitAttrSkipToken( AttrSkipToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitAttrSpaceToken( AttrSpaceToken token )
		{
			this.DefaultVisit( token );
		}

		/// <summary>
		/// The single-argument SUM attribute counts as a function here. It reaches
		/// VisitFunctionToken instead of going to DefaultVisit, as the other attribute tokens do.
		/// </summary>
		public virtual void VisitAttrSumToken( AttrSumToken token )
		{
			this.VisitFunctionToken( token );
		}

		public virtual void VisitAttrVolatileToken( AttrVolatileToken token )
		{
			this.DefaultVisit( token );
		}

		/// <summary>
		/// Binary operators go straight to DefaultVisit; there is no operator method that they
		/// share with unary operators.
		/// </summary>
		public virtual void VisitBinaryOperatorToken( BinaryOperatorToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitBoolToken( BoolToken token )
		{
			this.VisitOperandToken( token );
		}

		public virtual void VisitCellReferenceToken( CellReferenceToken token )
		{
			this.VisitReferenceToken( token );
		}

		public virtual void VisitErrToken( ErrToken token )
		{
			this.VisitOperandToken( token );
		}

		/// <summary>
		/// The Exp and Tbl tokens, like the Mem operators and the other attribute tokens, go
		/// straight to DefaultVisit.
		/// </summary>
		public virtual void VisitExpToken( ExpToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitFunctionOperator( FunctionOperator token )
		{
			this.VisitFunctionToken( token );
		}

		/// <summary>
		/// Takes the interface so that function operators and the SUM attribute share one method.
		/// DefaultVisit is given the FormulaToken that the interface returns.
		/// </summary>
		public virtual void VisitFunctionToken( IFunctionToken token )
		{
			this.DefaultVisit( token.FormulaToken );
		}

		public virtual void VisitFunctionVOperator( FunctionVOperator token )
		{
			this.VisitFunctionToken( token );
		}

		public virtual void VisitIntToken( IntToken token )
		{
			this.VisitOperandToken( token );
		}

		public virtual void VisitMemAreaOperator( MemAreaOperator token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitMemErrOperator( MemErrOperator token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitMemFuncOperator( MemFuncOperator token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitMemNoMemOperator( MemNoMemOperator token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitMissArgToken( MissArgToken token )
		{
			this.VisitOperandToken( token );
		}

		public virtual void VisitNameToken( NameToken token )
		{
			this.VisitOperandToken( token );
		}

		/// <summary>
		/// External names chain through VisitNameToken, so an override there handles both kinds of
		/// name.
		/// </summary>
		public virtual void VisitNameXToken( NameXToken token )
		{
			this.VisitNameToken( token );
		}

		public virtual void VisitNumberToken( NumberToken token )
		{
			this.VisitOperandToken( token );
		}

		/// <summary>
		/// Every operand kind ends here before DefaultVisit: arrays, booleans, errors, numbers,
		/// strings, names, missing arguments and references.
		/// </summary>
		public virtual void VisitOperandToken( OperandToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitParenToken( ParenToken token )
		{
			this.DefaultVisit( token );
		}

		/// <summary>
		/// A relative 3D ref goes through VisitRef3DToken and VisitRefToken and then the cell
		/// reference chain. An override of VisitRefToken therefore catches every ref kind except
		/// RefErrToken.
		/// </summary>
		public virtual void VisitRef3DNToken( Ref3DNToken token )
		{
			this.VisitRef3DToken( token );
		}

		public virtual void VisitRef3DToken( Ref3DToken token )
		{
			this.VisitRefToken( token );
		}

		public virtual void VisitRefErr3DToken( RefErr3dToken token )
		{
			this.VisitRef3DToken( token );
		}

		/// <summary>
		/// The plain ref error token skips VisitRefToken, while the 3D ref error token passes
		/// through it.
		/// </summary>
		public virtual void VisitRefErrToken( RefErrToken token )
		{
			this.VisitCellReferenceToken( token );
		}

		public virtual void VisitRefNToken( RefNToken token )
		{
			this.VisitRefToken( token );
		}

		public virtual void VisitRefToken( RefToken token )
		{
			this.VisitCellReferenceToken( token );
		}

		public virtual void VisitReferenceToken( ReferenceToken token )
		{
			this.VisitOperandToken( token );
		}

		public virtual void VisitStrToken( StrToken token )
		{
			this.VisitOperandToken( token );
		}

		/// <summary>
		/// Structured table references join the chain at the reference level, not at cell
		/// references, so VisitCellReferenceToken does not see them.
		/// </summary>
		public virtual void VisitStructuredTableReference( StructuredTableReference token )
		{
			this.VisitReferenceToken( token );
		}

		public virtual void VisitTblToken( TblToken token )
		{
			this.DefaultVisit( token );
		}

		public virtual void VisitUnaryOperatorToken( UnaryOperatorToken token )
		{
			this.DefaultVisit( token );
		}

		#endregion // Methods
	}

	#endregion // FormulaTokenVisitor

	#region FormulaTokenVisitor<TResult>

	/// <summary>
	/// Repeats the forwarding chains of the visitor above, with each method returning whatever the
	/// next one returns. It adds error tracking for validation walks.
	/// </summary>
	internal abstract class FormulaTokenVisitor<TResult>
	{
		#region Member Variables

		private FormulaContext context;
		protected ushort _currentTokenIndex;
		/// <summary>
		/// The index of the first token whose visit called OnError during the current walk; null
		/// means no error has been recorded so far.
		/// </summary>
		private ushort? errorTokenIndex;

		#endregion // Member Variables

		#region Properties

		public FormulaContext Context
		{
			get { return this.context; }
			set { this.context = value; }
		}

		public ushort CurrentTokenIndex
		{
			get { return this._currentTokenIndex; }
			set { this._currentTokenIndex = value; }
		}

		/// <summary>
		/// Gets the tokens VisitAllHelper walks: the postfix tokens of the context's formula, unless a visitor
		/// gives other tokens (as the resolver of IF/CHOOSE skips does for a token list being built).
		/// </summary>
		protected virtual FormulaToken[] PostfixTokenList
		{
			// Throws a NullReferenceException if Context is unset, because the context is read
			// without a check.
			get { return this.context.Formula.PostfixTokenList; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Visits the postfix tokens of the context's formula in order and stops at the first token that makes
		/// the formula invalid (a Visit method calls OnError); the index of that token comes back in
		/// invalidTokenOffset. Tokens a visitor does not handle (the attribute and control tokens) pass.
		/// </summary>
		protected bool VisitAllHelper( out ushort? invalidTokenOffset )
		{
			// Both values are cleared first, so an error left from an earlier walk cannot end this
			// walk immediately.
			invalidTokenOffset = null;
			this.errorTokenIndex = null;

			FormulaToken[] tokens = this.PostfixTokenList;

			// The index is the shared field, so OnError records the position of the token being
			// visited.
			for ( this._currentTokenIndex = 0; this._currentTokenIndex < tokens.Length; this._currentTokenIndex++ )
			{
				tokens[ this._currentTokenIndex ].Accept( this );

				// Checked after every token, so the walk stops right after the first failing one.
				// With tokens A, B and C, and OnError called while visiting B, the method returns
				// false with invalidTokenOffset 1, and C is never visited.
				if ( this.errorTokenIndex.HasValue )
				{
					invalidTokenOffset = this.errorTokenIndex;
					return false;
				}
			}

			// Also true for an empty token list, where the loop body never runs.
			return true;
		}

		// Records that the token being visited makes the formula invalid.
		protected virtual void OnError()
		{
			// Only the first call in a walk is kept; a later call, even at another index, leaves
			// the recorded index unchanged.
			if ( this.errorTokenIndex.HasValue == false )
				this.errorTokenIndex = this._currentTokenIndex;
		}

		/// <summary>
		/// Clears the recorded error along with the context and index.
		/// </summary>
		public virtual void Reset()
		{
			this.context = null;
			this._currentTokenIndex = 0;
			this.errorTokenIndex = null;
		}

		/// <summary>
		/// Returns default(TResult), which is null for reference types and false for bool, for any
		/// kind no override handles. An unhandled token gives that value back through its whole
		/// chain.
		/// </summary>
		public virtual TResult DefaultVisit( FormulaToken token )
		{
			return default( TResult );
		}

		public virtual TResult VisitArea3DNToken( Area3DNToken token )
		{
			return this.VisitAreaNToken( token );
		}

		public virtual TResult VisitArea3DToken( Area3DToken token )
		{
			return this.VisitAreaToken( token );
		}

		public virtual TResult VisitAreaErr3DToken( AreaErr3DToken token )
		{
			return this.VisitArea3DToken( token );
		}

		/// <summary>
		/// As in the void visitor, the plain area error token goes to the cell reference method,
		/// not to VisitAreaToken.
		/// </summary>
		public virtual TResult VisitAreaErrToken( AreaErrToken token )
		{
			return this.VisitCellReferenceToken( token );
		}

		public virtual TResult VisitAreaNToken( AreaNToken token )
		{
			return this.VisitAreaToken( token );
		}

		public virtual TResult VisitAreaToken( AreaToken token )
		{
			return this.VisitCellReferenceToken( token );
		}

		public virtual TResult VisitArrayToken( ArrayToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitAttrChooseToken( AttrChooseToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitAttrIfToken( AttrIfToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitAttrSkipToken( AttrSkipToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitAttrSpaceToken( AttrSpaceToken token )
		{
			return this.DefaultVisit( token );
		}

		/// <summary>
		/// The SUM attribute returns the result of the function chain, not the default result of
		/// the other attribute tokens.
		/// </summary>
		public virtual TResult VisitAttrSumToken( AttrSumToken token )
		{
			return this.VisitFunctionToken( token );
		}

		public virtual TResult VisitAttrVolatileToken( AttrVolatileToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitBinaryOperatorToken( BinaryOperatorToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitBoolToken( BoolToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitCellReferenceToken( CellReferenceToken token )
		{
			return this.VisitReferenceToken( token );
		}

		public virtual TResult VisitErrToken( ErrToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitExpToken( ExpToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitFunctionOperator( FunctionOperator token )
		{
			return this.VisitFunctionToken( token );
		}

		/// <summary>
		/// Hands DefaultVisit the FormulaToken returned by the interface, so both function
		/// operators and the SUM attribute reach it as plain tokens.
		/// </summary>
		public virtual TResult VisitFunctionToken( IFunctionToken token )
		{
			return this.DefaultVisit( token.FormulaToken );
		}

		public virtual TResult VisitFunctionVOperator( FunctionVOperator token )
		{
			return this.VisitFunctionToken( token );
		}

		public virtual TResult VisitIntToken( IntToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitMemAreaOperator( MemAreaOperator token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitMemErrOperator( MemErrOperator token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitMemFuncOperator( MemFuncOperator token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitMemNoMemOperator( MemNoMemOperator token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitMissArgToken( MissArgToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitNameToken( NameToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitNameXToken( NameXToken token )
		{
			return this.VisitNameToken( token );
		}

		public virtual TResult VisitNumberToken( NumberToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitOperandToken( OperandToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitParenToken( ParenToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitRef3DNToken( Ref3DNToken token )
		{
			return this.VisitRef3DToken( token );
		}

		public virtual TResult VisitRef3DToken( Ref3DToken token )
		{
			return this.VisitRefToken( token );
		}

		public virtual TResult VisitRefErr3DToken( RefErr3dToken token )
		{
			return this.VisitRef3DToken( token );
		}

		public virtual TResult VisitRefErrToken( RefErrToken token )
		{
			return this.VisitCellReferenceToken( token );
		}

		public virtual TResult VisitRefNToken( RefNToken token )
		{
			return this.VisitRefToken( token );
		}

		public virtual TResult VisitRefToken( RefToken token )
		{
			return this.VisitCellReferenceToken( token );
		}

		public virtual TResult VisitReferenceToken( ReferenceToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitStrToken( StrToken token )
		{
			return this.VisitOperandToken( token );
		}

		public virtual TResult VisitStructuredTableReference( StructuredTableReference token )
		{
			return this.VisitReferenceToken( token );
		}

		public virtual TResult VisitTblToken( TblToken token )
		{
			return this.DefaultVisit( token );
		}

		public virtual TResult VisitUnaryOperatorToken( UnaryOperatorToken token )
		{
			return this.DefaultVisit( token );
		}

		#endregion // Methods
	}

	#endregion // FormulaTokenVisitor<TResult>

	#region FormulaTokenVisitor<TArgument, TResult>

	/// <summary>
	/// Holds no context, index or error state, so a token's Accept with an argument is the only way
	/// in. The argument is passed unchanged down each forwarding chain.
	/// </summary>
	internal abstract class FormulaTokenVisitor<TArgument, TResult>
	{
		/// <summary>
		/// Does nothing, since this base holds no state of its own.
		/// </summary>
		public virtual void Reset()
		{
		}

		/// <summary>
		/// Returns default(TResult) and ignores the argument.
		/// </summary>
		public virtual TResult DefaultVisit( FormulaToken token, TArgument argument )
		{
			return default( TResult );
		}

		public virtual TResult VisitArea3DNToken( Area3DNToken token, TArgument argument )
		{
			return this.VisitAreaNToken( token, argument );
		}

		public virtual TResult VisitArea3DToken( Area3DToken token, TArgument argument )
		{
			return this.VisitAreaToken( token, argument );
		}

		public virtual TResult VisitAreaErr3DToken( AreaErr3DToken token, TArgument argument )
		{
			return this.VisitArea3DToken( token, argument );
		}

		/// <summary>
		/// Follows the same chains as the other two visitors, with the argument carried along: an
		/// area error token reaches VisitCellReferenceToken without passing VisitAreaToken.
		/// </summary>
		public virtual TResult VisitAreaErrToken( AreaErrToken token, TArgument argument )
		{
			return this.VisitCellReferenceToken( token, argument );
		}

		public virtual TResult VisitAreaNToken( AreaNToken token, TArgument argument )
		{
			return this.VisitAreaToken( token, argument );
		}

		public virtual TResult VisitAreaToken( AreaToken token, TArgument argument )
		{
			return this.VisitCellReferenceToken( token, argument );
		}

		public virtual TResult VisitArrayToken( ArrayToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitAttrChooseToken( AttrChooseToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitAttrIfToken( AttrIfToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitAttrSkipToken( AttrSkipToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitAttrSpaceToken( AttrSpaceToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		/// <summary>
		/// Here too the SUM attribute is handled as a function, and the argument goes with it.
		/// </summary>
		public virtual TResult VisitAttrSumToken( AttrSumToken token, TArgument argument )
		{
			return this.VisitFunctionToken( token, argument );
		}

		public virtual TResult VisitAttrVolatileToken( AttrVolatileToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitBinaryOperatorToken( BinaryOperatorToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitBoolToken( BoolToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitCellReferenceToken( CellReferenceToken token, TArgument argument )
		{
			return this.VisitReferenceToken( token, argument );
		}

		public virtual TResult VisitErrToken( ErrToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitExpToken( ExpToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitFunctionOperator( FunctionOperator token, TArgument argument )
		{
			return this.VisitFunctionToken( token, argument );
		}

		/// <summary>
		/// The argument goes to DefaultVisit together with the FormulaToken that the interface
		/// returns.
		/// </summary>
		public virtual TResult VisitFunctionToken( IFunctionToken token, TArgument argument )
		{
			return this.DefaultVisit( token.FormulaToken, argument );
		}

		public virtual TResult VisitFunctionVOperator( FunctionVOperator token, TArgument argument )
		{
			return this.VisitFunctionToken( token, argument );
		}

		public virtual TResult VisitIntToken( IntToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitMemAreaOperator( MemAreaOperator token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitMemErrOperator( MemErrOperator token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitMemFuncOperator( MemFuncOperator token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitMemNoMemOperator( MemNoMemOperator token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitMissArgToken( MissArgToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitNameToken( NameToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitNameXToken( NameXToken token, TArgument argument )
		{
			return this.VisitNameToken( token, argument );
		}

		public virtual TResult VisitNumberToken( NumberToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitOperandToken( OperandToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitParenToken( ParenToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitRef3DNToken( Ref3DNToken token, TArgument argument )
		{
			return this.VisitRef3DToken( token, argument );
		}

		public virtual TResult VisitRef3DToken( Ref3DToken token, TArgument argument )
		{
			return this.VisitRefToken( token, argument );
		}

		/// <summary>
		/// The 3D ref error token passes through VisitRef3DToken and VisitRefToken with its
		/// argument, while the plain ref error token does not reach VisitRefToken.
		/// </summary>
		public virtual TResult VisitRefErr3DToken( RefErr3dToken token, TArgument argument )
		{
			return this.VisitRef3DToken( token, argument );
		}

		public virtual TResult VisitRefErrToken( RefErrToken token, TArgument argument )
		{
			return this.VisitCellReferenceToken( token, argument );
		}

		public virtual TResult VisitRefNToken( RefNToken token, TArgument argument )
		{
			return this.VisitRefToken( token, argument );
		}

		public virtual TResult VisitRefToken( RefToken token, TArgument argument )
		{
			return this.VisitCellReferenceToken( token, argument );
		}

		public virtual TResult VisitReferenceToken( ReferenceToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		public virtual TResult VisitStrToken( StrToken token, TArgument argument )
		{
			return this.VisitOperandToken( token, argument );
		}

		/// <summary>
		/// Structured table references reach the reference method directly and bypass the cell
		/// reference method.
		/// </summary>
		public virtual TResult VisitStructuredTableReference( StructuredTableReference token, TArgument argument )
		{
			return this.VisitReferenceToken( token, argument );
		}

		public virtual TResult VisitTblToken( TblToken token, TArgument argument )
		{
			return this.DefaultVisit( token, argument );
		}

		public virtual TResult VisitUnaryOperatorToken( UnaryOperatorToken token, TArgument argument )
		{
			// Unary operators, like binary ones, go straight to DefaultVisit with the argument.
			return this.DefaultVisit( token, argument );
		}
	}

	#endregion // FormulaTokenVisitor<TArgument, TResult>
}
