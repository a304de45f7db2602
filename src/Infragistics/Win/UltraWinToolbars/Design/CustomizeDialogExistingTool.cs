/*
 * Shows a dialog that lists existing tools from a source collection, filtered by category and tool
 * type, and inserts the keys of the selected tools into a target tools collection. The constructor
 * caches the filter flags, the target and the insertion position. Load fills the categories, fills
 * the tool list, builds the tool-type combo from the listed tools, and only then clears
 * isInitializing so that later combo changes refresh the list. Each Insert click adds the selected
 * keys, moves the insertion position forward and notifies the customizer, while the dialog stays
 * open.
 */
#region Using directives

using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Summary description for CustomizeDialogExistingTool.
	/// </summary>
	internal class CustomizeDialogExistingTool : System.Windows.Forms.Form
	{
		#region Private Members

		private System.Windows.Forms.ListBox lstExistingTools;
		private System.Windows.Forms.ComboBox cboCategoryList;
		private System.Windows.Forms.ComboBox cboToolType;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.Label lblToolType;
		private System.Windows.Forms.Button btnInsert;
		private System.Windows.Forms.Button btnClose;

		private System.ComponentModel.Container components;
		
		// cache off the bool for whether ensurevisible is reqired on menu tools
		private bool ensureVisibleOnMenus;
		// cache off the bool for whether ensurevisible is required on toolbar tools
		private bool ensureVisibleOnToolbars;
		// cache off the bool for whether ensurevisible is required on vertical toolbar tools
		private bool ensureVisibleOnVerticalToolbars;
		// cache off the bool for whether ensurevisible is required on ribbon group
		private bool ensureVisibleOnRibbonGroup;
		// cache off the bool for whether ensurevisible is required on Quick Access toolbar
		private bool ensureVisibleOnQat;
		// cache off the collection to update
		private ToolsCollection collectionToUpdate;

		/// <summary>
		/// Tools shown in the list are read from here, while insertions go to collectionToUpdate.
		/// </summary>
		private ToolsCollectionBase sourceCollection;	
		private UltraToolbarsManager sourceManager;
		private IToolbarCustomizer customizer;
		/// <summary>
		/// A negative value is replaced in the constructor, so after construction this is always
		/// zero or more.
		/// </summary>
		private int startingIndex = -1;
		private TaskPaneFilterMode taskPaneFilterMode;

		// flag which indicates whether we are initializing the dialog, which
		// determines if event processing occurs
		private bool isInitializing = true;

		#endregion //Private Members

		#region Constructor

		internal CustomizeDialogExistingTool(
			IToolbarCustomizer customizer, 
			bool ensureVisibleOnMenus, 
			bool ensureVisibleOnToolbars, 
			bool ensureVisibleOnVerticalToolbars,
			bool ensureVisibleOnRibbonGroup,
			bool ensureVisibleOnQat,
			ToolsCollection collectionToUpdate,
			int startingIndex, 
			ToolsCollectionBase sourceCollection, TaskPaneFilterMode taskPaneFilterMode)
		{
			
			this.ensureVisibleOnMenus = ensureVisibleOnMenus;
			this.ensureVisibleOnToolbars = ensureVisibleOnToolbars;
			this.ensureVisibleOnVerticalToolbars = ensureVisibleOnVerticalToolbars;
			this.collectionToUpdate = collectionToUpdate;
			this.sourceCollection = sourceCollection;
			this.customizer = customizer;
			this.ensureVisibleOnRibbonGroup = ensureVisibleOnRibbonGroup;
			this.ensureVisibleOnQat = ensureVisibleOnQat;
			this.taskPaneFilterMode = taskPaneFilterMode;

			// A negative index means append: with 5 tools in the target, -1 becomes 5.
			if(startingIndex < 0)
			{
				this.startingIndex = collectionToUpdate.Count;
			}
			else
			{
				this.startingIndex = startingIndex;
			}

			// The manager comes from the target collection and is used both to load categories and
			// to draw and measure list items.
			this.sourceManager = this.collectionToUpdate.ToolbarsManager;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeDialogStrings();

			// Net result of these assignments: a fixed dialog border, the control box turned back
			// on after InitializeComponent disabled it, and maximize and minimize hidden.
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.ControlBox = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}
		#endregion //Constructor

		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion //Cleanup

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstExistingTools = new System.Windows.Forms.ListBox();
			this.cboCategoryList = new System.Windows.Forms.ComboBox();
			this.cboToolType = new System.Windows.Forms.ComboBox();
			this.lblCategory = new System.Windows.Forms.Label();
			this.lblToolType = new System.Windows.Forms.Label();
			this.btnInsert = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstExistingTools
			// 
			this.lstExistingTools.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lstExistingTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstExistingTools.IntegralHeight = false;
			this.lstExistingTools.Location = new System.Drawing.Point(8, 72);
			this.lstExistingTools.Name = "lstExistingTools";
			this.lstExistingTools.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstExistingTools.Size = new System.Drawing.Size(272, 152);
			this.lstExistingTools.TabIndex = 4;
			this.lstExistingTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lstExistingTools_MeasureItem);
			this.lstExistingTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstExistingTools_DrawItem);
			this.lstExistingTools.SelectedIndexChanged += new EventHandler(lstToolList_SelectedIndexChanged);
			// 
			// cboCategoryList
			// 
			this.cboCategoryList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboCategoryList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCategoryList.Location = new System.Drawing.Point(80, 8);
			this.cboCategoryList.Name = "cboCategoryList";
			this.cboCategoryList.Size = new System.Drawing.Size(200, 21);
			this.cboCategoryList.TabIndex = 1;
			this.cboCategoryList.SelectedIndexChanged += new System.EventHandler(this.cboCategoryList_SelectedIndexChanged);
			// 
			// cboToolType
			// 
			this.cboToolType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboToolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboToolType.Location = new System.Drawing.Point(80, 40);
			this.cboToolType.Name = "cboToolType";
			this.cboToolType.Size = new System.Drawing.Size(200, 21);
			this.cboToolType.TabIndex = 3;
			this.cboToolType.SelectedIndexChanged += new System.EventHandler(this.cboToolType_SelectedIndexChanged);
			// 
			// lblCategory
			// 
			this.lblCategory.Location = new System.Drawing.Point(8, 8);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(64, 21);
			this.lblCategory.TabIndex = 0;
			this.lblCategory.Text = "&Category:";
			this.lblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblToolType
			// 
			this.lblToolType.Location = new System.Drawing.Point(8, 40);
			this.lblToolType.Name = "lblToolType";
			this.lblToolType.Size = new System.Drawing.Size(64, 21);
			this.lblToolType.TabIndex = 2;
			this.lblToolType.Text = "&Tool Type:";
			this.lblToolType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnInsert
			// 
			this.btnInsert.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnInsert.Enabled = false;
			this.btnInsert.Location = new System.Drawing.Point(128, 232);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Size = new System.Drawing.Size(72, 24);
			this.btnInsert.TabIndex = 5;
			this.btnInsert.Text = "&Insert";
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(208, 232);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// CustomizeDialogExistingTool
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(288, 262);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnInsert,
																		  this.lblCategory,
																		  this.cboCategoryList,
																		  this.lstExistingTools,
																		  this.cboToolType,
																		  this.lblToolType,
																		  this.btnClose});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "CustomizeDialogExistingTool";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Existing Tool";
			this.Load += new System.EventHandler(this.CustomizeDialogExistingTool_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Methods

		private void CustomizeDialogExistingTool_Load(object sender, System.EventArgs e)
		{
			DesignerUtilities.LoadCategoriesIntoControl(this.sourceManager, this.cboCategoryList, true, true);
			// Requires LoadCategoriesIntoControl to have added at least one item. The change event
			// is ignored while initializing, so the list is refreshed explicitly next.
			this.cboCategoryList.SelectedIndex = 0;
			this.RefreshToolList();
			// Built after the first refresh so it offers only types actually present. During that
			// refresh the combo was still empty, so no type filter applied.
			this.InitializeToolTypeCombo(this.cboToolType);
			// Cleared last so the SelectedIndex assignments above do not trigger extra refreshes.
			this.isInitializing = false;
		}

		/// <summary>
		/// Initializes the combo box with all of the different tool types found in the passed in list.
		/// Also, creates wrappers around the Types that contain the type name for displaying.
		/// </summary>
		/// <param name="cbo"></param>
		private void InitializeToolTypeCombo(ComboBox cbo)
		{
			cbo.Items.Clear();

			// Collects each distinct runtime type among the listed tools, comparing exact Type
			// objects with a linear scan.
			foreach (ToolWrapper wrapper in this.lstExistingTools.Items)
			{
				Type type = wrapper.Tool.GetType();
				
				bool containsType = false;
				foreach (ToolTypeWrapper typeWrapper in cbo.Items)
				{
					if (typeWrapper.ToolType == type)
					{
						containsType = true;
						break;
					}
				}

				if (!containsType)
					cbo.Items.Add(new ToolTypeWrapper(type.Name, type));
			}

			if (cbo.Items.Count > 0)
			{
				// Toggling Sorted sorts the existing entries once by display text. Turning it back
				// off lets the next insert keep the "all types" entry at the top.
				cbo.Sorted = true;
				cbo.Sorted = false;
			}

			// A null ToolType means no type filter when RefreshToolList reads the selection.
			cbo.Items.Insert(0, new ToolTypeWrapper(Shared.StringResources.GetString("CustomizeToolTypeAllTypes"), null));
			cbo.SelectedIndex = 0;
		}

		/// <summary>
		/// Initialize strings for the dialog controls.
		/// </summary>
		private void InitializeDialogStrings()
		{
			this.Text = Shared.StringResources.GetString("ExistingToolDlg_Title");
			this.btnClose.Text = Shared.StringResources.GetString("ExistingToolDlg_Close");
			this.btnInsert.Text = Shared.StringResources.GetString("ExistingToolDlg_Insert");
			this.lblCategory.Text = Shared.StringResources.GetString("ExistingToolDlg_Category");
			this.lblToolType.Text = Shared.StringResources.GetString("ExistingToolDlg_ToolType");
		}

		private void lstExistingTools_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			DesignerUtilities.ProcessDrawItem(sourceManager, this, sender, e);
		}

		private void lstExistingTools_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			DesignerUtilities.ProcessMeasureItem(sourceManager, this, sender, e);		
		}
		#endregion //Private Methods

		#region EventCallbacks
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			string[] toInsert = new string[this.lstExistingTools.SelectedItems.Count];
			int i = 0;
			// Keys are gathered in the order of SelectedItems.
			foreach(ToolWrapper tool in this.lstExistingTools.SelectedItems)
			{
				toInsert[i++] = tool.Tool.Key;
			}

			int preCount = collectionToUpdate.Count;
			this.collectionToUpdate.InsertToolRange(this.startingIndex, toInsert);
			this.startingIndex = startingIndex + toInsert.Length;
			// Advances by the number of tools actually added. For example, with preCount 5, 3 keys
			// inserted at index 2 and a resulting count of 7, the index becomes 2 + 3 - (3 + 5 -
			// 7) = 4.
			this.startingIndex = startingIndex - (toInsert.Length + preCount - this.collectionToUpdate.Count);

			// Called after every insert, so the customizer sees each batch as it is added.
			this.customizer.OnExistingToolsInserted(this.collectionToUpdate);
		}

		private void lstToolList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Insert is usable only while at least one tool is selected.
			this.btnInsert.Enabled = this.lstExistingTools.SelectedItems.Count > 0;
		}

		private void cboToolType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignores the selection changes made while Load sets up the combos.
			if (this.isInitializing)
				return;

			this.RefreshToolList();
		}

		private void cboCategoryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.isInitializing)
				return;

			this.RefreshToolList();
		}

		private void RefreshToolList()
		{
			this.lstExistingTools.BeginUpdate();

			// With no selection, no type filter is applied.
			Type toolType = (this.cboToolType.SelectedItem != null)
				? ((ToolTypeWrapper)this.cboToolType.SelectedItem).ToolType
				: null;
			// Sorting is turned off before the list is refilled, so items go in unsorted and are
			// then sorted once at the end. Sorting is turned back on only if the list has items.
			this.lstExistingTools.Sorted = false;
			this.lstExistingTools.Items.Clear();

			// The category is passed through "as", so a selection that is not a CategoryWrapper
			// arrives as null.
			DesignerUtilities.AddCollectionToolsToList(
				this.sourceCollection,
				this.lstExistingTools.Items,
				this.cboCategoryList.SelectedItem as CategoryWrapper,
				false, false, true, 
				toolType,
				ensureVisibleOnMenus,
				ensureVisibleOnToolbars,
				ensureVisibleOnVerticalToolbars,
				ensureVisibleOnRibbonGroup,
				ensureVisibleOnQat, 
				taskPaneFilterMode);
			if (this.lstExistingTools.Items.Count > 0)
				this.lstExistingTools.Sorted = true;

			this.lstExistingTools.EndUpdate();
		}

		#endregion //EventCallbacks
	}
}
