namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
	using System.Drawing;

	using Infragistics.Shared;
	using Infragistics.Win;

	/// <summary>
    /// Base class for tools that display a popup that can be 'torn away' from the toolbar using the drag pattern.
	/// </summary>
	/// <seealso cref="AllowTearaway"/>
    /// <seealso cref="PopupToolBase"/>
    /// <seealso cref="TearawayToolbar"/>
    /// <seealso cref="Infragistics.Win.UltraWinToolbars.PopupToolBase"/>
    ///
    public abstract class TearawayToolBase : PopupToolBase
    {
        /// <summary>
        /// Created lazily by TearawayToolbar and recreated if it has been disposed or detached from
        /// its manager.
        /// </summary>
        private UltraToolbar tearawayToolbar;
        private bool destroyTearawayToolbarOnClose;
        /// <summary>
        /// Holds the deserialized value until Initialize, when the ExtraSharedProps can be reached.
        /// Default means not present in the stream.
        /// </summary>
        private DefaultableBoolean serializedAllowTearaway;

        #region Constructor
        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="TearawayToolBase"/> class. 
        /// </summary>
        /// <param name="key">An unique string used to identify the tool when more than one tool is assigned to a given context (e.g. more than one tool loaded in an UltraToolbarsManager). Passed in value is copied to the <see cref="ToolBase.Key"/> property.</param>
        protected TearawayToolBase( string key )
            : base( key )
        { 
        
        }

		/// <summary>
		/// Constructor used during memberwise deserialization.
		/// </summary>
		/// <param name="info">The object.</param>
		/// <param name="context">Streaming context parameters describing the current serialization stream.</param>
        protected TearawayToolBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
            // loop through the entries in the SerializationInfo
			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext())
			{
				// get each entry
				SerializationEntry entry = e.Current;

				// compare the entry.Name with this tool's categories
				switch (entry.Name)
				{
					case "AllowTearaway":
					{
						bool foundIt;
						// If the entry is missing, the flag stays Default and Initialize keeps the
						// current shared value.
						bool allowTearaway = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), false, out foundIt );

						if ( foundIt )
						{
							if ( allowTearaway )
								this.serializedAllowTearaway = DefaultableBoolean.True;
							else
								this.serializedAllowTearaway = DefaultableBoolean.False;
						}

						break;
					}
				}
			}
        }
        #endregion //Constructor	

        #region GetObjectData

		/// <summary>
		/// Sends the serialization info and context that is required when serializing this object.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // the base class method called serialize all of the collections 
			base.GetObjectData(info,context);

			// Written only for root tools with tearaway on; false is the default and is omitted.
			if ( this.ShouldSerializeAllowTearaway() )
				info.AddValue("AllowTearaway", this.AllowTearaway);
        }

		#endregion //GetObjectData	
    
		#region Initialize

		/// <summary>
		/// Initializes the tool instance. This method is an internal infrastructure method and is not meant to be called directly from your code...
		/// </summary>
		/// <param name="parentCollection">The <see cref="ToolsCollectionBase"/> that this tool has been added to. Null if this tool is being added to a <see cref="ToolSharedProps"/></param>
		protected internal override void Initialize( ToolsCollectionBase parentCollection )
		{
			base.Initialize( parentCollection );

			// The flag is written to the field directly rather than through the setter, so there
			// is no modification check and no change notification during load.
			if ( this.serializedAllowTearaway == DefaultableBoolean.True )
				this.ExtraSharedProps.allowTearaway = true;
			else if ( this.serializedAllowTearaway == DefaultableBoolean.False )
				this.ExtraSharedProps.allowTearaway = false;

			// Cleared so a later Initialize call does not apply the serialized value again.
			this.serializedAllowTearaway = DefaultableBoolean.Default;
		}

		#endregion //Initialize
    
		#region InitializeFrom

		/// <summary>
		/// Initializes the tool instance from another instance.
		/// </summary>
		/// <param name="sourceTool">Souce tool instance.</param>
		/// <param name="cloneNewInstance">True if initialization needs to copy to a new instance.</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			base.InitializeFrom( sourceTool, cloneNewInstance );

            TearawayToolBase twSourceTool = sourceTool as TearawayToolBase;
            if (twSourceTool == null)
                return;
            
			if ( twSourceTool != null )
				this.AllowTearaway = twSourceTool.AllowTearaway;

			// A non-clone copy also copies the shared flag itself, going through the modification
			// check when the value changes.
			if ( false == cloneNewInstance )
				this.ExtraSharedProps.allowTearaway = twSourceTool.ExtraSharedProps.AllowTearaway;
		}

		#endregion //InitializeFrom		
    
        #region GetImageArea

        /// <summary>
        /// Returns the area of an instance that the image is displayed in.
        /// </summary>
        /// <returns>The Rectangle of the image area of the tool instance.</returns>
        protected internal override Rectangle GetImageArea()
        {
            // A direct cast of the descendant; a match of another type throws instead of yielding
            // null.
            ImageAndTextButtonUIElement uiElement = (ImageAndTextButtonUIElement)this.ToolBeingDisplayed.UIElement.GetDescendant(typeof(ImageAndTextButtonUIElement));

            if (this.ToolBeingDisplayed.InstanceDisplaysImage && uiElement != null && uiElement.ImageAndTextElement.ImageElement != null)
                return uiElement.ImageAndTextElement.ImageElement.Rect;

            return base.GetImageArea();
        }
        #endregion //GetImageArea

        #region GetTextArea

        /// <summary>
        /// Returns the area of an instance that the text is displayed in.
        /// </summary>
        /// <returns>The Rectangle of the text area of the tool instance.</returns>
        protected internal override Rectangle GetTextArea()
        {
            // Large ribbon popups that show a drop-down arrow do not use the image-and-text text
            // element, and take the plain TextUIElement path.
            bool isTextElementNeeded = this.ToolBeingDisplayed.InstanceDisplaysText &&
                !(this.ToolBeingDisplayed.IsLargeRibbonTool
                    && ((PopupToolBase)this.ToolBeingDisplayed).DisplayDropDownArrow);
              
            if (false == isTextElementNeeded)
            {
                UIElement textElement = this.ToolBeingDisplayed.UIElement.GetDescendant(typeof(TextUIElement));

                if ( textElement != null )
                    return textElement.Rect;
                else
                    return base.GetTextArea();
            }

            ImageAndTextButtonUIElement uiElement = (ImageAndTextButtonUIElement)this.ToolBeingDisplayed.UIElement.GetDescendant(typeof(ImageAndTextButtonUIElement));

            if (uiElement != null && uiElement.ImageAndTextElement.TextElement != null)
                return uiElement.ImageAndTextElement.TextElement.Rect;

            return base.GetTextArea();
        }

        #endregion //GetTextArea

        #region AllowTearaway
        /// <summary>
        /// Indicates if the associated popup can detach and become separated from the tool.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_TearawayToolBase_P_AllowTearaway")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool AllowTearaway
        {
            get
            {
                // MDI-merged popup menus take the value from their underlying tool. Every other
                // tool, or a merge tool that refers to itself, reads its own shared props.
                if ( false == (this is PopupMenuTool) || false == this.IsMdiMergeTool || null == this.UnderlyingTool || this.UnderlyingTool == this )
                    return this.ExtraSharedProps.AllowTearaway;

                return ((TearawayToolBase)this.UnderlyingTool).AllowTearaway;
            }
            set
            {
                this.ExtraSharedProps.AllowTearaway = value;
            }
        }

		internal bool AllowTearawayResolved
		{
			get 
			{
				if ( false == this.AllowTearaway )
					return false;

                UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;
                // Office 2007 enforced resolution turns tearaway off even when it is allowed.
                if (null != tbMgr && tbMgr.EnforceOffice2007Resolution)
                    return false;

				return true;
			}
		} 
        #endregion //AllowTearaway    
    
        #region ShouldSerializeAllowTearaway
		/// <summary>
        /// Indicates if the <see cref="AllowTearaway"/> property should be serialized.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
        protected bool ShouldSerializeAllowTearaway()
        {
            // Only the root tool serializes the shared value, which keeps duplicates out of the
            // stream.
            return this.AllowTearaway && this.IsRootTool;
        }
		#endregion //ShouldSerializeAllowTearaway	
    
		#region ResetAllowTearaway
        /// <summary>
		/// Resets the <see cref="AllowTearaway"/> back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowTearaway()
        {
            this.AllowTearaway = false;
        }
		#endregion //ResetAllowTearaway	
    
        #region TearawayToolbar
        internal bool IsTearawayToolbarCreated
        {
            get { return null != this.tearawayToolbar; }
        }

        internal UltraToolbar TearawayToolbar
        {
            get
            {
                // Also rebuilds when the toolbar has been disposed or removed from its manager, so
                // callers always get a live, registered toolbar.
                if (null == this.tearawayToolbar || this.tearawayToolbar.Disposed ||
                    null == this.tearawayToolbar.ToolbarsManager)
                {
                    UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

                    if (null == tbMgr)
                        throw new InvalidOperationException(Shared.SR.GetString("LE_V2_Exception_37"));

                    string key = "tearaway_" + this.Key + "_";
                    int keyID = 1;

                    // Picks the first unused suffix. For example, with "tearaway_File_1" taken,
                    // the next one is "tearaway_File_2".
                    while (tbMgr.Toolbars.Exists(key + keyID))
                        keyID++;

                    this.tearawayToolbar = new UltraToolbar(key + keyID, this.ToolBeingDisplayed, ToolbarType.Tearaway);
                    this.tearawayToolbar.Text = this.CaptionResolved;

                    // Add the toolbar to the collection of tools
                    tbMgr.Toolbars.Add(this.tearawayToolbar);

                    // The override hook runs after registration and before the event, so handlers
                    // see any customisation.
                    this.OnTearawayToolbarCreated();

                    TearawayToolbarCreatedEventArgs te = new TearawayToolbarCreatedEventArgs(this.tearawayToolbar, false);
                    tbMgr.FireEvent(ToolbarEventIds.TearawayToolbarCreated, te);

                    // The handler decides whether closing the toolbar removes it;
                    // OnTearawayToolbarClosed reads this flag.
                    this.destroyTearawayToolbarOnClose = te.DestroyOnClose;
                }
                return this.tearawayToolbar;
            }
        }

        /// <summary>
        /// Resets the most of the properties of the tool.
        /// </summary>
        /// <remarks>
        /// <p class="notes"><b>Note :</b>When <see cref="ToolBase.Key"/> property is reset, the tool will be removed from it's owner.
        /// Avoid calling Reset while iterating a tools collection.</p>
        /// <p class="notes"><b>Note :</b>Resetting the key can cause hash collision if the new key
        /// is associated with another tool.</p>
        /// </remarks>
        public override void Reset()
        {
            base.Reset();

            this.ResetAllowTearaway();
        }

        /// <summary>
        /// Drops the reference without removing the toolbar from the manager.
        /// </summary>
        internal void ClearTearawayToolbar()
        {
            this.tearawayToolbar = null;
        }

        internal void OnTearawayToolbarClosed()
        {
            // When DestroyOnClose was not requested, the toolbar stays registered and is reused
            // next time.
            if (this.destroyTearawayToolbarOnClose && null != this.tearawayToolbar)
            {
                if (null != this.ToolbarsManager)
                {
                    if (null != this.ToolbarsManager.Toolbars && this.ToolbarsManager.Toolbars.Contains(this.tearawayToolbar))
                        this.ToolbarsManager.Toolbars.Remove(this.tearawayToolbar);
                }

                this.tearawayToolbar = null;
            }
        }

        /// <summary>
        /// Adopts an existing toolbar without raising TearawayToolbarCreated or resetting
        /// destroyTearawayToolbarOnClose.
        /// </summary>
        internal void ReattachTearawayToolbar(UltraToolbar toolbar)
        {
            this.tearawayToolbar = toolbar;
        }

        /// <summary>
        /// Called after the tearaway toolbar has been created. This method can be overridden so that tools can customize aspects of the tearaway toolbar.
        /// </summary>
        protected virtual void OnTearawayToolbarCreated()
        {
        }

        #endregion //TearawayToolbar

		#region ExtraSharedProps

		/// <summary>
		/// Returns the extra shared props count.
		/// </summary>
		/// <returns>Extra tools count.</returns>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount { get { return base.ExtraSharedPropsCount + 1; } }

        private TearawayToolBaseExtraSharedProps ExtraSharedProps
        {
            get
            {
                // This class's slot follows the base slots; the index equals the base count, which
                // ExtraSharedPropsCount extends by 1.
                TearawayToolBaseExtraSharedProps esp = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as TearawayToolBaseExtraSharedProps;

                if (null == esp)
                {
                    esp = new TearawayToolBaseExtraSharedProps(this);
                    this.SetExtraSharedProps(esp, base.ExtraSharedPropsCount);
                }

                return esp;
            }
        }

    	private class TearawayToolBaseExtraSharedProps : Infragistics.Shared.SubObjectBase
    	{
    		#region Member Variables

    		TearawayToolBase owningTool;
    		internal bool allowTearaway;    		

    		#endregion //Member Variables

    		#region Constructor

    		internal TearawayToolBaseExtraSharedProps(TearawayToolBase owningTool)
    		{
    			this.owningTool = owningTool;
    		}

    		#endregion //Constructor

    		#region Properties

    		#region AllowTearaway

    		internal bool AllowTearaway
    		{
    			get
    			{
    				return this.allowTearaway;
    			}
    			set
    			{
                    // Unchanged values skip the modification check and notification, so assigning
                    // the same value twice is harmless.
                    if ( this.allowTearaway != value )
                    {
                        // Checked before the assignment, so a tool that refuses modification keeps
                        // its old value.
                        this.owningTool.VerifyCanBeModified();                      
                        this.allowTearaway = value;
                        this.owningTool.CallNotifyPropChange(PropertyIds.AllowTearaway);
                    }
    			}
    		}

    		#endregion //AllowTearaway			

    		#endregion //Properties
    	}
        #endregion //ExtraSharedProps
    }
}
