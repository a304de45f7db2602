#region Using directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Configuration;

using System.Diagnostics.CodeAnalysis;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Infragistics.Shared.Serialization;
#endregion // Using directives


namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarsManager Class

    /// <summary>
    /// UltraToolbarsManager Class ... extends the Component class and is used to manage the toolbars within a container.
    /// </summary>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IExtenderProvider, IMessageFilter, ISupportInitialize, IUltraLicensedComponent, IToolsCollectionOwner, IPopupItemProvider, IImageListProvider, IToolbarsManager, ICodeDomSerializableEX, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        #region GetCategoryTools(string requestedCategory)

        /// <summary>
        /// Returns an array of tools belonging to the specified category
        /// </summary>
        /// <param name="requestedCategory">Name of the category for which to get the list of tools</param>
        /// <returns>An array of tools whose CategoryResolved match the specified category name</returns>
        public ToolBase[] GetCategoryTools(string requestedCategory)
        {
            List<ToolBase> matchingTools = new List<ToolBase>(this.Tools.Count);
            ToolsCollectionBase toolsCollection = this.Tools;

            while (toolsCollection != null)
            {
                foreach (ToolBase t in toolsCollection)
                {
                    // Tools hidden by an MDI merge are left out of the category list.
                    if (t.IsHiddenByMdiMerge == false)
                    {
                        string category = t.CategoryResolved;
                        if (null != category && category.Length > 0)
                        {
                            // Case-insensitive comparison using the current culture. Tools with a
                            // null or empty category never match, even when the requested category
                            // is empty.
                            if (0 == string.Compare(category, requestedCategory, true, CultureInfo.CurrentCulture))
                                matchingTools.Add(t);
                        }
                    }
                }

                // Two passes at most: first this.Tools, then MergedTools. The reference comparison
                // ends the loop after the merged pass, and a null MergedTools ends it after the
                // first pass.
                if (toolsCollection != this.MergedTools)
                    toolsCollection = this.MergedTools;
                else
                    toolsCollection = null;
            }

            matchingTools.TrimExcess();

            return matchingTools.ToArray();
        }

        #endregion //GetCategoryTools

        #region GetDockHeight
        /// <summary>
        /// Retrieves the currently docked height of the specified dock area.
        /// </summary>
        /// <param name="dockArea">The dock area whose height is to be returned.</param>
        /// <exception cref="ArgumentException">The specified dock area must not be <see cref="Infragistics.Win.UltraWinToolbars.DockedPosition.Floating"/>.</exception>
        /// <returns>The dock height in pixels.</returns>
        public int GetDockHeight(DockedPosition dockArea)
        {
            // dockAreas is indexed by the enum value, and a floating toolbar has no dock area, so
            // Floating is rejected.
            if (dockArea == DockedPosition.Floating)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_105"));

            return (this.dockAreas[(int)dockArea]).Height;
        }
        #endregion //GetDockHeight

        #region GetDockWidth
        /// <summary>
        /// Retrieves the currently docked width of the specified dock area.
        /// </summary>
        /// <param name="dockArea">The dock area whose Width is to be returned.</param>
        /// <exception cref="ArgumentException">The specified dock area must not be <see cref="Infragistics.Win.UltraWinToolbars.DockedPosition.Floating"/>.</exception>
        /// <returns>The dock Width in pixels.</returns>
        public int GetDockWidth(DockedPosition dockArea)
        {
            // dockAreas is indexed by the enum value, and a floating toolbar has no dock area, so
            // Floating is rejected.
            if (dockArea == DockedPosition.Floating)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_106"));

            return (this.dockAreas[(int)dockArea]).Width;
        }
        #endregion //GetDockWidth

        #region GetToolThatContainsControl
        /// <summary>
        /// Returns the tool (<see cref="ControlContainerTool"/> or a derived class) that contains the specified control or null if the control is not contained in any ControlContainerTool.
        /// </summary>
        public ToolBase GetToolThatContainsControl(Control containedControl)
        {
            if (containedControl == null)
                throw new ArgumentNullException(SR.GetString("LER_Exception_13"));

            ToolBase toolThatContainsControl = null;
            // When merged, the parent is searched first, so a control hosted in the merged parent
            // resolves to the parent's tool before this manager's own tools.
            if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
                toolThatContainsControl = this.MdiParentManagerInternal.GetToolThatContainsControl(containedControl);

			if (toolThatContainsControl != null)
				return toolThatContainsControl;

            toolThatContainsControl = this.Tools.GetToolThatContainsControl(containedControl);
            if (toolThatContainsControl != null)
                return toolThatContainsControl;

            // mergedTools is null until merging has happened, so it is searched last and only when
            // present.
            if (this.mergedTools != null)
                return this.mergedTools.GetToolThatContainsControl(containedControl);

            return null;
        }
        #endregion //GetToolThatContainsControl
        
        #region LoadFromBinary

        /// <summary>
        /// Loads the controls and their settings from a binary stream.
        /// </summary>
        /// <param name="stream">The source of the stream.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="stream"/> parameter is null.</exception>
        /// <exception cref="ArgumentException">The <paramref name="stream"/> parameter must support reading (CanRead).</exception>
        public void LoadFromBinary(Stream stream)
        {
            this.LoadFromBinaryHelper(stream);
        }

        /// <summary>
        /// Loads the controls and their settings from a binary file.
        /// </summary>
        /// <param name="filename">The name of the file.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="filename"/> parameter is null.</exception>
        /// <exception cref="ArgumentException">The <paramref name="filename"/> parameter must be specified for the file to be read.</exception>
        /// <example>
        /// Note that you can use <see cref="SaveAsBinary(string, bool)"/>, <see cref="LoadFromBinary(string)"/>, and the <see cref="ResetState"/> method in conjunction to implement a custom Save and Restore dialog to allow users to save and restore their customized layouts between runs of the application.
        /// </example>
        public void LoadFromBinary(string filename)
        {
            // FileMode.Open throws if the file does not exist. The stream is closed even if
            // loading fails.
            FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                this.LoadFromBinaryHelper(file);
            }
            finally
            {
                file.Close();
            }
        }
        #endregion // LoadFromBinary

		#region OnPopupOpening

		internal void OnPopupOpening(PopupToolBase tool)
		{
			// The owned-form deactivate hook is installed only for the first popup. Nested popups
			// open while CurrentPopupControl is set and do not hook again.
			if (null == this.CurrentPopupControl)
				HookOwnedFormDeactivateEvent();
		}
        #endregion //OnPopupOpening
            
        #region RefreshOpenLeafMenu

        /// <summary>
        /// Forces a visible menu to relayout itself.
        /// </summary>
        /// <remarks>
        /// <p class="note">Note: even though this method is public it is not intended to be called
        /// externally.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void RefreshOpenLeafMenu()
        {
            // A snapshot is iterated so that popups opened or closed while refreshing do not
            // disturb the enumeration.
            PopupControlBase[] destArray = this.PopupControls.ToArray();
            foreach (PopupControlBase item in destArray)
            {
                if (item != null && false == item.IsDisposed && null != item.ControlElement)
                {
                    // Contents are rebuilt only when no tool is being edited and the active item,
                    // if any, has no open submenu.
                    if (null != item.MenuAgent && null != item.MenuAgent.PopupTool &&
                        null == this.ToolBeingEdited)
                    {
                        if (null == item.MenuAgent.ActiveMenuItem ||
                            false == item.MenuAgent.ActiveMenuItem.IsOpen)
                        {
                            item.MenuAgent.PopupTool.RefreshDropDownContents();
                        }
                    }

                    item.MenuAgent.RecalculateDropdownSize();
                    item.ControlElement.DirtyChildElements();

                    // Exact type match: a control derived from UltraToolbarsDockArea is not
                    // dirtied here.
                    if (item.Controls.Count > 0 && item.Controls[0].GetType() == typeof(UltraToolbarsDockArea))
                    {
                        ((UltraToolbarsDockArea)item.Controls[0]).DirtyChildElements();
                    }
                }
            }
        }
        #endregion //RefreshOpenLeafMenu

        #region RefreshMerge

        public void RefreshMerge()
        {
            if (!this.IsMdiMerged)
                return;

            // To be safe, lets make sure we aren't the MdiChild
            // manager ourself.
            //
            if (null != this.MdiParentManagerInternal)
            {
                // delegate to the mdi parent
                this.MdiParentManagerInternal.RefreshMerge();

                return;
            }

            // delegate to the ActiveMdiChildManager
            if (null == this.ActiveMdiChildManager)
                return;

            // Redraw is suspended during the re-merge and always resumed in finally, even if
            // merging throws.
            this.SetRedraw(false);

            try
            {
                this.ActiveTool = null;
                RibbonTab selectedTab = null;

                // The selected tab is captured before re-merging because the merge can change the
                // selection. It is put back only if the tab is still visible after the merge.
                if (this.HasRibbon && this.Ribbon.VisibleResolved)
                    selectedTab = this.Ribbon.SelectedTab;

                this.InternalSetActiveMdiChildManager(this.ActiveMdiChildManager, this.MdiMergeable, true);

                if (selectedTab != null &&
                    !selectedTab.IsHiddenByMdiMerge &&
                    this.Ribbon.VisibleResolved)
                    this.Ribbon.SelectedTab = selectedTab;
            }
            finally
            {
                this.SetRedraw(true);
            }
        }
        #endregion //RefreshMerge

        #region RegisterCustomToolType

        /// <summary>
        /// Factory method used to register a custom tool type. Calling this method allows a tool with the specified tool id (GUID) to be resurrected/created using the specified <see cref="IToolProvider"/> during deserialization or when calling <see cref="ToolbarsCollection.All"/>.Add.
        /// </summary>
        /// <param name="toolProvider">The tool provider responsible for providing the tool from its resource id (class type).</param>
        /// <param name="toolID">The tool identifier (a GUID) for the tool.</param>
        /// <param name="customizerDisplayName">The <see cref="UltraToolbarsManager.CustomizerDisplayNameFromToolProvider"/></param>
        /// <returns>True if the tool was registered. False if another tool was already registered with the specified tool id.</returns>
        /// <exception cref="ArgumentException">The specified tool provider is null or if <paramref name="toolID">toolId</paramref> is <see cref="Guid.Empty"/></exception>
        /// <exception cref="InvalidOperationException">The tool with the specified <paramref name="toolID">toolId</paramref> has already registered an <see cref="IToolProvider"/> and when <paramref name="toolProvider"/> is not null.</exception>
        public static bool RegisterCustomToolType(IToolProvider toolProvider, Guid toolID, string customizerDisplayName, string instanceNameBase)
        {
            // The final true marks the registration as a custom tool type.
            return RegisterToolType(toolProvider, toolID, customizerDisplayName, instanceNameBase, true);
        }

        #endregion // RegisterCustomToolType

        #region ResetState
		/// <summary>
        /// Clears any runtime customizations made to any toolbar or shared tool controlled by this manager.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ResetState method is used to remove any customized toolbars/tools that were created at runtime. It will also remove any customizations to existing tools/toolbars, such as new/removed tool instances.</p>
		/// </remarks>
		/// <seealso cref="UltraToolbarsManager.ToolbarsCollection.Add(string,string)"/>
		/// <seealso cref="UltraToolbarsManager.Tools"/>
		/// <seealso cref="UltraToolbarsManager.Toolbars"/>
		/// <seealso cref="UltraToolbarsManager.Toolbars.Add"/>
		/// 
		public void ResetState( )
		{
			// Click counts and recently-used state are cleared before the toolbars are reset.
			this.ResetUsageData();

			foreach ( UltraToolbar toolbar in this.Toolbars.All )
			{
				// Toolbars created at run time are removed. Stock toolbars stay and only lose
				// their tool customizations.
				if (!toolbar.IsStockToolbar)
					this.Toolbars.Remove(toolbar);
				else
					toolbar.Tools.ResetCustomizations();
			}


			// Both the shared tool and every instance of it are reset.
			foreach ( ToolBase tool in this.Tools )
			{
				tool.ResetState();
				foreach ( ToolBase instance in tool.SharedProps.ToolInstances )
					instance.ResetState();
			}

			// Dirty all elements. This will dirty all tools, which is important for the tools in the galleries.
			DirtyAllElements();
		}
        #endregion //ResetState

        #region ResetToStandaloneManager
        /// <summary>
        /// Resets the manager to be used in a stand alone (non-merging) state.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> When this method is called on an <see cref="UltraToolbarsManager"/> instance whose <see cref="MdiParentManager"/> has been specified or that has already been merged with another <see cref="UltraToolbarsManager"/> an <see cref="InvalidOperationException"/> will be thrown. To prevent the manager from merging you must set the <see cref="MdiParentManager"/> to null<i>before</i> any tools have been merged or you can use this method to 'reset' the merged manager back to a stand alone manager.</p>
        /// </remarks>
        /// <seealso cref="MdiParentManager"/>
        public void ResetToStandaloneManager()
        {
            // A manager with an MDI parent manager cannot be made standalone.
            if (this.mdiParentManager != null)
                throw new InvalidOperationException(SR.GetString("LE_InvalidOperationException_CantSetMergedManagerToStandalone"));

            // Clearing these flags lets the manager be treated as never merged.
            this.hasMdiParentManagerBeenSet = false;
            this.hasBeenMergedAtLeastOnce = false;

            // add our message filter if this is a standalone manager
            if (!this.messageFilterActive)
                this.AddMessageFilter();
        }

        #endregion //ResetToStandaloneManager

		#region ResetToolbarsAndTools

		/// <summary>
		/// Obsolete method used to clear any customized toolbars/tools that were created at runtime.
		/// </summary>
		/// <seealso cref="ResetState"/>
		/// <seealso cref="UltraToolbarsManager.ToolbarsCollection.Add(string,string)"/>
		/// <seealso cref="UltraToolbarsManager.Tools"/>
		/// <seealso cref="UltraToolbarsManager.Toolbars"/>
		/// <seealso cref="UltraToolbarsManager.Toolbars.Add"/>
		/// 
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("The 'ResetToolbarsAndTools' method has been deprecated. Use the 'ResetState' method instead.", false)]
		public void ResetToolbarsAndTools()
		{
			this.ResetState();
		}
		#endregion //ResetToolbarsAndTools

        #region ResetUsageData
		/// <summary>
		/// Resets the click count and the recently used customization of all tools and their instances.
		/// </summary>
		public void ResetUsageData()
		{
			foreach (ToolBase t in this.Tools)
			{
				// The shared tool and each instance have their own click count. Only instances
				// carry the recently-used customization.
				t.ResetClickCount();
				foreach ( ToolBase instance in t.SharedProps.ToolInstances )
				{
					instance.ResetClickCount();

					instance.CustomizedRecentlyUsed = DefaultableBoolean.Default;
				}
			}
		}
		#endregion //ResetUsageData

        #region Restore
        /// <summary>
		/// Restores the last saved configuration for the toolbars collection.
		/// </summary>
		/// <returns>true if successful; false if there was an error.</returns>
		/// <exception cref="System.IO.IOException">File was not available.</exception>
		/// <seealso cref="UltraToolbarsManager.RestorePointAvailable"/>
		/// <seealso cref="UltraToolbarsManager.BeforeCustomizeDialog"/>
        public bool Restore()
        {
            return this.Restore(this);
        }

        /// <summary>
        /// Internal method used for toolbar merging to restore the last stream saved where the tools/toolbars belong to another manager.
        /// </summary>
		/// <param name="manager">The manager to which the tools/toolbars belong.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Restore(UltraToolbarsManager manager)
        {
            // Returns false without touching the manager when no restore point exists.
            if (!this.HasRestorePoint)
                return false;

			// ForceControlNameToExtraSharedProps is forced on only for the load and the Restored
			// event. It is put back in finally even if the load throws.
			bool forceControlNameToExtraSharedProps = manager.ForceControlNameToExtraSharedProps;
			try
			{
				manager.ForceControlNameToExtraSharedProps = true;
                // The restore stream is reused across calls, so it is rewound before every load.
                this.restorePointStream.Seek(0, SeekOrigin.Begin);
				manager.LoadFromBinary(this.restorePointStream);

				manager.FireEvent(ToolbarEventIds.Restored, EventArgs.Empty);
			}
			finally
			{
				manager.ForceControlNameToExtraSharedProps = forceControlNameToExtraSharedProps;
			}

            return true;
        }
        #endregion //Restore

        #region RibbonGroupFromPoint

        /// <summary>
        /// Gets the Ribbon Group contained at a given location.
        /// </summary>
        /// <param name="point">The point in screen co-ordinates.</param>
        public RibbonGroup RibbonGroupFromPoint(Point point)
        {
            return this.Ribbon.GroupFromPoint(point);
        }
        #endregion //RibbonGroupFromPoint

        #region RibbonTabFromPoint

        /// <summary>
        /// Gets the ribbon tab contained at a given location.
        /// </summary>
        /// <param name="point">The point in screen co-ordinates.</param>
        public RibbonTab RibbonTabFromPoint(Point point)
        {
            return this.Ribbon.TabFromPoint(point);
        }
        #endregion //RibbonTabFromPoint
		
		#region SaveAsBinary
		/// <summary>
		/// Saves the tools, controls and their settings in binary format.
		/// </summary>
		/// <param name="stream">The destination stream of the saved data.</param>
		/// <param name="saveCustomizations">True if the tool/toolbar customizations are also saved.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="stream"/> parameter is null.</exception>
		/// <exception cref="ArgumentException">The <paramref name="stream"/> parameter must support writing (CanWrite) or have its position at 0 (zero).</exception>
		public void SaveAsBinary(Stream stream, bool saveCustomizations)
		{
			this.SaveAsBinaryHelper(stream, saveCustomizations);
		}

		/// <summary>
		/// Saves the tools and controls collections in binary format.
		/// </summary>
		/// <param name="filename">The destination filename of the saved data.</param>
		/// <param name="saveCustomizations">True if the tool/toolbar customizations are also saved.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="filename"/> parameter is null.</exception>
		/// <exception cref="ArgumentException">The <paramref name="filename"/> parameter must be specified for the file to be written.</exception>
		/// <example>
		/// <p class="body">Note that you can use <see cref="SaveAsBinary(string, bool)"/>, <see cref="LoadFromBinary(string)"/>, and <see cref="ResetState"/> in conjunction to implement a custom Save and Restore dialog to allow users to save and restore their customized layouts between runs of the application.</p>
		/// </example>
		public void SaveAsBinary(string filename, bool saveCustomizations)
		{
			// FileMode.Create overwrites any existing file. The stream is closed even if saving
			// fails.
			FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write);
			try
			{
				this.SaveAsBinaryHelper(file, saveCustomizations);
			}
			finally
			{
				file.Close();
			}
		}
		#endregion //SaveAsBinary

		#region ShowPopup

		/// <summary>
		/// Shows the popup for the specified key.
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey)
		{
			this.ShowPopup(popupToolKey, Control.MousePosition, null);
		}

		/// <summary>
		/// Shows the popup for the specified key.
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="showMiniToolbar">True to show the mini toolbar for the popup's toolbar (if a toolbar exists)</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, bool showMiniToolbar)
		{
			this.ShowPopup(popupToolKey, Control.MousePosition, null, showMiniToolbar);
		}


		/// <summary>
		/// Shows the popup for the specified key at the specified point (in screen coordinates).
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, Point screenPoint)
		{
			this.ShowPopup(popupToolKey, screenPoint, null);
		}

		/// <summary>
		/// Shows the popup for the specified key.
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="owner">The owner of the popup (i.e. the parent of the popup that displays the popup).</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, Control owner)
		{
			this.ShowPopup(popupToolKey, owner, Control.MousePosition);
		}

		/// <summary>
		/// Shows the popup for the specified key.
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="owner">The owner of the popup (i.e. the parent of the popup that displays the popup).</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, Control owner, Point screenPoint)
		{
            // This overload never shows the mini toolbar. It positions the popup relative to the
            // item according to RightAlignedMenusResolved.
            this.ShowPopup(popupToolKey, screenPoint, null, Rectangle.Empty, this.RightAlignedMenusResolved ? DropDownPosition.ItemRight : DropDownPosition.ItemLeft, owner);
		}

		/// <summary>
		/// Shows the popup for the specified key at the specified point (in screen coordinates).
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <param name="sourceControl">The source control for which the popup was invoked.</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl)
		{
			this.ShowPopup(popupToolKey, screenPoint, sourceControl, false);
		}

		/// <summary>
		/// Shows the popup for the specified key at the specified point (in screen coordinates).
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <param name="sourceControl">The source control for which the popup was invoked.</param>
		/// <param name="showMiniToolbar">True to show the mini toolbar for the popup's toolbar (if a toolbar exists)</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
		public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, bool showMiniToolbar)
		{
			// Positioned below the 1x1 exclusion rectangle built around the point.
			this.ShowPopup(popupToolKey, screenPoint, sourceControl, Rectangle.Empty, DropDownPosition.BelowExclusionRect, null, this.RightAlignedMenusResolved, showMiniToolbar);
		}


		internal void ShowPopupHelper(PopupToolBase popupTool, Point screenPoint, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control sourceControl, Control owner)
		{
            bool alignRight = this.RightAlignedMenusResolved;
            this.ShowPopupHelper(popupTool, screenPoint, exclusionRect, dropdownPosition, sourceControl, owner, alignRight, false);
        }

        internal void ShowPopupHelper(PopupToolBase popupTool, Point screenPoint, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control sourceControl, Control owner, bool alignRight, bool showMiniToolbar)
        {
            // if the popup tool shoud be mdi parent related then if we can get a hold of
            // a root tool make the private method call from that manager instead
            //
            bool shouldMdiParentPopup = this.ShouldMdiParentPopupTool(popupTool);

			// When the tool belongs to the MDI parent, the popup is shown through the manager that
			// owns the parent's root tool.
			if (shouldMdiParentPopup)
			{
				ToolBase rootTool = popupTool.SharedProps.RootTool;

				PopupToolBase parentPopup = GetParentRootTool(rootTool) as PopupToolBase;

				// The redirect is skipped when the parent root is this same root tool. Forwarding
				// to its own manager would recurse forever.
				if (parentPopup != null && parentPopup != rootTool)
				{
					parentPopup.ToolbarsManager.ShowPopupHelper( parentPopup, screenPoint, exclusionRect, dropdownPosition, 
						sourceControl,  owner, alignRight, showMiniToolbar );

					return;
				}
			}

            // Clears mouse capture, edit mode and the active tool before dropping down, so no
            // hot-tracked or edited tool survives under the popup.
            this.toolOwnerWithCapture = null;
            this.ForceExitEditMode();
            this.InternalSetActiveTool(null, false, true);

            Form form = null;

            if (sourceControl != null)
                form = FindFormHelper(sourceControl);
            else
                form = FindFormHelper(owner);

			// If a popup is displayed in response to a user clicking on an mdi child's control
			// activate the child before displaying the popup so we don't end up with the
			// popup getting orphaned behind the mdi parent.
			if (form != null && form.IsMdiChild)
			{
                ToolbarsManagerUtilities.ActivateForm(form);

                // if the popup has become mdi parent related by activating the form
                // make the method call recursive without activating the form
                //
                if (!shouldMdiParentPopup && this.ShouldMdiParentPopupTool(popupTool))
                {
					this.ShowPopupHelper( popupTool, screenPoint, exclusionRect, dropdownPosition, 
						sourceControl, owner, alignRight, showMiniToolbar );

                    return;
                }
            }


			// It doesn't make much sense to show a merged but hidden popup, let's
			// just ignore it in that case
			//
			if (popupTool.IsHiddenByMdiMerge)
				return;


            // With no owner given, the most recently opened popup becomes the owner so the new
            // popup nests inside it.
            if (owner == null && this.popupControls != null && this.popupControls.Count > 0)
                owner = this.popupControls[this.popupControls.Count - 1];
     
            // Fallback order for the owner: the merged parent's container, then this manager's
            // container, then the source control. If none exists the call throws.
            if (owner == null)
            {
                if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
                    owner = this.MdiParentManagerInternal.DockWithinContainer;
                else
                    owner = this.DockWithinContainer;

                if (owner == null)
                    owner = sourceControl;
     
                if (owner == null)
                    throw new InvalidOperationException(SR.GetString("LE_V2_Exception_120"));
            }

            Rectangle exclude;
            // With no exclusion rectangle, a 1x1 rectangle just above and left of the point is
            // used. For a point (100,200) that is (99,199,1,1), so the popup opens at the point
            // without covering it.
            if (exclusionRect.IsEmpty)
				exclude = new Rectangle(screenPoint.X - 1, screenPoint.Y - 1, 1, 1);
            else
                exclude = exclusionRect;

            popupTool.DropDown(owner, screenPoint, exclude, dropdownPosition, false, false, alignRight, true, sourceControl, popupTool.GetSplitMonitorAction(), showMiniToolbar);
        }

        /// <summary>
        /// Shows the popup for the specified key at the specified point (in screen coordinates).
        /// </summary>
        /// <param name="popupToolKey">The tool key of the popup tool to display.</param>
        /// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
        /// <param name="sourceControl">The source control for which the popup was invoked.</param>
        /// <param name="exclusionRect">Used to specify a screen rectangle to exclude from a popup display region.</param>
        /// <param name="dropdownPosition">The position in which the dropdown will appear relative to the specified exclusionRect.</param>
        /// <exception cref="ArgumentException">The specified tool could not be found.</exception>
        /// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
        public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition)
        {
            this.ShowPopup(popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, null);
        }

        /// <summary>
        /// Shows the popup for the specified key at the specified point (in screen coordinates).
        /// </summary>
        /// <param name="popupToolKey">The tool key of the popup tool to display.</param>
        /// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
        /// <param name="sourceControl">The source control for which the popup was invoked.</param>
        /// <param name="exclusionRect">Used to specify a screen rectangle to exclude from a popup display region.</param>
        /// <param name="dropdownPosition">The position in which the dropdown will appear relative to the specified exclusionRect.</param>
        /// <param name="owner">The owner of the popup (i.e. the parent of the popup that displays the popup).</param>
        /// <exception cref="ArgumentException">The specified tool could not be found.</exception>
        /// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
        public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner)
        {
            this.ShowPopup(popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, this.RightAlignedMenusResolved);
        }
        
        /// <summary>
        /// Shows the popup for the specified key at the specified point (in screen coordinates).
        /// </summary>
        /// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <param name="sourceControl">The source control for which the popup was invoked.</param>
		/// <param name="exclusionRect">Used to specify a screen rectangle to exclude from a popup display region.</param>
		/// <param name="dropdownPosition">The position in which the dropdown will appear relative to the specified exclusionRect.</param>
		/// <param name="owner">The owner of the popup (i.e. the parent of the popup that displays the popup).</param>
        /// <param name="alignRight">Whether the popup should be aligned to the right</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
        public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner, bool alignRight)
        {
            this.ShowPopup(popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, alignRight, false);
        }
			
		/// <summary>
		/// Shows the popup for the specified key at the specified point (in screen coordinates).
		/// </summary>
		/// <param name="popupToolKey">The tool key of the popup tool to display.</param>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <param name="sourceControl">The source control for which the popup was invoked.</param>
		/// <param name="exclusionRect">Used to specify a screen rectangle to exclude from a popup display region.</param>
		/// <param name="dropdownPosition">The position in which the dropdown will appear relative to the specified exclusionRect.</param>
		/// <param name="owner">The owner of the popup (i.e. the parent of the popup that displays the popup).</param>
        /// <param name="alignRight">Whether the popup should be aligned to the right</param>
        /// <param name="showMiniToolbar">True to show the mini toolbar for the popup's toolbar (if a toolbar exists)</param>
		/// <exception cref="ArgumentException">The specified tool could not be found.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="popupToolKey">key</paramref> identifies a non-popup tool.</exception>
        public void ShowPopup(string popupToolKey, Point screenPoint, Control sourceControl, Rectangle exclusionRect, DropDownPosition dropdownPosition, Control owner, bool alignRight, bool showMiniToolbar)
        {
			// A merged child forwards the whole request to its MDI parent, which owns the merged
			// tools.
			if (null != this.MdiParentManagerInternal && this.IsMdiMerged)
			{
				this.MdiParentManagerInternal.ShowPopup( popupToolKey, screenPoint, sourceControl, exclusionRect, dropdownPosition, owner, alignRight, showMiniToolbar );
				return;
			}


            PopupToolBase popupTool = null;
            ToolBase tool = null;

            // look for the specified tool key and pull out a tool if it is both 
            // available and a popup tool
            int index = this.Tools.IndexOf(popupToolKey);

            if (index >= 0)
                tool = this.Tools[index];
            
            // The merged tools are searched when the key is missing, names a non-popup tool, or
            // names a tool hidden by the merge. If no merged match is found, the local tool is
            // kept. A local non-popup tool then fails below, and a hidden popup is silently
            // ignored in ShowPopupHelper.
            if (tool == null || tool.PopupTool == null || tool.IsHiddenByMdiMerge)
            {
                if (this.mergedTools != null)
                {
                    // The lowercase key is interned so it can be matched by reference against
                    // KeyLowercaseInterned. This relies on that property being interned with the
                    // same current-culture lowercasing.
                    string keyLowercaseInterned = string.Intern(popupToolKey.ToLower(CultureInfo.CurrentCulture));

					for (int i = 0; i < this.mergedTools.Count; i++)
                    {
						ToolBase mergedTool = this.mergedTools[i];

                        if (keyLowercaseInterned == (object)((IKeyedSubObjectEx)mergedTool).KeyLowercaseInterned && mergedTool.PopupTool != null)
                        {
                            tool = mergedTool;
                            break;
                        }
                    }
                }
            }
            
            // A missing key and a key naming a non-popup tool throw separate ArgumentExceptions,
            // each with the key in the message.
            if (tool == null)
                throw new System.ArgumentException(SR.GetString("LER_Exception_11", popupToolKey));

			// Attached before PopupTool is read, so the popup reflects the underlying tool.
			tool.AttachToUnderlyingTool();

            popupTool = tool.PopupTool;

            if (popupTool == null)
                throw new ArgumentException(SR.GetString("LER_Exception_12", popupToolKey));

            this.ShowPopupHelper(popupTool, screenPoint, exclusionRect, dropdownPosition, sourceControl, owner, alignRight, showMiniToolbar);
        }

		#region ShowPopupForNotifyIcon

		// When we are handling the ShowPopup event for the NotifyIcon, we should not call ShowPopup directly,
		// so another toolbar manager can set the FormOwnerIsNotifyIcon flag and use its own NotifyIconOwnerForm.
		public void ShowPopupForNotifyIcon( string popupToolKey, Point screenPoint )
		{
			this.ShowPopupForNotifyIcon( popupToolKey, screenPoint, false );
		}

		// When we are handling the ShowPopup event for the NotifyIcon, we should not call ShowPopup directly,
		// so another toolbar manager can set the FormOwnerIsNotifyIcon flag and use its own NotifyIconOwnerForm.
		public void ShowPopupForNotifyIcon( string popupToolKey, Point screenPoint, bool alignRight )
		{
			// Find the tool
			PopupToolBase popupTool = null;
			// Unlike ShowPopup, a missing key or a non-popup tool returns silently here instead of
			// throwing.
			if ( this.Tools.Exists( popupToolKey ) )
				popupTool = this.Tools[ popupToolKey ] as PopupToolBase;

			// Don't continue if we didn't find a popup
			if ( popupTool == null )
				return;

			// Create the owner form, which we will use to parent the popup to.
			//
			NotifyIconOwnerForm ownerForm = new NotifyIconOwnerForm( popupTool );
			// The owner form is kept off screen at -10000, out of the taskbar, topmost, shown and
			// activated. This gives the tray popup an active owner window to parent to.
			ownerForm.ShowInTaskbar = false;
			ownerForm.StartPosition = FormStartPosition.Manual;
			ownerForm.Location = new Point( -10000, -10000 );
			ownerForm.TopMost = true;
			ownerForm.Show();
			ToolbarsManagerUtilities.ActivateForm( ownerForm );

			// Create a 2x2 exclusion rect based off the screen point.
			Rectangle exclusionRect = new Rectangle( screenPoint, new Size( 2, 2 ) );

			// Show the popup
			this.ShowPopup( popupToolKey, screenPoint, null, exclusionRect, DropDownPosition.BelowExclusionRect, ownerForm, alignRight );
		}

		#endregion ShowPopupForNotifyIcon
            
        /// <summary>
		/// Shows a popup containing all the toolbars that can be customized through a left-click.
		/// </summary>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
        /// <remarks>
        /// <p class="note">Useful when implementing your own context memu. Can show a customization list based on the</p>
        /// <see cref="RuntimeCustomizationOptions"/> setting <i>without</i> being tied to the <see cref="System.Windows.Forms.Control"/> or <see cref="ToolsCollectionBase"/> objects.
        /// </remarks>
		public void ShowToolbarListPopup(Point screenPoint)
		{
			if (null != this.MdiParentManagerInternal && this.IsMdiMerged)
			{
				this.MdiParentManagerInternal.ShowToolbarListPopup( screenPoint );
				return;
			}

			this.ShowToolbarListPopup( screenPoint, null );
		}


		/// <summary>
		/// Shows a popup containing all the toolbars that can be customized through a left-click.
		/// </summary>
		/// <param name="screenPoint">The point in screen coordinates where the popup should be displayed.</param>
		/// <param name="tool">The tool for which the context popup was invoked.</param>
		/// <remarks>
        /// <p class="note">Useful when implementing your own context memu. Can show a customization list based on the</p>
        /// <see cref="RuntimeCustomizationOptions"/> setting <i>without</i> being tied to the <see cref="System.Windows.Forms.Control"/> or <see cref="ToolsCollectionBase"/> objects.
		/// </remarks>
		public void ShowToolbarListPopup(Point screenPoint, ToolBase tool)
		{
			Control control = null;
			if ( tool != null && this.popupControls != null )
			{
				// The popup stack is searched from newest to oldest, so the innermost popup
				// holding the tool becomes the owner.
				for ( int i = this.PopupControls.Count - 1; 0 <= i; i-- )
				{
					PopupControlBase popupControl = this.PopupControls[i];
					if ( popupControl != null && popupControl.MenuAgent != null && popupControl.MenuAgent.ContainsTool( tool ) )
					{
						control = popupControl;
						break;
					}
				}
			}

			this.ShowToolbarListPopup( screenPoint, tool, control );
		}

		#region ShowToolbarListPopup (Internal)

		internal void ShowToolbarListPopup( Point screenPoint, ToolBase tool, Control dropDownOwner )
		{
			// Toolbar items are hidden when there are no toolbars but the ribbon is visible, or
			// when the tool sits in a popup.
			bool hideToolbarItems = ( this.Toolbars.Count == 0 ) && 
									this.Ribbon.VisibleResolved;
			
			if ( null != tool && tool.OwnerIsPopup )
				hideToolbarItems = true;

			
			bool hideQatItems = !this.Ribbon.QuickAccessToolbar.VisibleResolved;		

			// Add/Remove always needs a target tool.
			bool hideQatAddRemove = null == tool || !this.Ribbon.QuickAccessToolbar.VisibleResolved;

			// Ribbon items appear only when the ribbon is visible with the default tab item area
			// style.
			bool hideRibbonItems = this.Ribbon.VisibleResolved ?
									this.Ribbon.TabItemAreaDisplayStyle != TabItemAreaDisplayStyle.Default :
									true;

			this.ShowToolbarListPopup( screenPoint, tool, dropDownOwner, hideToolbarItems, hideQatItems, hideQatAddRemove, hideRibbonItems );
		}


		private void ShowToolbarListPopup(Point screenPoint, ToolBase tool, Control dropDownOwner, bool hideToolbarItems, bool hideQatItems, bool hideQatAddRemove, bool hideRibbonItems)
		{
			// The list menu agent is shared, so an already open list is closed before it is
			// rebuilt.
			if (this.toolbarListMenuAgent != null && this.toolbarListMenuAgent.IsOpen)
				this.toolbarListMenuAgent.CloseDropDown(false);


            // The SystemMenuTool is tied to a form and as such, doesn't really care
            // about the root accessibility managers.  If the tool is a SystemMenuTool
            // for the DockWithinContainer form then just return since its system menu
            // dropdown has already been fired and it just wants to display a popup based on the form
            //
            if (tool is SystemMenuTool && ((SystemMenuTool)tool).MenuSource == SystemMenuSource.DockWithinContainerForm)
				return;


            // If the application menu is open, then return, since the application menu will show the
            // default context menu in that case
			if (this.Ribbon.HasApplicationMenu2010 && this.Ribbon.ApplicationMenu2010.IsOpen && !this.Ribbon.ApplicationMenu2010.ShowDefaultContextMenu)
				return;


            // Create the event args and set it's properties based on the resolved customizeration options
            BeforeToolbarListDropdownEventArgs e = new BeforeToolbarListDropdownEventArgs(screenPoint, tool);
            e.ShowCustomizeMenuItem = !hideToolbarItems & this.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowCustomizeDialog);
            e.ShowLockToolbarsMenuItem = !hideToolbarItems & this.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowToolbarLocking);
            e.ShowToolbarMenuItems = !hideToolbarItems;
			e.ShowQuickAccessToolbarAddRemoveMenuItem = !hideQatAddRemove && null != tool &&
														!tool.IsSpecialTool &&
														tool.CanAddToQuickAccessToolbar;
			e.ShowMinimizeRibbonMenuItem = !hideRibbonItems;
			e.ShowQuickAccessToolbarPositionMenuItem = !hideQatItems;

            IRibbonCustomizationProvider ribbonCustomizationProvider = this.Ribbon.RibbonCustomizationProvider;
            // showCustomizeOptions also guards the dereferences of ribbonCustomizationProvider
            // below.
            bool showCustomizeOptions = this.Ribbon.VisibleResolved && this.Ribbon.RibbonCustomizationProvider != null;
            e.ShowCustomizeRibbonMenuItem = showCustomizeOptions && ribbonCustomizationProvider.AllowRibbonCustomizationResolved;
            e.ShowCustomizeQuickAccessToolbarMenuItem = showCustomizeOptions && ribbonCustomizationProvider.AllowQATCustomizationResolved && this.Ribbon.QuickAccessToolbar.VisibleResolvedInternal;

            // With Office 2007 enforcement these flags are forced before the event, so handlers
            // see the enforced values. The same block repeats after the event so that a handler
            // cannot turn them back on. The chained assignments set the first three flags to false
            // and the next two to true.
            if (this.EnforceOffice2007Resolution == true)
            {
				bool flag;
                e.ShowCustomizeMenuItem = flag = false;
                e.ShowToolbarMenuItems = flag;
				e.ShowLockToolbarsMenuItem = flag;
                e.ShowMinimizeRibbonMenuItem = flag = true;
				e.ShowQuickAccessToolbarPositionMenuItem = flag;
                e.ShowQuickAccessToolbarAddRemoveMenuItem = tool != null && !tool.IsSpecialTool;
            }

			this.FireEvent(ToolbarEventIds.BeforeToolbarListDropdown, e);

			// If the consumer cancels, return
			//
			if (e.Cancel)
			{
                // On cancel, the root popup group tool created for a popup ribbon group is
                // removed, so it is not left behind.
                PopupRibbonGroupTool popupGroupTool;
                
                if ((tool is PopupRibbonGroupTool) && null != tool.ToolbarsManager)
                {
                    popupGroupTool = tool as PopupRibbonGroupTool;

                    if (null != popupGroupTool.Group.UnderlyingGroup)
                        popupGroupTool.Group.UnderlyingGroup.RemoveRootPopupGroupTool(true);
                }

				return;
            }

            // Reapplied after the event so that handler changes to these flags are discarded.
            // Cancel and the ribbon/QAT customize flags stay under handler control.
            if (this.EnforceOffice2007Resolution == true)
            {
				bool flag;
                e.ShowCustomizeMenuItem = flag = false;
                e.ShowToolbarMenuItems = flag;
                e.ShowLockToolbarsMenuItem = flag;
                e.ShowMinimizeRibbonMenuItem = flag = true;
				e.ShowQuickAccessToolbarPositionMenuItem = flag;
                e.ShowQuickAccessToolbarAddRemoveMenuItem = tool != null && !tool.IsSpecialTool;
            }


			// Tracks whether the next menu item draws a group separator above it.
			bool groupAddOnTopNext = false;

			// Clear out any existing menu items
			this.ToolbarListMenuAgent.MenuItems.Clear();

			// See if we should add the 'Add/Remove' menu item
			if (e.ShowQuickAccessToolbarAddRemoveMenuItem)
			{
				// Create the 'Add/Remove' menu item
				QuickAccessToolbarAddRemoveMenuItem addRemoveMenuItem = new QuickAccessToolbarAddRemoveMenuItem(groupAddOnTopNext, tool);

				// Add the menu item to the toolbar list agent
				toolbarListMenuAgent.MenuItems.Add(addRemoveMenuItem);

				// Set a flag to indicate that if we add any more menu items
				// that they should be grouped with this one
				if (groupAddOnTopNext == false)
					groupAddOnTopNext = true;
			}

			// See if we should add menu items for all the toolbars
			if (e.ShowToolbarMenuItems)
			{
				int numRealToolbarsShown = 0;

				// Loop through all the toolbars
				foreach (UltraToolbar toolbar in this.Toolbars)
				{
					// The main menu bar, toolbars hidden from the list, toolbars that cannot be
					// hidden and merge-hidden toolbars get no entry.
					if (!toolbar.IsMainMenuBar && toolbar.ShowInToolbarList && toolbar.SettingsResolved.AllowHidingResolved && !toolbar.IsHiddenByMdiMerge)
					{
						// Create a new menu item
						ToolbarListMenuItem toolbarMenuItem = new ToolbarListMenuItem(toolbar, groupAddOnTopNext);

						// Make sure that we only group on top for the first menu item
						groupAddOnTopNext = false;

						// Add the menu item to the toolbar list agent
						toolbarListMenuAgent.MenuItems.Add(toolbarMenuItem);

						// Increment the 'real' toolbar counter
						numRealToolbarsShown++;
					}
				}

				// If we showed any 'real' toolbars then make sure that
				// we group on top the next batch of menu items
				if (numRealToolbarsShown > 0)
				{
					// The next batch is separated from the toolbars only if at least one toolbar
					// was listed.
					groupAddOnTopNext = true;
				}
			}

			// See if we should add the customize qat menu item
			if (showCustomizeOptions && e.ShowCustomizeQuickAccessToolbarMenuItem && ribbonCustomizationProvider.AllowQATCustomizationResolved)
			{
				// Create the menu item and add it to the collection
				CustomizeQATMenuItem customizeQATMenuItem = new CustomizeQATMenuItem(true, false);
				toolbarListMenuAgent.MenuItems.Add(customizeQATMenuItem);

				groupAddOnTopNext = false;
			}

			// See if we should add the QAT position menu item
			if (e.ShowQuickAccessToolbarPositionMenuItem)
			{
				// Create the menu item and add it to the collection
				QuickAccessToolbarPositionMenuItem qatPositionMenuItem = new QuickAccessToolbarPositionMenuItem(groupAddOnTopNext);
				toolbarListMenuAgent.MenuItems.Add(qatPositionMenuItem);

				// The minimize item follows the position item in the same group. Without it, the
				// next item starts a new group.
				if (e.ShowMinimizeRibbonMenuItem)
					groupAddOnTopNext = false;
				else
					groupAddOnTopNext = true;
			}

			// See if we should add the customize ribbon menu item
			if (showCustomizeOptions && e.ShowCustomizeRibbonMenuItem && ribbonCustomizationProvider.AllowRibbonCustomizationResolved)
			{
				// Create the menu item and add it to the collection
				CustomizeRibbonMenuItem customizeRibbonMenuItem = new CustomizeRibbonMenuItem(true);
				toolbarListMenuAgent.MenuItems.Add(customizeRibbonMenuItem);

				groupAddOnTopNext = false;
			}

			// See if we should add the minimize ribbon menu item
			if (e.ShowMinimizeRibbonMenuItem)
			{
				// Create the menu item and add it to the collection
				MinimizeRibbonMenuItem minimizeRibbonMenuItem = new MinimizeRibbonMenuItem(groupAddOnTopNext);
				toolbarListMenuAgent.MenuItems.Add(minimizeRibbonMenuItem);

				groupAddOnTopNext = true;
			}

			// See if we should add the lock toolbars menu item
			if (e.ShowLockToolbarsMenuItem)
			{
				// Create the menu item and add it to the collection
				LockToolbarsMenuItem lockMenuItem = new LockToolbarsMenuItem(groupAddOnTopNext);
				toolbarListMenuAgent.MenuItems.Add(lockMenuItem);

				groupAddOnTopNext = false;
			}

			// See if we should add the customize menu item
			if (e.ShowCustomizeMenuItem)
			{
				// Create the menu item and add it to the collection
				CustomizeMenuItem customizeMenuItem = new CustomizeMenuItem(groupAddOnTopNext);
				toolbarListMenuAgent.MenuItems.Add(customizeMenuItem);
			}

			// Do not display the popup if there's no suitable owner
			if ( !toolbarListMenuAgent.OkToDropDown )
				return;

			// Set the dropDownOwner to the DockWithinContainer
			if ( dropDownOwner == null || dropDownOwner is UltraToolbarsDockArea && ( (UltraToolbarsDockArea)dropDownOwner ).DockedPosition != DockedPosition.Floating )
			{
				dropDownOwner = this.DockWithinContainer;
				this.PopupManager.CloseAllPopups();
			}
			else
			{
				for ( int i = this.PopupControls.Count - 1; 0 <= i; i-- )
				{
					PopupControlBase popupControl = this.PopupControls[ i ];

					if ( popupControl == dropDownOwner || popupControl.Contains( dropDownOwner ) )
					{
						popupControl.MenuAgent.CancelPendingSubmenuDropDowns();
						break;
					}
					else
					{
						popupControl.MenuAgent.CloseDropDown( false );
					}
				}
			}

			// Edit mode and capture are cleared just before the list drops down.
			this.ForceExitEditMode();
			this.toolOwnerWithCapture = null;

			// Show the ToolbarListMenu, which is a PopupMenuTool containing the menu items for various customizations
            Rectangle exclusionRectangle = (this.RightAlignedMenusResolved) 
                ? new Rectangle(  screenPoint.X,     screenPoint.Y,     1,    1) 
                : new Rectangle(screenPoint.X - 1, screenPoint.Y - 1, 1, 1);

			toolbarListMenuAgent.DropDown(dropDownOwner, screenPoint, exclusionRectangle, this.RightAlignedMenusResolved ? DropDownPosition.ItemRight : DropDownPosition.ItemLeft, false, true, this.RightAlignedMenusResolved, true);

			// If the user control has been activated, then we need to inactive
			// the active tool so that its inactive any 'Hot Tracking'
			if (this.activeTool != null)
			{
				// Get a reference to the ui element for the active tool 
				// before it is inactivated
				UIElement activeUIElement = this.activeTool.UIElement;

				// Make sure that there is no active tool
				this.InternalSetActiveTool(null, false, true);

				// Inactive the ui element
				if (null != activeUIElement)
				{
					ButtonToolUIElement buttonElement = activeUIElement as ButtonToolUIElement;

					// The active element may wrap the button element, so its descendants are
					// searched as well.
					if (null == buttonElement)
						buttonElement = activeUIElement.GetDescendant(typeof(ButtonToolUIElement)) as ButtonToolUIElement;

					if (null != buttonElement)
						buttonElement.ClearMouseOver();
				}
			}

			// Notify Accessibility that the popup has been shown
			this.NotifyAccessibilityFocusChange();
		}
		#endregion //ShowToolbarListPopup
        #endregion //ShowPopup

    }
    #endregion //UltraToolbarsManager Class
}
