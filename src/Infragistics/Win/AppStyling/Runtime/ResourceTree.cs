/*
 * Shows the resources of an application style library as sorted tree nodes whose Tag holds each
 * ResourceSettings, and hands toolbar and context-menu commands (add, remove, rename, copy,
 * import, export) to AppStylistSupport. Selection is kept in selectedResource and changed through
 * SetSelectedResource, which mutes the tree's AfterSelect event so that selecting in code doesn't
 * loop back through the handler, then updates which tools are enabled and can raise
 * ResourceSelected. A second tree lists each style set, role and state that uses the selected
 * resource, and its links send the rest of the stylist to that usage. Node and menu images come
 * from draw filters attached at load time over transparent placeholder bitmaps.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;



namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// UserControl for displaying the Resources in the Application Style Library.
    /// </summary>
    internal partial class ResourceTree : AppStylerDialogDependentControlBase
    {
        #region Member Variables

        /// <summary>
        /// Library whose Resources collection fills the tree. It is assigned through the
        /// ApplicationStyleLibrary property, whose setter rebuilds the tree when the reference
        /// changes; while it is null, PopulateResources leaves the tree empty.
        /// </summary>
        ApplicationStyleLibrary applicationStyleLibrary;

        /// <summary>
        /// Resource the control treats as selected. SetSelectedResource is the normal way to change
        /// it; UpdateReferences also writes it directly when it swaps node tags for new objects.
        /// </summary>
        ResourceSettings selectedResource;

        /// <summary>
        /// Transparent 75 by 18 bitmap shared by every ResourceTree instance, created on first read
        /// of AppearancePreviewPlaceholderImageForToolbar.
        /// </summary>
        private static Bitmap appearancePreviewPlaceholderImageForToolbar;

        /// <summary>
        /// Transparent 75 by 18 bitmap shared by every ResourceTree instance, created on first read
        /// of AppearancePreviewPlaceholderImageForTree.
        /// </summary>
        private static Bitmap appearancePreviewPlaceholderImageForTree;

        /// <summary>
        /// Created lazily by the ResourcePreviewDrawFilterForToolbars property; the first read is
        /// in ResourceTree_Load.
        /// </summary>
        private ResourcePreviewDrawFilterForToolbars resourcePreviewDrawFilterForToolbars;

        /// <summary>
        /// Created lazily by the ResourcePreviewDrawFilterForTrees property; the first read is in
        /// ResourceTree_Load.
        /// </summary>
        private ResourcePreviewDrawFilterForTrees resourcePreviewDrawFilterForTrees;


        #endregion //Member Variables		
        
        #region Constructor
        internal ResourceTree()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// InitializeUI must run after InitializeComponent because it reconfigures the trees
			// and toolbar tools that that call creates.
			this.InitializeUI();
		}
		#endregion //Constructor	

        #region Methods		
        
        #region InitializeUI

        /// <summary>
        /// Applies the tree settings that the designer doesn't set, then sets the starting tool
        /// states; with no selection yet, EnableControls disables the selection-dependent tools.
        /// </summary>
        private void InitializeUI()
        {
            // Set the dock style on the tree to FILL to get it to occupy the entire area of the control.
            this.treResources.Dock = DockStyle.Fill;

            // Override thee selection type in the tree. The ApplicationStyleLibrary should never will have
            // more than 1 selected resource at a time.
            this.treResources.Override.SelectionType = SelectType.Single;
            // Keeps the selected node highlighted when the tree loses focus, so the user still
            // sees which resource is selected.
            this.treResources.HideSelection = false;
            // Label editing is what Rename and the new-resource flow rely on; each committed edit
            // is checked in treResources_ValidateLabelEdit.
            this.treResources.Override.LabelEdit = DefaultableBoolean.True;
            // Allowing deletes lets the Remove tool run UltraTreeAction.DeleteNodes, which passes
            // through treResources_BeforeDelete for confirmation.
            this.treResources.Override.AllowDelete = DefaultableBoolean.True;

            this.treResources.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;

            // Set sorting
            this.treResources.Override.Sort = SortType.Ascending;
            this.treResources.Override.NodeSpacingBefore = 1;
            this.treResources.Override.NodeSpacingAfter = 1;
            

            // Assign the link label to display all of the links for the referenced by portion of the display 
            this.treUsedBy.Override.EditorComponent = this.ultraFormattedLinkLabel1;
            this.treUsedBy.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;


            this.EnableControls();
        }
        #endregion // InitializeUI
 
        #region CreateCopy
        /// <summary>
        /// Does nothing when no resource is selected; otherwise AppStylistSupport copies the
        /// selected resource. The tree itself is not changed here.
        /// </summary>
        private void CreateCopy()
        {
            if ( null == this.SelectedResource)
                return;

            AppStylistSupport.CopyResource(this.SelectedResource);
        }
        #endregion // CreateCopy
        
        #region DeleteResource
        /// <summary>
        /// Called from treResources_BeforeDelete only after the user answers Yes; the node itself
        /// is removed by the tree's delete action when that event is not cancelled.
        /// </summary>
        private void DeleteResource( ResourceSettings resourceSettings )
        {
            AppStylistSupport.DeleteResource( resourceSettings );
        }

        #endregion //DeleteResource
        
        #region EnableControls
        /// <summary>
        /// Enables Rename, Remove, Create Copy and Copy From only while a resource is selected; Add
        /// new, Import and Export are left as they are. Indexing Tools by key sets the shared
        /// properties, so the toolbar and context-menu instances of a tool change together.
        /// </summary>
        private void EnableControls()
        {
            bool resourceSelected = ( null != this.SelectedResource );

            this.ultraToolbarsManager1.Tools["Rename"].SharedProps.Enabled = resourceSelected;
            this.ultraToolbarsManager1.Tools["Remove"].SharedProps.Enabled = resourceSelected;
            this.ultraToolbarsManager1.Tools["Create Copy"].SharedProps.Enabled = resourceSelected;
            this.ultraToolbarsManager1.Tools["Copy From"].SharedProps.Enabled = resourceSelected;
        }
        #endregion // EnableControls
        
        #region FindTreeNode
        /// <summary>
        /// Searches the tree for the node whose Tag is this same object. Because Tag is typed as
        /// object, the comparison is by reference, so a different ResourceSettings instance with
        /// the same name is not found.
        /// </summary>
        private UltraTreeNode FindTreeNode(ResourceSettings resourceSettings)
        {
            TreeNodesCollection nodes = this.treResources.Nodes;

            return this.FindTreeNode(resourceSettings, nodes);
        }
        private UltraTreeNode FindTreeNode(ResourceSettings resourceSettings, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                if (node.Tag == resourceSettings)
                    return node;

                // Children are searched before the next sibling, so the first match in depth-first
                // order is returned, or null when there is none.
                UltraTreeNode foundNode = this.FindTreeNode(resourceSettings, node.Nodes);

                if (null != foundNode)
                    return foundNode;
            }

            return null;
        }
        #endregion //FindTreeNode

        #region FindTreeNode(string name)

        /// <summary>
        /// Finds the first node, depth-first, whose ResourceSettings has exactly this name.
        /// string.Compare here is case-sensitive, so 'Button' does not match 'button'. Nodes
        /// without a ResourceSettings Tag are skipped, but their children are still searched.
        /// </summary>
        private UltraTreeNode FindTreeNode(string name)
        {
            TreeNodesCollection nodes = this.treResources.Nodes;

            return this.FindTreeNode(name, nodes);
        }

        private UltraTreeNode FindTreeNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                ResourceSettings resourceSettings = node.Tag as ResourceSettings;

                if (null != resourceSettings && string.Compare(resourceSettings.Name, name) == 0)
                    return node;

                UltraTreeNode foundNode = this.FindTreeNode(name, node.Nodes);

                if (null != foundNode)
                    return foundNode;
            }

            return null;
        }

        #endregion //FindTreeNode(string name)
        
        #region GetSelectedObjectName
        /// <summary>
        /// Returns null rather than an empty string when nothing is selected.
        /// </summary>
        internal string GetSelectedObjectName()
        {
			if (this.SelectedResource == null)
				return null;
			return this.SelectedResource.Name;
        }
        #endregion //GetSelectedObjectName

        #region NewResource
        /// <summary>
        /// AppStylistSupport creates the resource and picks its name. The node is added at the root
        /// with that name as text and the settings as Tag, then made active and selected and put
        /// into label edit. Committing the edit goes through treResources_ValidateLabelEdit, which
        /// renames the resource or restores the generated name.
        /// </summary>
        private void NewResource()
        {
            ResourceSettings newResourceSettings = AppStylistSupport.NewResource();

            string resourceName = newResourceSettings.Name;
            
            UltraTreeNode newNode = this.treResources.Nodes.Add(null, resourceName);

            newNode.Tag = newResourceSettings;

            // EnterEditMode acts on the active node, so the new node must become active before
            // edit mode is started below.
            this.treResources.ActiveNode = newNode;

            newNode.Selected = true;

            // set it into edit mode so the caller can set a new name.
            this.treResources.PerformAction(UltraTreeAction.EnterEditMode, false, false);
        }
        #endregion //NewResource

		#region PopulateResources
		/// <summary>
		/// Rebuilds without trying to keep the current selection; this is what the
		/// ApplicationStyleLibrary setter uses.
		/// </summary>
		private void PopulateResources()
        {
            this.PopulateResources(false);
        }
        #endregion //PopulateResources

        #region PopulateResources(bool retainSelection)

        /// <summary>
        /// Rebuilds the nodes from ApplicationStyleLibrary.Resources. The old nodes and their Tags
        /// are thrown away, so when retainSelection is true the selected resource's name is
        /// remembered first. After the rebuild, the node with that name is looked up and its
        /// resource is passed to SetSelectedResource without raising ResourceSelected. Example:
        /// with 'Header' selected, the new 'Header' node's resource is passed on; if 'Header' no
        /// longer exists, nothing is passed and the selection stays cleared.
        /// </summary>
        private void PopulateResources(bool retainSelection)
        {
            string selectedResourceName = null;

            // The name is remembered only when exactly one node is selected; with no node selected
            // there is nothing to restore.
            if (retainSelection &&
                1 == this.treResources.SelectedNodes.Count)
            {
                ResourceSettings selectedResource = this.treResources.SelectedNodes[0].Tag as ResourceSettings;

                if (null != selectedResource)
                    selectedResourceName = selectedResource.Name;
            }

            this.treResources.SelectedNodes.Clear();

            this.treResources.Nodes.Clear();

            // To prevent a few strage errors we will not load any trees since there is no style set.
            // This happens when we do not have a style set declared in the xml.
            if ( this.applicationStyleLibrary == null)
            {
                return;
            }

            // Each resource becomes one root node with its name as text and itself as Tag. The
            // ascending sort set in InitializeUI orders the nodes by text, not by collection
            // order.
            ResourceSettingsCollection resources = this.ApplicationStyleLibrary.Resources;

            // Loop over the collection of referenced usages of the selected resource
            // and add them each into the associated treeview.
            foreach (ResourceSettings resourceSettings in resources)
            {
                UltraTreeNode newNode = this.treResources.Nodes.Add(null, resourceSettings.Name);

                newNode.Tag = resourceSettings;
            }

            if (null != selectedResourceName)
            {
                UltraTreeNode newSelectedNode = this.FindTreeNode(selectedResourceName);

                if (null != newSelectedNode)
                {
                    ResourceSettings newSelectedResource = newSelectedNode.Tag as ResourceSettings;
                    this.SetSelectedResource(newSelectedResource, false);
                }
            }
        }
        #endregion //PopulateResources(bool retainSelection)

        #region PopulateUsedByList
        /// <summary>
        /// Rebuilds treUsedBy from scratch. It walks every style set in the library, each role
        /// style in that set and each state of that role. For every state whose Resources contain
        /// the selected resource's name, it adds a child node labelled with the state, and the
        /// first matching state of a role style also adds that role's parent node. The list is left
        /// empty when there is no selected resource, no library or no selected style set.
        /// </summary>
        internal void PopulateUsedByList()
        {
            // Clear out any previous entries
            this.treUsedBy.Nodes.Clear();

            // Have no resource selected so just return.
            if (null == this.SelectedResource)
                return;

            // Have no defined resources so return
            ApplicationStyleLibrary appStyleLib = this.AppStylistSupport.ApplicationStyleLibrary;

            if (null == appStyleLib)
                return;

            if (null == AppStylistSupport.SelectedStyleSet)
                return;

            string selectedResName = this.SelectedResource.Name;
            
            // usedBy12Node holds the parent node for the current role style and is reset for each
            // role style, so a role gets at most one parent node per style set; usedBy22Node only
            // holds the most recent child.
            ResourceUsedByNode usedBy12Node = null;
            ResourceUsedByNode usedBy22Node = null;

            foreach (StyleSetSettings styleSetSettings in appStyleLib.StyleSets)
            {
                // Roles found in style sets other than the selected one get that set's key in
                // brackets. Example: with 'Default' selected, role 'Button' found in set 'Dark'
                // gets the label 'Button (Dark)', while in 'Default' it is just 'Button'.
                string bracketedStyleset = string.Empty;
                if (AppStylistSupport.SelectedStyleSet != null &&
                    string.Compare(AppStylistSupport.SelectedStyleSet.Key, styleSetSettings.Key) != 0)
                {
                    bracketedStyleset = String.Format(" ({0})", styleSetSettings.Key);
                }

                // Iterate the RoleStyles in this StyleSet
                foreach (StyleSettings styleSettings in styleSetSettings.RoleStyles)
                {
                    // Reset the usedby tracking node
                    usedBy12Node = null;

                    // Iterate over the states in the RoleStyle
                    foreach (StateSettings stateSettings in styleSettings.States)
                    {
                        // See if the resource exists in this state
                        if (true == stateSettings.Resources.Exists(selectedResName))
                        {
                            // If this is the first State found for this UIRole we need to add a parent node into 
                            // the tree display
                            if (null == usedBy12Node)
                            {
                                string parentLabel = String.Format("{0}{1}", styleSettings.Key, bracketedStyleset);
                                // The parent node carries RoleState.Normal, while each child
                                // carries the state where the resource was found; both keep the
                                // style set and role keys that the link click uses to navigate.
                                usedBy12Node = new ResourceUsedByNode(parentLabel, styleSetSettings.Key, styleSettings.Key, RoleState.Normal);
                                this.treUsedBy.Nodes.Add(usedBy12Node);
                            }

                            RoleState state = stateSettings.State;

                            // Each found usage needs a child node
                            usedBy22Node = new ResourceUsedByNode(state.ToString(), styleSetSettings.Key, styleSettings.Key, stateSettings.State);
                            usedBy12Node.Nodes.Add(usedBy22Node);
                        }
                    }
                }
            }
        }
        #endregion //PopulateUsedByList

        #region PopulateCopyFromInternalResourceList
        /// <summary>
        /// Fills the CopyFromList list tool from the resource tree's nodes and skips the resource
        /// whose name matches the selected one, so a resource is never offered as a copy source for
        /// itself. Each item's Tag is the ResourceSettings that a CopyFromList click passes to
        /// ReplaceResource. This runs each time the 'Copy From an Internal Resource' menu is about
        /// to drop down, so the list follows additions and renames.
        /// </summary>
        private void PopulateCopyFromInternalResourceList()
        {
            ListTool lt = this.ultraToolbarsManager1.Tools["CopyFromList"] as ListTool;

            // The old items are cleared first, so repeated drop-downs don't pile up duplicates.
            lt.ListToolItems.Clear();

            // Iterate over the resource tree and create a corresponding listtoolitem for it.
            // Ignore the selected resource
            NodeEnumerator enumerator = this.treResources.Nodes.GetEnumerator();

            while (enumerator.MoveNext())
            {
                UltraTreeNode resourceNode = enumerator.Current;
                ResourceSettings resourceSettings = resourceNode.Tag as ResourceSettings;

                // Only create entries for the resources that are not selected.
                if (resourceSettings != null && string.Compare(resourceSettings.Name, this.SelectedResource.Name) != 0)
                {
                    ListToolItem newListToolItem = lt.ListToolItems.Add(null, resourceSettings.Name);

                    newListToolItem.Tag = resourceSettings;
                }
            }
        }

        #endregion //PopulateCopyFromInternalResourceList

        #region RefreshResourcePreview
        /// <summary>
        /// Repaints the resource tree so its draw filter paints the nodes again; this is skipped
        /// when nothing is selected.
        /// </summary>
        internal void RefreshResourcePreview()
        {
            if (null == this.SelectedResource)
                return;

            this.treResources.Invalidate();
        }
        #endregion //RefreshResourcePreview

        #region RefreshResources
        internal void RefreshResources()
        {
            this.RefreshResources(false);
        }

        /// <summary>
        /// Passing true asks the rebuild to keep the selected resource by name.
        /// </summary>
        internal void RefreshResources(bool retainSelection)
        {
            this.PopulateResources(retainSelection);
        }
        #endregion //RefreshResources

        #region ReplaceResource
        /// <summary>
        /// Used by both Copy From paths; the target is always the currently selected resource, and
        /// the source is the one the user chose.
        /// </summary>
        private void ReplaceResource(ResourceSettings newResource)
        {
            this.AppStylistSupport.ReplaceResource(this.SelectedResource, newResource);
        }
        #endregion //ReplaceResource

        #region SelectResource
        /// <summary>
        /// Selects the node whose resource has this name and raises ResourceSelected if the
        /// selection changes. Returns false, changing nothing, when no node matches.
        /// </summary>
        internal bool SelectResource(string name)
        {
            UltraTreeNode node = this.FindTreeNode(name);

            if (null != node)
            {
                ResourceSettings resourceSettings = node.Tag as ResourceSettings;

                this.SetSelectedResource(resourceSettings, true);

                return true;
            }

            return false;
        }
        #endregion //SelectResource

        #region RefreshUsedByList
        internal void RefreshUsedByList()
        {
            this.PopulateUsedByList();
        }

        #endregion //RefreshUsedByList

        #region SetSelectedResource
        /// <summary>
        /// Single place where the selection is changed. It returns at once when the resource is
        /// already the selected one. A null resource clears the tree's selection; otherwise the
        /// node holding that exact object is found and, if not already selected, it is made active,
        /// selected and scrolled into view. If no node holds the object, nothing changes, though
        /// the finally block still runs and refreshes the tool states.
        /// </summary>
        internal void SetSelectedResource(ResourceSettings newSelectedResource, bool fireResourceSelected)
        {
            if( this.selectedResource == newSelectedResource)
                return;

            // Without this, selecting a node below would raise AfterSelect, whose handler calls
            // back into this method through the SelectedResource setter.
            this.treResources.EventManager.SetEnabled(TreeEventIds.AfterSelect, false);

            try
            {
                if ( null == newSelectedResource )
                {
                    this.selectedResource = newSelectedResource;
                    this.treResources.SelectedNodes.Clear();
                }
                else
                {
                    UltraTreeNode newSelectedNode = this.FindTreeNode( newSelectedResource );

                    if ( null != newSelectedNode )
                    {
                        this.selectedResource = newSelectedResource;

                        if ( !newSelectedNode.Selected )
                        {
                            this.treResources.ActiveNode = newSelectedNode;

                            newSelectedNode.Selected = true;

                            newSelectedNode.BringIntoView();
                        }
                    }
                    else
                        return;
                }

                // The event is raised only after selectedResource and the tree agree, so listeners
                // that read SelectedResource see the new value.
                if ( fireResourceSelected )
                    this.OnResourceSelected();
            }
            finally
            {
                this.treResources.EventManager.SetEnabled(TreeEventIds.AfterSelect, true);

                this.EnableControls();
            }
        }
        #endregion //SetSelectedResource

        #region UpdateReferences

        /// <summary>
        /// Points node Tags at the library's current ResourceSettings objects, matched by name. The
        /// selected node's new object is written straight into selectedResource, so
        /// ResourceSelected is not raised and the tool states are not updated.
        /// </summary>
        internal void UpdateReferences()
        {
            this.UpdateReferences(this.treResources.Nodes);
        }

        /// <summary>
        /// Only the nodes in the given collection are visited, not their children; the resource
        /// tree adds its nodes at the root.
        /// </summary>
        private void UpdateReferences(TreeNodesCollection nodes)
        {
            NodeEnumerator enumerator = nodes.GetEnumerator();

            while (enumerator.MoveNext())
            {
                UltraTreeNode node = enumerator.Current;

                ResourceSettings existingSettings = node.Tag as ResourceSettings;
                
                if ( null != existingSettings)
                {
                    node.Tag = this.ApplicationStyleLibrary.Resources[existingSettings.Name];

                    if ( node.Selected )
                        this.selectedResource = node.Tag as ResourceSettings;
                }
            }
        } 
        #endregion //UpdateReferences
        
        #endregion //Methods	

		#region Properties

		#region AppearancePreviewPlaceholderImageForTree

		/// <summary>
		/// Created on first read and then shared. ResourceTree_Load sets this transparent bitmap as
		/// every resource node's image, which gives each node a 75 by 18 image area.
		/// </summary>
		internal static Bitmap AppearancePreviewPlaceholderImageForTree
		{
			get
			{
				if (ResourceTree.appearancePreviewPlaceholderImageForTree == null)
				{
					ResourceTree.appearancePreviewPlaceholderImageForTree = new Bitmap(75, 18);

					Graphics gfx = null;
					try
					{
						gfx = Graphics.FromImage(ResourceTree.appearancePreviewPlaceholderImageForTree);
						// Clearing to Color.Transparent makes the placeholder show nothing of its
						// own; the Graphics is disposed in the finally block even if Clear throws.
						gfx.Clear(Color.Transparent);
					}
					finally
					{
						if (null != gfx)
							gfx.Dispose();
					}
				}

				return ResourceTree.appearancePreviewPlaceholderImageForTree;
			}
		}

		#endregion //AppearancePreviewPlaceholderImageForTree

		#region AppearancePreviewPlaceholderImageForToolbar

		/// <summary>
		/// Same lazy, shared transparent bitmap for the toolbar side. ResourceTree_Load uses its
		/// size as the toolbar manager's large image size and sets it as the CopyFromList large
		/// image.
		/// </summary>
		internal static Bitmap AppearancePreviewPlaceholderImageForToolbar
		{
			get
			{
				if (ResourceTree.appearancePreviewPlaceholderImageForToolbar == null)
				{
					ResourceTree.appearancePreviewPlaceholderImageForToolbar = new Bitmap(75, 18);

					Graphics gfx = null;
					try
					{
						gfx = Graphics.FromImage(ResourceTree.appearancePreviewPlaceholderImageForToolbar);
						gfx.Clear(Color.Transparent);
					}
					finally
					{
						if (null != gfx)
							gfx.Dispose();
					}
				}

				return ResourceTree.appearancePreviewPlaceholderImageForToolbar;
			}
		}

		#endregion //AppearancePreviewPlaceholderImageForToolbar

		#region ApplicationStyleLibrary
		/// <summary>
		/// Setting a different library rebuilds the tree and drops the selection. Assigning the
		/// same reference does nothing, so changes inside the same library need RefreshResources.
		/// </summary>
		internal ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get
			{
				return this.applicationStyleLibrary;
			}
			set
			{
				if (this.applicationStyleLibrary == value)
					return;

				this.applicationStyleLibrary = value;

				this.PopulateResources();
			}
		}
		#endregion //ApplicationStyleLibrary

        #region ResourcePreviewDrawFilterForTrees

        /// <summary>
        /// Built on first read from the AppStylistSupport current at that time, which is when
        /// ResourceTree_Load runs.
        /// </summary>
        private ResourcePreviewDrawFilterForTrees ResourcePreviewDrawFilterForTrees
        {
            get
            {
                if (null == this.resourcePreviewDrawFilterForTrees)
                    this.resourcePreviewDrawFilterForTrees = new ResourcePreviewDrawFilterForTrees(this.AppStylistSupport);

                return this.resourcePreviewDrawFilterForTrees;
            }
        }
        #endregion //ResourcePreviewDrawFilterForTrees

        #region ResourcePreviewDrawFilterForToolbars

        private ResourcePreviewDrawFilterForToolbars ResourcePreviewDrawFilterForToolbars
        {
            get
            {
                if (null == this.resourcePreviewDrawFilterForToolbars)
                    this.resourcePreviewDrawFilterForToolbars = new ResourcePreviewDrawFilterForToolbars(this.AppStylistSupport);

                return this.resourcePreviewDrawFilterForToolbars;
            }
        }

        #endregion //ResourcePreviewDrawFilterForToolbars

        #region SelectedResource

        /// <summary>
        /// Setting this goes through SetSelectedResource and raises ResourceSelected when the
        /// selection changes.
        /// </summary>
        internal ResourceSettings SelectedResource
        {
            get
            {
                return this.selectedResource;
            }
            set
            {
                this.SetSelectedResource(value, true);
            }
        }
        #endregion //SelectedResource
		
		#endregion //Properties

        #region Base Class Overrides

        /// <summary>
        /// Points F1 help at the help file named by the new AppStylistSupport instead of the
        /// designer's default help namespace.
        /// </summary>
        internal override void OnAppStylistSupportChanged()
        {
            this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;
        }

        /// <summary>
        /// Replaces the designer's captions and tooltips with localized strings. Only the captions
        /// change; ToolClick dispatches on tool keys, which stay the same.
        /// </summary>
        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();

            this.ultraToolbarsManager1.Tools["Add new"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_AddNewResource");
            this.ultraToolbarsManager1.Tools["Remove"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_RemoveResource");
            this.ultraToolbarsManager1.Tools["Rename"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_RenameResource");
            this.ultraToolbarsManager1.Tools["Import"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_ImportResources");
            this.ultraToolbarsManager1.Tools["Export"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_ExportResources");
            this.ultraToolbarsManager1.Tools["Copy From an Internal Resource"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Menu_CopyFromAnInternalResource");
            this.ultraToolbarsManager1.Tools["Copy From an External Resource"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_CopyFromAnExternalResource");
            this.ultraToolbarsManager1.Tools["Create Copy"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Button_CreateCopy");
            this.ultraToolbarsManager1.Tools["Copy From"].SharedProps.Caption = Infragistics.Shared.SR.GetString("ResourceTree_Menu_CopyFrom");
            this.ultraToolbarsManager1.Tools["Import"].SharedProps.ToolTipText = Infragistics.Shared.SR.GetString("ResourceTree_Button_ImportResourcesTip");
            this.ultraToolbarsManager1.Tools["Export"].SharedProps.ToolTipText = Infragistics.Shared.SR.GetString("ResourceTree_Button_ExportResourcesTip");

            this.grpUsedBy.Text = Infragistics.Shared.SR.GetString("ResourceTree_UsedByList_Title");
        }
        #endregion //Base Class Overrides

        #region Events

        #region ResourceSelected

        internal event EventHandler ResourceSelected;
        
        /// <summary>
        /// Raised from SetSelectedResource when it is asked to fire, which happens for user
        /// selection, the SelectedResource setter and SelectResource.
        /// </summary>
        protected virtual void OnResourceSelected()
        {
            if (null != this.ResourceSelected)
                this.ResourceSelected(this, EventArgs.Empty);
        }
        #endregion //ResourceSelected

        #region ResourceTree_Load

        /// <summary>
        /// Attaches the image drawing once the control loads. The tree's node images and the large
        /// images of the toolbar manager and CopyFromList get the placeholder size, and both draw
        /// filters are attached. The 'Copy From an Internal Resource' menu is switched to large
        /// images so its list items use the larger placeholder area.
        /// </summary>
        private void ResourceTree_Load(object sender, EventArgs e)
        {
            this.treResources.Override.NodeAppearance.Image = ResourceTree.AppearancePreviewPlaceholderImageForTree;
            this.treResources.DrawFilter = this.ResourcePreviewDrawFilterForTrees;

            PopupMenuTool copyFromInternalResourceTool = this.ultraToolbarsManager1.Tools["Copy From an Internal Resource"] as PopupMenuTool;
            copyFromInternalResourceTool.Settings.UseLargeImages = DefaultableBoolean.True;

            this.ultraToolbarsManager1.ImageSizeLarge = ResourceTree.AppearancePreviewPlaceholderImageForToolbar.Size;

            ListTool copyFromListTool = this.ultraToolbarsManager1.Tools["CopyFromList"] as ListTool;
            copyFromListTool.SharedProps.AppearancesLarge.Appearance.Image = ResourceTree.AppearancePreviewPlaceholderImageForToolbar;

            this.ultraToolbarsManager1.DrawFilter = this.ResourcePreviewDrawFilterForToolbars;
        }
        #endregion //ResourceTree_Load

        #region treResources_AfterSelect
        /// <summary>
        /// Handles user selection: an empty selection clears SelectedResource, otherwise the first
        /// selected node's Tag becomes it and ResourceSelected is raised. The cast requires every
        /// selected node's Tag to be a ResourceSettings.
        /// </summary>
        private void treResources_AfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count == 0)
            {
                this.SelectedResource = null;
            }
            else
            {
                this.SelectedResource = (ResourceSettings)e.NewSelections[0].Tag;
            }
        }
        #endregion //treResources_AfterSelect		

        #region treResources_ValidateLabelEdit
        /// <summary>
        /// Committing a label edit renames the resource through AppStylistSupport. If
        /// RenameResource reports failure, the node text goes back to the text before the edit and
        /// the edit is cancelled, so the tree and the library keep the same name. Nodes without a
        /// ResourceSettings Tag are left alone.
        /// </summary>
        private void treResources_ValidateLabelEdit(object sender, ValidateLabelEditEventArgs e)
        {
            ResourceSettings settings = e.Node.Tag as ResourceSettings;

            if (null == settings)
                return;

            bool success = this.AppStylistSupport.RenameResource(settings, e.LabelEditText);

            if (!success)
            {
                e.Node.Text = e.OriginalText;
                e.Cancel = true;
            }
        }
        #endregion //treResources_ValidateLabelEdit

        #region ultraToolbarsManager1_BeforeToolbarListDropdown
        /// <summary>
        /// Always cancelled, so the toolbar's options drop-down never opens.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            e.Cancel = true;
        }
        #endregion //ultraToolbarsManager1_BeforeToolbarListDropdown

        #region ultraToolbarsManager1_ToolClick
        /// <summary>
        /// Dispatches on the tool key, which the toolbar button and the context-menu entry for the
        /// same command share. Remove and Rename don't change anything themselves: they start the
        /// tree's delete or label-edit action, and the work happens in treResources_BeforeDelete
        /// and treResources_ValidateLabelEdit. Both Copy From paths replace the selected resource
        /// with the chosen one, and the external path does nothing when the chooser returns null.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            ResourceSettings secondaryResource = null;
            string key = e.Tool.Key;
            switch (key)
            {
                case "Add new":
					this.NewResource();					
                    break;
                case "Remove":
                    this.treResources.PerformAction(UltraTreeAction.DeleteNodes,
                      false, false);
                    break;
                case "Rename":
                    this.treResources.PerformAction(UltraTreeAction.EnterEditMode, 
                        false, false);
                    break;

                case "Import":
                    this.AppStylistSupport.ImportResources();
                    break;
                case "Export":
                    this.AppStylistSupport.ExportResources();
                    break;

                case "Create Copy":
                    this.CreateCopy();
                    break;
				case "Copy From an External Resource":
					secondaryResource = this.AppStylistSupport.ChooseExternalResource();
					if (secondaryResource != null)
						ReplaceResource(secondaryResource);
					break;
                // A click on an item in the internal list; the item's Tag was set by
                // PopulateCopyFromInternalResourceList.
                case "CopyFromList":
                    ListTool selectedResourceList = e.Tool as ListTool;
                    secondaryResource = selectedResourceList.SelectedItem.Tag as ResourceSettings;

                    this.ReplaceResource(secondaryResource);
                    break;
            }
        }
        #endregion //ultraToolbarsManager1_ToolClick

        #region treResources_BeforeDelete
        /// <summary>
        /// Replaces the tree's own confirmation with a Yes/No message box that names the resource.
        /// Yes deletes the resource through AppStylistSupport and lets the tree remove the node; No
        /// cancels the event, so both stay. Only the first node in the event is read, which matches
        /// the single selection set in InitializeUI.
        /// </summary>
        private void treResources_BeforeDelete(object sender, BeforeNodesDeletedEventArgs e)
        {

            ResourceSettings resourceToBeDeleted = (ResourceSettings)e.Nodes[0].Tag;

            // Suppress the tree's own prompt
            e.DisplayPromptMsg = false;

            string dialogCaption = LocalizedStrings.PromptToDeleteResourceDialogTitle;

            string dialogMessage = string.Format(LocalizedStrings.PromptToDeleteResourceDialogText, resourceToBeDeleted.Name);

            using (Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo messageBoxInfo = new Infragistics.Win.UltraMessageBox.UltraMessageBoxInfo())
            {
                messageBoxInfo.Owner = this;
                messageBoxInfo.Text = dialogMessage;
                messageBoxInfo.Caption = dialogCaption;
                messageBoxInfo.Buttons = System.Windows.Forms.MessageBoxButtons.YesNo;

                // Prompt the user
                DialogResult result = AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(messageBoxInfo);

                if (DialogResult.Yes == result)
                    this.DeleteResource(resourceToBeDeleted);
                else
                    e.Cancel = true;
            }
        }
        #endregion //treResources_BeforeDelete

        #region treResources_MouseDown
        /// <summary>
        /// A right-click selects the node under the pointer, so context-menu commands act on the
        /// node that was clicked; a right-click on empty space clears the selection.
        /// </summary>
        private void treResources_MouseDown(object sender, MouseEventArgs e)
        {
            if( e.Button == System.Windows.Forms.MouseButtons.Right )
            {
                UltraTreeNode node = this.treResources.GetNodeFromPoint( e.X, e.Y );
                
                if ( null != node)
                {
                    this.treResources.ActiveNode = node;
                    node.Selected = true;
                }
                else
                    this.treResources.SelectedNodes.Clear();
            }
        }
        #endregion //treResources_MouseDown

        #region ultraFormattedLinkLabel1_LinkClicked
        /// <summary>
        /// Stops the link from opening as a URL and moves the stylist to the usage instead. When
        /// the link's context is a ResourceUsedByNode, it supplies the style set, UI role and
        /// state, which are selected in that order.
        /// </summary>
        private void ultraFormattedLinkLabel1_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            e.OpenLink = false;

            // Convert the context information from the formatted link into a typed object we understand
            ResourceUsedByNode usedByNode = e.Context as ResourceUsedByNode;

            if (null == usedByNode)
                return;

            // Set our selected style set

            this.AppStylistSupport.SetSelectedStyleSet(usedByNode.StyleSetName);

            // Select the UIRole Node in the Role Tree
            this.AppStylistSupport.RoleExplorer.SelectUIRole(usedByNode.UiRoleName, usedByNode.RoleState);

            // Set our current state
            this.AppStylistSupport.SelectState(usedByNode.RoleState);
        }
        #endregion //ultraFormattedLinkLabel1_LinkClicked

        #region ultraToolbarsManager1_BeforeToolDropdown
        /// <summary>
        /// Refills the internal-resource list just before its menu opens, so the list matches the
        /// current tree and selection.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            string toolKey = e.Tool.Key;

            if (toolKey == "Copy From an Internal Resource")
                this.PopulateCopyFromInternalResourceList();
        }

        #endregion //ultraToolbarsManager1_BeforeToolDropdown
        
        #endregion //Events		
    }
}
