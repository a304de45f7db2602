/*
 * Connects grid columns and summaries to the calc engine and builds the grid's own references for
 * it. FormulaHolder keeps one column's or summary's formula text, escaped reference name and
 * lazily created reference. It adds, removes, re-adds and re-registers them with the layout's calc
 * manager, but only when a manager is present and notifications are not suspended.
 * UltraGridRefBase is the shared base for grid references: it resolves band and column context
 * through the parent chain, compares references by their parsed tuples and group-by columns, and
 * folds references on root rows into band-level ones. It also builds column ranges. GridReference
 * is the root reference: it is named after the grid, resolves fully qualified names and lists band
 * references as its children.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Per-client formula state for exactly one SummarySettings or UltraGridColumn, both enforced
    /// by the constructor. Every calc-network operation checks the layout's manager, the reference
    /// and the suspension flag first, so calls made while any of them is unavailable do nothing.
    /// </summary>
    internal class FormulaHolder
    {
        /// <summary>
        /// Created lazily by CalcReference on the first read that has a layout, and kept from then
        /// on.
        /// </summary>
        FormulaRefBase calcReference;
        string formula;
        object clientObject;
        Infragistics.Win.CalcEngine.IFormulaValueConverter formulaValueConverter;
        /// <summary>
        /// Null marks the cached name as dirty; EnsureReferenceNameInitialized rebuilds it and
        /// normalizedReferenceName together.
        /// </summary>
        string referenceName = null;
        string normalizedReferenceName;
        /// <summary>
        /// Stays -1 until a key-less client first asks its band for an internal index. The index is
        /// then kept, so a rebuilt name reuses the same number after the cache is dirtied.
        /// </summary>
        int clientObjectIndex = -1;

        /// <summary>
        /// Rejects null with ArgumentNullException and any other client type with
        /// ArgumentException, so the casts in Layout, CalcReference and
        /// EnsureReferenceNameInitialized can rely on one of the two types.
        /// </summary>
        internal FormulaHolder(object clientObject)
        {
            if (clientObject == null)
            {
                throw new ArgumentNullException("clientObject");
            }

            if (!(clientObject is SummarySettings) && !(clientObject is UltraGridColumn))
            {
                throw new ArgumentException();
            }

            this.clientObject = clientObject;
        }

        internal string Formula
        {
            get
            {
                return this.formula;
            }

            set
            {
                // Assigning the current value does nothing. A changed value is stored first and
                // then registered, but only if ReaddFormulaToCalcNetwork's conditions hold;
                // otherwise it waits for a later re-add.
                if (this.formula != value)
                {
                    this.formula = value;
                    this.ReaddFormulaToCalcNetwork();
                }
            }
        }

        internal Infragistics.Win.CalcEngine.IFormulaValueConverter FormulaValueConverter
        {
            get
            {
                return this.formulaValueConverter;
            }

            set
            {
                this.formulaValueConverter = value;
            }
        }

        internal bool HasActiveFormula
        {
            get
            {
                // A non-null CalcManager implies a layout, and the constructor fixes the client
                // type, so CalcReference is non-null by the time ElementName is read.
                return this.formula != null &&
                    this.formula.Length > 0 &&
                    this.CalcManager != null &&
                    this.CalcReference.ElementName != null &&
                    this.CalcReference.ElementName.Length > 0;
            }
        }

        private UltraGridLayout Layout
        {
            get
            {
                if (this.clientObject is SummarySettings)
                {
                    return ((SummarySettings)this.clientObject).Layout;
                }
                else if (this.clientObject is UltraGridColumn)
                {
                    return ((UltraGridColumn)this.clientObject).Layout;
                }

                // Unreachable for instances built by the constructor, which admits only the two
                // types above.
                return null;
            }
        }

        private void DirtyCachedReferenceName()
        {
            this.referenceName = null;
        }

        /// <summary>
        /// Does nothing while a non-empty name is cached. Otherwise it uses the client's Key. For a
        /// key-less summary that was given index 3, the name becomes "_Summary_3". The name is then
        /// escaped for the reference parser, and a lowercased copy is stored in the calc culture
        /// for case-insensitive comparison.
        /// </summary>
        private void EnsureReferenceNameInitialized()
        {
            if (this.referenceName != null && this.referenceName.Length > 0)
            {
                return;
            }

            if (this.clientObject is SummarySettings)
            {
                SummarySettings sumSettings = (SummarySettings)this.clientObject;
                Debug.Assert(sumSettings.Key != null, "The SummarySettings instance does not have a key!");
                this.referenceName = sumSettings.Key;

                if (this.referenceName == null || this.referenceName.Length == 0)
                {
                    if (this.clientObjectIndex == -1)
                    {
                        this.clientObjectIndex = sumSettings.Band.GetNextInternalSummaryFormulaNameIndex();
                    }

                    this.referenceName = "_Summary_" + this.clientObjectIndex;
                }
            }
            else if (this.clientObject is UltraGridColumn)
            {
                UltraGridColumn column = (UltraGridColumn)this.clientObject;
                Debug.Assert(column.Key != null, "The Column does not have a key!");
                this.referenceName = column.Key;

                if (this.referenceName == null || this.referenceName.Length == 0)
                {
                    if (this.clientObjectIndex == -1)
                    {
                        this.clientObjectIndex = column.Band.GetNextInternalColumnFormulaNameIndex();
                    }

                    this.referenceName = "_Summary_" + this.clientObjectIndex;
                }
            }

            // Escaping runs after the fallback name is chosen, so both keys and generated names
            // are stored in parser-safe form.
            this.referenceName = Infragistics.Win.CalcEngine.RefParser.EscapeString(this.referenceName, false);
            this.normalizedReferenceName = this.referenceName.ToLower(RefUtils.UltraCalcCulture);
        }

        internal string ReferenceName
        {
            get
            {
                this.EnsureReferenceNameInitialized();
                return this.referenceName;
            }
        }

        internal string NormalizedCalcReferenceName
        {
            get
            {
                this.EnsureReferenceNameInitialized();
                return this.normalizedReferenceName;
            }
        }

        internal Infragistics.Win.CalcEngine.IUltraCalcManager CalcManager
        {
            get
            {
                // The assert flags a missing layout in debug builds; release builds fall through
                // and return null.
                Debug.Assert(this.Layout != null, "The formula holder may not have a layout!");

                if (this.Layout == null)
                {
                    return null;
                }

                return this.Layout.CalcManager;
            }
        }

        internal FormulaRefBase CalcReference
        {
            get
            {
                // Nothing is created while the layout is null, so callers must handle a null
                // result until the client belongs to a layout.
                if (this.calcReference == null && this.Layout != null)
                {
                    if (this.clientObject is UltraGridColumn)
                    {
                        this.calcReference = new ColumnReference((UltraGridColumn)this.clientObject);
                    }
                    else if (this.clientObject is SummarySettings)
                    {
                        this.calcReference = new SummarySettingsReference((SummarySettings)this.clientObject);
                    }
                }

                return this.calcReference;
            }
        }

        /// <summary>
        /// Unlike HasActiveFormula, this ignores the formula text and the manager; it only requires
        /// a reference with a non-empty element name.
        /// </summary>
        internal bool HasValidReference
        {
            get
            {
                return this.CalcReference != null &&
                    this.CalcReference.ElementName != null &&
                    this.CalcReference.ElementName.Length > 0;
            }
        }

        internal bool CalcManagerNotificationsSuspended
        {
            get
            {
                if (this.Layout != null)
                {
                    return this.Layout.CalcManagerNotificationsSuspended;
                }
                else
                {
                    // With no layout the holder counts as suspended, which turns every add, remove
                    // and register call into a no-op.
                    return true;
                }
            }
        }

        /// <summary>
        /// Reads the field directly, so unlike CalcReference it never creates the reference as a
        /// side effect.
        /// </summary>
        internal bool HasCalcReference
        {
            get
            {
                return this.calcReference != null;
            }
        }

        internal void AddReferenceToCalcNetwork()
        {
            // A null old manager skips the removal step, so this only adds to the current manager
            // and registers the formula.
            this.ReaddReferenceToCalcNetwork(null);
        }

        /// <summary>
        /// Requires the same conditions as adding. When notifications are suspended the reference
        /// stays in the network.
        /// </summary>
        internal void RemoveReferenceFromCalcNetwork()
        {
            Infragistics.Win.CalcEngine.IUltraCalcManager calcManager = this.CalcManager;
            if (calcManager != null &&
                this.HasValidReference &&
                !this.CalcManagerNotificationsSuspended)
            {
                calcManager.RemoveReference(this.CalcReference);

                // Dirty the cached reference name caches since they may not really be valid once
                // it's removed from the CalcNetwork.
                //
                this.DirtyCachedReferenceName();
            }
        }

        /// <summary>
        /// Used when the reference may have been registered with another manager. The current
        /// manager is read first; the reference is removed from oldCalcManager, the name cache is
        /// cleared, and then the reference is added to the current manager and the formula
        /// registered again.
        /// </summary>
        internal void ReaddReferenceToCalcNetwork(Infragistics.Win.CalcEngine.IUltraCalcManager oldCalcManager)
        {
            if (this.HasValidReference &&
                !this.CalcManagerNotificationsSuspended)
            {
                Infragistics.Win.CalcEngine.IUltraCalcManager calcManager = this.CalcManager;
                if (oldCalcManager != null && this.CalcReference != null)
                {
                    oldCalcManager.RemoveReference(this.CalcReference);
                }

                // Dirty the cached reference name caches since they may not really be valid once
                // they are re-added to a different CalcNetwork.
                //
                this.DirtyCachedReferenceName();
                if (calcManager != null && this.CalcReference != null)
                {
                    calcManager.AddReference(this.CalcReference);

                    // When the reference is added to the calc network, that will cause
                    // the formula and this instance to be registered with one another.
                    // However, if the calc network's recalc cycle is paused, then the 
                    // formula will be dirtied and recalced later, so we need to readd it.
                    //
                    this.ReaddFormulaToCalcNetwork();
                }
            }
        }

        /// <summary>
        /// Passes the stored formula as is, so a null or empty formula is also handed to
        /// RegisterFormula.
        /// </summary>
        internal void ReaddFormulaToCalcNetwork()
        {
            if (this.CalcManager != null &&
                this.HasValidReference &&
                !this.CalcManagerNotificationsSuspended)
            {
                this.CalcReference.RegisterFormula(this.formula);
            }
        }
    }

    #region UltraGridRefBase
    /// <summary>
    /// Base for the grid's calc references. It holds the owning layout and an optional context
    /// object (band, column or grid) and supplies the band and column resolution, containment,
    /// filtering and range logic the derived references share.
    /// </summary>
    internal abstract class UltraGridRefBase : Infragistics.Win.CalcEngine.RefBase
    {
        private UltraGridLayout layout;
        private Object context;

        // If the parser changes (ex. a RecalcDeferred() is called so the
        // reference gets copied), the reference's parser must be reset
        // so it will find the new recalcDeferred refererences.
        //
        private int verifiedParserInstanceVersion = 0;
        /// <summary>
        /// When true, RecalcDeferred always reads false and any assigned value is stored as false.
        /// </summary>
        internal bool disableRecalcDeferredOverride = false;

        /// <summary>
        /// The layout is required because CalcManager, FindRoot, Grid and RecalcDeferred all
        /// dereference it; the context may be null.
        /// </summary>
        internal UltraGridRefBase(UltraGridLayout layout, Object context)
        {
            if (layout == null)
            {
                throw new ArgumentNullException("layout");
            }

            this.layout = layout;
            this.context = context;
        }

        internal virtual int ParserInstanceVersion
        {
            get
            {
                return 0;
            }
        }

        public override Infragistics.Win.CalcEngine.RefParser ParsedReference
        {
            get
            {
                // The cached parser is cleared at most once per version change, because the new
                // version is recorded right after the reset.
                if (this.verifiedParserInstanceVersion != this.ParserInstanceVersion)
                {
                    this.ParsedReference = null;
                    this.verifiedParserInstanceVersion = this.ParserInstanceVersion;
                }

                return base.ParsedReference;
            }

            set
            {
                base.ParsedReference = value;
            }
        }

        internal UltraGridLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        internal UltraGridBase Grid
        {
            get
            {
                return this.Layout.Grid;
            }
        }

        /// <summary>
        /// Looks in this order: a band context, the band of the column context, then the nearest
        /// grid reference up the BaseParent chain. It yields null when the chain ends at
        /// GridReference, whose parent is null.
        /// </summary>
        internal virtual UltraGridBand BandContext
        {
            get
            {
                if (this.Context is UltraGridBand)
                {
                    return (UltraGridBand)this.Context;
                }
                else if (this.ColumnContext != null)
                {
                    return this.ColumnContext.Band;
                }
                else if (this.BaseParent is UltraGridRefBase)
                {
                    return ((UltraGridRefBase)this.BaseParent).BandContext;
                }

                return null;
            }
        }

        /// <summary>
        /// A column context is either this reference's own context or inherited from an ancestor
        /// grid reference, and is null at the root.
        /// </summary>
        internal virtual UltraGridColumn ColumnContext
        {
            get
            {
                if (this.Context is UltraGridColumn)
                {
                    return (UltraGridColumn)this.Context;
                }
                else if (this.BaseParent is UltraGridRefBase)
                {
                    return ((UltraGridRefBase)this.BaseParent).ColumnContext;
                }

                return null;
            }
        }

        protected Infragistics.Win.CalcEngine.IUltraCalcManager CalcManager
        {
            get
            {
                return this.Layout.CalcManager;
            }
        }

        /// <summary>
        /// The default repaints the whole grid element; it is virtual so derived references can
        /// repaint a smaller area.
        /// </summary>
        internal virtual void InvalidateUIElement()
        {
            if (this.Layout != null)
            {
                this.Layout.DirtyGridElement();
            }
        }

        internal void NotifyCalcEngineValueChanged()
        {
            if (this.CalcManager != null)
            {
                this.CalcManager.NotifyValueChanged(this);
            }
        }

        /// <summary>
        /// The root of every grid reference is the layout's GridReference.
        /// </summary>
        protected override Infragistics.Win.CalcEngine.RefBase FindRoot()
        {
            return this.Layout.CalcReference;
        }

        /// <summary>
        /// The base refuses all lookups with an error reference wrapping NotSupportedException.
        /// Only references that can have children override these lookup methods.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                new NotSupportedException());
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindAll(string name)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                new NotSupportedException());
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name, System.String index)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                new NotSupportedException());
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name, System.Int32 index, System.Boolean isRelative)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                new NotSupportedException());
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindSummaryItem(string name)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                new NotSupportedException());
        }

        #region Context

        public override Object Context
        {
            get
            {
                return this.context;
            }
        }

        #endregion // Context   
 
        /// <summary>
        /// Backs ContainsReference (isProperSubset false, using RefTuple.Contains) and
        /// IsSubsetReference (true, using RefTuple.IsSubset). A cell is contained in a column
        /// reference when it belongs to that column. Two summary references match by normalized
        /// absolute name. Otherwise both parsers must be fully qualified or root and non-empty, and
        /// their first tuples must match. Inputs that are not grid references fall back to the
        /// engine's default containment test.
        /// </summary>
        protected virtual bool ContainsReferenceHelper(Infragistics.Win.CalcEngine.IUltraCalcReference inReference,
            bool isProperSubset)
        {
            Infragistics.Win.CalcEngine.RefBase inRefBase = inReference as Infragistics.Win.CalcEngine.RefBase;
            UltraGridRefBase baseRef = RefUtils.GetUnderlyingReference(inRefBase) as UltraGridRefBase;

            if (inRefBase != null && baseRef != null)
            {
                if (inRefBase is CellReference && this is ColumnReference)
                {
                    return ((CellReference)inRefBase).Cell.Column == ((ColumnReference)this).Column;
                }

                // Special case for the SummarySettingsReference. There are times when the same summary
                // is represented by two different SummarySettings instances. In those cases, we want
                // to use the key instead of the instance itself.
                if (this is SummarySettingsReference && inRefBase is SummarySettingsReference)
                    return String.Equals(this.NormalizedAbsoluteName, inRefBase.NormalizedAbsoluteName);

                Infragistics.Win.CalcEngine.RefParser thisParser = this.ParsedReference;
                Infragistics.Win.CalcEngine.RefParser inParser = inRefBase.ParsedReference;
                // Relative references have no fixed position in the grid, so they are never
                // treated as containing or contained.
                if ((!thisParser.IsFullyQualified && !thisParser.IsRoot) ||
                    (!inParser.IsFullyQualified && !inParser.IsRoot) ||
                    thisParser.TupleCount <= 0 ||
                    inParser.TupleCount <= 0)
                {
                    return false;
                }

                bool rootMatches;
                if (isProperSubset == false)
                {
                    rootMatches = thisParser[0].Contains(inParser[0]);
                }
                else
                {
                    rootMatches = thisParser[0].IsSubset(inParser[0]);
                }

                if (rootMatches == false)
                {
                    return false;
                }
                else
                {
                    List<Infragistics.Win.CalcEngine.RefTuple> thisGroupbys =
                        RefUtils.InsertGroupByColumnTuples(this.Layout, thisParser);
                    List<Infragistics.Win.CalcEngine.RefTuple> inGroupbys =
                        RefUtils.InsertGroupByColumnTuples(this.Layout, inParser);

                    // A reference that is a group by column is considered a superset if it
                    // has the same groupbys AND at least as many additional groupbys.
                    //
                    if ((thisGroupbys != null) &&
                        (inGroupbys != null) &&
                        (thisGroupbys.Count <= inGroupbys.Count))
                    {
                        bool allMatch = true;
                        for (int i = 0; allMatch && i < thisGroupbys.Count; ++i)
                        {
                            if (isProperSubset == false)
                            {
                                allMatch = thisGroupbys[i].Contains(inGroupbys[i]);
                            }
                            else
                            {
                                allMatch = thisGroupbys[i].IsSubset(inGroupbys[i]);
                            }
                        }

                        return allMatch;
                    }
                }
            }

            return base.ContainsReference(inReference);
        }

        public override bool ContainsReference(Infragistics.Win.CalcEngine.IUltraCalcReference inReference)
        {
            return this.ContainsReferenceHelper(inReference, false);
        }

        public override bool IsSubsetReference(Infragistics.Win.CalcEngine.IUltraCalcReference inReference)
        {
            return this.ContainsReferenceHelper(inReference, true);
        }

        /// <summary>
        /// Replaces a nested column, band or summary-settings reference over the root rows
        /// collection, or a summary value over root rows, with the matching band-level reference.
        /// This lets root-level results compare and resolve like plain column references. Anything
        /// else is returned unchanged.
        /// </summary>
        internal static Infragistics.Win.CalcEngine.IUltraCalcReference FilterReference(Infragistics.Win.CalcEngine.IUltraCalcReference result)
        {
            NestedReference nestedRef = RefUtils.GetUnderlyingReference(result) as NestedReference;
            Infragistics.Win.CalcEngine.RefBase filteredRef = null;
            
            if (nestedRef != null && nestedRef.Rows.IsRootRowsCollection)
            {
                if (nestedRef is NestedColumnReference)
                {
                    filteredRef = RefUtils.GetColumnReference(((NestedColumnReference)nestedRef).Column);
                }
                else if (nestedRef is NestedBandReference)
                {
                    filteredRef = RefUtils.GetBandReference(((NestedBandReference)nestedRef).Band);
                }
                else if (nestedRef is NestedSummarySettingsReference)
                {
                    filteredRef = ((NestedSummarySettingsReference)nestedRef).SummaryReference;
                }
            }
            else
            {
                SummaryValueReference sumRef = RefUtils.GetUnderlyingReference(result) as SummaryValueReference;
                if (sumRef != null &&
                    sumRef.SummaryValue.ParentRows.IsRootRowsCollection)
                {
                    filteredRef = RefUtils.GetSummarySettingsReference(sumRef.SummaryValue.SummarySettings);
                }
            }

            // An unanchored input is wrapped again with its RelativeReference kept, so the
            // relative position used for later evaluation survives the substitution.
            if (filteredRef != null && filteredRef != nestedRef)
            {
                Infragistics.Win.CalcEngine.RefUnAnchored filteredUnanch = null;
                if (result is Infragistics.Win.CalcEngine.RefUnAnchored)
                {
                    filteredUnanch = new Infragistics.Win.CalcEngine.RefUnAnchored(filteredRef);

                    // Use the RelativeReference property on the RefUnAnchored
                    filteredUnanch.RelativeReference = ((Infragistics.Win.CalcEngine.RefUnAnchored)result).RelativeReference;
                    filteredRef = filteredUnanch;
                }

                return filteredRef;
            }

            return result;
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference CreateReference(System.String referenceName)
        {
            return FilterReference(base.CreateReference(referenceName));
        }

        /// <summary>
        /// Summary references met by column, band or summary-settings formulas resolve to
        /// themselves. When a rows-scoped nested reference meets a summary from the same layout
        /// whose band is not an ancestor of the context band, the summary is scoped to the context
        /// rows. All other cases go through the engine's resolution and FilterReference.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference ResolveReference(Infragistics.Win.CalcEngine.IUltraCalcReference inReference, Infragistics.Win.CalcEngine.ResolveReferenceType referenceType)
        {
            if (inReference is SummarySettingsReference ||
                inReference is NestedSummarySettingsReference)
            {
                // If we have a root level or column level formula expression, resolve the reference
                // in the simplest possible way.
                //
                if (this is ColumnReference ||
                    this is BandReference ||
                    this is SummarySettingsReference)
                {
                    return inReference;
                }
                else if (this is NestedReference && inReference is SummarySettingsReference)
                {
                    RowsCollection context = ((NestedReference)this).Rows;
                    UltraGridBand contextBand = context.Band;
                    SummarySettingsReference refToResolve = ((SummarySettingsReference)inReference);
                    UltraGridBand refBand = refToResolve.Summary.Band;

                    if (contextBand.Layout == refBand.Layout &&
                        contextBand.IsDescendantOfBand(refBand) == false)
                    {
                        return RefUtils.GetNestedSummarySettingsReference(context, refToResolve);
                    }
                    else
                    {
                        return inReference;
                    }
                }
            }

            return FilterReference(base.ResolveReference(inReference, referenceType));
        }

        /// <summary>
        /// Callers guarantee at least two tuples, since the second-to-last one is read. Works on a
        /// new RefTuple built from the last tuple. An unscoped last tuple takes the scope and index
        /// of the tuple before it. Only no scope, All, Index, or RelativeIndex on a column
        /// reference are accepted; any other scope returns null and sets "Invalid scope.".
        /// </summary>
        private Infragistics.Win.CalcEngine.RefTuple GetLastRangeRefTuple(Infragistics.Win.CalcEngine.RefParser rp, out string errorMessage)
        {
            errorMessage = null;

            Infragistics.Win.CalcEngine.RefTuple tuple = new Infragistics.Win.CalcEngine.RefTuple(rp.LastTuple);
            Infragistics.Win.CalcEngine.RefTuple prevTuple = rp[rp.TupleCount - 2];

            if (tuple.Scope == default(Infragistics.Win.CalcEngine.RefTuple.RefScope))
            {
                tuple.Scope = prevTuple.Scope;
                tuple.ScopeIndex = prevTuple.ScopeIndex;
            }

            if (tuple.Scope == default(Infragistics.Win.CalcEngine.RefTuple.RefScope) ||
                tuple.Scope == Infragistics.Win.CalcEngine.RefTuple.RefScope.All ||
                tuple.Scope == Infragistics.Win.CalcEngine.RefTuple.RefScope.Index ||
                (tuple.Scope == Infragistics.Win.CalcEngine.RefTuple.RefScope.RelativeIndex
                    && (this is ColumnReference)))
            {
                return tuple;
            }
            else
            {
                errorMessage = "Invalid scope.";
                return null;
            }
        }

        /// <summary>
        /// Each end is parsed with this reference's CreateReference, and an error at either end is
        /// returned at once. Ends without grid-reference parsers, or with fewer than two tuples,
        /// are left to the engine's default range. Otherwise both ends must name the same column,
        /// and the result is a RangeReference over that column built from the two last tuples.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference CreateRange(System.String fromReferenceName, System.String toReferenceName)
        {
            Infragistics.Win.CalcEngine.IUltraCalcReference fromReference = this.CreateReference(fromReferenceName);
            if (fromReference is Infragistics.Win.CalcEngine.UltraCalcReferenceError)
            {
                return fromReference;
            }

            Infragistics.Win.CalcEngine.IUltraCalcReference toReference = this.CreateReference(toReferenceName);
            if (toReference is Infragistics.Win.CalcEngine.UltraCalcReferenceError)
            {
                return toReference;
            }

            UltraGridRefBase fromBase = RefUtils.GetUnderlyingReference(fromReference) as UltraGridRefBase;
            // An unanchored reference carries its own parser, which takes precedence over the
            // parser of the reference it wraps.
            Infragistics.Win.CalcEngine.RefParser fromParser =
                (fromReference is Infragistics.Win.CalcEngine.RefUnAnchored) ?
                ((Infragistics.Win.CalcEngine.RefUnAnchored)fromReference).ParsedReference : (fromBase != null ? fromBase.ParsedReference : null);
            UltraGridRefBase toBase = RefUtils.GetUnderlyingReference(toReference) as UltraGridRefBase;
            Infragistics.Win.CalcEngine.RefParser toParser =
                (toReference is Infragistics.Win.CalcEngine.RefUnAnchored) ?
                ((Infragistics.Win.CalcEngine.RefUnAnchored)toReference).ParsedReference : (toBase != null ? toBase.ParsedReference : null);

            if (fromBase == null || toBase == null
                || fromParser == null || toParser == null
                || fromParser.TupleCount < 2 || toParser.TupleCount < 2)
            {
                return base.CreateRange(fromReferenceName, toReferenceName);
            }
            else
            {
                string errorMessage = null;

                if (fromBase.ColumnContext == null || toBase.ColumnContext == null)
                {
                    errorMessage = "From or to reference does not specify a column.";
                }
                else if (fromBase.ColumnContext != toBase.ColumnContext)
                {
                    errorMessage = "From and to references in the range reference are not the same columns.";
                }

                Infragistics.Win.CalcEngine.RefTuple fromTuple = null;
                Infragistics.Win.CalcEngine.RefTuple toTuple = null;

                if (errorMessage == null)
                {
                    fromTuple = this.GetLastRangeRefTuple(fromParser, out errorMessage);
                }

                if (errorMessage == null)
                {
                    toTuple = this.GetLastRangeRefTuple(toParser, out errorMessage);
                }

                // For ends named "a" and "b" any error reference is named "a:b", so messages show
                // the full range text.
                string refName = fromReferenceName + ":" + toReferenceName;

                if (errorMessage != null || fromTuple == null || toTuple == null)
                {
                    return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(refName, errorMessage);
                }
                else
                {
                    return new RangeReference(fromBase.ColumnContext, fromParser, toParser, fromTuple, toTuple);
                }
            }
        }

        /// <summary>
        /// Nested column references over root rows are first swapped for their column's reference.
        /// After that, only two column references in the same band count as siblings.
        /// </summary>
        public override bool IsSiblingReference(Infragistics.Win.CalcEngine.IUltraCalcReference reference)
        {
            UltraGridRefBase refToCompare = RefUtils.GetUnderlyingReference(reference) as UltraGridRefBase;
            UltraGridRefBase thisRef = this;

            if (refToCompare is NestedColumnReference && ((NestedColumnReference)refToCompare).Rows.IsRootRowsCollection)
            {
                refToCompare = ((NestedColumnReference)refToCompare).Column.CalcReference;
            }

            if (thisRef is NestedColumnReference && ((NestedColumnReference)thisRef).Rows.IsRootRowsCollection)
            {
                thisRef = ((NestedColumnReference)thisRef).Column.CalcReference;
            }

            if (refToCompare is ColumnReference && thisRef is ColumnReference)
            {
                return ((ColumnReference)refToCompare).BandContext == ((ColumnReference)thisRef).BandContext;
            }

            return false;
        }

        /// <summary>
        /// Reads true only when the engine's flag is set, the layout's grid reference has not
        /// suspended deferral, and the override is not disabled. Each condition alone can turn
        /// deferral off.
        /// </summary>
        public override bool RecalcDeferred
        {
            get
            {
                if (base.RecalcDeferred && !this.Layout.CalcReference.recalcDeferredSuspended)
                {
                    return this.disableRecalcDeferredOverride == false;
                }

                return false;
            }

            set
            {
                base.RecalcDeferred = value && (this.disableRecalcDeferredOverride == false);
            }
        }

        /// <summary>
        /// The engine's raw flag, ignoring both grid-level suspension and the override.
        /// </summary>
        internal bool RecalcDeferredBase
        {
            get { return base.RecalcDeferred; }
        }
    }
    #endregion // UltraGridRefBase

    #region GridReference
    /// <summary>
    /// Root of the grid's reference tree. Its element name is the grid's escaped name, it has no
    /// parent, and it resolves top-level names against the layout's root rows.
    /// </summary>
    internal class GridReference : Infragistics.Win.UltraWinGrid.UltraGridRefBase
    {
        private string gridName;
        internal bool recalcDeferredSuspended = false;

        internal GridReference(UltraGridLayout layout)
            : base(layout, layout.Grid)
        {
            System.ComponentModel.ISite siteObj = layout.Grid.Site;
            // A sited grid uses its site name, otherwise the control's Name. A null name becomes
            // empty before escaping.
            this.gridName = siteObj != null ? siteObj.Name : layout.Grid.Name;

            if (this.gridName == null)
            {
                this.gridName = "";
            }

            this.gridName = Infragistics.Win.CalcEngine.RefParser.EscapeString(this.gridName, false);
        }

        public override string ElementName
        {
            get
            {
                return this.gridName;
            }
        }

        /// <summary>
        /// A null parent ends the BaseParent walks in BandContext and ColumnContext.
        /// </summary>
        public override Infragistics.Win.CalcEngine.RefBase BaseParent
        {
            get
            {
                return null;
            }
        }

        #region FindItems

        /// <summary>
        /// Resolves a single name as a band's rows, starting from the layout's root rows
        /// collection.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name)
        {
            return RefUtils.GetBandRowsReference(this.Layout, name, this.Layout.Rows);
        }

        /// <summary>
        /// A summary cannot be addressed directly under the grid, so a summary name at this level
        /// always yields an error naming the expected root band.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindSummaryItem(string name)
        {
            return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                SR.GetString("LER_Calc_RootBandNameExpected", this.Layout.CalcReference.ElementName, name));
        }

        /// <summary>
        /// The band lookup starts with a null parent band, so only a root band name is expected. A
        /// lookup error is passed through; otherwise the string index selects a row of that band in
        /// the root rows.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name, System.String index)
        {
            Infragistics.Win.CalcEngine.IUltraCalcReference bandReference = RefUtils.GetBandReference(this.Layout, null, name);
            if (!(bandReference is BandReference))
            {
                return bandReference;
            }

            return RefUtils.FindRowReference(this.Layout.Rows, ((BandReference)bandReference).Band, index, name);
        }

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindItem(System.String name, System.Int32 index, System.Boolean isRelative)
        {
            Infragistics.Win.CalcEngine.IUltraCalcReference bandReference = RefUtils.GetBandReference(this.Layout, null, name);
            if (!(bandReference is BandReference))
            {
                return bandReference;
            }

            // A relative index has no current row to be relative to at the grid root, so it is
            // rejected.
            if (isRelative)
            {
                return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(name,
                    SR.GetString("LER_Calc_RelativeIndexInvalid"));
            }

            return RefUtils.GetRowReference(this.Layout.Rows, index, name);
        }

        #endregion FindItems

        public override Infragistics.Win.CalcEngine.IUltraCalcReference FindAll(System.String name)
        {
            return this.FindItem(name);
        }

        /// <summary>
        /// A reference with no layout counts as disposed, as does one whose layout is disposed.
        /// </summary>
        public override bool IsDisposedReference
        {
            get
            {
                return this.Layout != null ? this.Layout.Disposed : true;
            }
        }

        public override System.String AbsoluteName
        {
            get
            {
                // A grid named "ultraGrid1" gets the absolute name "//ultraGrid1".
                return "//" + this.ElementName;
            }
        }

        #region BuildReference

        /// <summary>
        /// For a fully qualified name the first tuple must be an unscoped identifier. If it names
        /// another grid (compared case-insensitively), the whole name is handed to the calc manager
        /// and the out flag stays false. Otherwise RefLoop walks the remaining tuples from this
        /// root. The enumerator has already consumed the grid tuple for qualified names but starts
        /// at the first tuple for relative ones.
        /// </summary>
        private Infragistics.Win.CalcEngine.IUltraCalcReference BuildReferenceHelper(
            Infragistics.Win.CalcEngine.RefParser newRef, bool forceDataRef, out bool returnedRefFromThisGrid)
        {
            returnedRefFromThisGrid = false;
            System.Collections.IEnumerator tupleEnumerator = newRef.GetEnumerator();

            // determine the proper reference base
            if (newRef.IsFullyQualified)
            {
                if (!tupleEnumerator.MoveNext())
                {
                    return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(newRef.ToString(),
                        SR.GetString("LER_Calc_InvalidReference", newRef.ToString()));
                }

                Infragistics.Win.CalcEngine.RefTuple tuple = (Infragistics.Win.CalcEngine.RefTuple)tupleEnumerator.Current;

                if (tuple.Type != Infragistics.Win.CalcEngine.RefTuple.RefType.Identifier)
                {
                    return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(newRef.ToString(),
                        SR.GetString("LER_Calc_InvalidReference", newRef.ToString()));
                }

                if (tuple.Scope != default(Infragistics.Win.CalcEngine.RefTuple.RefScope))
                {
                    return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(newRef.ToString(),
                        SR.GetString("LER_Calc_InvalidReference", newRef.ToString()));
                }

                if (string.Compare(this.ElementName, tuple.Name, true) != 0)
                {
                    // fully qualified reference is using a different grid instance, create a new anchored reference
                    return this.CalcManager.GetReference(newRef.ToString());
                }
            }

            returnedRefFromThisGrid = true;
            return RefLoop(this, tupleEnumerator, forceDataRef);
        }

        protected override Infragistics.Win.CalcEngine.IUltraCalcReference BuildReference(Infragistics.Win.CalcEngine.RefParser newRef, bool forceDataRef)
        {
            bool dontCare;
            return this.BuildReferenceHelper(newRef, forceDataRef, out dontCare);
        }

        #endregion BuildReference

        /// <summary>
        /// Wraps BuildReferenceHelper for formula text. Results from another grid, errors and
        /// non-RefBase results are returned as is. Anchored results are wrapped as unanchored,
        /// given the parsed text as their relative reference, and then filtered. Any exception,
        /// including a parse failure, becomes an error reference carrying the exception message.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference CreateReference(string reference)
        {
            try
            {
                Infragistics.Win.CalcEngine.RefParser refParser = new Infragistics.Win.CalcEngine.RefParser(reference);

                if (refParser.TupleCount == 0)
                {
                    return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(reference,
                        SR.GetString("LER_Calc_InvalidReference", reference));
                }

                bool returnedRefFromThisGrid;
                Infragistics.Win.CalcEngine.IUltraCalcReference baseResult = this.BuildReferenceHelper(
                    refParser, false, out returnedRefFromThisGrid);

                if (!returnedRefFromThisGrid ||
                    baseResult is Infragistics.Win.CalcEngine.UltraCalcReferenceError ||
                    !(baseResult is Infragistics.Win.CalcEngine.RefBase))
                {
                    return baseResult;
                }

                Infragistics.Win.CalcEngine.RefBase refBase = (Infragistics.Win.CalcEngine.RefBase)baseResult;

                if (refBase.IsAnchored)
                {
                    refBase = new Infragistics.Win.CalcEngine.RefUnAnchored(refBase);
                }

                refBase.RelativeReference = refParser;

                return UltraGridRefBase.FilterReference(refBase);
            }
            catch (Exception ex)
            {
                return new Infragistics.Win.CalcEngine.UltraCalcReferenceError(reference, ex.Message);
            }
        }

        /// <summary>
        /// Returns the reference of each non-disposed band, in the order of SortedBands. When there
        /// are none it returns null rather than an empty array, so callers must check for null.
        /// </summary>
        public override Infragistics.Win.CalcEngine.IUltraCalcReference[] GetChildReferences(Infragistics.Win.CalcEngine.ChildReferenceType referenceType)
        {
            List<Infragistics.Win.CalcEngine.IUltraCalcReference> childRefs =
                new List<Infragistics.Win.CalcEngine.IUltraCalcReference>();
            if (this.Layout != null && !this.IsDisposedReference)
            {
                if (this.Layout.SortedBands != null)
                {
                    foreach (UltraGridBand band in this.Layout.SortedBands)
                    {
                        if (!band.Disposed)
                        {
                            Infragistics.Win.CalcEngine.IUltraCalcReference bandRef = band.CalcReference;

                            if (bandRef != null)
                            {
                                childRefs.Add(bandRef);
                            }
                        }
                    }
                }
            }

            return childRefs.Count > 0 ? childRefs.ToArray() : null;
        }
    }
    #endregion // GridReference
}
