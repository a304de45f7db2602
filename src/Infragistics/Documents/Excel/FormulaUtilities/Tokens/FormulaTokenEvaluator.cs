using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Base visitor that evaluates a sequence of formula tokens by means of a stack.
    /// </summary>
    internal abstract class FormulaTokenEvaluator<TStackItem> : FormulaTokenVisitor<bool>
    {
        #region Member Variables

        /// <summary>
        /// Operand results are pushed here. Operators and functions pop their inputs and push one
        /// result.
        /// </summary>
        protected readonly Stack<TStackItem> _stack;

        #endregion //Member Variables

        #region Constructor

        protected FormulaTokenEvaluator()
        {
            this._stack = new Stack<TStackItem>();
        }

        #endregion //Constructor

        #region Methods

        protected virtual TStackItem CreateFunctionNameStackItem(IFunctionToken token, string functionName)
        {
            // The default gives default(TStackItem) for a built-in function's name. Subclasses
            // override it to supply a real item.
            return default(TStackItem);
        }

        public virtual EvaluationResult<TStackItem> Evaluate()
        {
            return this.Evaluate(true);
        }

        public EvaluationResult<TStackItem> Evaluate(bool shouldResetAfterEvaluation)
        {
            try
            {
                // Clearing first matters when an earlier call passed shouldResetAfterEvaluation as
                // false and left items behind.
                this._stack.Clear();

                ushort? invalidTokenOffset;
                if (false == this.VisitAllHelper(out invalidTokenOffset))
                    return new EvaluationResult<TStackItem>(invalidTokenOffset);

                // A well-formed formula leaves exactly one item. Zero or several items give a
                // failed result with no error offset.
                if (this._stack.Count != 1)
                {
                    ushort? noErrorOffset = null;
                    return new EvaluationResult<TStackItem>(noErrorOffset);
                }

                return new EvaluationResult<TStackItem>(this._stack.Pop());
            }
            finally
            {
                // Runs even when evaluation throws, so the stack and visitor state are cleared for
                // the next use.
                if (shouldResetAfterEvaluation)
                    this.Reset();
            }
        }

        protected abstract TStackItem EvaluateBinaryOperatorToken(BinaryOperatorToken token, TStackItem firstOperand, TStackItem secondOperand);
        protected abstract TStackItem EvaluateFunctionToken(IFunctionToken token, TStackItem functionName, TStackItem[] arguments);
        protected abstract TStackItem EvaluateOperandToken(OperandToken token);
        protected abstract TStackItem EvaluateParenToken(ParenToken token, TStackItem contents);
        protected abstract TStackItem EvaluateUnaryOperatorToken(UnaryOperatorToken token, TStackItem operand);

        #region Reset

        public override void Reset()
        {
            this._stack.Clear();
            base.Reset();
        }

        #endregion //Reset

        #region VisitBinaryOperatorToken

        /// <summary>
        /// Visits a binary operator token.
        /// </summary>
        /// <param name="token">The binary operator token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitBinaryOperatorToken(BinaryOperatorToken token)
        {
            return this.VisitBinaryOperatorTokenHelper(token);
        }

        private bool VisitBinaryOperatorTokenHelper(BinaryOperatorToken token)
        {
            if (this._stack.Count < 2)
            {
                this.OnError();
                return false;
            }

            // The right operand is on top, so it is popped first. For A/B, B comes off before A.
            TStackItem secondOperand = this._stack.Pop();
            TStackItem firstOperand = this._stack.Pop();

            TStackItem result = this.EvaluateBinaryOperatorToken(token, firstOperand, secondOperand);

            this._stack.Push(result);
            return true;
        }

        #endregion //VisitBinaryOperatorToken

        #region VisitCellReferenceToken

        /// <summary>
        /// Visits a cell reference token.
        /// </summary>
        /// <param name="token">The cell reference token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitCellReferenceToken(CellReferenceToken token)
        {
            // Every reference kind is routed to the operand path, so subclasses handle them all in
            // EvaluateOperandToken.
            return this.VisitOperandTokenHelper(token);
        }

        #endregion //VisitCellReferenceToken

        #region VisitFunctionOperator

        /// <summary>
        /// Visits a function operator token.
        /// </summary>
        /// <param name="token">The function operator token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitFunctionOperator(FunctionOperator token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        #endregion //VisitFunctionOperator

        #region VisitFunctionToken

        /// <summary>
        /// Visits a function token.
        /// </summary>
        /// <param name="token">The function token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitFunctionToken(IFunctionToken token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        private bool VisitFunctionTokenHelper(IFunctionToken token)
        {
            TStackItem[] args = new TStackItem[token.ArgumentCount];

            // Filled from the end so that args[0] is the first argument. With a stack [x, a, b]
            // and two arguments, args becomes [a, b] and x remains.
            for (int i = args.Length - 1; i >= 0; i--)
                args[i] = this._stack.Pop();

            Function func = token.Function;

            // On this path the arguments have already been popped when the error is reported.
            if (func == null)
            {
                this.OnError();
                return false;
            }

            TStackItem functionName;
            // For an add-in function, the name is the stack item just below the arguments, and it
            // is consumed here.
            if (func.IsAddIn)
            {
                TStackItem paren = this._stack.Pop();
                functionName = paren;
            }
            else
            {
                functionName = this.CreateFunctionNameStackItem(token, func.Name);
            }

            TStackItem result = this.EvaluateFunctionToken(token, functionName, args);

            this._stack.Push(result);
            return true;
        }

        #endregion //VisitFunctionToken

        #region VisitFunctionVOperator

        /// <summary>
        /// Visits a variable argument function operator token.
        /// </summary>
        /// <param name="token">The variable argument function operator token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitFunctionVOperator(FunctionVOperator token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        #endregion //VisitFunctionVOperator

        #region VisitOperandToken

        /// <summary>
        /// Visits an operand token.
        /// </summary>
        /// <param name="token">The operand token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitOperandToken(OperandToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        private bool VisitOperandTokenHelper(OperandToken token)
        {
            TStackItem result = this.EvaluateOperandToken(token);

            this._stack.Push(result);
            return true;
        }

        #endregion //VisitOperandToken

        #region VisitParenToken

        /// <summary>
        /// Visits a parenthesized formula token.
        /// </summary>
        /// <param name="token">The parenthesized formula token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitParenToken(ParenToken token)
        {
            return this.VisitParenTokenHelper(token);
        }

        private bool VisitParenTokenHelper(ParenToken token)
        {
            if (this._stack.Count < 1)
            {
                this.OnError();
                return false;
            }

            // The parenthesised contents replace the top item, so the stack depth does not change.
            TStackItem result = this.EvaluateParenToken(token, this._stack.Pop());

            this._stack.Push(result);
            return true;
        }

        #endregion //VisitParenToken

        #region VisitRefToken

        /// <summary>
        /// Visits a reference token.
        /// </summary>
        /// <param name="token">The reference token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitRefToken(RefToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        #endregion //VisitRefToken

        #region VisitRef3DToken

        /// <summary>
        /// Visits a reference 3D token.
        /// </summary>
        /// <param name="token">The reference 3D token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitRef3DToken(Ref3DToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        #endregion //VisitRef3DToken

        #region VisitReferenceToken

        /// <summary>
        /// Visits a reference token.
        /// </summary>
        /// <param name="token">The reference token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitReferenceToken(ReferenceToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        #endregion //VisitReferenceToken

        #region VisitUnaryOperatorToken

        /// <summary>
        /// Visits a unary operator token.
        /// </summary>
        /// <param name="token">The unary operator token.</param>
        /// <returns>True if visiting the token was successful and False if it was not.</returns>
        public sealed override bool VisitUnaryOperatorToken(UnaryOperatorToken token)
        {
            return this.VisitUnaryOperatorTokenHelper(token);
        }

        private bool VisitUnaryOperatorTokenHelper(UnaryOperatorToken token)
        {
            if (this._stack.Count < 1)
            {
                this.OnError();
                return false;
            }

            TStackItem operand = this._stack.Pop();
            TStackItem result = this.EvaluateUnaryOperatorToken(token, operand);

            this._stack.Push(result);
            return true;
        }

        #endregion //VisitUnaryOperatorToken

        #endregion //Methods

        #region Properties

        /// <summary>
        /// Exposes the live stack, not a copy. Changes made through it affect the evaluation in
        /// progress.
        /// </summary>
        public Stack<TStackItem> Stack { get { return _stack; } }

        #endregion //Properties
    }
}
