namespace Infragistics.Win.CalcEngine
{
    /// <summary>
    /// Reference node for a given calculation reference.
    /// </summary>
    /// <remarks>
    /// <p class="body"><b>ReferenceNode</b> may be used to provide a listing of
    /// references and associated child references.  Using an array of 
    /// ReferenceNodes may be used to populate treeview controls providing
    /// a means for the user to browse the hierarchies manually.</p>
    /// </remarks>
    public class ReferenceNode
    {
        #region  Private Members

        private IUltraCalcReference reference;
        /// <summary>
        /// The array is stored and returned as given, not copied, so outside changes show through.
        /// </summary>
        private ReferenceNode[] childReferences;
        private bool isDataReference;
        private string displayName;
        private ReferenceNodeType referenceNodeType;

        #endregion  Private Members

        #region Public Properties

		/// <summary>
		/// Accesses the reference represented by the calc manager.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>Reference</b> accesses the reference.</p>
		/// </remarks>
		public IUltraCalcReference Reference
        {
            get
            {
                return this.reference;
            }
            set
            {
                this.reference = value;
            }
        }

		/// <summary>
		/// Accesses the child references of a given reference.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>ChildReferences</b> provides access to a collection of child references
		/// of a given reference.  Child references are typically bound to data controls on 
		/// the container of a reference.</p>
		/// </remarks>
        public ReferenceNode[] ChildReferences
        {
            get 
            {
                return this.childReferences;
            }
            set 
            {
                this.childReferences = value;
            }
        }

        /// <summary>
        /// Indicates if a reference is a data reference.
        /// </summary>
		/// <remarks>
		/// <p class="body"><b>IsDataReference</b> provides indication of whether or not the reference
		/// is a data reference.</p>
		/// </remarks>
        public bool IsDataReference
        {
            get
            {
                return this.isDataReference;
            }
            set
            {
                this.isDataReference = value;
            }
        }

        /// <summary>
        /// Override for the displayname of the reference.
        /// </summary>
		/// <remarks>
		/// <p class="body"><b>DisplayName</b> allows an override of the reference displayname for display.</p>
		/// </remarks>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        /// <summary>
		/// Accesses the resolved display name.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>DisplayNameResolved</b> resolves the display name and provides 
		/// the resolved name value..</p>
		/// </remarks>
        public string DisplayNameResolved
        {
            get
            {
                // An explicit display name wins, even an empty string. Otherwise the reference's
                // element name is used, and null comes back when neither is set.
                if (this.displayName != null)
                    return this.displayName;
                else if (this.reference != null)
                    return this.reference.ElementName;

                return null;
            }
        }

        /// <summary>
        /// Indicates the nature of the display node type.
        /// </summary>
		/// <remarks>
		/// <p class="body"><b>ReferenceNodeType</b> provides indication of the type of display node.</p>
		/// </remarks>
        public ReferenceNodeType ReferenceNodeType
        {
            get
            {
                return this.referenceNodeType;
            }

            set
            {
                this.referenceNodeType = value;
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ReferenceNode()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReferenceNode
				(
					IUltraCalcReference reference,
					ReferenceNode[] childReferences,
					bool isDataReference
				) : this( reference, childReferences, isDataReference, null )
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        public ReferenceNode
				(
					IUltraCalcReference reference,
					ReferenceNode[] childReferences,
					bool isDataReference,
					string displayName
				) : this( reference, childReferences, isDataReference, displayName, ReferenceNodeType.Control ) 
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public ReferenceNode
                (
                    IUltraCalcReference reference,
                    ReferenceNode[] childReferences,
                    bool isDataReference,
                    string displayName,
                    ReferenceNodeType referenceNodeType
                )
        {
            this.reference = reference;
            this.childReferences = childReferences;
            this.isDataReference = isDataReference;
            this.displayName = displayName;
            this.referenceNodeType = referenceNodeType;
        }

        #endregion Constructor
    }
}
