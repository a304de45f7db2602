namespace Infragistics.Win.CalcEngine
{
    /// <summary>
    /// Wraps a base reference with a relative path. Most queries and all value and recalc state
    /// pass straight to the base; only the parsed name, the relative-index flags and equality
    /// depend on the relative path.
    /// </summary>
    public class RefUnAnchored : RefBase
    {
        #region Data Members ...
        protected RefBase baseRef;
        protected RefParser relativeRP;
        /// <summary>
        /// Tri-state cache for whether this reference's normalized absolute name matches the
        /// base's: -1 means not yet computed, 1 means same, 0 means different. It is set only by
        /// GetHashCode.
        /// </summary>
        private int hasSameAbsoluteNameAsBaseRef = -1;
        #endregion //Data Members ...


        #region Constructors ...

        /// <summary>
        /// The relative path starts out null. Members that read relativeRP, such as
        /// IsUnQualifiedReference and the HasRelativeIndex, HasScopeAll and HasAbsoluteIndex flags,
        /// need RelativeReference to be assigned first.
        /// </summary>
        public RefUnAnchored(RefBase baseRef)
        {
            this.baseRef = baseRef;
            this.relativeRP = null;
        }
        #endregion //Constructors ...

        #region Public Properties ...

        /// <summary>
        /// Indicates whether the relative reference consists of a single tuple.
        /// </summary>
        public virtual bool IsUnQualifiedReference
        {
            get
            {
                // True only when the relative path is a single tuple, for example a bare element
                // name with no parent path.
                return 1 == this.RelativeReference.TupleCount;
            }
        }

        /// <summary>
        /// Gets the element name for this element.
        /// </summary>
        /// <value>The name of the element.</value>
        public override string ElementName => this.baseRef.ElementName;

        /// <summary>
        /// Gets the parent in the underlying hierarchy.
        /// </summary>
        /// <value>The underlying parent.</value>
        public override RefBase BaseParent => this.baseRef.BaseParent;


        /// <summary>
        /// Gets the value indicating whether this is a range reference.
        /// </summary>
        /// <value> True if this reference is referring to a range.</value>
        public override bool IsRange => this.baseRef.IsRange;


        /// <summary>
        /// Indicates whether the current object is anchored.
        /// </summary>
        /// <value><c>true</c> if this instance is anchored; otherwise, <c>false</c>.</value>
        public override bool IsAnchored => false;


        /// <summary>
        /// Indicates whether the object is referring to a data object.
        /// </summary>
        /// <remarks>
        /// <para class="body">Returns the value of the base reference.
        /// </para>
        /// </remarks>
        public override bool IsDataReference => this.baseRef.IsDataReference;


        public override RefBase WrappedReference => this.baseRef.WrappedReference;


        public override RefParser ParsedReference
        {
            get
            {
                return base.ParsedReference;
            }
            set
            {
                base.ParsedReference = value;
            }
        }


        /// <summary>
        /// Gets the absolute name for this element. 
        /// </summary>
        /// <value>The full absolute name.</value>
        public override string AbsoluteName => this.ParsedReference.ToString();


        public override RefParser RelativeReference
        {
            get { return this.relativeRP; }
            // Setting the relative path also rebuilds ParsedReference, so AbsoluteName, References
            // and equality all follow the latest assignment. The setter reads the base's
            // ParsedReference, so a null base or null value fails here.
            set
            {
                this.relativeRP = value;
                RefParser mergedRP = new RefParser();
                mergedRP.Merge(this.baseRef.ParsedReference, this.relativeRP, false);

                #region [Implementation] Adjust the Index Tuple ...
                // This applies only when the merged path ends in an absolute index tuple followed
                // by a relative index tuple, and the path being assigned is itself relative.
                if (null != mergedRP.NextToLastTuple &&
                    this.relativeRP.IsRelative &&
                    RefTuple.RefScope.RelativeIndex == mergedRP.LastTuple.Scope &&
                    RefTuple.RefScope.Index == mergedRP.NextToLastTuple.Scope)
                {
                    RefTuple i = mergedRP.NextToLastTuple;
                    // The relative offset is subtracted from the preceding absolute index. For
                    // example, an Index of 5 followed by a RelativeIndex of 2 leaves the Index
                    // tuple at 3.
                    i.ScopeIndex -= mergedRP.LastTuple.ScopeIndex;
                }
                #endregion [Implementation] Adjust the Index Tuple ...

                // This is assigned last, so the index adjustment is already in the stored parse.
                this.ParsedReference = mergedRP;
            }
        }


        /// <summary>
        /// Finds the underlying reference found by name if this element has children.
        /// </summary>
        /// <param name="name">The name of the child reference.</param>
        /// <returns>RefBase associated with the underlying child specified by the name. Null if no child is found.</returns>
        public override IUltraCalcReference FindItem(string name) => this.baseRef.FindItem(name);


        /// <summary>
        /// Finds all the references named 'name'.
        /// </summary>
        /// <param name="name">The name of the reference.</param>
        /// <returns>The RefBase found by name if this element has children.</returns>
        public override IUltraCalcReference FindAll(string name) => this.baseRef.FindAll(name);


        /// <summary>
        /// Finds the summary item specified by the name.
        /// </summary>
        /// <param name="name">The name of the summary item to be search for.</param>
        /// <returns>RefBase object that matches the name specified.</returns>
        public override IUltraCalcReference FindSummaryItem(string name) => this.baseRef.FindSummaryItem(name);


        /// <summary>
        /// Finds the underlying reference found by name and index if this element has children.
        /// </summary>
        /// <param name="name">The name of the child reference.</param>
        /// <param name="index">The index of the child reference.</param>
        /// <returns>RefBase associated with the underlying child specified by the name. Null if no child is found.</returns>
        /// <remarks> This will be used when children are in a collection and specified by an index. </remarks>
        public override IUltraCalcReference FindItem(string name, string index) => this.baseRef.FindItem(name, index);


        /// <summary>
        /// Finds the underlying reference found by name and index if this element has children.
        /// </summary>
        /// <param name="name">The name of the child reference.</param>
        /// <param name="index">The index of the child reference.</param>
        /// <param name="isRelative">Flag whether found reference needs to be relative to the original reference or not.</param>
        /// <returns>RefBase associated with the underlying child specified by the name. Null if no child is found.</returns>
        /// <remarks> This will be used when children are in a collection and specified by an index. </remarks>
        public override IUltraCalcReference FindItem(string name, int index, bool isRelative) => this.baseRef.FindItem(name, index, isRelative);


        /// <summary>
        /// Finds the parent associated with this element.
        /// </summary>
        /// <returns>RefBase object.</returns>
        public override RefBase FindParent() => this.baseRef.FindParent();


        public override IUltraCalcReferenceCollection ScopedReferences(RefParser scopeRP) => this.baseRef.ScopedReferences(scopeRP);


        /// <summary>
        /// Returns the context object to be passed into the underlying formulas.
        /// </summary>
        /// <value>An object that represents the associated context object.</value>
        public override object Context => this.baseRef.Context;


        /// <summary>
        /// Gets or sets the value underlying this element.
        /// </summary>
        /// <value>An object representing the value.</value>
        public override UltraCalcValue Value
        {
            get { return this.baseRef.Value; }
            set { this.baseRef.Value = value; }
        }


        /// <summary>
        /// Returns the formula defined for this underlying element.
        /// </summary>
        /// <value>IRefFormula object for this element; Null if one does not exist.</value>
        public override IUltraCalcFormula Formula => this.baseRef.Formula;


        public override bool RecalcVisible
        {
            get { return this.baseRef.RecalcVisible; }
            set { this.baseRef.RecalcVisible = value; }
        }


        public override bool RecalcDeferred
        {
            get { return this.baseRef.RecalcDeferred; }
            set { this.baseRef.RecalcDeferred = value; }
        }


        // Implemented support for relative references in collections

        public override bool HasRelativeIndex => this.relativeRP.HasRelativeIndex;


        public override bool HasScopeAll => this.relativeRP.HasScopeAll;


        public override bool HasAbsoluteIndex => this.relativeRP.HasAbsoluteIndex;


        // Exposing recalculation information above the level of reference.
        /// <summary>
        /// Gets all the references contained in the reference (when applicable).
        /// </summary>
        public override IUltraCalcReferenceCollection References => this.baseRef.ScopedReferences(this.ParsedReference);


        /// <summary>
        /// Resolves the specified reference through the base reference.
        /// </summary>
        /// <param name="reference">The IRef</param>
        public override IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType) => this.baseRef.ResolveReference(reference, referenceType);


        public override bool ContainsReference(IUltraCalcReference reference) => this.baseRef.ContainsReference(reference);


        public override bool IsSubsetReference(IUltraCalcReference reference) => this.baseRef.IsSubsetReference(reference);


        public override bool IsSiblingReference(IUltraCalcReference reference) => this.baseRef.IsSiblingReference(reference);


        public override bool IsEnumerable => this.baseRef.IsEnumerable;
        #endregion //Public Properties ...


        #region Private/Internal Methods ...
        /// <summary>
        /// Shows both runtime types and the merged path, which makes debugging easier because this
        /// type passes most members to the base.
        /// </summary>
        public override string ToString() => string.Format("{0} ({1}) -{2}", this.GetType(), this.baseRef.GetType(), this.ParsedReference);


        /// <summary>
        /// The hash starts from the base's hash. The name hash is mixed in only when the merged
        /// name differs from the base's name, so a wrapper whose name matches its base hashes the
        /// same as the base.
        /// </summary>
        public override int GetHashCode()
        {
            int baseRefHash = this.baseRef.GetHashCode();
            if (-1 == this.hasSameAbsoluteNameAsBaseRef)
            {
                // This is computed once and never reset, so it does not reflect a later
                // RelativeReference assignment. Equals reads this flag but never computes it.
                this.hasSameAbsoluteNameAsBaseRef = NormalizedAbsoluteName == this.baseRef.NormalizedAbsoluteName ? 1 : 0;
            }
            if (0 == this.hasSameAbsoluteNameAsBaseRef)
            {
                baseRefHash = baseRefHash ^ NormalizedAbsoluteName.GetHashCode();
            }
            return baseRefHash;
        }


        public override bool Equals(object obj)
        {
            RefUnAnchored refUnAnchored = obj as RefUnAnchored;
            if (null != refUnAnchored)
            {
                if (this.baseRef.Equals(refUnAnchored.baseRef))
                {
                    // Names are compared unless both sides have already been hashed and found to
                    // match their bases. An unhashed side (flag -1) always takes the name
                    // comparison.
                    if (1 != this.hasSameAbsoluteNameAsBaseRef || 1 != refUnAnchored.hasSameAbsoluteNameAsBaseRef)
                    {
                        return NormalizedAbsoluteName == refUnAnchored.NormalizedAbsoluteName;
                    }
                    return true;
                }
                return false;
            }
            IUltraCalcReference refCalcRef = obj as IUltraCalcReference;
            // A non-wrapper equals this reference only when this one has already been hashed and
            // its name matches its base. In that case the comparison is passed to the base.
            if (null != refCalcRef && 1 == hasSameAbsoluteNameAsBaseRef)
            {
                return baseRef.Equals(refCalcRef);
            }
            return false;
        }


        public override bool IsDisposedReference => this.baseRef.IsDisposedReference;
        #endregion //Private/Internal Methods ...
    }
}
