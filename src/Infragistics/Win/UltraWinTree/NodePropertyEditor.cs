/*
 * Edits the nodes of an UltraTree on a working copy and writes the result back only when OK is
 * clicked. The constructor serializes the target tree into treeView1, records which copied node
 * stands for which original node, and saves display settings that the editor then overrides.
 * Toolbar buttons and drag-and-drop rearrange treeView1, and the property grid follows its active
 * node, with VerifyToolbarButtonStates refreshing the buttons after each change. OK_Click restores
 * the saved settings on treeView1, serializes it back into the target tree, and swaps the original
 * node objects into the positions their copies reached.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Transactions;

using Infragistics.Shared;

using Infragistics.Win;

using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using System.Text;
using Infragistics.Win.UltraMessageBox;

#endregion

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Dialog for editing the nodes of an UltraTree.
    /// </summary>
    public class NodePropertyEditor : System.Windows.Forms.Form
    {
        #region member variables

        // working var(s)
        private UltraTree treeViewBeingEdited = null;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set only once Activated has found at least one node, so the first-activation setup runs
        /// again on every activation while the tree is empty.
        /// </summary>
        private bool firstActivated = false;
        private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Working copy that every edit is applied to; the tree passed to the constructor changes
		/// only in OK_Click.
		/// </summary>
		private UltraTree treeView1;

		private System.Windows.Forms.Splitter splitter1;

        private Infragistics.Shared.UltraPropPagePropertyGrid propertyGrid1;

        #endregion //member variables

        private System.ComponentModel.IContainer components;

        //-----------------------------------------
		//
        // SelectionChanged initialization variables
		//
        private bool valueForHideSelectionOnLoad = true;
		/// <summary>
		/// Captured in the constructor because Activated forces treeView1 to single selection;
		/// OK_Click writes it back before serializing.
		/// </summary>
		private SelectType valueForSelectionTypeOnLoad;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddRoot;
        private System.Windows.Forms.ToolStripButton btnAddChild;
        private System.Windows.Forms.ToolStripButton btnAddSibling;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripButton btnMoveUp;
        private System.Windows.Forms.ToolStripButton btnMoveDown;
        private System.Windows.Forms.ToolStripButton btnOutdent;
        private System.Windows.Forms.ToolStripButton btnIndent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// Keys are nodes of treeView1 as first loaded, and values are the matching nodes of the
        /// edited tree. Nodes added in the editor have no entry.
        /// </summary>
        private Dictionary<UltraTreeNode, UltraTreeNode> tempNodeMappings;

		/// <summary>
		/// The value of UltraTree.Scrollable to use when this property editor control is shown.
		/// </summary>
		private Scrollbar valueForScrollable = Scrollbar.Default;

		/// <summary>
		/// The value of UltraTree.Override.NodeSpacingAfter to use when this property editor control is shown.
		/// </summary>
		private int valueForNodeSpacingAfter = -1;

		/// <summary>
		/// The value of UltraTree.SelectionBehavior to use when this property editor control is shown.
		/// </summary>
		private SelectionBehavior valueForSelectionBehavior = SelectionBehavior.UseOverride;

		/// <summary>
		/// The value of UltraTree.DisplayStyle to use when this property editor control is shown.
		/// </summary>
		private UltraTreeDisplayStyle valueForDisplayStyle = UltraTreeDisplayStyle.Standard;

        #region DragNDrop related Code

        // our customized DrawFilter that we'll use to handle all the drop highlighting
        private UltraTree_DropHightLight_DrawFilter_Class UltraTree_DropHightLight_DrawFilter;


        #endregion



        #region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="NodePropertyEditor"/> class.
		/// </summary>
		/// <param name="treeView">The treeview whose nodes will be edited</param>
		public NodePropertyEditor( UltraTree treeView )
		{

            // Required for Windows Form Designer support
            //
            InitializeComponent();

            #region apply localized strings

			label1.Text = Infragistics.Shared.SR.GetString( "SelNodeEdit" );
            Cancel.Text = Infragistics.Shared.SR.GetString( "NodePropertyCancel" );
            OK.Text = Infragistics.Shared.SR.GetString( "NodePropertyOK" );
            btnEdit.Text = Infragistics.Shared.SR.GetString( "NodePropEdit" );
            btnAddRoot.Text = Infragistics.Shared.SR.GetString( "NodePropAddRoot" );
            btnAddChild.Text = Infragistics.Shared.SR.GetString( "NodePropAddChild" );
            btnRemove.Text = Infragistics.Shared.SR.GetString( "NodeEditDelete" );
            btnClear.Text = Infragistics.Shared.SR.GetString( "NodeEditClear" );
            btnAddSibling.Text = Infragistics.Shared.SR.GetString( "NodePropAddSibling" );
            btnMoveUp.Text = Infragistics.Shared.SR.GetString( "NodePropMoveUp" );
            btnMoveDown.Text = Infragistics.Shared.SR.GetString( "NodePropMoveDown" );
            btnOutdent.Text = Infragistics.Shared.SR.GetString( "NodePropOutdent" );
            btnIndent.Text = Infragistics.Shared.SR.GetString( "NodePropIndent" );
            lblProperties.Text = Infragistics.Shared.SR.GetString("LD_PropertiesLabel");
            this.Text = Infragistics.Shared.SR.GetString( "NodeEditorTitle" );

			#endregion apply localized strings

            // The target tree is copied through a binary round trip. The stream must be rewound
            // before loading, or LoadFromBinary would start reading at the end of the data.
            this.treeViewBeingEdited = treeView;
			
			// To save time, don't keep the streams open

            MemoryStream st = new MemoryStream();
            this.treeViewBeingEdited.SaveAsBinary( st );

            // Set the position to the beginning of the stream
            st.Position = 0;
            this.treeView1.LoadFromBinary( st );

			// Dispose the stream
			st.Close();

            this.tempNodeMappings = new Dictionary<UltraTreeNode, UltraTreeNode>();
            // This runs right after the load, while both trees still have the same shape, so nodes
            // can be paired by index at every level.
            this.PopulateTempNodeMappings( this.treeViewBeingEdited.Nodes, this.treeView1.Nodes );

            treeView1.Tag = ("NodePropertyEditor");

            // Add the image list from treeView to the treeView in the Node Editor.
            treeView1.ImageList = treeView.ImageList;
            treeView1.ImageTransparentColor = treeView.ImageTransparentColor;
			treeView1.IsOnNodePropertyEditor = true;
            treeView1.UseOsThemes = treeViewBeingEdited.UseOsThemes;
            treeView1.AlphaBlendMode = treeViewBeingEdited.AlphaBlendMode;

			label1.BackColor = Color.Transparent;

            // The grid is initialized with the target tree, but its SelectedObject is always a
            // node of treeView1.
            propertyGrid1.Initialize( treeView );

            this.treeView1.EditorControlContainer = treeView.EditorControlContainer;

            this.AcceptButton = OK;
            this.CancelButton = Cancel;

            #region init selectChanged setting vars

            this.valueForHideSelectionOnLoad        = treeViewBeingEdited.HideSelection;
            // Both values are read before Activated changes treeView1, so they hold the target
            // tree's own settings.
            this.valueForSelectionTypeOnLoad        = treeViewBeingEdited.Override.SelectionType;

            #endregion

            #region DragNDrop Code


            // The draw filter paints the drop indicator. Its Invalidate event repaints treeView1,
            // and its query event limits the drop positions allowed for each node.
            UltraTree_DropHightLight_DrawFilter = new UltraTree_DropHightLight_DrawFilter_Class();
            UltraTree_DropHightLight_DrawFilter.Invalidate += new EventHandler(UltraTree_DropHightLight_DrawFilter_Invalidate);
            UltraTree_DropHightLight_DrawFilter.QueryStateAllowedForNode += new UltraTree_DropHightLight_DrawFilter_Class.QueryStateAllowedForNodeEventHandler(UltraTree_DropHightLight_DrawFilter_QueryStateAllowedForNode);


            //assign drawfilter
            treeView1.DrawFilter = UltraTree_DropHightLight_DrawFilter;

            //enable dragndrop
            treeView1.AllowDrop = true;

            // setup dragdrop handlers
            treeView1.SelectionDragStart += new EventHandler(treeView1_SelectionDragStart);
            treeView1.DragDrop += new DragEventHandler(treeView1_DragDrop);
            treeView1.DragOver += new DragEventHandler(treeView1_DragOver);
            treeView1.QueryContinueDrag += new QueryContinueDragEventHandler(treeView1_QueryContinueDrag);
            treeView1.DragLeave += new EventHandler(treeView1_DragLeave);

            #endregion DragNDrop Code

			#region init display-related setting vars

			this.valueForScrollable = treeViewBeingEdited.Scrollable;
			// The target's Scrollable value is kept for OK_Click while the editor uses the
			// default.
			treeView1.Scrollable = Scrollbar.Default;

			this.valueForNodeSpacingAfter = treeViewBeingEdited.Override.NodeSpacingAfter;

			// leave some room at the end of the node for the node cursors
			treeView1.Override.NodeSpacingAfter = 1;



			// Activated forces UseOverride and Standard on treeView1, so the target's values are
			// kept here and restored in OK_Click.
			this.valueForSelectionBehavior = treeViewBeingEdited.SelectionBehavior;

			this.valueForDisplayStyle = treeViewBeingEdited.DisplayStyle;
            #endregion

		}

        #region handles the DragNDrop Events - see treeView1_SelectionDragStart

        /// <summary>
        /// Removes the drop indicator when the drag leaves the tree.
        /// </summary>
        private void treeView1_DragLeave(object sender, EventArgs e)
        {
            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
        }

        /// <summary>
        /// Walks up the parent chain and stops at the first selected ancestor. A root node has no
        /// parent, so it returns false. DragOver uses it to refuse a drop on any node whose
        /// ancestor is being dragged, which would otherwise move a node into its own subtree.
        /// </summary>
        private bool IsAnyParentSelected(UltraTreeNode Node)
        {
            bool result = false;
            UltraTreeNode TestNode = Node.Parent;
            while (TestNode != null)
            {
                if (TestNode.Selected)
                {
                    result = true;
                    break;
                }
                else
                    TestNode = TestNode.Parent;
            }    
            return result;
        }

        void treeView1_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // be sure to disable the dropHightlight on an Esc key...
            if (e.EscapePressed)
            {
                // Cancels the drag and clears the indicator, so nothing is left highlighted after
                // Esc.
                e.Action = DragAction.Cancel;

                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
            }
        }

        void UltraTree_DropHightLight_DrawFilter_Invalidate(object sender, EventArgs e)
        {
            treeView1.Invalidate();
        }

        /// <summary>
        /// A selected node may only take a drop above or below it, so a dragged node cannot be
        /// dropped onto itself. The edge band is half the row height for selected nodes and a third
        /// otherwise. For example, an 18-pixel row gives 9 and 6.
        /// </summary>
        void UltraTree_DropHightLight_DrawFilter_QueryStateAllowedForNode(object sender, UltraTree_DropHightLight_DrawFilter_Class.QueryStateAllowedForNodeEventArgs e)
        {
            if (e.Node.Selected)
            {
                e.StatesAllowed = DropLinePositionEnum.AboveNode | DropLinePositionEnum.BelowNode;
                UltraTree_DropHightLight_DrawFilter.EdgeSensitivity = e.Node.Bounds.Height / 2;
            }
            else
                UltraTree_DropHightLight_DrawFilter.EdgeSensitivity = e.Node.Bounds.Height / 3;
        }

        /// <summary>
        /// DragEventArgs carries screen coordinates, so they are converted to client coordinates
        /// before hit-testing.
        /// </summary>
        void treeView1_DragOver(object sender, DragEventArgs e)
        {
            // get the node under the mouse
            Point P = treeView1.PointToClient(new Point(e.X, e.Y));
            UltraTreeNode TargetNode = treeView1.GetNodeFromPoint(P);

            // Over empty space or over a descendant of a dragged node, the effect is None and the
            // indicator is cleared.
            if (TargetNode == null)
            {
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                e.Effect = DragDropEffects.None;
                return;
            }
            else if (IsAnyParentSelected(TargetNode))
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }
            else
            {
                // The filter records the target node and the drop position that DragDrop later
                // reads.
                UltraTree_DropHightLight_DrawFilter.SetDropHighlightNode(TargetNode, P);
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Moves the dragged nodes to the position the draw filter recorded, then clears the
        /// indicator and activates and selects the last node moved.
        /// </summary>
        void treeView1_DragDrop(object sender, DragEventArgs e)
        {

            UltraTreeNode Node = null;
            // Read before ClearDropHighlight is called at the end.
            UltraTreeNode ApplyToNode = UltraTree_DropHightLight_DrawFilter.DropHightLightNode;

            // The data is the SelectedNodesCollection that SelectionDragStart passed to
            // DoDragDrop. Any other payload ends the drop.
            SelectedNodesCollection Nodes = (SelectedNodesCollection)e.Data.GetData(typeof(SelectedNodesCollection));
            if (Nodes == null)
            {
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }
            // Works on a clone, sorted by on-screen position, so the moved nodes keep their
            // relative order.
            Nodes = Nodes.Clone() as SelectedNodesCollection;


            Nodes.SortByPosition();

            switch (UltraTree_DropHightLight_DrawFilter.DropLinePosition)
            {
                case DropLinePositionEnum.OnNode:

                    for (int i = 0; i <= Nodes.Count - 1; i++)
                    {
                        Node = Nodes[i];
                        // OnNode appends each node, in order, to the target's children.
                        Node.Reposition(ApplyToNode.Nodes);
                    }  

                    break;

                case DropLinePositionEnum.AboveNode:

                    for (int i = 0; i <= Nodes.Count - 1; i++)
                    {
                        Node = Nodes[i];
                        // Each node is inserted just before the target. Nodes A and B therefore
                        // end up as A, B, target.
                        Node.Reposition(ApplyToNode, NodePosition.Previous);
                    }
                    
                    break;

                // BelowLastChild moves nothing. Node stays null, so ActiveNode is set to null
                // below.
                case DropLinePositionEnum.BelowLastChild:

                    break;

                case DropLinePositionEnum.BelowNode:

                    for (int i = 0; i <=  Nodes.Count - 1; i++)
                    {
                        Node = Nodes[i];
                        // Without moving ApplyToNode forward, A and then B placed after the target
                        // would end up reversed as target, B, A. Chaining gives target, A, B.
                        Node.Reposition(ApplyToNode, NodePosition.Next);
                        // apply the next node to the node we just moved to keep the original order
                        ApplyToNode = Node;

                    }

                    break;
            }

            // clear the dropHightlight effects
            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();

            
            // select the last node moved
            treeView1.ActiveNode = Node;
            if (Node != null)
                Node.Selected = true;
           
           
        }

        /// <summary>
        /// Starts a Move drag that carries the current selection, which DragDrop pulls out again by
        /// type.
        /// </summary>
        void treeView1_SelectionDragStart(object sender, EventArgs e)
        {
            treeView1.DoDragDrop(treeView1.SelectedNodes, DragDropEffects.Move);
        }

        #endregion
        
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only the designer's component container is disposed here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodePropertyEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.lblProperties = new System.Windows.Forms.Label();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.propertyGrid1 = new Infragistics.Shared.UltraPropPagePropertyGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeView1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddRoot = new System.Windows.Forms.ToolStripButton();
            this.btnAddChild = new System.Windows.Forms.ToolStripButton();
            this.btnAddSibling = new System.Windows.Forms.ToolStripButton();
            this.btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.btnOutdent = new System.Windows.Forms.ToolStripButton();
            this.btnIndent = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView1)).BeginInit();
            this.panel3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Name = "Cancel";
            resources.ApplyResources(this.OK, "OK");
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Name = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Name = "panel1";
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.propertyGrid1);
            this.panel2.Controls.Add(this.lblProperties);
            this.panel2.MinimumSize = new System.Drawing.Size(50, 0);
            this.panel2.Name = "panel2";
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid1.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid1.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid1.Name = "propertyGrid1";
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Controls.Add(this.panel3);
            this.panel4.MinimumSize = new System.Drawing.Size(250, 0);
            this.panel4.Name = "panel4";
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treeView1_OnAfterActivate);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Name = "panel3";
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddRoot,
            this.btnAddChild,
            this.btnAddSibling,
            this.btnMoveUp,
            this.btnMoveDown,
            this.btnOutdent,
            this.btnIndent,
            this.btnEdit,
            this.toolStripSeparator1,
            this.btnRemove,
            this.btnClear});
            this.toolStrip1.Name = "toolStrip1";
            resources.ApplyResources(this.btnAddRoot, "btnAddRoot");
            this.btnAddRoot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddRoot.Name = "btnAddRoot";
            this.btnAddRoot.Click += new System.EventHandler(this.btnAddRoot_Click);
            resources.ApplyResources(this.btnAddChild, "btnAddChild");
            this.btnAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddChild.Name = "btnAddChild";
            this.btnAddChild.Click += new System.EventHandler(this.btnAddChild_Click);
            resources.ApplyResources(this.btnAddSibling, "btnAddSibling");
            this.btnAddSibling.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddSibling.Name = "btnAddSibling";
            this.btnAddSibling.Click += new System.EventHandler(this.btnAddSibling_Click);
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            resources.ApplyResources(this.btnOutdent, "btnOutdent");
            this.btnOutdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOutdent.Name = "btnOutdent";
            this.btnOutdent.Click += new System.EventHandler(this.btnOutdent_Click);
            resources.ApplyResources(this.btnIndent, "btnIndent");
            this.btnIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnIndent.Name = "btnIndent";
            this.btnIndent.Click += new System.EventHandler(this.btnIndent_Click);
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.OK;
            this.CancelButton = this.Cancel;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Name = "NodePropertyEditor";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Activated += new System.EventHandler(this.NodePropertyEditor_Activated);
            this.Load += new System.EventHandler(this.NodePropertyEditor_Load);
            this.Resize += new System.EventHandler(this.NodePropertyEditor_Resize);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion
		#endregion

		#region event handlers

        /// <summary>
        /// Shows the active node in the grid and centers the form. Using the resulting size as the
        /// minimum keeps the form from shrinking below its designed layout. HideSelection is turned
        /// off so the selected node stays highlighted while another control has focus.
        /// </summary>
        private void NodePropertyEditor_Load(object sender, System.EventArgs e)
        {
			propertyGrid1.SelectedObject = this.treeView1.ActiveNode;

			this.CenterToParent( );

			this.MinimumSize = this.Size;

            this.treeView1.HideSelection = false; 
            if (treeView1.Nodes.Count > 0)
                this.treeView1.InternalSelectItem(this.treeView1.Nodes[0], true, true);
         }

		/// <summary>
		/// Forces single selection, UseOverride behavior and Standard display on treeView1, then
		/// activates and selects the first root node. Once that has happened it does nothing on
		/// later activations.
		/// </summary>
		private void NodePropertyEditor_Activated(object sender, EventArgs e)
		{
            if (this.firstActivated)
                return;

			this.treeView1.Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
			this.treeView1.SelectionBehavior = Infragistics.Win.UltraWinTree.SelectionBehavior.UseOverride;
			this.treeView1.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.Standard;

            if (treeView1.Nodes.Count > 0)
            {
                this.treeView1.ActiveNode = this.treeView1.Nodes[0];
                this.treeView1.InternalSelectItem(this.treeView1.Nodes[0], true, true);
                propertyGrid1.SelectedObject = this.treeView1.ActiveNode;
                this.firstActivated = true;
            }

            // This runs even when the tree is empty, so the buttons that need an active node are
            // disabled.
            VerifyToolbarButtonStates();
        }

        private void NodePropertyEditor_Resize(object sender, EventArgs e)
        {

        }
        #endregion

        #region other code


        /// <summary>
        /// The setter replaces only the field. Handlers attached to the previous tree in the
        /// constructor are not moved to the new value.
        /// </summary>
        internal UltraTree UltraTreeView
        {
            get { return this.treeView1; }
            set { this.treeView1 = value; }
        }


        #endregion

        /// <summary>
        /// btnAddRoot, btnOutdent and btnIndent are left as they are. ClearHelper re-enables
        /// btnAddRoot explicitly.
        /// </summary>
        private void EnableControls(bool enable)
        {
            btnAddChild.Enabled = enable;
            btnAddSibling.Enabled = enable;
            btnRemove.Enabled = enable;
            btnEdit.Enabled = enable;
            btnClear.Enabled = enable;
            btnMoveUp.Enabled = enable;
            btnMoveDown.Enabled = enable;
        }

        /// <summary>
        /// The saved settings are put back on treeView1 first, so the stream written below carries
        /// the target's original values instead of the ones the editor forced. Each value is
        /// assigned only when it differs.
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            // When copying the tree, don't lose the tag.
            //
            object tag = this.treeViewBeingEdited.Tag;
			
			// Restore the most of the old setting vars
			if (this.treeView1.HideSelection != this.valueForHideSelectionOnLoad)
			{
				this.treeView1.HideSelection = this.valueForHideSelectionOnLoad;
			}

			if (this.treeView1.Override.SelectionType != this.valueForSelectionTypeOnLoad)
			{
				this.treeView1.Override.SelectionType = this.valueForSelectionTypeOnLoad;
			}
			
			#region Restore selected display-related settings

			if (this.treeView1.Scrollable != this.valueForScrollable)
			{
				this.treeView1.Scrollable = this.valueForScrollable;
			}

			if (this.treeView1.Override.NodeSpacingAfter != this.valueForNodeSpacingAfter)
			{
				this.treeView1.Override.NodeSpacingAfter = this.valueForNodeSpacingAfter;
			}

			if (this.treeView1.SelectionBehavior != this.valueForSelectionBehavior)
			{
				this.treeView1.SelectionBehavior = this.valueForSelectionBehavior;
			}

			if (this.treeView1.DisplayStyle != this.valueForDisplayStyle)
			{
				this.treeView1.DisplayStyle = this.valueForDisplayStyle;
			}			
			#endregion

            #region Copy the entire tree

            // To save time, don't keep the streams open
            MemoryStream st = new MemoryStream();
            // Serializes the edited copy and loads it into the target tree, with change
            // notifications off until the original nodes are swapped back in.
            this.treeView1.SaveAsBinary(st);

            // Set the position to the beginning of the stream
            st.Position = 0;

            // Prevent all unnecessary events being sent from the UltraTree we're editing
            this.treeViewBeingEdited.InternalDesignerChangeNotificationsDisabled = true;

            // Load the edited nodes into the UltraTree that we're editing
            this.treeViewBeingEdited.LoadFromBinary(st);

			// Dispose the stream
			st.Close();
			
            // Clear the old node keys
            this.treeViewBeingEdited.TreeNodeKeys.Clear();

            // Must run after the load and after clearing the keys. It walks the freshly loaded
            // nodes alongside treeView1, whose shape they match.
            this.ReplaceNewNodesWithOriginals(this.treeViewBeingEdited.Nodes, this.treeView1.Nodes);

            // Reenable the events
            this.treeViewBeingEdited.InternalDesignerChangeNotificationsDisabled = false;

            #endregion

            // When copying the tree, don't lose the tag.
            //
            this.treeViewBeingEdited.Tag = tag;

            // Set ActiveNode back to First Node on the UltraTree that we're editing
            if (treeView1.Nodes.Count > 0)
            {
                // The root count of treeView1 equals that of the freshly loaded tree, so index 0
                // exists here.
                this.treeViewBeingEdited.ActiveNode = this.treeViewBeingEdited.Nodes[0];
            }
        }

        /// <summary>
        /// Keeps the property grid and the buttons in step with whichever node becomes active.
        /// </summary>
        private void treeView1_OnAfterActivate(object sender, NodeEventArgs e)
		{
            propertyGrid1.SelectedObject = e.TreeNode;
			VerifyToolbarButtonStates();
		}
		
        /// <summary>
        /// Recurses through both collections in parallel by index. It depends on tempNodes having
        /// the same shape as originalNodes, which holds only right after the copy is loaded.
        /// </summary>
        private void PopulateTempNodeMappings(TreeNodesCollection originalNodes, TreeNodesCollection tempNodes)
        {
            for (int i = 0; i < originalNodes.Count; i++)
            {
                UltraTreeNode originalNode = originalNodes[i];
                UltraTreeNode tempNode = tempNodes[i];

                this.tempNodeMappings[tempNode] = originalNode;

                this.PopulateTempNodeMappings(originalNode.Nodes, tempNode.Nodes);
            }
        }

		#region ReplaceNewNodesWithOriginals
        /// <summary>
        /// For each loaded node whose editor counterpart maps to an original, the original object
        /// is filled from the loaded node, given the loaded node's children, and put into the same
        /// slot. Recursion then continues into those children. Unmapped nodes, such as ones added
        /// in the editor, stay as loaded, but their subtrees are still searched. A mapped node
        /// indented under a new node therefore still gets its original object back.
        /// </summary>
        private void ReplaceNewNodesWithOriginals(TreeNodesCollection newNodes, TreeNodesCollection tempNodes)
        {
            for (int i = 0; i < newNodes.Count; i++)
            {
                UltraTreeNode newNode = newNodes[i];
                UltraTreeNode tempNode = tempNodes[i];

                UltraTreeNode originalNode;
                if (this.tempNodeMappings.TryGetValue(tempNode, out originalNode))
                {
                    // Keep the child nodes of the new node
                    List<UltraTreeNode> childNodes = new List<UltraTreeNode>();
                    // The children are saved before newNode.Nodes is cleared so they can be
                    // re-added under originalNode.
                    for (int j = 0; j < newNode.Nodes.Count; j++)
                    {
                        childNodes.Add(newNode.Nodes[j]);
                    }

                    newNode.Nodes.Clear();

                    originalNode.InitializeFrom(newNode);

                    // Copy the child nodes over
                    originalNode.Nodes.Clear();
                    for (int j = 0; j < childNodes.Count; j++)
                    {
                        originalNode.Nodes.Add(childNodes[j]);
                    }

                    // Copy the old node over the new node in the collection
					newNodes.RemoveAt( i );
					// Removing and inserting at the same index keeps the node's position among its
					// siblings.
					newNodes.Insert( i, originalNode );

                    // Recurse
                    this.ReplaceNewNodesWithOriginals(originalNode.Nodes, tempNode.Nodes);
                }
                else
                {
                    // Recurse
                    this.ReplaceNewNodesWithOriginals(newNode.Nodes, tempNode.Nodes);

                }
            }
        }

        #endregion

		#region Button Click event handlers
		private void btnAddRoot_Click(object sender, System.EventArgs e)
		{
			AddRootHelper( );
		}

		private void btnAddChild_Click(object sender, System.EventArgs e)
		{
			AddChildHelper( );
		}

		private void btnAddSibling_Click(object sender, System.EventArgs e)
		{
			AddSiblingHelper( );
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			RemoveHelper( );
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			EditHelper( );
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			ClearHelper( );
		}

		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			MoveUpHelper( );
		}

		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			MoveDownHelper( );
		}

		private void btnOutdent_Click(object sender, System.EventArgs e)
		{
			OutdentHelper( );
		}

		private void btnIndent_Click(object sender, System.EventArgs e)
		{
			IndentHelper( );
		}
		#endregion
		#region button click helper methods
		/// <summary>
		/// Appends an empty root node inside a BeginUpdate/EndUpdate pair, scrolls it into view,
		/// then selects it and opens it for label editing.
		/// </summary>
		private void AddRootHelper( )
		{
			this.treeView1.BeginUpdate( );

			TreeNodesCollection rootCol = this.treeView1.Nodes;
            
			rootCol.Add( );
			rootCol[rootCol.Count - 1].BringIntoView( );

			this.treeView1.EndUpdate( true );

			this.treeView1.InternalSelectItem( rootCol[rootCol.Count - 1], true, true );
			this.treeView1.ActiveNode.BeginEdit( true );
			this.VerifyToolbarButtonStates( );
		}

		/// <summary>
		/// Adds an empty child under the active node and opens it for editing. Nothing happens when
		/// no node is active.
		/// </summary>
		private void AddChildHelper( )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;

			if ( node != null )
			{
                this.treeView1.BeginUpdate();

				UltraTreeNode childNode = node.Nodes.Add( );
				childNode.BringIntoView();

                this.treeView1.EndUpdate(true);

                this.treeView1.InternalSelectItem(childNode, true, true);
                this.treeView1.ActiveNode.BeginEdit(true);
                this.VerifyToolbarButtonStates();
            }
		   
		}

		/// <summary>
		/// A root node's siblings are the tree's own Nodes. The new sibling is appended at the end
		/// of the collection, not directly after the active node.
		/// </summary>
		private void AddSiblingHelper( )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;

			if ( node == null )
				return;

			TreeNodesCollection siblings = null;
			if ( node.Parent == null )
				siblings = node.Control.Nodes;
			else
				siblings = node.Parent.Nodes;
            
            this.treeView1.BeginUpdate();

			UltraTreeNode sibling = siblings.Add( );
			sibling.BringIntoView( );

            this.treeView1.EndUpdate(true);

			this.treeView1.InternalSelectItem( sibling, true, true );
			this.treeView1.ActiveNode.BeginEdit( true );
			this.VerifyToolbarButtonStates( );
		}

		/// <summary>
		/// Picks the node to activate after removal: the next sibling, then the previous one, then
		/// the parent. With no nodes left, the buttons are disabled instead.
		/// </summary>
		private void RemoveHelper( )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;
			UltraTreeNode nextSibling = node.GetSibling( NodePosition.Next );
			if ( nextSibling == null )
				nextSibling = node.GetSibling( NodePosition.Previous );
			if ( nextSibling == null )
				nextSibling = node.Parent;

			if ( node != null )
				node.Remove( );


				// if there are no more nodes, then disable the buttons
			if ( this.treeView1.Nodes.Count == 0 )
				EnableControls( false );

			else
			{
				// otherwise set the nextSibling or parent node to be active
				if ( nextSibling != null)
					nextSibling.Selected = true;
				this.treeView1.ActiveNode = nextSibling;
			}

			this.VerifyToolbarButtonStates( );
		}

		private void EditHelper( )
		{
			this.treeView1.ActiveNode.BeginEdit( true );
			this.VerifyToolbarButtonStates( );
		}

		/// <summary>
		/// Asks Yes/No before removing every node. On No nothing changes, and only the button
		/// states are refreshed.
		/// </summary>
		private void ClearHelper( )
		{
			string result = Infragistics.Shared.SR.GetString("AllNodesDelete");
            DialogResult dlgResult = UltraMessageBoxManager.Show( result, "Infragistics UltraWinTree", MessageBoxButtons.YesNo );

            if (dlgResult == System.Windows.Forms.DialogResult.Yes)
            {
                this.treeView1.Nodes.Clear();
                propertyGrid1.SelectedObject = null;
                EnableControls(false);
                btnAddRoot.Enabled = true;
            }

			this.VerifyToolbarButtonStates( );
		}
		
		private void MoveUpHelper( )
		{
			this.MoveHelper( true );
		}

		private void MoveDownHelper( )
		{
			this.MoveHelper( false );
		}

		/// <summary>
		/// Swaps the active node with its neighbor in the given direction. After Reposition, the
		/// node's index has moved by one. For example, a node at index 2 moved up now sits at index
		/// 1, so siblings[1] is the moved node, which then becomes active and selected.
		/// </summary>
		private void MoveHelper ( bool up )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;

            if ( node == null )
                return;

			NodePosition moveDirection = up ? NodePosition.Previous: NodePosition.Next;
			int index = node.Index;

			TreeNodesCollection siblings = null;
			if (node.IsRootLevelNode)
				siblings = this.treeView1.Nodes;
			else if(node.ParentNodesCollection != null)
				siblings = node.ParentNodesCollection;
			else
				return;

			int count = siblings.Count;

				// first check to make sure there is more than one node
				// and make sure the specified index is in the correct range
			if (count > 1 && index >= 0 && index < count) 
			{
					// get the sibling of the current node that are we moving toward
	            UltraTreeNode siblingNode = node.GetSibling( moveDirection );

	            if (siblingNode != null)
	            {
	                // reposition the treenode
	                node.Reposition(siblingNode, moveDirection);

	                if (moveDirection == NodePosition.Previous)
	                    index--;
	                else
	                    index++;

	                UltraTreeNode nodeAtNewIndex = siblings[index];

	                // make the moved node the active node
	                this.treeView1.ActiveNode = nodeAtNewIndex;

	                nodeAtNewIndex.Selected = true;
	            }
			}

				// reset the enabled states of the buttons
			this.VerifyToolbarButtonStates( );
		}

		/// <summary>
		/// Moves a child node into its parent's collection directly after the parent. For example,
		/// with the parent at index 3, the node is placed at index 4. Root-level nodes are left
		/// unchanged.
		/// </summary>
		private void OutdentHelper( )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;

				// first make sure it's a child and not a root level node
			if (node == null || node.IsRootLevelNode) 
				return;

			TreeNodesCollection parentsCollection = node.Parent.ParentNodesCollection;
			int parentIndex = node.Parent.Index + 1;

                // reposition the treenode
            node.Reposition(parentsCollection, parentIndex );

                // make the moved node the active node
            this.treeView1.ActiveNode = parentsCollection[parentIndex];
            this.treeView1.ActiveNode.Selected = true;

			this.VerifyToolbarButtonStates( );
		}

		/// <summary>
		/// Makes the active node the last child of its previous sibling. The first node in a
		/// collection has none, so it stays put.
		/// </summary>
		private void IndentHelper( )
		{
			UltraTreeNode node = this.treeView1.ActiveNode;

			if (node == null) return;

            UltraTreeNode sibling = node.GetSibling(NodePosition.Previous);
            if (sibling != null)
            {
                // reposition the treenode
                node.Reposition(sibling.Nodes);

                // make the moved node the active node
                this.treeView1.ActiveNode = sibling.Nodes[sibling.Nodes.Count - 1];
                this.treeView1.ActiveNode.Selected = true;
            }

                // reset the enabled states of the buttons
			this.VerifyToolbarButtonStates( );
		}
		#endregion
		#region button update method
		/// <summary>
		/// Recomputes every toolbar button from the active node. Move Up needs an index above 0,
		/// and Move Down needs one below the last. With 3 siblings, index 0 disables Up and enables
		/// Down. Outdent is allowed only below root level, and Indent only when there is a previous
		/// sibling.
		/// </summary>
		private void VerifyToolbarButtonStates()
		{
            bool haveActiveNode = false;

            this.btnAddRoot.Enabled = true;
            UltraTreeNode activeNode = this.treeView1.ActiveNode;
            haveActiveNode = activeNode != null;

			this.btnAddChild.Enabled = haveActiveNode;
			this.btnAddSibling.Enabled = haveActiveNode;
            this.btnEdit.Enabled = haveActiveNode;
            this.btnRemove.Enabled = haveActiveNode;
			this.btnClear.Enabled = this.treeView1.Nodes.Count > 0;

			if (activeNode != null)
			{
				if (activeNode.IsRootLevelNode)
				{
					// if the node is root level, determine its index based on the treeView collection
					this.btnMoveUp.Enabled = this.treeView1.Nodes.IndexOf( activeNode ) > 0;
					this.btnMoveDown.Enabled = this.treeView1.Nodes.IndexOf( activeNode ) < this.treeView1.Nodes.Count - 1;
					this.btnOutdent.Enabled = false;
				}
				else
				{
					// otherwise, determine its index based on its parents collection					
					this.btnMoveUp.Enabled = activeNode.ParentNodesCollection.IndexOf( activeNode ) > 0;
					this.btnMoveDown.Enabled = activeNode.ParentNodesCollection.IndexOf( activeNode ) < activeNode.ParentNodesCollection.Count - 1;

					this.btnOutdent.Enabled = true;
				}

				// check for a sibling going upward
				UltraTreeNode sibling = activeNode.GetSibling(NodePosition.Previous);
                this.btnIndent.Enabled = sibling != null;
			}
			else
			{
				this.btnMoveUp.Enabled = false;
				this.btnMoveDown.Enabled = false;
				this.btnOutdent.Enabled = false;
				this.btnIndent.Enabled = false;
			}

            // The grid is disabled whenever it has no node to show, such as after Clear.
            this.propertyGrid1.Enabled = this.propertyGrid1.SelectedObject != null;

		}

		#endregion
   }

}
