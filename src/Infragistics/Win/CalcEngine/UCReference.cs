namespace Infragistics.Win.CalcEngine
{
    /// <summary>
    /// A reference that works unconnected, by name or by from/to range, until Connect attaches a
    /// live reference. While connected, most members pass through to that live reference. While
    /// unconnected, they return cached values, defaults or a #REF error value.
    /// </summary>
    public class UCReference : IUltraCalcReference
    {
        #region Member variables ...
        // Some unconnected state members to cache values (cache returned values allowing multiple gets after the first call)
        private UltraCalcFormulaStates formulaStates;
        // The reference name provided in the constructor
        private string referenceName;
        // Connected instance
        private IUltraCalcReference reference;
        /// <summary>
        /// This flag, not a null check on the reference, decides which path every member takes.
        /// Connect, Disconnect and the internal constructor are the only places that set it.
        /// </summary>
        private bool connected;
        // Are we a range?
        private bool isRange;
        // Unconnected reference values
        private string fromName;
        /// <summary>
        /// fromName and toName are set only by the range constructor. NormalizedAbsoluteName and
        /// Connect use them whenever isRange is true.
        /// </summary>
        private string toName;
        // Support for caching the first return result from ElementName if not connected
        private string cachedUnconnectedElementName;
        // Support for original reference name when non-connected
        private string originalReferenceName;
        // Support for caching the last return result from NormalizedAbsolutename
        private string lastAbsoluteName;
        /// <summary>
        /// lastAbsoluteName and lastNormalizedAbsoluteName form a single-entry cache. They are
        /// recomputed only when AbsoluteName changes, for example after a Connect.
        /// </summary>
        private string lastNormalizedAbsoluteName;
        #endregion //Member variables ...

        #region Constructors ...
        private UCReference(bool isConnected, bool isRange)
        {
            this.connected = isConnected;
            this.isRange = isRange;
            // Formula states hold RecalcDeferred and RecalcVisible only while unconnected.
            this.formulaStates = new UltraCalcFormulaStates();
        }

        /// <summary>
        /// Constructs a basic unconnected reference.
        /// </summary>
        public UCReference() : this(false, false)
        {
        }

        /// <summary>
        /// Constructs an unconnected reference from the supplied reference string.
        /// </summary>
        /// <param name="referenceName">Reference name to use in unconnected reference.</param>
        public UCReference(string referenceName) : this(false, false)
        {
            RefParser rp = new RefParser(referenceName);
            // Round-tripping the name through RefParser stores the parser's canonical text rather
            // than the caller's spelling. The original is kept so Connect can restart from it
            // after a reconnect overwrites referenceName.
            this.referenceName = rp.ToString();
            this.originalReferenceName = this.referenceName;
        }

        /// <summary>
        /// Constructs a basic unconnected reference.
        /// </summary>
        /// <param name="fromName">Reference name for top-left reference when range is connected.</param>
        /// <param name="toName">Reference name for bottom-right reference when range is connected.</param>
        public UCReference(string fromName, string toName) : this(false, true)
        {
            RefParser rpFrom = new RefParser(fromName);
            this.fromName = rpFrom.ToString();
            RefParser rpTo = new RefParser(toName);
            this.toName = rpTo.ToString();
            // The range name takes the form "from : to" with spaces, and the non-connected
            // NormalizedAbsoluteName builds the same form.
            this.referenceName = this.fromName + " : " + this.toName;
            this.originalReferenceName = this.referenceName;
        }

        /// <summary>
        /// Constructs a connected reference.
        /// </summary>
        /// <param name="reference">Reference to connect to.</param>
        internal UCReference(IUltraCalcReference reference) : this(true, false)
        {
            // The internal constructor does not check for null. A null argument leaves IsConnected
            // true, and most members then fail when they pass through.
            this.reference = reference;
        }
        #endregion //Constructors ...

        #region Public Methods/Properties ...

        #region IUltraCalcReference Members ...

        /// <summary>
        /// Returns the context this reference is associated with.
        /// </summary>
        public object Context => null;


        /// <summary>
        /// Creates a reference based off this reference's reference.
        /// </summary>
        /// <param name="reference">The reference to pass to the reference creation.</param>
        /// <returns>IRef object associated with the specified reference path.</returns>
        public IUltraCalcReference CreateReference(string reference)
        {
            if (this.IsConnected)
                return this.reference.CreateReference(reference);
            // While unconnected, the new reference is also unconnected. The name is parsed but not
            // resolved.
            return new UCReference(reference);
        }


        /// <summary>
        /// Creates a reference as a range based off this reference's reference.
        /// </summary>
        /// <param name="fromReference">The starting reference definition to pass to the reference creation.</param>
        /// <param name="toReference">The ending reference definition to pass to the reference creation.</param>
        public IUltraCalcReference CreateRange(string fromReference, string toReference)
        {
            if (this.IsConnected)
                return this.reference.CreateRange(fromReference, toReference);
            return new UCReference(fromReference, toReference);
        }


        /// <summary>
        /// This is the method that a formula should call to resolve a reference using the correct context information.  Formulas may execute in
        /// a context other than the formula container that was set on the reference.  In this case, the formula can use this method to get a 
        /// reference that contains the correct context.
        /// </summary>
        /// <param name="reference">The reference to resolve.  Usually, this will be a reference that the formula container returned in its ScopedReferences method.</param>
        /// <returns>The new, resolved reference.</returns>
        public IUltraCalcReference ResolveReference(IUltraCalcReference reference, ResolveReferenceType referenceType)
        {
            if (this.IsConnected)
                return this.reference.ResolveReference(reference, referenceType);
            // While unconnected, the reference is returned unchanged because there is no context
            // to resolve against.
            return reference;
        }


        /// <summary>
        /// Returns the absolute name for this element. 
        /// </summary>
        /// <value>The absolute name.</value>
        public string AbsoluteName
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.AbsoluteName;
                return this.referenceName;
            }
        }


        /// <summary>
        /// Returns the normalized absolute name for this element. 
        /// </summary>
        /// <value>The full normalized absolute name.</value>
        /// <remarks><para class="body">The normalized name follows these rules:<para></para>
        /// - The element reference is uppercased.<br></br>
        /// - The absolute index is stripped from the reference.<br></br>
        /// - The path is normalized removing all path redirects.<br></br>
        /// - The object name is formatted based on whether or not it is a range.</para></remarks>
        public string NormalizedAbsoluteName
        {
            get
            {
                string currentName = this.AbsoluteName;
                if (this.lastAbsoluteName == currentName)
                    return this.lastNormalizedAbsoluteName;
                this.lastAbsoluteName = currentName;
                // For ranges, the name comes from fromName and toName, not from currentName.
                // Because the cache is keyed on AbsoluteName, a connected range still returns this
                // from/to form.
                this.lastNormalizedAbsoluteName = this.isRange ?
                    new RefParser(this.fromName).ToString() + " : " + new RefParser(this.toName).ToString() :
                    new RefParser(currentName).ToString();
                return this.lastNormalizedAbsoluteName;
            }
        }


        /// <summary>
        /// Gets the element name for this element.
        /// </summary>
        /// <value>The name of the element.</value>
        public string ElementName
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.ElementName;
                // The cache is cleared by Connect whenever referenceName changes.
                if (null == cachedUnconnectedElementName)
                {
                    // Need to build up from ref name - performance hit only on complex ref strings once!
                    RefParser rpParser = new RefParser(this.referenceName);
                    cachedUnconnectedElementName = rpParser.LastTuple.Name;
                }
                return cachedUnconnectedElementName;
            }
        }


        /// <summary>
        /// Gets or sets the value underlying this element.
        /// </summary>
        /// <value>An object representing the value.</value>
        public UltraCalcValue Value
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.Value;
                // Reading the value while unconnected always yields a #REF error value rather than
                // null. Writing it while unconnected is ignored.
                return new UltraCalcValue(new UltraCalcErrorValue(UltraCalcErrorCode.Reference));
            }
            set
            {
                if (this.IsConnected)
                    this.reference.Value = value;
            }
        }


        /// <summary>
        /// Returns the formula defined for this underlying element.
        /// </summary>
        /// <value>IRefFormula object for this element; Null if one does not exist.</value>
        public IUltraCalcFormula Formula
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.Formula;
                return null;
            }
        }


        /// <summary>
        /// Returns a flag that indicates if the Reference contains a relative index. 
        /// </summary>
        public bool HasRelativeIndex => this.IsConnected && this.reference.HasRelativeIndex;


        /// <summary>
        /// Markes the References have relative indices.
        /// </summary>
        public void MarkRelativeIndices(IUltraCalcReference reference)
        {
            if (this.IsConnected)
                this.reference.MarkRelativeIndices(reference);
        }


        /// <summary>
        /// Returns a flag that indicates if the Reference contains an absolute index. 
        /// </summary>
        public bool HasAbsoluteIndex => this.IsConnected && this.reference.HasAbsoluteIndex;


        /// <summary>
        /// Return a boolean specifying whether or not the reference is a scope all reference
        /// </summary>
        public bool HasScopeAll => this.IsConnected && this.reference.HasScopeAll;


        public bool RecalcDeferred
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.RecalcDeferred;
                return this.formulaStates.RecalcDeferred;
            }
            set
            {
                if (this.IsConnected)
                    this.reference.RecalcDeferred = value;
                else
                    this.formulaStates.RecalcDeferred = value;
            }
        }

        public bool RecalcVisible
        {
            get
            {
                if (this.IsConnected)
                    return this.reference.RecalcVisible;
                return this.formulaStates.RecalcVisible;
            }
            set
            {
                if (this.IsConnected)
                    this.reference.RecalcVisible = value;
                else
                    this.formulaStates.RecalcVisible = value;
            }
        }
        #endregion //IUltraCalcReference Members

        // Exposing recalculation information above the level of reference.
        /// <summary>
        /// Gets all the references contained in the reference (when applicable).
        /// </summary>
        public IUltraCalcReferenceCollection References => this.IsConnected ? this.reference.References : null;


        #region IUltraCalcReference Members ...
        /// <summary>
        /// Indicates whether the current object is enumerable (it has a set of things that are of the same type).
        /// </summary>
        public bool IsEnumerable => this.IsConnected && this.reference.IsEnumerable;


        /// <summary>
        /// Indicates whether the object is referring to a data object.
        /// </summary>
        public bool IsDataReference => this.IsConnected && this.reference.IsDataReference;


        /// <summary>
        /// Gets the parent in the hierarchy. This will get the parent associated with this reference.
        /// </summary>
        public IUltraCalcReference Parent => this.IsConnected ? this.reference.Parent : null;
        #endregion //IUltraCalcReference Members ...


        #region IUltraCalcReference Members ...
        // Adding comparison methods right to the IRef interface

        public bool ContainsReference(IUltraCalcReference reference)
        {
            if (this.IsConnected)
                return this.reference.ContainsReference(reference);
            // While unconnected, containment reduces to matching normalized names. A null argument
            // throws here.
            return this.NormalizedAbsoluteName == reference.NormalizedAbsoluteName;
        }


        public bool IsSubsetReference(IUltraCalcReference reference)
        {
            if (this.IsConnected)
                return this.reference.IsSubsetReference(reference);
            // This is an ordinal, case-sensitive match on the raw referenceName against the
            // other's AbsoluteName, not on normalized names.
            return string.Compare(referenceName, reference.AbsoluteName) == 0;
        }


        public bool IsSiblingReference(IUltraCalcReference reference)
        {
            if (this.IsConnected)
                return this.reference.IsSiblingReference(reference);
            return false;
        }
        #endregion //IUltraCalcReference Members ...


        #region IUltraCalcReference Members ...

        // Requirement: Formulas should always evaluate to something - we no longer use null to signify a broken reference, 
        // instead we replace it with a special reference object designed to say it's broken.
        #region FW2008V2

        public bool IsDisposedReference => this.IsConnected ? this.reference.IsDisposedReference : false;


        /// <summary>
        /// This checks the reference for null as well as the flag, because the internal constructor
        /// can leave the reference null while connected.
        /// </summary>
        IUltraCalcReference[] IUltraCalcReference.GetChildReferences(ChildReferenceType referenceType) => (this.IsConnected && this.reference != null) ? this.reference.GetChildReferences(referenceType) : null;
        #endregion FW2008V2
        #endregion //IUltraCalcReference Members ...

        // Circular references
        /// <summary>
        /// Returns the IRef that's used to check for sub-items in a circular reference check.
        /// </summary>
        public virtual IUltraCalcReference Reference => this.IsConnected ? this.reference : this;


        /// <summary>
        /// Gets the root name of this reference.
        /// </summary>
        public virtual string RootName
        {
            get
            {
                string absoluteName = this.AbsoluteName;
                // Returns the text between a leading "//" and the next "/". For "//Book1/Sheet/A",
                // that is "Book1". Without a later "/", the rest of the string is returned;
                // without a leading "//", the result is null.
                return (absoluteName.StartsWith("//")) ?
                    absoluteName.Substring(2, -1 != absoluteName.IndexOf('/', 2) ? absoluteName.IndexOf('/', 2) - 2 : absoluteName.Length - 2) : null;
            }
        }
        #endregion //Public Methods/Properties ...


        #region Connector methods ...

        /// <summary>
        /// Read-only property to indicate if this reference object is holding an internal "connected" reference object.
        /// </summary>
        public bool IsConnected => this.connected;

        /// <summary>
        /// Connects this instance to  an actual reference by using the reference object passed in.
        /// </summary>
        /// <param name="reference">The reference object that is used to connect this instance to an actual reference.</param>
        /// <returns>True if the instance was connected, false otherwise.</returns>
        public bool Connect(IUltraCalcReference reference)
        {
            // Connecting an already-connected reference does nothing and returns false. The
            // connection has to be dropped first, as Reconnect does.
            if (!this.connected)
            {
                // This restores the constructor name, because an earlier connect may have replaced
                // referenceName with the live reference's absolute name.
                this.referenceName = this.originalReferenceName;
                this.cachedUnconnectedElementName = null;
                if (this.isRange)
                    this.reference = reference.CreateRange(this.fromName, this.toName);
                else
                {
                    this.reference = reference.CreateReference(this.referenceName);
                    if ((null != this.reference) && (!(this.reference is UltraCalcReferenceError)))
                    {
                        // For cross workbook references, make sure we make the reference's reference represent the fullly qualified absolute name
                        // That way we wont get back ALSO a fully qualified reference from unconnected symbol tables
                        this.referenceName = this.reference.AbsoluteName;
                        this.cachedUnconnectedElementName = null;
                    }
                }

                // A null result or an UltraCalcReferenceError counts as a failed connect. The
                // reference field may then still hold that error object while IsConnected stays
                // false.
                if ((null != this.reference) && (!(this.reference is UltraCalcReferenceError)))
                {
                    // Reset any states
                    this.formulaStates.Reset();
                    this.connected = true;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// DisConnects this instance from  an actual reference.
        /// </summary>
        /// <returns>True if the instance was connected, false otherwise.</returns>
        public bool Disconnect()
        {
            if (this.connected)
            {
                // Formula states are replaced rather than reset, so recalc flags from before the
                // connection do not come back.
                this.formulaStates = new UltraCalcFormulaStates();

                this.reference = null;
                this.connected = false;

                return true;
            }

            return false;
        }


        /// <summary>
        /// Reconnects the instance with a new IUltraCalcReference instance. If the connectd instance changes, then returns true.  
        /// </summary>
        /// <param name="reference">The refrence to reconnect to.</param>
        /// <returns>True if the connected state or the connected instance changed; otherwise false.</returns>
        public bool Reconnect(IUltraCalcReference reference)
        {
            bool wasConnected = this.connected;
            IUltraCalcReference originalRef = this.reference;

            // Both steps always run, so a failed connect leaves the reference unconnected. That
            // state change makes the method return true.
            this.Disconnect();
            this.Connect(reference);

            if (wasConnected == this.connected)
            {
                if (originalRef != this.reference)
                    return ((null == originalRef) || (null == this.reference) || !originalRef.Equals(this.reference));
                return false;
            }

            return true;
        }
        #endregion //Connector methods


        #region IComparable Implementation
        /// <summary>
        /// Hashing by normalized name matches the name-based fallback in Equals. Two connected
        /// references that compare equal through their inner references can still hash differently
        /// if their names differ.
        /// </summary>
        public override int GetHashCode() => this.NormalizedAbsoluteName.GetHashCode();


        public override bool Equals(object obj)
        {
            if (!(obj is IUltraCalcReference))
                return false;

            UCReference ucRef = obj as UCReference;
            // Two connected UCReferences are compared by their inner references. Two null inner
            // references count as equal.
            if ((null != ucRef) && ucRef.IsConnected && this.IsConnected)
            {
                IUltraCalcReference ucFirst = this.reference;
                IUltraCalcReference ucSecond = ucRef.reference;
                if (ucFirst != ucSecond)
                    return ((null != ucFirst) && (null != ucSecond)) && ucFirst.Equals(ucSecond);
                return true;
            }
            // A foreign reference is compared through the inner reference when connected. Every
            // other combination falls back to comparing normalized names.
            if ((null == ucRef) && this.IsConnected && (null != this.Reference))
                return this.Reference.Equals(obj);
            return this.NormalizedAbsoluteName == ((IUltraCalcReference)obj).NormalizedAbsoluteName;
        }
        #endregion //IComparable Implementation
    }
}
