#region Using directives

using Infragistics.Win.AppStyling;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManagerRole Class
	/// <summary>
	/// Role used indentifying the UltraToolbarsManager control.
	/// </summary>
	/// <remarks>
	/// <para class="body">Each control has a role that defines the properties that can used to identify common metrics, such as fonts and color, used throughout its display. A role can be assoicated with a <see cref="Style"/> and its properties used to resolve an appearance much like the <see cref="Infragistics.Win.Appearance"/> class.</para>
	/// <para class="body">The <see cref="ComponentRole"/> is used to identify a specific control. Many of its properties, such as those relating to glyph colors and sizes duplicate their counterparts on the control itself. This allows you to change properties that have consistent behaviors throughout the controls appearance without having to change each instance of that control. </para>
	/// <para class="body">Instances of these roles are either returned from the <see cref="P:Manager"/> property on each control or though the <see cref="P:Control.Role"/> property</para>
	/// </remarks>
	/// <seealso cref="Infragistics.Win.UltraWinDock.AppStyling.UltraDockRole">UltraDockRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinGrid.AppStyling.UltraGridRole">UltraGridRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinMonthViewer.AppStyling.UltraCalendarRole">UltraMonthViewRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinScrollBar.AppStyling.UltraScrollBarRole">UltraScrollBarRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinTabbedMdi.AppStyling.UltraTabbedMdiManagerRole">UltraTabbedMdiManagerRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinExplorerBar.AppStyling.UltraExplorerBarRole">UltraExplorerBarRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinListView.AppStyling.UltraListViewRole">UltraListViewRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinTabControl.AppStyling.UltraTabControlRole">UltraTabControlRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinStatusBar.AppStyling.UltraStatusBarRole">UltraStatusBarRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinTree.AppStyling.UltraTreeRole">UltraTreeRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinSchedule.AppStyling.UltraCalendarInfoRole">UltraScheduleInfoRole Class</seealso>
	/// <seealso cref="Infragistics.Win.UltraWinGrid.AppStyling.UltraDropDownRole">UltraDropDownRole Class</seealso>
	public class UltraToolbarsManagerRole : ComponentRole
	{
        /// <summary>
        /// Constant used to identify the name of a ComponentRole representing the UltraToolbarsManager or UltraDockManager
        /// </summary>
		internal const string TOOLBARSMANAGER_ROLE_NAME = "UltraToolbarsManager";

		/// <summary>
		/// The manager is kept for the notifications below, which all dirty or sync it.
		/// </summary>
		private UltraToolbarsManager manager;

		/// <summary>
		/// As an optimization we can cache the set of related role names to be resolved since they will typically be the same for each instance.
		/// </summary>
		private string[] cachedRoleNames;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="manager">Control associated with this role</param>
		public UltraToolbarsManagerRole(UltraToolbarsManager manager)
			: base(manager, TOOLBARSMANAGER_ROLE_NAME)
		{
			this.manager = manager;

			// Sets how many resolved property sets the base role cache keeps for this role.
			this.PropertiesCacheCount = 16;
		}

		#region Manager

		/// <summary>
		/// Returns the <see cref="UltraToolbarsManager"/> instance which this instance is 
		/// being used to resolve appearances for.
		/// </summary>
		public UltraToolbarsManager Manager
		{
			get
			{
				return this.manager;
			}
		}
		#endregion Manager

		#region GetRoleNames
		/// <summary>
		/// Returns an array of strings that identify the roles that this instance will use (in the order of reverse precedence) when resolving its appearance.
		/// </summary>
		protected override string[] GetRoleNames()
		{
			// Built once on first use and shared for every later call of this instance; if the
			// role names can change the cache goes stale.
			if (this.cachedRoleNames == null)
				this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

			return this.cachedRoleNames;
		} 
		#endregion //GetRoleNames
	
		#region OnStyleChanged
		/// <summary>
		/// Invoked when the associated <see cref="Style"/> has changed resulting requiring invalidated appearances to be resolved.
		/// </summary>
		/// <remarks>
		/// <p class="body">A UIRole instance maintains a cache of values for the associated instance to avoid resolving values from the related roles stack whenever possible. When a change is made to an element in the <see cref="NonSharedResolutionOrder"/> stack, such as to the associated <see cref="Style"/> the cache must be cleared to allow for the new values to be obtained.</p>
		/// </remarks>
		protected override void OnStyleChanged()
		{
            // Ribbon metrics are dirtied first, only when a ribbon exists, so sizes are remeasured
            // before the elements repaint with the new style.
            if (this.manager.HasRibbon)
            {
                this.manager.Ribbon.DirtyAllMetrics();
            }

            // Every element is dirtied so cached appearances resolved under the old style are
            // dropped.
            this.manager.DirtyAllElements();
		}
		#endregion //OnStyleChanged

		#region OnStyleCachedCleared
		/// <summary>
		/// Invoked when the role has cleared the cached values used to resolve appearances derived from its resolution order.
		/// </summary>
		protected override void OnStyleCachedCleared()
		{
			// The form border style is tied to style values, so it is resynced whenever the cache
			// is cleared.
			this.manager.SynchronizeToolbarFormBorderStyle();
		}
		#endregion //OnStyleCachedCleared
	
		#region SynchronizingObject
		/// <summary>
		/// Returns an instance used for notification of property changed events.
		/// </summary>
		protected override System.ComponentModel.ISynchronizeInvoke SynchronizingObject
		{
			get
			{
				// Property change notices are marshalled through the container the manager docks
				// within.
				return this.manager.DockWithinContainer;
			}
		}
		#endregion //SynchronizingObject
	}
	#endregion //UltraToolbarsManagerRole Class
}
