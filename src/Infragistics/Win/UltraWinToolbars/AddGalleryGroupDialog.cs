/*
 * Shows a fixed dialog with three radio buttons for choosing which items go into a new gallery
 * group, plus an OK button that closes it with DialogResult.OK. The constructor builds the
 * controls, replaces their designer texts with localized strings and tags each radio button with
 * its AddGroupOption value. Option_CheckedChanged copies the checked button's tag into the option
 * field, which Option returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Dialog that asks which items should be added to a new gallery group.
	/// </summary>
	internal class AddGalleryGroupDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The value is stored in each radio button's Tag and read back when the selection changes.
		/// </summary>
		public enum AddGroupOption
		{
			AllUnassignedItems,
			AllItems,
			NoItems
		}

		/// <summary>
		/// Starts as AllUnassignedItems, the enum's first member, which matches the radio button
		/// checked in the designer.
		/// </summary>
		AddGroupOption option;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.RadioButton rbAllUnassignedItems;
        private System.Windows.Forms.RadioButton rbAllItems;
        private System.Windows.Forms.RadioButton rbNoItems;
        private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddGalleryGroupDialog()
		{
			// Required designer support.
			InitializeComponent();

            // Designer texts are replaced by localized strings after InitializeComponent creates
            // the labels.
            this.LocalizeStrings();

            // Option_CheckedChanged casts Tag straight to AddGroupOption, so every radio button
            // wired to that handler needs its tag set here.
            this.rbAllItems.Tag				= AddGroupOption.AllItems;
            this.rbAllUnassignedItems.Tag	= AddGroupOption.AllUnassignedItems;
            this.rbNoItems.Tag				= AddGroupOption.NoItems;
		}

        private void LocalizeStrings()
        {
            // Each key is looked up through ToolbarLocalizer, overwriting the designer text set in
            // InitializeComponent.
            this.label1.Text                = Shared.ToolbarLocalizer.GetString( "AddGroupDlg_SelectItemsCaption" );
            this.rbAllUnassignedItems.Text  = Shared.ToolbarLocalizer.GetString( "AddGroupDlg_AllUnassignedItems" );
            this.rbAllItems.Text            = Shared.ToolbarLocalizer.GetString( "AddGroupDlg_AllItems" );
            this.rbNoItems.Text             = Shared.ToolbarLocalizer.GetString( "AddGroupDlg_NoItems" );
            this.label2.Text                = Shared.ToolbarLocalizer.GetString( "AddGroupDlg_Note" );
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it can still be null here.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.rbAllUnassignedItems = new System.Windows.Forms.RadioButton();
            this.rbAllItems = new System.Windows.Forms.RadioButton();
            this.rbNoItems = new System.Windows.Forms.RadioButton();
            this.btOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(432, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please select which items you would like to add to the new group:";
            // 
            // rbAllUnassignedItems
            // 
            this.rbAllUnassignedItems.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.rbAllUnassignedItems.Checked = true;
            this.rbAllUnassignedItems.Location = new System.Drawing.Point(32, 40);
            this.rbAllUnassignedItems.Name = "rbAllUnassignedItems";
            this.rbAllUnassignedItems.Size = new System.Drawing.Size(408, 24);
            this.rbAllUnassignedItems.TabIndex = 0;
            this.rbAllUnassignedItems.TabStop = true;
            this.rbAllUnassignedItems.Text = "All items which do not yet belong to a group";
            this.rbAllUnassignedItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // rbAllItems
            // 
            this.rbAllItems.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.rbAllItems.Location = new System.Drawing.Point(32, 64);
            this.rbAllItems.Name = "rbAllItems";
            this.rbAllItems.Size = new System.Drawing.Size(408, 24);
            this.rbAllItems.TabIndex = 0;
            this.rbAllItems.Text = "All items";
            this.rbAllItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // rbNoItems
            // 
            this.rbNoItems.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.rbNoItems.Location = new System.Drawing.Point(32, 88);
            this.rbNoItems.Name = "rbNoItems";
            this.rbNoItems.Size = new System.Drawing.Size(408, 24);
            this.rbNoItems.TabIndex = 0;
            this.rbNoItems.Text = "No items";
            this.rbNoItems.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // btOK
            // 
            this.btOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(368, 176);
            this.btOK.Name = "btOK";
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(432, 40);
            this.label2.TabIndex = 2;
            this.label2.Text = "Note: You can edit the items in the new group later by opening the collection edi" +
                "tor for the Items collection on the group.";
            // 
            // AddGalleryGroupDialog
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(450, 208);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbAllUnassignedItems);
            this.Controls.Add(this.rbAllItems);
            this.Controls.Add(this.rbNoItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddGalleryGroupDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Group";
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Holds the last radio button checked; if the selection never changes it stays
		/// AllUnassignedItems.
		/// </summary>
		public AddGroupOption Option
		{
			get
			{
				return this.option;
			}
		}

		private void Option_CheckedChanged(object sender, System.EventArgs e)
		{
			// The as cast gives null for any sender that is not a RadioButton, and the check below
			// skips that case.
			RadioButton radioButton = sender as RadioButton;

			// Unchecking also raises CheckedChanged; only the newly checked button updates the
			// option.
			if ( radioButton != null && radioButton.Checked )
				this.option = (AddGroupOption)radioButton.Tag;
		}
	}
}
