/*
 * Produces a copy of a formula token so that one formula's tokens can be changed without touching
 * another's. Reference, area, attribute, name and table tokens each get a new instance carrying
 * the same addresses, worksheet reference, token class and skip indexes. Any token type without
 * its own override falls through to DefaultVisit and comes back as the very same object. Callers
 * reach it through a token's Accept<TResult> with the shared Instance, and since the visitor keeps
 * no fields, one instance can serve every call.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class CloneTokenVisitor : FormulaTokenVisitor<FormulaToken>
    {
        public static CloneTokenVisitor Instance = new CloneTokenVisitor();

        /// <summary>
        /// Token types with no override here are handed back unchanged, so the result is shared,
        /// not copied.
        /// </summary>
        public override FormulaToken DefaultVisit(FormulaToken token)
        {
            return token;
        }

        /// <summary>
        /// Nothing to clear: the visitor holds no state between visits.
        /// </summary>
        public override void Reset()
        {
        }

        public override FormulaToken VisitArea3DNToken(Area3DNToken token)
        {
            // The token class is passed through so the copy keeps the same reference, value or
            // array role as the source.
            return new Area3DNToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitArea3DToken(Area3DToken token)
        {
            return new Area3DToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaErr3DToken(AreaErr3DToken token)
        {
            return new AreaErr3DToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaNToken(AreaNToken token)
        {
            return new AreaNToken(token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaToken(AreaToken token)
        {
            return new AreaToken(token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAttrChooseToken(AttrChooseToken token)
        {
            // The new token starts with its own skip list, filled entry by entry, so later edits
            // to either token's list leave the other alone.
            AttrChooseToken t = new AttrChooseToken();
            t.ChooseFunctionIndex = token.ChooseFunctionIndex;
            foreach (ushort i in token.SkipTokenIndexes)
                t.SkipTokenIndexes.Add(i);
            return t;
        }

        public override FormulaToken VisitAttrIfToken(AttrIfToken token)
        {
            AttrIfToken t = new AttrIfToken();
            t.IfFunctionIndex = token.IfFunctionIndex;
            foreach (ushort i in token.SkipTokenIndexes)
                t.SkipTokenIndexes.Add(i);
            return t;
        }

        public override FormulaToken VisitAttrSkipToken(AttrSkipToken token)
        {
            AttrSkipToken t = new AttrSkipToken();
            // Only the owning selector index is carried over.
            t.OwningSelectorFunctionIndex = token.OwningSelectorFunctionIndex;
            return t;
        }

        public override FormulaToken VisitExpToken(ExpToken token)
        {
            return new ExpToken(token.CellAddress);
        }

        public override FormulaToken VisitMemAreaOperator(MemAreaOperator token)
        {
            MemAreaOperator tok = new MemAreaOperator(token.TokenClass);
            tok.SizeOfRefSubExpression = token.SizeOfRefSubExpression;
            // The Ranges array is rebuilt rather than assigned, so copy and source do not share
            // one array; for two ranges, a new array of length 2 receives both elements in order.
            tok.Ranges = new CellAddressRange[token.Ranges.Length];
            for (int i = 0; i < token.Ranges.Length; ++i)
                tok.Ranges[i] = token.Ranges[i];
            return tok;
        }

        public override FormulaToken VisitNameToken(NameToken token)
        {
            // The second constructor argument is true, as in VisitNameXToken; the named reference
            // is assigned directly, so both tokens point at the same object.
            NameToken t = new NameToken(token.TokenClass, true);
            t.NamedReference = token.NamedReference;
            return t;
        }

        public override FormulaToken VisitNameXToken(NameXToken token)
        {
            NameXToken t = new NameXToken(token.TokenClass, true);
            // Both the worksheet reference and the named reference are shared with the source
            // token.
            t.WorksheetReference = token.WorksheetReference;
            t.NamedReference = token.NamedReference;
            return t;
        }

        public override FormulaToken VisitRefErr3DToken(RefErr3dToken token)
        {
            return new RefErr3dToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRef3DNToken(Ref3DNToken token)
        {
            return new Ref3DNToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRef3DToken(Ref3DToken token)
        {
            return new Ref3DToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRefNToken(RefNToken token)
        {
            return new RefNToken(token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRefToken(RefToken token)
        {
            return new RefToken(token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitTblToken(TblToken token)
        {
            return new TblToken(token.CellAddress);
        }

        public override FormulaToken VisitStructuredTableReference(StructuredTableReference token)
        {
            // Copying is left to the StructuredTableReference constructor that takes an existing
            // token.
            return new StructuredTableReference(token);
        }
    }
}
