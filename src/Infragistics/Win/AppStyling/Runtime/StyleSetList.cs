/*
 * A user control that lists the style sets of an ApplicationStyleLibrary as root nodes of a tree.
 * It marks the default style set in bold with a suffix on its text. Assigning the library rebuilds
 * the tree and reselects the previously chosen style set. Pressing Enter or releasing the mouse
 * over a node makes that node's style set the selection, which moves the tree's active node and
 * raises StyleSetSelectionCommitted. Choosing the style set that is already selected raises
 * StyleSetSelectionCancelled instead. DeleteStyleSet works out a neighbouring style set before the
 * deletion and selects it once the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Win.AppStyling.Runtime
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Shared;
    using System.Drawing;
    using System.Windows.Forms;

    internal class StyleSetList : AppStylerDialogDependentControlBase
    {
        #region Member Variables

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTree.UltraTree treStyleSets;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Cached bold appearance for the default style set's node. PopulateStyleSets and
        /// ResetDefaultStyleSetNodeAppearance clear it, and the property getter creates it again on
        /// next use.
        /// </summary>
        private Infragistics.Win.Appearance defaultStyleSetNodeAppearance = null;

        /// <summary>
        /// Snapshot of the selection, taken before the tree is rebuilt so the matching new node can
        /// be reselected afterwards.
        /// </summary>
        private StyleSetSettings storedSelectedStyleSet = null;

        private ApplicationStyleLibrary applicationStyleLibrary = null;

        #endregion Member Variables

        #region Constructor/Destructor

        internal StyleSetList()
        {
            this.InitializeComponent();
            this.InitializeUI();
        }

        #endregion Constructor/Destructor

        #region InitializeComponent

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StyleSetList));
            this.treStyleSets = new Infragistics.Win.UltraWinTree.UltraTree();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treStyleSets)).BeginInit();
            this.SuspendLayout();
            // 
            // treStyleSets
            // 
            this.treStyleSets.FullRowSelect = true;
            this.treStyleSets.HideSelection = false;
            this.treStyleSets.ImageList = this.imageList1;
            this.treStyleSets.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treStyleSets.Location = new System.Drawing.Point(16, 16);
            this.treStyleSets.Name = "treStyleSets";
            this.treStyleSets.ShowLines = false;
            this.treStyleSets.ShowRootLines = false;
            this.treStyleSets.Size = new System.Drawing.Size(240, 256);
            this.treStyleSets.TabIndex = 0;
            this.treStyleSets.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treStyleSets_KeyPress);
            this.treStyleSets.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treStyleSets_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Maroon;
            // 
            // StyleSetList
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.treStyleSets});
            this.Name = "StyleSetList";
            this.Size = new System.Drawing.Size(280, 304);
            this.Enter += new System.EventHandler(this.StyleSetList_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.treStyleSets)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent

        #region Private Methods

        #region Methods for initialization

        private void InitializeUI()
        {
            this.treStyleSets.Dock = DockStyle.Fill;

            this.treStyleSets.Override.AllowDelete = DefaultableBoolean.True;

            this.treStyleSets.Override.SelectionType = SelectType.SingleAutoDrag;

            this.treStyleSets.ScrollBounds = ScrollBounds.ScrollToFill;

            this.treStyleSets.HideSelection = false;

            // Now add the appearances for the Tree
            // Set the appearances for the two states a node can be in: expanded and collapsed.
            //
            Infragistics.Win.Appearance closedFolderAppearance = this.treStyleSets.Appearances.Add("ClosedFolder");
            // Image indexes refer to imageList1: 0 for collapsed category nodes and 1 for expanded
            // ones, as applied in GetCategoryNode.
            closedFolderAppearance.Image = 0;
            Infragistics.Win.Appearance openFolderAppearance = this.treStyleSets.Appearances.Add("OpenFolder");
            openFolderAppearance.Image = 1;
        }

        #endregion Methods for initialization

        /// <summary>
        /// Searches the nodecollection for a node with the specified name (category). If a node is not found a new one is added and returned.
        /// </summary>
        /// <param name="category"> Specifies the node category i.e. Colors, Fonts etc. </param>
        /// <param name="nodes"> The nodecollection to perform the search on.</param>
        private UltraTreeNode GetCategoryNode(string category, TreeNodesCollection nodes)
        {
            // A linear search of this one level only; the first node whose Text equals the
            // category wins.
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in nodes)
            {
                if (node.Text == category)
                    return node;
            }

            UltraTreeNode newNode = nodes.Add(null, category);
            newNode.Override.NodeAppearance = this.treStyleSets.Appearances["ClosedFolder"];
            newNode.Override.ExpandedNodeAppearance = this.treStyleSets.Appearances["OpenFolder"];

            return newNode;
        }

        internal UltraTreeNode FindStyleSetNode()
        {
            return this.FindStyleSetNode(this.SelectedStyleSet);
        }

        private UltraTreeNode FindStyleSetNode(StyleSetSettings styleSet)
        {
            TreeNodesCollection nodes = this.treStyleSets.Nodes;

            return this.FindStyleSetNode(nodes, styleSet);
        }

        private UltraTreeNode FindStyleSetNode(TreeNodesCollection nodes, StyleSetSettings styleSet)
        {
            // A null style set returns null at once, so callers such as RestoreSelectedStyleSet
            // can pass an empty selection.
            if (styleSet == null) return null;

            foreach (UltraTreeNode node in nodes)
            {
                // Tag is an object, so this is reference equality. The match holds across rebuilds
                // because new nodes get the same StyleSetSettings instances as their tags.
                if (node.Tag == styleSet)
                    return node;

                // Depth-first search of child nodes, so a style set nested under a category node
                // would also be found.
                UltraTreeNode result = this.FindStyleSetNode(node.Nodes, styleSet);
                if (result != null)
                    return result;
            }

            return null;
        }

        private void PopulateStyleSets()
        {
            this.treStyleSets.Nodes.Clear();
            // Forces a fresh default appearance for the rebuilt nodes.
            this.defaultStyleSetNodeAppearance = null;

            if (this.applicationStyleLibrary == null)
                return;

            // Stores the selection after Clear; this is safe because SelectedStyleSet reads the
            // backing field, not the tree.
            this.StoreSelectedStyleSet();

            TreeNodesCollection nodes = this.treStyleSets.Nodes;

            foreach (StyleSetSettings styleSet in this.applicationStyleLibrary.StyleSets)
            {
                string nodeKey = styleSet.Key;
                // The default style set is matched by Key string, not by reference.
                bool isDefaultStyleSet = this.ApplicationStyleLibrary.DefaultStyleSet == styleSet.Key;

                // The suffix changes only the displayed text. Lookups rely on Tag, so they are
                // unaffected.
                if (isDefaultStyleSet == true)
                    nodeKey += " " + SR.GetString("StyleSetList_DefaultStyleSet_Text");

                UltraTreeNode styleSetNode = nodes.Add(string.Empty, nodeKey);

                if (isDefaultStyleSet == true)
                    styleSetNode.Override.NodeAppearance = this.DefaultStyleSetNodeAppearance;
                else
                {
                    styleSetNode.Override.ResetNodeAppearance();
                }

                styleSetNode.Tag = styleSet;
            }

            // Sets the tree selection directly rather than through SelectedStyleSet, so rebuilding
            // raises no committed event.
            this.RestoreSelectedStyleSet();
        }

        internal void RefreshList()
        {
            this.PopulateStyleSets();
        }

        private void RestoreSelectedStyleSet()
        {
            UltraTreeNode node = this.FindStyleSetNode(this.storedSelectedStyleSet);

            // If the stored style set is no longer present, node is null and the tree is left
            // without an active node.
            this.treStyleSets.ActiveNode = node;

            if (node != null)
                node.Selected = true;
        }

        private void StoreSelectedStyleSet()
        {
            this.storedSelectedStyleSet = this.SelectedStyleSet;
        }

        private void TreeNodeSelected(UltraTreeNode node)
        {
            // A mouse-up over empty space gives a null node, and a node with no tag has no style
            // set to select; both are ignored.
            if (node == null) return;

            StyleSetSettings styleSetSettings = null;

            if (node.Tag == null) return;

            styleSetSettings = node.Tag as StyleSetSettings;

            // Re-choosing the current style set is reported as a cancellation, and the selection
            // stays unchanged.
            if (this.SelectedStyleSet == styleSetSettings)
            {
                this.OnStyleSetSelectionCancelled();
                return;
            }

            this.SelectedStyleSet = styleSetSettings;
        }

        internal void VerifyHasSelectedStyleSet()
        {
            if (this.SelectedStyleSet != null)
                return;

            // Falls back to the first root node, whose Tag PopulateStyleSets always sets to a
            // StyleSetSettings.
            if (this.treStyleSets.Nodes.Count > 0)
            {
                this.SelectedStyleSet = (StyleSetSettings)this.treStyleSets.Nodes[0].Tag;
            }
            else
                this.SelectedStyleSet = null;
        }
        #endregion Private Methods

        #region Public Interface
        #region Public Properties
        internal ApplicationStyleLibrary ApplicationStyleLibrary
        {
            get
            {
                return this.applicationStyleLibrary;
            }
            set
            {
                this.applicationStyleLibrary = value;
                // Every assignment rebuilds the tree, even if the same library is assigned again.
                this.PopulateStyleSets();
            }
        }

        internal Infragistics.Win.Appearance DefaultStyleSetNodeAppearance
        {
            get
            {
                if (this.defaultStyleSetNodeAppearance == null)
                {
                    // Created lazily; only the font is made bold, and every other setting keeps
                    // its default.
                    this.defaultStyleSetNodeAppearance = new Infragistics.Win.Appearance();

                    this.defaultStyleSetNodeAppearance.FontData.Bold = DefaultableBoolean.True;
                }

                return this.defaultStyleSetNodeAppearance;
            }
        }

        internal void ResetDefaultStyleSetNodeAppearance()
        {
            this.defaultStyleSetNodeAppearance = null;
        }

        internal void DeleteStyleSet()
        {
            if (this.SelectedStyleSet == null || this.treStyleSets.SelectedNodes.Count == 0)
                return;

            StyleSetSettings deletedStyleSet = this.SelectedStyleSet;

            // Used as an index into the root Nodes collection, since every style set node is added
            // at root level.
            int deletedIndex = this.treStyleSets.SelectedNodes[0].Index;

            int newIndex = 0;
            // Holds the number of style sets left after the deletion; 0 means the deleted node was
            // the only one.
            int styleSetCount = this.treStyleSets.Nodes.Count - 1;

            StyleSetSettings newSelectedStyleSet = null;
            if (styleSetCount == 0)
            {
                //Selected Item was deleted and there are no more StyleSets to select
                newSelectedStyleSet = null;
            }
            else
            {
                // By default select the previous node. (Explorer style)
                // If this was the first node so take the first node. (Which has the next index)
                //
                newIndex = (deletedIndex > 0 ? deletedIndex - 1 : deletedIndex + 1);

                // The successor is resolved to its StyleSetSettings now, because node indexes
                // change once the list is rebuilt.
                UltraTreeNode newSelection = this.treStyleSets.Nodes[newIndex];
                newSelectedStyleSet = newSelection.Tag as StyleSetSettings;
            }

            Form parentForm = Utils.FindForm(this);
            // The tree and the selection are refreshed only when this returns true; otherwise both
            // are left as they were.
            bool resetList = this.AppStylistSupport.DeleteStyleSet(deletedStyleSet, parentForm);

            if (resetList == true)
            {
                this.RefreshList();

                // Now select the new node we determined earlier
                //
                this.SelectedStyleSet = newSelectedStyleSet;
            }
        }

        internal StyleSetSettings SelectedStyleSet
        {
            get
            {
                return selectedStyleSet;
            }
            set
            {
                // Only a different reference takes effect. Assigning the current value moves no
                // node and raises no event.
                if (selectedStyleSet != value)
                {
                    selectedStyleSet = value;

                    UltraTreeNode node = this.FindStyleSetNode(selectedStyleSet);

                    this.treStyleSets.ActiveNode = node;

                    if (node != null)
                        node.Selected = true;

                    // Raised whether or not a matching node was found, and also when the new value
                    // is null.
                    this.OnStyleSetSelectionCommitted(selectedStyleSet);
                }
            }
        }
        #endregion Public Properties

        #region Public Events

        /// <summary>
        /// Raised whenever SelectedStyleSet changes value, carrying the new style set (possibly
        /// null) in StyleSetEventArgs.
        /// </summary>
        internal event StyleSetSelectionCommittedEventHandler StyleSetSelectionCommitted;

        protected virtual void OnStyleSetSelectionCommitted(StyleSetSettings newSelectedStyleSet)
        {
            if (this.StyleSetSelectionCommitted != null)
            {
                StyleSetEventArgs e = new StyleSetEventArgs(newSelectedStyleSet);

                this.StyleSetSelectionCommitted(this, e);
            }
        }

        /// <summary>
        /// Raised when the user picks the node of the style set that is already selected.
        /// </summary>
        internal event EventHandler StyleSetSelectionCancelled;

        protected virtual void OnStyleSetSelectionCancelled()
        {
            if (this.StyleSetSelectionCancelled != null)
            {
                this.StyleSetSelectionCancelled(this, EventArgs.Empty);
            }
        }
        #endregion // Public Events
        #endregion Public Interface
        /// <summary>
        /// Backing field for SelectedStyleSet, kept apart from the tree's own selection state.
        /// </summary>
        StyleSetSettings selectedStyleSet;

        private void treStyleSets_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Check for the enter key.
            if (e.KeyChar == '\r')
            {
                UltraTree treStyleSets = sender as UltraTree;

                // If a node is selected process the node.
                if (treStyleSets.SelectedNodes.Count > 0)
                {
                    UltraTreeNode selectedNode = treStyleSets.SelectedNodes[0];

                    TreeNodeSelected(selectedNode);
                }
            }
        }

        private void treStyleSets_MouseUp(object sender, MouseEventArgs e)
        {
            UltraTree treStyleSets = sender as UltraTree;

            // Reacts to any mouse button. GetNodeFromPoint returns null off a node, and
            // TreeNodeSelected ignores that case.
            UltraTreeNode selectedNode = treStyleSets.GetNodeFromPoint(new Point(e.X, e.Y));

            TreeNodeSelected(selectedNode);
        }

        private void StyleSetList_Enter(object sender, System.EventArgs e)
        {
            // Passes focus entering the control straight on to the tree, so keyboard input such as
            // Enter reaches it.
            this.treStyleSets.Focus();
        }
    }
}
