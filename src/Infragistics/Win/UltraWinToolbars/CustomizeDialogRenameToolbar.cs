/*
 * Lets the user change the text of one UltraToolbar in a small dialog. The constructor builds the
 * controls, swaps in localized captions and stores the manager and toolbar. Base OnLoad raises
 * Load, which copies the toolbar's current text into the box, and TextChanged then enables OK only
 * while the box is non-empty. OK writes the text back and closes with DialogResult.OK, or keeps
 * the dialog open and shows an error if that assignment throws. IOwnedForm.Owner hands out the
 * manager's first dock area as the owning control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;



namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents the form used during design time to rename the selected toolbar.
    /// </summary>
    public class CustomizeDialogRenameToolbar : AppStyledDialogBase, IOwnedForm
    {
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtToolbarName;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton cmdOK;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private UltraToolbarsManager toolbarsManager;
        private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
        private Infragistics.Win.Misc.UltraGroupBox backgroundPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar;


        internal CustomizeDialogRenameToolbar( UltraToolbarsManager toolbarsManager, UltraToolbar toolbar)
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
			this.InitializeDialogStrings();

            this.toolbarsManager = toolbarsManager;
            this.toolbar = toolbar;

            // The later lines turn maximize and minimize back off, so the net result is a fixed
            // dialog with only the control box shown.
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.ControlBox = true;

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox    = false;
            this.MinimizeBox    = false;
        }

		private void InitializeDialogStrings()
		{
			this.label1.Text = Shared.SR.GetString("CustomDlgRenameToolBarTBName");

			this.cmdOK.Text		= Shared.SR.GetString( "CustomDlgNewToolBarTBOK");
			this.cmdCancel.Text	= Shared.SR.GetString( "CustomDlgNewToolBarCancel");

			this.Text = Shared.SR.GetString("CustomDlgRenameToolBarTitle");

            this.AccessibleName = this.Text;
            this.AccessibleDescription = Shared.SR.GetString("CustomDlgRenameToolBar_AccessibleDescription");

            // This must run after label1.Text is localized, so the text box is announced by the
            // same caption the user sees.
            this.txtToolbarName.AccessibleName = label1.Text;
            this.cmdOK.AccessibleName = cmdOK.Text;
            this.cmdCancel.AccessibleName = cmdCancel.Text;

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
           if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override void OnLoad(System.EventArgs e)
        {
            Infragistics.Win.AppStyling.Runtime.InboxControlStyler ics = this.inboxControlStyler1;
            // Maps the dialog's UseAppStyling flag onto the styler, e.g. false gives Never, which
            // is also the designer default.
            Infragistics.Win.AppStyling.Runtime.ApplyAppStyling apply = this.UseAppStyling ? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Always : Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
            ics.ApplyAppStyling = apply;
            this.inboxControlStyler1.DefaultStyleSetName = this.StyleSetName;
            this.inboxControlStyler1.DefaultStyleLibraryName = this.StyleLibraryName;

            base.OnLoad(e);
            // Runs after base.OnLoad, so the Load handler has already filled the text box before
            // child role settings are synchronized.
            StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, this.UseAppStyling, this.StyleSetName, true, this.StyleLibraryName);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance _label1_Appearance = new Infragistics.Win.Appearance();
			this.label1 = new Infragistics.Win.Misc.UltraLabel();
			this.txtToolbarName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this.backgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.backgroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			_label1_Appearance.BackColor = System.Drawing.Color.Transparent;
			this.label1.Appearance = _label1_Appearance;
			this.label1.Location = new System.Drawing.Point(11, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Toolbar name:";
			// 
			// txtToolbarName
			// 
			this.txtToolbarName.Location = new System.Drawing.Point(11, 24);
			this.txtToolbarName.Name = "txtToolbarName";
			this.txtToolbarName.Size = new System.Drawing.Size(250, 21);
			this.txtToolbarName.TabIndex = 1;
			this.txtToolbarName.TextChanged += new System.EventHandler(this.txtToolbarName_TextChanged);
			// 
			// cmdOK
			// 
			this.cmdOK.Enabled = false;
			this.cmdOK.Location = new System.Drawing.Point(105, 56);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 24);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(186, 56);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 24);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.backgroundPanel.Controls.Add(this.cmdCancel);
			this.backgroundPanel.Controls.Add(this.label1);
			this.backgroundPanel.Controls.Add(this.cmdOK);
			this.backgroundPanel.Controls.Add(this.txtToolbarName);
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(272, 87);
			this.backgroundPanel.TabIndex = 4;
			// 
			// CustomizeDialogRenameToolbar
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(272, 87);
			this.Controls.Add(this.backgroundPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogRenameToolbar";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.Text = "Rename Toolbar";
			this.Load += new System.EventHandler(this.CustomizeDialogRenameToolbar_Load);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.backgroundPanel.ResumeLayout(false);
			this.backgroundPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void CustomizeDialogRenameToolbar_Load(object sender, System.EventArgs e)
		{
			// Replaces the caption set in InitializeDialogStrings with the one from this resource
			// key.
			this.Text = Shared.SR.GetString("CustomizeRenameToolbarTitle");
			this.txtToolbarName.Text = this.toolbar.Text;
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// If assigning Text throws, DialogResult stays unset and the dialog remains open, so
			// the user can correct the name.
			try
			{
				// rename the toolbar
				this.toolbar.Text = this.txtToolbarName.Text;

				// close
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch
			{
				// The rejected name is formatted into the message so the user sees what was
				// refused.
				string s = Shared.SR.GetString("CustomizeRenameToolbarError", this.txtToolbarName.Text);
				UltraMessageBoxManager.Show(this, s, 
					Shared.SR.GetString("CustomizeRenameToolbarErrorTitle"), 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		private void txtToolbarName_TextChanged(object sender, System.EventArgs e)
		{
			// cmdOK starts disabled, and the Load handler's assignment raises this event. An empty
			// name gives Length 0 and keeps OK off, while a single space gives Length 1 and
			// enables it.
			this.cmdOK.Enabled = (this.txtToolbarName.Text.Length > 0);
		}

		#region IOwnedForm Members

		Control IOwnedForm.Owner
		{
			get 
			{
				// Returns null when there is no manager or no dock areas; otherwise the first one
				// owns the dialog.
				if (this.toolbarsManager == null || this.toolbarsManager.GetDockAreas().Length < 1)
					return null;

				return this.toolbarsManager.GetDockAreas()[0];
			}
		}

		#endregion
    }
}
