/*
 * A user control with two tabs, "Roles" and "Resources", each filled with its own tree: a RoleTree
 * on the first and a ResourceTree on the second. Most internal methods look at the selected tab's
 * key and pass the call to the matching tree, or pass a select request to a tree and switch to
 * that tree's tab when it reports a match. A library assigned through ApplicationStyleLibrary is
 * handed down to both trees. Selection events from either tree, and every tab change, are
 * re-raised as this control's RoleSelected event. InitializeComponent must run before
 * InitializeUI, because InitializeUI looks up the tabs by the keys that InitializeComponent
 * assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.AppStyling.Runtime
{
  public class RoleExplorer : AppStylerDialogDependentControlBase
  {
    private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private UltraTabPageControl ultraTabPageControl1;
    private UltraTabControl tabRoleExplorer;
    private UltraTabPageControl ultraTabPageControl3;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    #region Member Variables
    private RoleTree roleTree = null;
    private ResourceTree resourceTree = null;
    private ApplicationStyleLibrary applicationStyleLibrary = null;
    /// <summary>
    /// Compared with AppStylistSupport.DeletedResourceVersion each time the Roles tab is selected.
    /// Starting at Int32.MinValue makes the first switch re-highlight roles unless that version
    /// also equals Int32.MinValue.
    /// </summary>
    int lastDeletedResourceVersion = Int32.MinValue;
    #endregion //Member Variables

    internal RoleExplorer()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Needs the tabs and pages that InitializeComponent created just above.
      this.InitializeUI();
    }

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Both trees are unhooked so they stop calling back into this control, but only the role
      // tree is disposed here.
      if (disposing)
      {
        if (roleTree != null)
        {
          roleTree.RoleSelected -= new EventHandler(roleTree_RoleSelected);

          roleTree.Dispose();
        }

        if (resourceTree != null)
        {
          resourceTree.ResourceSelected -= new EventHandler(resourceTree_ResourceSelected);
        }

        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }
    #endregion // Dispose

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance _appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance _appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance _appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance _appearance3 = new Infragistics.Win.Appearance();
      System.Resources.ResourceManager _resources = new System.Resources.ResourceManager(typeof(Infragistics.Win.AppStyling.Runtime.RoleExplorer));
      Infragistics.Win.Appearance _appearance = new Infragistics.Win.Appearance();
      UltraTab roleTab = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
      UltraTab resourceTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
      this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.tabRoleExplorer = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      ((System.ComponentModel.ISupportInitialize)(this.tabRoleExplorer)).BeginInit();
      this.tabRoleExplorer.SuspendLayout();
      this.SuspendLayout();
      // 
      // ultraTabPageControl1
      // 
      this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
      this.ultraTabPageControl1.Name = "ultraTabPageControl1";
      this.ultraTabPageControl1.Size = new System.Drawing.Size(278, 251);
      // 
      // ultraTabPageControl3
      // 
      this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabPageControl3.Name = "ultraTabPageControl3";
      this.ultraTabPageControl3.Size = new System.Drawing.Size(278, 251);
      // 
      // tabRoleExplorer
      // 
      _appearance4.BackColor = System.Drawing.Color.Transparent;
      _appearance4.BorderColor = System.Drawing.Color.Transparent;
      _appearance4.ForeColor = System.Drawing.Color.White;
      _appearance4.TextVAlignAsString = "Bottom";
      this.tabRoleExplorer.Appearance = _appearance4;
      _appearance1.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
      _appearance1.BorderColor = System.Drawing.Color.Transparent;
      this.tabRoleExplorer.ClientAreaAppearance = _appearance1;
      this.tabRoleExplorer.Controls.Add(this.ultraTabSharedControlsPage1);
      this.tabRoleExplorer.Controls.Add(this.ultraTabPageControl1);
      this.tabRoleExplorer.Controls.Add(this.ultraTabPageControl3);
      _appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
      _appearance2.ForeColor = System.Drawing.Color.White;
      this.tabRoleExplorer.HotTrackAppearance = _appearance2;
      this.tabRoleExplorer.Location = new System.Drawing.Point(8, 32);
      this.tabRoleExplorer.Name = "tabRoleExplorer";
      _appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
      _appearance3.ImageBackground = ((System.Drawing.Bitmap)(_resources.GetObject("appearance4.ImageBackground")));
      _appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(5, 14, 5, 0);
      _appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
      _appearance3.TextVAlignAsString = "Bottom";
      this.tabRoleExplorer.SelectedTabAppearance = _appearance3;
      this.tabRoleExplorer.SharedControlsPage = this.ultraTabSharedControlsPage1;
      this.tabRoleExplorer.Size = new System.Drawing.Size(280, 272);
      this.tabRoleExplorer.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Flat;
      _appearance.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
      this.tabRoleExplorer.TabHeaderAreaAppearance = _appearance;
      this.tabRoleExplorer.TabIndex = 0;
      roleTab.Key = "Roles";
      roleTab.TabPage = this.ultraTabPageControl1;
      roleTab.Text = "Roles";
      resourceTab.Key = "Resources";
      resourceTab.TabPage = this.ultraTabPageControl3;
      resourceTab.Text = "Resources";
      this.tabRoleExplorer.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            roleTab,
            resourceTab});
      this.tabRoleExplorer.UseFlatMode = DefaultableBoolean.True;
      this.tabRoleExplorer.UseHotTracking = DefaultableBoolean.True;
      this.tabRoleExplorer.UseOsThemes = DefaultableBoolean.False;
      this.tabRoleExplorer.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabRoleExplorer_SelectedTabChanged);
      // 
      // ultraTabSharedControlsPage1
      // 
      this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(278, 251);
      // 
      // RoleExplorer
      // 
      this.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
      this.Controls.Add(this.tabRoleExplorer);
      this.Name = "RoleExplorer";
      this.Size = new System.Drawing.Size(304, 312);
      ((System.ComponentModel.ISupportInitialize)(this.tabRoleExplorer)).EndInit();
      this.tabRoleExplorer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion // Component Designer generated code

    #region InitializeUI
    /// <summary>
    /// Reading the RoleTree and ResourceTree properties here creates both trees. The library field
    /// is still null at this point, so each tree starts without a library until the
    /// ApplicationStyleLibrary setter later passes one down.
    /// </summary>
    private void InitializeUI()
    {
      this.tabRoleExplorer.Dock = DockStyle.Fill;
      this.tabRoleExplorer.BringToFront();

      this.tabRoleExplorer.Tabs["Roles"].TabPage.Controls.Add(this.RoleTree);
      this.RoleTree.Dock = DockStyle.Fill;
      this.RoleTree.BringToFront();

      this.tabRoleExplorer.Tabs["Resources"].TabPage.Controls.Add(this.ResourceTree);
      this.ResourceTree.Dock = DockStyle.Fill;
      this.ResourceTree.BringToFront();
    }
    #endregion // InitializeUI

    #region ClearSelectedObject
    /// <summary>
    /// Does nothing while no library is assigned. Otherwise it clears the selection only in the
    /// tree of the current tab, and the other tree keeps its selection.
    /// </summary>
    private void ClearSelectedObject()
    {
      if (this.ApplicationStyleLibrary != null)
      {
        UltraTab selectedTab = this.tabRoleExplorer.SelectedTab;
        switch (selectedTab.Key)
        {
          case "Roles":
            {
              this.SetSelectedRole(null);

              break;
            }

          case "Resources":
            {
              this.SetSelectedResource(null);

              break;
            }

          default: break;
        }
      }
    }
    #endregion // ClearSelectedObject

    #region EnableControls
    /// <summary>
    /// The two trees are enabled by different rules: the role tree only while a style set is
    /// selected, the resource tree whenever a library is present.
    /// </summary>
    internal void EnableControls()
    {
      bool hasSelectedStyleSet = this.AppStylistSupport.HasSelectedStyleSet;

      this.RoleTree.Enabled = hasSelectedStyleSet;
      this.ResourceTree.Enabled = this.ApplicationStyleLibrary != null;
    }
    #endregion // EnableControls

    #region FilterBy
    internal void FilterBy(string componentRoleName)
    {
      this.RoleTree.FilterBy(componentRoleName);
    }
    #endregion // FilterBy

    #region GetComponentRoleFilterState
    internal ComponentRoleFilterState GetComponentRoleFilterState(string name)
    {
      return this.RoleTree.GetComponentRoleFilterState(name);
    }
    #endregion // GetComponentRoleFilterState

    #region GetCurrentContext
    /// <summary>
    /// Unknown covers both a missing tab and a tab key other than the two known ones. On the
    /// Resources tab the result is Resource or None, depending on whether a resource is selected.
    /// The Roles tab leaves the decision to the role tree.
    /// </summary>
    internal RoleExplorerContext GetCurrentContext()
    {
      if (this.tabRoleExplorer.SelectedTab == null)
      {
        return RoleExplorerContext.Unknown;
      }

      if (this.tabRoleExplorer.SelectedTab.Key == "Resources")
      {
        // If a resource is currently selected then return the Resource context.
        if (this.ResourceTree.SelectedResource != null)
        {
          return RoleExplorerContext.Resource;
        }
        else
        {
          return RoleExplorerContext.None;
        }
      }
      else if (this.tabRoleExplorer.SelectedTab.Key == "Roles")
      {
        return this.RoleTree.GetCurrentContext();
      }

      // Else return an unknown context.
      return RoleExplorerContext.Unknown;
    }
    #endregion // GetCurrentContext

    #region GetSelectedObjectName
    /// <summary>
    /// Returns null when SelectedObject is null, when no tab is selected, or when the tab key
    /// matches neither tree. Otherwise the name comes from the tree on the current tab.
    /// </summary>
    internal string GetSelectedObjectName()
    {
      if (this.SelectedObject == null)
      {
        return null;
      }
      else
      {
        UltraTab currentTab = this.tabRoleExplorer.SelectedTab;

        if (currentTab == null)
        {
          return null;
        }

        switch (currentTab.Key)
        {
          case "Roles":
            {
              return this.RoleTree.GetSelectedObjectName();
            }

          case "Resources":
            {
              return this.ResourceTree.GetSelectedObjectName();
            }
        }
      }

      return null;
    }
    #endregion // GetSelectedObjectName

    #region RefreshFilterList
    internal void RefreshFilterList()
    {
      this.RoleTree.RefreshFilterList();
    }
    #endregion // RefreshFilterList

    #region RefreshResources
    internal void RefreshResources()
    {
      // This overload drops the resource tree's current selection when it refreshes.
      this.RefreshResources(false);
    }

    internal void RefreshResources(bool retainSelection)
    {
      this.ResourceTree.RefreshResources(retainSelection);
    }
    #endregion // RefreshResources

    #region RefreshResourcePreview
    internal void RefreshResourcePreview()
    {
      this.ResourceTree.RefreshResourcePreview();
    }
    #endregion // RefreshResourcePreview

    #region RefreshUsedByList
    internal void RefreshUsedByList()
    {
      this.ResourceTree.PopulateUsedByList();
    }
    #endregion // RefreshUsedByList

    #region SelectComponentRole
    /// <summary>
    /// The tab is switched only when the tree found a match. When no role matches, the current tab
    /// and its selection stay as they are.
    /// </summary>
    internal void SelectComponentRole(string name)
    {
      bool selected = this.RoleTree.SelectComponentRole(name);

      // Select the Roles tab if we actually had a match on the name.
      //
      if (selected)
      {
        this.tabRoleExplorer.SelectedTab = this.tabRoleExplorer.Tabs["Roles"];
      }
    }
    #endregion // SelectComponentRole

    #region SelectResource
    /// <summary>
    /// Follows the same rule as SelectComponentRole: the Resources tab is selected only when the
    /// resource tree found the name.
    /// </summary>
    internal void SelectResource(string name)
    {
      bool selected = this.ResourceTree.SelectResource(name);

      if (selected)
      {
        this.tabRoleExplorer.SelectedTab = this.tabRoleExplorer.Tabs["Resources"];
      }
    }
    #endregion // SelectResource

    #region SelectUIRole
    internal void SelectUIRole(string name)
    {
      // Selects the role in its Normal state.
      this.SelectUIRole(name, RoleState.Normal);
    }

    internal void SelectUIRole(string name, RoleState roleState)
    {
      bool selected = this.RoleTree.SelectUIRole(name, roleState);

      if (selected)
      {
        this.tabRoleExplorer.SelectedTab = this.tabRoleExplorer.Tabs["Roles"];
      }
    }
    #endregion // SelectUIRole

    #region SetSelectedObject
    /// <summary>
    /// Role nodes, component role info and shared object info go to the Roles tab, and
    /// ResourceSettings go to the Resources tab. Null clears the selection in the current tab only.
    /// An object of any other type is ignored and leaves everything unchanged.
    /// </summary>
    internal void SetSelectedObject(object newSelectedObject)
    {
      if (newSelectedObject is RoleNode || newSelectedObject is ComponentRoleInfo || newSelectedObject is SharedObjectInfo)
      {
        this.SetSelectedRole(newSelectedObject);
      }
      else if (newSelectedObject is ResourceSettings)
      {
        this.SetSelectedResource((ResourceSettings)newSelectedObject);
      }
      else
      {
        if (newSelectedObject == null) {
          // Clear everything.
          //
          this.ClearSelectedObject();
        }
      }
    }

    /// <summary>
    /// The tab is set before the tree selection. When this actually changes the tab,
    /// tabRoleExplorer_SelectedTabChanged runs and raises RoleSelected before the new object is
    /// assigned.
    /// </summary>
    private void SetSelectedRole(object roleNode)
    {
      this.tabRoleExplorer.SelectedTab = this.tabRoleExplorer.Tabs["Roles"];
      this.RoleTree.SelectedObject = roleNode;
    }

    private void SetSelectedResource(ResourceSettings resourceSettings)
    {
      this.tabRoleExplorer.SelectedTab = this.tabRoleExplorer.Tabs["Resources"];
      this.ResourceTree.SelectedResource = resourceSettings;
    }
    #endregion // SetSelectedObject

    #region UpdateReferences
    internal void UpdateReferences()
    {
      this.RoleTree.UpdateReferences();
      this.ResourceTree.UpdateReferences();
    }
    #endregion // UpdateReferences

    #region UpdateUsedStateOfAllRoles
    internal void UpdateUsedStateOfAllRoles()
    {
      this.RoleTree.HighlightUsedRoles();
    }
    #endregion // UpdateUsedStateOfAllRoles

    #region UpdateUsedStateOfSelectedRoleNode
    /// <summary>
    /// Only the four role-related contexts update the role tree. Resource, None and Unknown leave
    /// it untouched.
    /// </summary>
    internal void UpdateUsedStateOfSelectedRoleNode()
    {
      RoleExplorerContext context = this.GetCurrentContext();

      switch (context)
      {
        case RoleExplorerContext.UIRole:
        case RoleExplorerContext.ComponentRole:
        case RoleExplorerContext.StyleSet:
        case RoleExplorerContext.SharedObjectRole:
          {
            this.RoleTree.UpdateUsedStateOfSelectedRoleNode();

            break;
          }
      }
    }
    #endregion // UpdateUsedStateOfSelectedRoleNode

    #region ApplicationStyleLibrary
    internal ApplicationStyleLibrary ApplicationStyleLibrary
    {
      get { return this.applicationStyleLibrary; }
      set
      {
        // Assigning the same reference again returns early, so the trees are not reset.
        if (this.applicationStyleLibrary == value)
          return;

        this.applicationStyleLibrary = value;
        this.RoleTree.ApplicationStyleLibrary = this.applicationStyleLibrary;
        this.ResourceTree.ApplicationStyleLibrary = this.applicationStyleLibrary;
      }
    }
    #endregion // ApplicationStyleLibrary

    #region SelectedObject
    /// <summary>
    /// Reads the roleTree field directly, which InitializeUI has already filled through the
    /// RoleTree property. A tab key that matches neither tree yields null.
    /// </summary>
    internal object SelectedObject
    {
      get
      {
        UltraTab currentTab = this.tabRoleExplorer.SelectedTab;

        if (currentTab == null)
        {
          return null;
        }

        switch (currentTab.Key)
        {
          case "Roles":
            {
              return this.roleTree.SelectedObject;
            }

          case "Resources":
            {
              return this.ResourceTree.SelectedResource;
            }
        }

        return null;
      }
    }
    #endregion // SelectedObject

    #region RoleTree
    /// <summary>
    /// Creates the tree on first access and copies in the current library. It subscribes
    /// RoleSelected, which Dispose removes again.
    /// </summary>
    internal RoleTree RoleTree
    {
      get
      {
        if (this.roleTree == null)
        {
          this.roleTree = new RoleTree();
          this.roleTree.ApplicationStyleLibrary = this.ApplicationStyleLibrary;

          this.roleTree.RoleSelected += new EventHandler(roleTree_RoleSelected);
        }

        return this.roleTree;
      }
    }
    #endregion // RoleTree

    #region ResourceTree
    internal ResourceTree ResourceTree
    {
      get
      {
        if (this.resourceTree == null)
        {
          this.resourceTree = new ResourceTree();
          this.resourceTree.ApplicationStyleLibrary = this.ApplicationStyleLibrary;
          this.resourceTree.ResourceSelected += new EventHandler(resourceTree_ResourceSelected);
        }

        return this.resourceTree;
      }
    }
    #endregion // ResourceTree

    /// <summary>
    /// Resource selections are reported through the same RoleSelected event as role selections.
    /// </summary>
    private void resourceTree_ResourceSelected(object sender, EventArgs e)
    {
      this.OnRoleSelected();
    }

    private void roleTree_RoleSelected(object sender, EventArgs e)
    {
      this.OnRoleSelected();
    }

    /// <summary>
    /// Roles are re-highlighted only when resources have been deleted since the last visit to the
    /// Roles tab. For example, with the stored value at 3 and DeletedResourceVersion at 4, roles
    /// are highlighted and 4 is stored, so a later switch with the version still at 4 skips the
    /// work. RoleSelected is raised on every tab change, whichever tab is selected.
    /// </summary>
    private void tabRoleExplorer_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
      if (e.Tab.Key == "Roles"
        && this.lastDeletedResourceVersion != this.AppStylistSupport.DeletedResourceVersion)
      {
        this.RoleTree.HighlightUsedRoles();

        this.lastDeletedResourceVersion = this.AppStylistSupport.DeletedResourceVersion;
      }

      this.OnRoleSelected();
    }

    #region LocalizeStrings
    /// <summary>
    /// The tabs are found by their fixed keys, so only their displayed text changes and the key
    /// lookups elsewhere keep working.
    /// </summary>
    internal override void LocalizeStrings()
    {
      base.LocalizeStrings();

      this.tabRoleExplorer.Tabs["Roles"].Text = SR.GetString("RoleExplorer_Tab_Roles");
      this.tabRoleExplorer.Tabs["Resources"].Text = SR.GetString("RoleExplorer_Tab_Resources");
    }
    #endregion LocalizeStrings

    #region RoleSelected

    internal event EventHandler RoleSelected;

    /// <summary>
    /// Sends this control as the sender with EventArgs.Empty. The null check skips the call when
    /// nothing has subscribed.
    /// </summary>
    protected virtual void OnRoleSelected()
    {
      if (this.RoleSelected != null)
      {
        this.RoleSelected(this, EventArgs.Empty);
      }
    }
    #endregion RoleSelected
  }


}
