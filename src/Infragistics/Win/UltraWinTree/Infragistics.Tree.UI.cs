/*
 * Connects an UltraTree control to application styling. The role is created for each control,
 * publishes the shared role-name list, serves custom property values through a cache, and keeps a
 * snapshot of which tree node states the current style gives an appearance to. The snapshot is
 * built in the constructor and rebuilt on each style change before the control is notified. The
 * role and custom property collections are static, built on first use and shared by all instances.
 */
namespace Infragistics.Win.UltraWinTree
{
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.Layout;


	public class UltraTreeRole : UltraControlRole
	{
		internal const string ultraTreeRoleName = "UltraTree"; 
        private UltraTree control; 
        private string[] cachedRoleNames;

        private static UltraTreeRoleInfoCollection					roles;
        private static UltraTreeCustomPropertyInfoCollection		customProperties;

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraTreeRole class.
		/// </summary>
        /// <param name="control"><see cref="UltraTree"/> instance</param>
        public UltraTreeRole(UltraTree control)
            : base( control, ultraTreeRoleName )
		{
			this.control = control;

            // The cache is sized from the shared custom property collection before anything reads
            // a property through GetPropertyValue.
            this.PropertiesCacheCount = CustomProperties.Count;

			// Runs last, so the base role setup and the cache size are in place before GetRole is
			// called.
			this.InitializeTreeNodeStateAppearances();
		}

		#endregion Constructor

		#region ApplicationStyling

		internal static UltraTreeRoleInfoCollection Roles
		{
			get
			{
				// Created on first access and shared by every UltraTreeRole; the collection builds
				// and sorts its entries in its own constructor.
				if ( roles == null )
					roles = new UltraTreeRoleInfoCollection();

				return roles;			
			}
		}

		internal static UltraTreeCustomPropertyInfoCollection CustomProperties
		{
			get
			{
				if ( customProperties == null )
					customProperties = new UltraTreeCustomPropertyInfoCollection();

				return customProperties;			
			}
		}

		#endregion Application Styling

		/// <summary>
		/// Returns the <see cref="UltraTree"/> instance that this role is associated with
		/// </summary>
		public UltraTree Control 
		{
			get
			{
				return this.control;
			}
		}

		internal bool UseStyleInfo
		{
			get 
			{
                ResolutionOrderInfo resolutionInfo = this.GetResolutionOrderInfo();
				// True when the resolution order applies style settings either before or after the
				// control's own settings.
				return ( resolutionInfo.UseStyleBefore || resolutionInfo.UseStyleAfter );
			}
		}

        #region OnStyleChanged

		/// <summary>
		/// Called internally after the value of the <see cref="Style"/> property has been set.
		/// </summary>
		protected override void OnStyleChanged()
		{
			// call the base class implementation
			//
			base.OnStyleChanged();

            // The snapshot must be rebuilt before the control is notified; otherwise the control
            // would react using state flags from the previous style.
            this.InitializeTreeNodeStateAppearances();

            control.OnApplicationStyleChanged();
        }

		#endregion // OnStyleChanged

		#region GetRoleNames

		/// <summary>
		/// Returns a list of roles associated with this role.
		/// </summary>
		protected override string[] GetRoleNames()
		{
            // Cached per instance because RoleNames builds a new array on each read.
            if ( this.cachedRoleNames == null )
                this.cachedRoleNames = Roles.RoleNames;

            return this.cachedRoleNames;
		}

		#endregion // GetRoleNames

		#region GetPropertyValue(UltraTreeApplicationStylingCustomProperty)
	
		internal object GetPropertyValue( UltraTreeApplicationStylingCustomProperty property, object actualPropertyValue )
		{
			// try to return a cached version first
			//
			object cacheValue = null;
			// A true result means a cached value exists and is returned as is; otherwise the
			// control and the passed value go to the property info's CacheProperty, and its result
			// is returned.
			bool mustCache = this.GetCachedProperty( UltraTreeCustomPropertyInfo.ToInteger(property), out cacheValue );
			if ( mustCache )
				return cacheValue;

			// get the custom property info
			//
			UltraTreeCustomPropertyInfo customPropInfo = UltraTreeRole.CustomProperties[property];

			// cache the property value using the appropriate object
			//
			return customPropInfo.CacheProperty( this.control, actualPropertyValue );
		}

		#endregion // GetPropertyValue(UltraTreeApplicationStylingCustomProperty)
 
        #region AppearancesSet5
 
		/// <summary>
		/// Bit set of the TreeNode states the current style has an appearance for; only
		/// HotTracking, Active, Selected and Expanded are ever set.
		/// </summary>
		private TreeNodeStates stateAppearances_TreeNode;

		private void InitializeTreeNodeStateAppearances()
		{
			this.stateAppearances_TreeNode = TreeNodeStates.None;

			UIRole role = this.GetRole( UltraTreeRoleInfo.ToInteger( UltraTreeApplicationStylingRole.TreeNode ) );

			if ( role.HasAppearance( RoleState.HotTracked ) )
				this.stateAppearances_TreeNode |= TreeNodeStates.HotTracking;

			if ( role.HasAppearance( RoleState.Active ) )
				this.stateAppearances_TreeNode |= TreeNodeStates.Active;

			if ( role.HasAppearance( RoleState.Selected ) )
				this.stateAppearances_TreeNode |= TreeNodeStates.Selected;

			if ( role.HasAppearance( RoleState.Expanded ) )
				this.stateAppearances_TreeNode |= TreeNodeStates.Expanded;
		}

		/// <summary>
		/// Answers from the snapshot, not from the role. For example, a style that gives TreeNode
		/// only a Selected appearance makes Selected return true and HotTracked false, and any
		/// other state, such as EditMode, returns false.
		/// </summary>
		internal bool IsAppearanceSet(UltraTreeApplicationStylingRole roleID, RoleState roleState)
		{
			if ( roleState == RoleState.HotTracked )
				return ( TreeNodeStates.HotTracking == ( this.stateAppearances_TreeNode & TreeNodeStates.HotTracking ) );

			if ( roleState == RoleState.Active )
				return ( TreeNodeStates.Active == ( this.stateAppearances_TreeNode & TreeNodeStates.Active ) );

			if ( roleState == RoleState.Selected )
				return ( TreeNodeStates.Selected == ( this.stateAppearances_TreeNode & TreeNodeStates.Selected ) );

			if ( roleState == RoleState.Expanded )
				return ( TreeNodeStates.Expanded == ( this.stateAppearances_TreeNode & TreeNodeStates.Expanded ) );

			return false;
		}

		#endregion AppearancesSet5
	}
}
