using System;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for ColorCategoryList.
	/// </summary>
	internal class ColorCategoryList : AppStylerDialogDependentControlBase
	{
		/// <summary>
		/// Raised only after the support object confirms the deletion.
		/// </summary>
		public event EventHandler ColorCategoryDeleted;
		private Infragistics.Win.UltraWinTree.UltraTree treColorCategories;

		internal ColorCategoryList() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitializeUI();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.treColorCategories = new Infragistics.Win.UltraWinTree.UltraTree();
			((System.ComponentModel.ISupportInitialize)(this.treColorCategories)).BeginInit();
			this.SuspendLayout();
			// 
			// treColorCategories
			// 
			this.treColorCategories.FullRowSelect = true;
			this.treColorCategories.HideSelection = false;
			this.treColorCategories.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.treColorCategories.Location = new System.Drawing.Point(16, 16);
			this.treColorCategories.Name = "treColorCategories";
			this.treColorCategories.ShowLines = false;
			this.treColorCategories.ShowRootLines = false;
			this.treColorCategories.Size = new System.Drawing.Size(240, 256);
			this.treColorCategories.TabIndex = 0;
			this.treColorCategories.ValidateLabelEdit += new Infragistics.Win.UltraWinTree.ValidateLabelEditEventHandler(this.treColorCategories_ValidateLabelEdit);
			this.treColorCategories.BeforeDelete += new Infragistics.Win.UltraWinTree.BeforeNodeDeleteChangedEventHandler(this.treColorCategories_BeforeDelete);
			this.treColorCategories.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treColorCategories_AfterActivate);
			// 
			// ColorCategoryList
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.treColorCategories});
			this.Name = "ColorCategoryList";
			this.Size = new System.Drawing.Size(280, 304);
			((System.ComponentModel.ISupportInitialize)(this.treColorCategories)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		private void InitializeUI()
		{
			this.treColorCategories.Dock = DockStyle.Fill;
			this.treColorCategories.Override.AllowDelete = DefaultableBoolean.True;
			this.treColorCategories.Override.SelectionType = SelectType.SingleAutoDrag;
			this.treColorCategories.ScrollBounds = ScrollBounds.ScrollToFill;
			this.treColorCategories.Override.LabelEdit = DefaultableBoolean.True;
		}

	
		internal void AddColorCategory()
		{
			AddColorCategory( this.AppStylistSupport.GetNextColorCategoryName() );
		}

		/// <summary>
		/// Adds a category under the given name. If Add throws, another generated name is tried
		/// once. A second failure is not caught and propagates to the caller.
		/// </summary>
		internal void AddColorCategory(string newName)
		{
			ColorCategory newColorCategory = null;
			try
			{
				newColorCategory = this.ApplicationStyleLibrary.ColorCategories.Add(newName);
			}
			catch
			{
				// the name must be a duplicate since the editor enforces on add/paste(and it's the only way to get here logically speaking)
				newName = this.AppStylistSupport.GetNextColorCategoryName();
				// if this blows again then punt.
				newColorCategory = this.ApplicationStyleLibrary.ColorCategories.Add( newName );
			}
			// The node Tag holds the category object, and the delete and rename handlers depend on
			// it.
			UltraTreeNode myNewTreeNode = this.treColorCategories.Nodes.Add( string.Empty, Utils.GetColorCategoryName( newColorCategory ) );
			myNewTreeNode.Tag = newColorCategory;

			// make is selected and enter edit mode to allow name change on creation
			this.treColorCategories.ActiveNode = myNewTreeNode;
			// Entering edit mode on the newly active node lets the user rename it straight away.
			this.treColorCategories.PerformAction( UltraTreeAction.EnterEditMode, false, false );

			OnColorCategoryAdded();	
		}

		internal void DeleteColorCategory()
		{
			// try to delete.  The event handling will prompt if no assigned roles will be chosen
			this.treColorCategories.PerformAction( UltraTreeAction.DeleteNodes, false, false );		
		}

		
		/// <summary>
		/// Rebuilds the tree from the current library. With no library, the list is left empty.
		/// </summary>
		private void PopulateColorCategories()
		{
			this.treColorCategories.Nodes.Clear();
			if ( null == this.ApplicationStyleLibrary )
				return;
			
			TreeNodesCollection nodes = this.treColorCategories.Nodes;
			foreach ( ColorCategory colorCategory in this.ApplicationStyleLibrary.ColorCategories )
			{
				string colorCategoryName = Utils.GetColorCategoryName( colorCategory ); 
				UltraTreeNode node = nodes.Add( string.Empty, colorCategoryName );
				node.Tag = colorCategory;
			}
		}


		internal void RefreshList()
		{
			PopulateColorCategories();
		}

		internal ApplicationStyleLibrary ApplicationStyleLibrary
		{
			get { return this.AppStylistSupport.ApplicationStyleLibrary; }
		}


		#region event firing methods
		protected virtual void OnColorCategoryDeleted()
		{
			if ( this.ColorCategoryDeleted != null )
				this.ColorCategoryDeleted( this, EventArgs.Empty );
		}
		public event EventHandler ColorCategoryRenamed;
		protected virtual void OnColorCategoryRenamed()
		{
			if ( this.ColorCategoryRenamed != null )
				this.ColorCategoryRenamed( this, EventArgs.Empty);
		}

		public event EventHandler ColorCategoryAdded;
		protected virtual void OnColorCategoryAdded()
		{
			if ( this.ColorCategoryAdded != null )
				this.ColorCategoryAdded( this, EventArgs.Empty );
		}
		#endregion


		#region event handlers

		/// <summary>
		/// The tree's own prompt is turned off and the support object decides instead. Cancel is
		/// set when it declines, so the node stays in the tree.
		/// </summary>
		private void treColorCategories_BeforeDelete(object sender, BeforeNodesDeletedEventArgs e)
		{
			// set to false so that we can capture the nodesdeleted event first (for updating the asscociated info pages).
			e.DisplayPromptMsg = false;

			// Only the first node is used, which matches the single-selection mode set in
			// InitializeUI.
			ColorCategory myColorCat = e.Nodes[0].Tag as ColorCategory;
			Form myOwner = Utils.FindForm( this );
			bool bDeleted = this.AppStylistSupport.DeleteColorCategory( myColorCat, myOwner );
			e.Cancel = !bDeleted;

			if ( bDeleted )
				this.OnColorCategoryDeleted();
		}
		
		// on actiavte is what causes the edit field to appear after a label edit (contrary to what I would think)
		private void treColorCategories_AfterActivate(object sender, NodeEventArgs e)
		{
			if ( null != e.TreeNode )
				e.TreeNode.Selected = true;
		}

		/// <summary>
		/// Nodes without a category tag are not validated. A rejected rename restores the original
		/// text and cancels the edit, so the tree and the library stay in step.
		/// </summary>
		private void treColorCategories_ValidateLabelEdit(object sender, ValidateLabelEditEventArgs e)
		{
			ColorCategory myColorCat = e.Node.Tag as ColorCategory;
			if ( null == myColorCat )
				return;

			bool bRenamed = this.AppStylistSupport.RenameColorCategory( myColorCat, e.LabelEditText );
			if ( false == bRenamed )
			{
				e.Node.Text = e.OriginalText;
				e.Cancel = true;
				return;
			}


			this.OnColorCategoryRenamed();
		}
		#endregion
	}
}
