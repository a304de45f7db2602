namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using System.Security.Permissions;
    using Infragistics.Win;
    using System.Runtime.Serialization;
    using Infragistics.Shared;

	using Infragistics.Shared.Serialization;

    /// <summary>
    /// <para class="body">Object that defines the default display properties of the <see cref="UltraToolbarsManager"/> in the various contexts of Ribbon Tabs<br /><i>
    /// (RibbonTabItemToolbarSettings Class)</i></para>
    /// </summary>
    /// <seealso cref="RibbonTabItemToolbar.Settings"/>
    [System.Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class RibbonTabItemToolbarSettings : ToolbarSettingsBase, System.Runtime.Serialization.ISerializable
    {
        #region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonTabItemToolbarSettings"/> class.
		/// </summary>
        /// <param name="toolbar">Parent object</param>
		internal RibbonTabItemToolbarSettings( RibbonTabItemToolbar toolbar )
			: base( toolbar )
		{
		}

        // Implement serialization constructor. Otherwise, a derived
        // type won't be serializable.
		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info">The SerializationInfo</param>
		/// <param name="context">The StreamingContext</param>
        protected RibbonTabItemToolbarSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}
		#endregion //Constructor
    
        #region Base class overrides

        /// <summary>
        /// Explicit ISerializable implementation that forwards to the base GetObjectData.
        /// </summary>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
        #endregion Base class overrides

    }

    #region RibbonTabItemToolbarSettingsResolved
    /// <summary>
    /// Object used to resolve the display properties of the <see cref="RibbonTabItemToolbar"/> object.
    /// </summary>
    /// <seealso cref="RibbonTabItemToolbarSettings"/>
    public class RibbonTabItemToolbarSettingsResolved
    {
        #region Private Variables

        private RibbonTabItemToolbar toolbar;

        #endregion //Private Variables

        #region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonTabItemToolbarSettingsResolved"/> class.
		/// </summary>
		/// <param name="toolbar">The object for which to resolve properties.</param>
        internal RibbonTabItemToolbarSettingsResolved(RibbonTabItemToolbar toolbar)
        {
            this.toolbar = toolbar;
        }
		#endregion //Constructor

        #region Public Properties

        #region PaddingBottomResolved
	
		/// <summary>
		/// Returns the PaddingBottom value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public int PaddingBottomResolved
		{	
			get
			{
                // -1 marks an unset padding; unset values resolve to 0. The other padding and
                // spacing properties follow the same rule.
                if (this.toolbar.Settings.PaddingBottom != -1)
                    return this.toolbar.Settings.PaddingBottom;

				return 0;
			}
		}
		#endregion //PaddingBottomResolved	
    
        #region PaddingTopResolved
	
		/// <summary>
		/// Returns the PaddingTop value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public int PaddingTopResolved
		{	
			get
			{
                if (this.toolbar.Settings.PaddingTop != -1)
                    return this.toolbar.Settings.PaddingTop;

				return 0;
			}
		}
		#endregion //PaddingTopResolved

        #region PaddingLeftResolved
	
		/// <summary>
		/// Returns the PaddingLeft value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public int PaddingLeftResolved
		{	
			get
			{
                if (this.toolbar.Settings.PaddingLeft != -1)
                    return this.toolbar.Settings.PaddingLeft;

				return 0;
			}
		}
		#endregion //PaddingLeftResolved		

        #region PaddingRightResolved
	
		/// <summary>
		/// Returns the PaddingRight value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public int PaddingRightResolved
		{	
			get
			{
                if (this.toolbar.Settings.PaddingRight != -1)
                    return this.toolbar.Settings.PaddingRight;

				return 0;
			}
		}
		#endregion //PaddingRightResolved	
    
        #region ShowToolTipsResolved
	
		/// <summary>
		/// Returns the ShowToolTips value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public bool ShowToolTipsResolved
		{	
			get
			{
                // An explicit True or False wins; Default follows the manager's ShowToolTips, and
                // true when there is no manager.
                if (this.toolbar.Settings.ShowToolTips != DefaultableBoolean.Default)
                    return (this.toolbar.Settings.ShowToolTips == DefaultableBoolean.True);

                if (this.toolbar.ToolbarsManager != null && !this.toolbar.ToolbarsManager.ShowToolTips)
                    return false;

				return true;
			}
		}
		#endregion //ShowToolTipsResolved	

        #region ToolDisplayStyleResolved
	
		/// <summary>
		/// Returns the ToolDisplayStye value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{	
			get
			{
                if (this.toolbar.Settings.ToolDisplayStyle != ToolDisplayStyle.Default)
                    return this.toolbar.Settings.ToolDisplayStyle;
			
				// With Default set, tools show only their images on this toolbar.
				return ToolDisplayStyle.ImageOnlyOnToolbars;
			}
		}
		#endregion //ToolDisplayStyleResolved	

        #region ToolSpacingResolved
	
		/// <summary>
		/// Returns the ToolSpacing value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ToolSpacing is the amount of blank space between each tool appearing in the toolbar region in one of the tabs of one of the Ribbon regions appearing along the top of the Window.</p>
		/// </remarks>
		public int ToolSpacingResolved
		{	
			get
			{
                if (this.toolbar.Settings.ToolSpacing != -1)
                    return this.toolbar.Settings.ToolSpacing;
				
				return 0;
			}
		}
		#endregion //ToolSpacingResolved	
    
        #region UseLargeImagesResolved
	
		/// <summary>
		/// Returns the UseLargeImages value for the <see cref="RibbonTabItemToolbar"/>.
		/// </summary>
		public bool UseLargeImagesResolved
		{	
			get
			{
                // Default defers to the manager's resolved large-image setting, or false when no
                // manager is attached.
                if (this.toolbar.Settings.UseLargeImages != DefaultableBoolean.Default)
                    return (this.toolbar.Settings.UseLargeImages == DefaultableBoolean.True);
				else if ( this.toolbar.ToolbarsManager != null )
					return this.toolbar.ToolbarsManager.UseLargeImagesOnToolbarResolved;
				else
					return false;
			}
		}
		#endregion //UseLargeImagesResolved	
        
		#endregion //Public Properties
	}
	#endregion //RibbonTabItemToolbarSettingsResolved	
}
