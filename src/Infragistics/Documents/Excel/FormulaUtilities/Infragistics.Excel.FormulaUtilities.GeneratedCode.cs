/*
 * Holds formula-processing helpers that each walk a formula's postfix token list through the base
 * FormulaTokenEvaluator. There is a partial list of Function descriptors built by GetFunction,
 * plus three worker classes. TokenClassResolver builds a tree of FormulaTokenNode values and then
 * pushes token classes from the root down. TokenReferenceResolver links IF and CHOOSE attribute
 * tokens to their skip tokens and to their selector function, and XLSXFormulaStringGenerator
 * renders a formula as text. Each worker keeps one instance per thread in a ThreadStatic field:
 * callers get it from the static Initialize, which sets the context and per-run data before
 * evaluation, and Reset clears per-run state afterwards. Because the instance is reused, one run
 * on a thread must finish before Initialize is called again on that thread.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
/// <summary>
/// Defines the built-in functions understood by the calculation engine.
/// </summary>
internal partial class Function : System.IComparable<Function>
{
    #region Private/Internal Methods

    #region SPELLING_CHECK

    /// <summary>
    /// Each getter calls GetFunction with the function's name constant, a numeric ID, fixed further
    /// arguments and a trailing list of token classes. The getters in this region differ only in
    /// those values, so changing a descriptor means changing this single call.
    /// </summary>
    internal static Function SPELLING_CHECK
    {
        get
        {
            return GetFunction(SPELLING_CHECKFunctionName, 10260, 1, 3, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference);
        }
    }

    #endregion SPELLING_CHECK

    #region STEP

    internal static Function STEP
    {
        get
        {
            return GetFunction(STEPFunctionName, 10085, 0, 0, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion STEP

    #region TERMINATE

    internal static Function TERMINATE
    {
        get
        {
            return GetFunction(TERMINATEFunctionName, 10179, 1, 1, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion TERMINATE

    #region TEXT_BOX

    internal static Function TEXT_BOX
    {
        get
        {
            return GetFunction(TEXT_BOXFunctionName, 10243, 1, 4, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion TEXT_BOX

    #region UNREGISTER

    internal static Function UNREGISTER
    {
        get
        {
            return GetFunction(UNREGISTERFunctionName, 10201, 1, 1, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion UNREGISTER

    #region VOLATILE

    internal static Function VOLATILE
    {
        get
        {
            return GetFunction(VOLATILEFunctionName, 10237, 1, 1, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion VOLATILE

    #region WHILE

    internal static Function WHILE
    {
        get
        {
            return GetFunction(WHILEFunctionName, 10172, 1, 1, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion WHILE

    #region WINDOW_TITLE

    internal static Function WINDOW_TITLE
    {
        get
        {
            return GetFunction(WINDOW_TITLEFunctionName, 10263, 1, 1, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion WINDOW_TITLE

    #region WINDOWS

    internal static Function WINDOWS
    {
        get
        {
            // WINDOWS is the one descriptor in this region whose first trailing token class is
            // Array rather than Value.
            return GetFunction(WINDOWSFunctionName, 10091, 0, 2, false, 0, 1, null, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Array, Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value);
        }
    }

    #endregion WINDOWS

    #endregion Private/Internal Methods
}
/// <summary>
/// Decides the token class (Reference, Value or Array) of each token in the formula's postfix list.
/// The Evaluate* overrides first build a FormulaTokenNode tree and reject operands whose class
/// breaks an operator's or function's rules. Evaluate then picks the root class from the formula
/// type and lets FormulaTokenNode.SetTokenClass recurse down, writing the results back into
/// Context.Formula.PostfixTokenList.
/// </summary>
internal class TokenClassResolver : Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaTokenEvaluator<TokenClassResolver.FormulaTokenNode>
{
    #region Constructors

    /// <summary>
    /// One resolver per thread, created lazily by Initialize; threads never share an instance, but
    /// successive formulas on the same thread do.
    /// </summary>
    [System.ThreadStatic]
    private static TokenClassResolver _instance;

    /// <summary>
    /// Set by Initialize. Chooses the root class in Evaluate and whether Reference requests turn on
    /// array forcing in FormulaTokenNode.SetTokenClass.
    /// </summary>
    private FormulaType _formulaType;

    /// <summary>
    /// Private so that instances come only from Initialize.
    /// </summary>
    private TokenClassResolver()
        : base()
    {
    }

    #endregion Constructors

    #region Private/Internal Properties/Indexers/Methods/Static Methods


    /// <summary>
    /// Requires Initialize to have set Context and _formulaType first. Token classes are rewritten
    /// only when the base evaluation completed; otherwise the result is returned as the base
    /// produced it.
    /// </summary>
    public override EvaluationResult<TokenClassResolver.FormulaTokenNode> Evaluate()
    {
        try
        {
            // The tree of nodes built by the Evaluate* overrides comes back in result.Result, and
            // its root is the last token evaluated.
            EvaluationResult<TokenClassResolver.FormulaTokenNode> result = this.Evaluate(false);

            if (result.Completed)
            {
                // Conditional formatting, data validation and defined-name formulas start the
                // top-down pass at Reference; every other type starts at Value. The false flag
                // starts without array forcing, though SetTokenClass turns forcing on at Reference
                // requests in ConditionalFormatting and Defined formulas.
                switch (_formulaType)
                {
                    // The top of the tree has to be a reference.
                    case FormulaType.ConditionalFormatting:
                    case FormulaType.DataValidation:
                    case FormulaType.Defined:
                        result.Result.SetTokenClass(this, Tokens.TokenClass.Reference, false);
                        break;
                    default:
                        result.Result.SetTokenClass(this, Tokens.TokenClass.Value, false);
                        break;
                }
            }

            return result;
        }
        finally
        {
            // Runs even if evaluation throws, so the per-thread instance is always reset before
            // its next use.
            this.Reset();
        }
    }
    /// <summary>
    /// Builds an interior node with both operands as children. Only the intersection, union and
    /// range operators check their operands here; every other binary operator is accepted as is.
    /// </summary>
    protected override TokenClassResolver.FormulaTokenNode EvaluateBinaryOperatorToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.BinaryOperatorToken token, TokenClassResolver.FormulaTokenNode firstOperand, TokenClassResolver.FormulaTokenNode secondOperand)
    {
        Tokens.Token tokenValue = token.Token;
        switch (tokenValue)
        {
            case Tokens.Token.Isect:
            case Tokens.Token.Union:
            case Tokens.Token.Range:
                {
                    // Intersection (i.e. A1:D5 B1:C2), union (i.e. A1:D5, B3:F4) and range
                    // operators require reference operands.
                    if (firstOperand.GetTokenClass(this) != Tokens.TokenClass.Reference
                        || secondOperand.GetTokenClass(this) != Tokens.TokenClass.Reference)
                    {
                        // Reports the failure through OnError and returns a default node, which
                        // has index 0 and a null child array.
                        this.OnError();
                        return default(TokenClassResolver.FormulaTokenNode);
                    }

                    break;
                }
        }

        // _currentTokenIndex is the base evaluator's position of the token being evaluated, so the
        // node can later read and rewrite that exact slot of the postfix list.
        return new TokenClassResolver.FormulaTokenNode(_currentTokenIndex, firstOperand, secondOperand);
    }

    /// <summary>
    /// Some argument positions of a function must hold references; ForcedReferenceIndices lists
    /// those positions, and null means no position is checked.
    /// </summary>
    protected override TokenClassResolver.FormulaTokenNode EvaluateFunctionToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.IFunctionToken token, TokenClassResolver.FormulaTokenNode functionName, TokenClassResolver.FormulaTokenNode[] arguments)
    {
        Function function = token.Function;

        if (function.ForcedReferenceIndices != null)
        {
            foreach (int index in function.ForcedReferenceIndices)
            {
                // Indices at or past arguments.Length are skipped, so an omitted trailing argument
                // is not checked. Example: indices {0, 2} with two arguments checks only argument
                // 0.
                if (index < arguments.Length &&
                    arguments[index].GetTokenClass(this) != Tokens.TokenClass.Reference)
                {
                    // A non-reference argument is still accepted when its own postfix token is an
                    // ErrToken holding InvalidCellReference; any other token class mismatch fails
                    // the evaluation.
                    ushort tokenIndex1 = arguments[index].FormulaTokenIndex;
                    Infragistics.Documents.Excel.FormulaUtilities.Tokens.ErrToken errorToken = this.Context.Formula.PostfixTokenList[tokenIndex1] as Infragistics.Documents.Excel.FormulaUtilities.Tokens.ErrToken;
                    
                    if (errorToken == null || errorToken.Value != ErrorValue.InvalidCellReference)
                    {
                        this.OnError();
                        return default(TokenClassResolver.FormulaTokenNode);
                    }
                }
            }
        }

        // All arguments become children in their original order; SetTokenClass later asks the
        // function token which class each position expects.
        return new TokenClassResolver.FormulaTokenNode(_currentTokenIndex, arguments);
    }
    protected override TokenClassResolver.FormulaTokenNode EvaluateOperandToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.OperandToken token)
    {
        // Operands are leaves; the shared EmptyArray avoids allocating a child array for each one.
        return new TokenClassResolver.FormulaTokenNode(_currentTokenIndex, TokenClassResolver.FormulaTokenNode.EmptyArray);
    }

    protected override TokenClassResolver.FormulaTokenNode EvaluateParenToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.ParenToken token, TokenClassResolver.FormulaTokenNode contents)
    {
        // A paren node has exactly one child, and GetTokenClass and SetTokenClass rely on that by
        // reading _paramNodes[0].
        return new FormulaTokenNode(_currentTokenIndex, contents);
    }

    protected override TokenClassResolver.FormulaTokenNode EvaluateUnaryOperatorToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.UnaryOperatorToken token, TokenClassResolver.FormulaTokenNode operand)
    {
        // One child; SetTokenClass asks the operator token which class that operand should have.
        return new FormulaTokenNode(_currentTokenIndex, operand);
    }
    /// <summary>
    /// Keeps no extra state of its own: _formulaType and Context are overwritten by the next
    /// Initialize.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// Returns the calling thread's instance, creating it on first use, after pointing it at this
    /// context and formula type.
    /// </summary>
    public static TokenClassResolver Initialize(FormulaContext context, FormulaType formulaType)
    {
        if (_instance == null)
        {
            _instance = new TokenClassResolver();
        }

        // Set context and formula type
        _instance._formulaType = formulaType;
        _instance.Context = context;

        return _instance;
    }

    #region SetTokenClass method

    /// <summary>
    /// Writes a class into the postfix list slot at tokenIndex; nothing happens when the token
    /// already reports that class.
    /// </summary>
    private void SetTokenClass(ushort tokenIndex, Tokens.TokenClass tokenClass)
    {
        Tokens.FormulaToken[] tokensArr = this.Context.Formula.PostfixTokenList;
        Tokens.FormulaToken t = tokensArr[(uint)tokenIndex];
        if (t.TokenClass != tokenClass)
        {
            // Operator and MissArg tokens are shared singletons whose class is fixed when built
            // (AddOperator, for one, ignores TokenClass assignments). Moving one of them to Array
            // therefore means replacing the list slot with that type's InstanceArrayClass
            // singleton instead of setting a property.
            if (tokenClass == Tokens.TokenClass.Array)
            {
                Tokens.Token tokenVal = t.Token;
                switch (tokenVal)
                {
                    case Tokens.Token.Add:
                        tokensArr[(uint)tokenIndex] = Tokens.AddOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Sub:
                        tokensArr[(uint)tokenIndex] = Tokens.SubOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Mul:
                        tokensArr[(uint)tokenIndex] = Tokens.MulOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Div:
                        tokensArr[(uint)tokenIndex] = Tokens.DivOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Power:
                        tokensArr[(uint)tokenIndex] = Tokens.PowerOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Concat:
                        tokensArr[(uint)tokenIndex] = Tokens.ConcatOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.LT:
                        tokensArr[(uint)tokenIndex] = Tokens.LTOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.LE:
                        tokensArr[(uint)tokenIndex] = Tokens.LEOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.EQ:
                        tokensArr[(uint)tokenIndex] = Tokens.EQOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.GE:
                        tokensArr[(uint)tokenIndex] = Tokens.GEOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.GT:
                        tokensArr[(uint)tokenIndex] = Tokens.GTOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.NE:
                        tokensArr[(uint)tokenIndex] = Tokens.NEOperator.InstanceArrayClass;
                        return;
                    // Intersection, union, range and paren tokens are not replaced; like operands
                    // and function tokens they fall through to the property assignment below.
                    case Tokens.Token.Isect:
                    case Tokens.Token.Union:
                        break;
                    case Tokens.Token.Range:
                        break;
                    case Tokens.Token.Uplus:
                        tokensArr[(uint)tokenIndex] = Tokens.UplusOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Uminus:
                        tokensArr[(uint)tokenIndex] = Tokens.UminusOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Percent:
                        tokensArr[(uint)tokenIndex] = Tokens.PercentOperator.InstanceArrayClass;
                        return;
                    case Tokens.Token.Paren:
                        break;
                    case Tokens.Token.MissArg:
                        tokensArr[(uint)tokenIndex] = Tokens.MissArgToken.InstanceArrayClass;
                        return;
                }
            }

            // Relies on the token's own TokenClass setter for every token not swapped above, and
            // for every Value or Reference request.
            t.TokenClass = tokenClass;
        }
    }
    #endregion //SetTokenClass method

    #endregion Private/Internal Properties/Indexers/Methods/Static Methods

    #region Structures

    #region FormulaTokenNode Structure

    /// <summary>
    /// One node per evaluated token: the token's index in the postfix list plus the nodes of its
    /// operands or arguments. A node stores no class itself; classes are read from and written to
    /// the token list through the owning resolver.
    /// </summary>
    public struct FormulaTokenNode
    {
        #region Fields/ Constants

        private readonly ushort _formulaTokenIndex;

        /// <summary>
        /// Children in operand or argument order: empty for operands, one entry for parens and
        /// unary operators, and null only in a default node.
        /// </summary>
        private readonly TokenClassResolver.FormulaTokenNode[] _paramNodes;

        /// <summary>
        /// Shared zero-length child array for leaf nodes.
        /// </summary>
        public static readonly TokenClassResolver.FormulaTokenNode[] EmptyArray = new TokenClassResolver.FormulaTokenNode[] { };
        #endregion //Fields/ Constants

        #region Constructors

        public FormulaTokenNode(ushort formulaTokenIndex, params TokenClassResolver.FormulaTokenNode[] paramNodes)
        {
            _formulaTokenIndex = formulaTokenIndex;
            _paramNodes = paramNodes;
        }
        #endregion Constructors

        #region Private/Internal Methods

        /// <summary>
        /// Applies the class the parent expects to this node's token, then recurses into the
        /// children. forceArrayClass is a by-value copy, so turning it on here affects only this
        /// node's subtree and never its siblings.
        /// </summary>
        public void SetTokenClass(TokenClassResolver owner, Tokens.TokenClass tokenClass, bool forceArrayClass)
        {
            Tokens.FormulaToken t = owner.Context.Formula.PostfixTokenList[(uint)_formulaTokenIndex];

            // A requested Reference leaves the token untouched unless array forcing is on and the
            // token currently reports Value; in that case it becomes Array.
            if (tokenClass == Tokens.TokenClass.Reference)
            {
                // ArrayFormula, ConditionalFormatting and Defined formulas turn forcing on at
                // every Reference request. Example: a Defined formula's root is requested as
                // Reference, so forcing starts at the root and every token below that is requested
                // as Value becomes Array.
                switch (owner._formulaType)
                {
                    // Force array token class for these formula types.
                    case FormulaType.ArrayFormula:
                    case FormulaType.ConditionalFormatting:
                    case FormulaType.Defined:
                        forceArrayClass = true;
                        break;
                }

                // We always proceed from top to bottom in this token tree. Therefore, at this point,
                // we know that this reference token is a child of another token. Most of the time,
                // this means that it should keep its reference token class, however, in the case
                // that the paraent requires its children to be value tokens, we have to change
                // this token to a value. It will remain a reference only in some special cases such
                // as when it is being directly addressed by an area token such as range or
                // intersect. Mostly caught by forceArrayClass.
                if (t.TokenClass == Tokens.TokenClass.Value && forceArrayClass)
                {
                    owner.SetTokenClass(this._formulaTokenIndex, Tokens.TokenClass.Array);
                }
            }
            else if (tokenClass == Tokens.TokenClass.Value)
            {
                // With forcing on, a Value request is stored as Array, which keeps the whole
                // subtree in array class.
                if (forceArrayClass)
                {
                    owner.SetTokenClass(this._formulaTokenIndex, Tokens.TokenClass.Array);
                }
                else
                {
                    owner.SetTokenClass(this._formulaTokenIndex, Tokens.TokenClass.Value);
                }
            }
            else if (tokenClass == Tokens.TokenClass.Array)
            {
                // An Array request also turns forcing on for every descendant.
                owner.SetTokenClass(this._formulaTokenIndex, Tokens.TokenClass.Array);
                forceArrayClass = true;
            }

            // A paren passes the same requested class and flag straight to its contents, matching
            // GetTokenClass, which reads through parens.
            if (t is Tokens.ParenToken)
            {
                // Its parameter's token class (stored at index 0) matches its own.
                _paramNodes[0].SetTokenClass(owner, tokenClass, forceArrayClass);
            }
            else
            {
                // ExpectedParameterClassVisitor gives, for this token and argument position i, the
                // class that child should take; forcing set on this node carries into each child's
                // call.
                int count = _paramNodes.Length;
                for (int i = 0; i < count; i++)
                {
                    // Find what class the argument should be.
                    _paramNodes[i].SetTokenClass(owner, t.Accept(Tokens.ExpectedParameterClassVisitor.Instance, i), forceArrayClass);
                }
            }
        }
        #endregion Private/Internal Methods

        #region Properties/Indexers

        #region FormulaTokenIndex

        public ushort FormulaTokenIndex
        {
            get { return _formulaTokenIndex; }
        }
        #endregion FormulaTokenIndex

        /// <summary>
        /// Reads the current class from the postfix list, looking through any depth of nested
        /// parens to the enclosed expression, so a parenthesised reference still counts as a
        /// reference.
        /// </summary>
        public Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetTokenClass(TokenClassResolver owner)
        {
            Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaToken t = owner.Context.Formula.PostfixTokenList[(uint)_formulaTokenIndex];

            if (t is Tokens.ParenToken)
            {
                // Its parameter's token class (stored at index 0) matches its own.
                return _paramNodes[0].GetTokenClass(owner);
            }
            else
            {
                return t.TokenClass;
            }
        }

        #endregion Properties/Indexers
    }
    #endregion //FormulaTokenNode Structure

    #endregion Structures
}
/// <summary>
/// Ties IF and CHOOSE attribute tokens to the skip tokens of their arguments and to the index of
/// the selector function itself. Attribute tokens are pushed when visited and AttrSkip tokens are
/// pushed with their index. When the closing selector function token is evaluated, the entries are
/// popped and written into those tokens. Every Evaluate* override otherwise returns the token
/// itself.
/// </summary>
internal class TokenReferenceResolver : Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaTokenEvaluator<Tokens.FormulaToken>
{
    #region Constructors

    /// <summary>
    /// One resolver per thread, created lazily by Initialize.
    /// </summary>
    [System.ThreadStatic]
    private static TokenReferenceResolver _instance;
    /// <summary>
    /// List the base evaluator walks through the PostfixTokenList override; it may differ from
    /// Context.Formula's list when passed to the two-argument Initialize.
    /// </summary>
    private Tokens.FormulaToken[] _postfixTokenList;

    /// <summary>
    /// Pending AttrIf and AttrChoose tokens. Nested selectors close innermost first in postfix
    /// order, so a stack pairs each selector function with its own attribute token.
    /// </summary>
    private Stack<Tokens.FormulaToken> _ifAndChooseTokens = new Stack<Tokens.FormulaToken>();
    /// <summary>
    /// Pending skip tokens with their postfix indices, popped in batches sized by the closing
    /// selector's argument count.
    /// </summary>
    private Stack<SkipTokenInfo> _skipTokens = new Stack<SkipTokenInfo>();

    private TokenReferenceResolver()
        : base()
    {
    }

    #endregion Constructors

    #region Private/Internal Methods

    protected override Tokens.FormulaToken EvaluateBinaryOperatorToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.BinaryOperatorToken token, Tokens.FormulaToken firstOperand, Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaToken secondOperand)
    {
        return token;
    }
    protected override Tokens.FormulaToken EvaluateFunctionToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.IFunctionToken token, Tokens.FormulaToken functionName, Tokens.FormulaToken[] arguments)
    {
        // If this is an Optimizable Selector ("IF" or "CHOOSE"),
        // We have to change the "SKIP" tokens to jump to the IF or CHOOSE instead of the
        // token past the skip.
        Tokens.FunctionVOperator functionVToken = token as Tokens.FunctionVOperator;
        // Only optimizable selector function tokens with a pending attribute token are rewired;
        // any other function token is returned unchanged.
        if (functionVToken != null && functionVToken.Function.IsOptimizableSelector && this._ifAndChooseTokens.Count > 0)
        {
            // This branch expects an AttrIfToken on top of the stack; the ID 100 branch below
            // expects an AttrChooseToken.
            if (functionVToken.Function.ID == 1)
            {
                Tokens.AttrIfToken attrIf = this._ifAndChooseTokens.Pop() as Tokens.AttrIfToken;
                // Any other attribute token on top is reported through OnError; it has already
                // been popped from the stack.
                if (attrIf == null)
                {
                    this.OnError();
                    return token.FormulaToken;
                }

                // Clears indices left from an earlier run so the list is rebuilt rather than
                // appended to.
                attrIf.SkipTokenIndexes.Clear();
                attrIf.IfFunctionIndex = _currentTokenIndex;

                // One skip is popped per argument after the first: with 3 arguments, i takes 1 and
                // 2 and two entries are popped. Each pop yields the later-pushed skip, so
                // inserting at index 0 leaves SkipTokenIndexes in postfix order.
                for (int i = 1; i < arguments.Length; i++)
                {
                    SkipTokenInfo skipTokenInfo = _skipTokens.Pop();
                    attrIf.SkipTokenIndexes.Insert(0, skipTokenInfo.Index);

                    // Each skip token also records the index of the selector function that owns
                    // it.
                    skipTokenInfo.Token.OwningSelectorFunctionIndex = _currentTokenIndex;
                }
            }
            else if (functionVToken.Function.ID == 100)
            {
                Tokens.AttrChooseToken attrChoose = this._ifAndChooseTokens.Pop() as Tokens.AttrChooseToken;
                // A token of another type on top returns the function token with no further
                // changes; the popped token is not put back.
                if (attrChoose == null)
                    return token.FormulaToken;

                attrChoose.SkipTokenIndexes.Clear();
                attrChoose.ChooseFunctionIndex = _currentTokenIndex;

                // Same pairing as the branch above: with four arguments, three skip entries are
                // popped and stored in postfix order.
                for (int i = 1; i < arguments.Length; i++)
                {
                    SkipTokenInfo skipTokenInfo = _skipTokens.Pop();
                    attrChoose.SkipTokenIndexes.Insert(0, skipTokenInfo.Index);

                    skipTokenInfo.Token.OwningSelectorFunctionIndex = _currentTokenIndex;
                }
            }
        }
        return token.FormulaToken;
    }

    protected override Tokens.FormulaToken EvaluateOperandToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.OperandToken token)
    {
        return token;
    }

    protected override Tokens.FormulaToken EvaluateParenToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.ParenToken token, Tokens.FormulaToken contents)
    {
        return token;
    }

    protected override Tokens.FormulaToken EvaluateUnaryOperatorToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.UnaryOperatorToken token, Tokens.FormulaToken operand)
    {
        return token;
    }

    /// <summary>
    /// Replaces the list the base evaluator walks, so a caller-supplied list can be processed
    /// instead of the formula's own.
    /// </summary>
    protected override Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaToken[] PostfixTokenList
    {
        get { return _postfixTokenList; }
    }

    /// <summary>
    /// Clears both stacks and the list, so entries left by an unbalanced or failed run cannot pair
    /// with the next formula's tokens.
    /// </summary>
    public override void Reset()
    {
        _ifAndChooseTokens.Clear();
        _postfixTokenList = null;
        _skipTokens.Clear();
        
        base.Reset();
    }

    /// <summary>
    /// Records the attribute token until the selector function that follows it in postfix order is
    /// evaluated.
    /// </summary>
    public override bool VisitAttrChooseToken(Tokens.AttrChooseToken token)
    {
        _ifAndChooseTokens.Push(token);
        return true;
    }

    public override bool VisitAttrIfToken(Tokens.AttrIfToken token)
    {
        _ifAndChooseTokens.Push(token);
        return true;
    }

    /// <summary>
    /// _currentTokenIndex is this skip token's own position in the list being walked.
    /// </summary>
    public override bool VisitAttrSkipToken(Tokens.AttrSkipToken token)
    {
        _skipTokens.Push(new SkipTokenInfo(token, _currentTokenIndex));
        return true;
    }


    /// <summary>
    /// Processes the context formula's own postfix token list.
    /// </summary>
    public static TokenReferenceResolver Initialize(FormulaContext context)
    {
        return Initialize(context, context.Formula.PostfixTokenList);
    }

    /// <summary>
    /// Returns the calling thread's instance, creating it on first use, after pointing it at this
    /// context and token list.
    /// </summary>
    public static TokenReferenceResolver Initialize(FormulaContext context, Tokens.FormulaToken[] postfixTokenList)
    {
        if (_instance == null)
        {
            _instance = new TokenReferenceResolver();
        }

        // Set context and postfix token list
        _instance._postfixTokenList = postfixTokenList;
        _instance.Context = context;

        return _instance;
    }
    #endregion Private/Internal Methods

    #region Structure

    /// <summary>
    /// Pairs a skip token with its postfix index, because the owning attribute token stores skips
    /// only by index.
    /// </summary>
    private struct SkipTokenInfo
    {
        public readonly Tokens.AttrSkipToken Token;
        public readonly ushort Index;

        public SkipTokenInfo(Tokens.AttrSkipToken token, ushort index)
        {
            Token = token;
            Index = index;
        }
    }



    #endregion Structure
}
/// <summary>
/// A formula string generator that can process formulae that contain tokens which may not be supported by the current file format.
/// </summary>
	internal class XLSXFormulaStringGenerator : FormulaStringGenerator
{
    #region Constants

    /// <summary>
    /// Prefix put before add-in function names that are not flagged as Excel 2007-only.
    /// </summary>
    public const string AddInFunctionNamePrefix = "_xll.";
    /// <summary>
    /// Prefix put before Excel 2007-only add-in function names flagged NeedsFutureFunctionPrefix.
    /// </summary>
    public const string FutureFunctionNamePrefix = "_xlfn.";
    #endregion //Constants

    #region Constructors

	/// <summary>
	/// One generator per thread, created lazily by Initialize.
	/// </summary>
	[System.ThreadStatic]
	private static XLSXFormulaStringGenerator _instance;

	/// <summary>
	/// Passed to each token's ToString in GetTokenString; null between runs.
	/// </summary>
	private Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo _getReferenceStringContext;

	private XLSXFormulaStringGenerator()
	{
	}

	#region Initialize (single)

    /// <summary>
    /// Always uses A1 references and the invariant culture, so the text does not depend on the
    /// current thread's culture.
    /// </summary>
    public static XLSXFormulaStringGenerator Initialize(Infragistics.Documents.Excel.Formula formula, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getReferenceStringContext)
    {
		if (_instance == null)
			_instance = new XLSXFormulaStringGenerator();

		_instance._getReferenceStringContext = getReferenceStringContext;

		FormulaContext context = new FormulaContext(formula, CellReferenceMode.A1, System.Globalization.CultureInfo.InvariantCulture);

		FormulaStringGenerator.InitializeHelper(_instance, context, false);

        return _instance;
    }

	#endregion //Initialize (single)



	#endregion //Constructors

	#region Base Class Overrides

	#region CreateFunctionNameStackItem

	/// <summary>
	/// Only FunctionOperator tokens for add-in functions get a prefix: _xll. when not Excel
	/// 2007-only, otherwise _xlfn. if NeedsFutureFunctionPrefix is set. Example: a non-2007 add-in
	/// MYFUNC becomes "_xll.MYFUNC".
	/// </summary>
	protected override string CreateFunctionNameStackItem(Infragistics.Documents.Excel.FormulaUtilities.Tokens.IFunctionToken token, string functionName)
	{
        Infragistics.Documents.Excel.FormulaUtilities.Tokens.FunctionOperator functionToken = token as Infragistics.Documents.Excel.FormulaUtilities.Tokens.FunctionOperator;
        if (functionToken != null && functionToken.Function.IsAddIn)
        {
            if (!functionToken.Function.IsExcel2007OnlyFunction)
                functionName = AddInFunctionNamePrefix + functionName;
            else if (functionToken.Function.NeedsFutureFunctionPrefix)
                functionName = FutureFunctionNamePrefix + functionName;
        }

		return functionName;
	}

	#endregion //CreateFunctionNameStackItem

	#region EvaluateFunctionToken

	protected override string EvaluateFunctionToken(Infragistics.Documents.Excel.FormulaUtilities.Tokens.IFunctionToken token, string functionName, string[] arguments)
	{
		Function function = token.Function;
		// Functions needing the future prefix rebuild their name from function.Name through
		// CreateFunctionNameStackItem, replacing the name passed in; that method still adds a
		// prefix only under its own add-in conditions.
		if (function != null && function.NeedsFutureFunctionPrefix)
			functionName = this.CreateFunctionNameStackItem(token, function.Name);

		return base.EvaluateFunctionToken(token, functionName, arguments);
	}

	#endregion //EvaluateFunctionToken

	#region GetTokenString

	/// <summary>
	/// Built-in names scoped to a worksheet are written as the sheet reference string followed by
	/// "_xlnm." and the name. Everything else, including workbook-scoped built-in names, uses the
	/// token's own ToString with the stored reference context.
	/// </summary>
	protected override string GetTokenString(Infragistics.Documents.Excel.FormulaUtilities.Tokens.FormulaToken token)
	{
		Tokens.NameToken nameToken = token as Tokens.NameToken;
		if (nameToken != null)
		{
			NamedReferenceBase namedReference = nameToken.NamedReference;

			if (namedReference != null && namedReference.IsBuiltIn)
			{
				Worksheet worksheet = namedReference.Scope as Worksheet;
				if (worksheet != null)
				{
					string localName = Utilities.CreateReferenceString(null, worksheet.Name);
					return localName + "_xlnm." + namedReference.Name;
				}
			}
		}

		return token.ToString(this.Context, _getReferenceStringContext);
	}

	#endregion //GetTokenString

	#region ShouldIncludeEqualsSign

	/// <summary>
	/// Generated formula text has no leading equals sign.
	/// </summary>
	protected override bool ShouldIncludeEqualsSign
	{
		get { return false; }
	}

	#endregion //ShouldIncludeEqualsSign

	#endregion //Base Class Overrides

	#region Private/Internal Methods


	#region Reset

	/// <summary>
	/// Drops the reference context before the base reset so the per-thread instance keeps nothing
	/// from the last formula.
	/// </summary>
	public override void Reset()
	{
		_getReferenceStringContext = null;

		base.Reset();
	}

	#endregion //Reset

	#endregion //Private/Internal Methods
}
}
