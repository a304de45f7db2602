/*
 * A modal dialog that collects a resource name and a yes or no choice, then hands both back to its
 * caller. A caller opens it through the ShowDialog overload, which seeds the text box and check
 * box, and reads ResourceName and Promote back once it returns OK. The constructor builds the
 * controls and turns off application styling. The first load replaces the designer captions with
 * localized strings. The dialog only gathers the two values and acts on neither.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;


using Infragistics.Win;

using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

using System.Xml.Serialization;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

#endregion Using directives

namespace Infragistics.Win.AppStyling.Runtime
{
	internal class CreateResourceFromStateDialog : Form
	{
        #region Member Variables

        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraLabel lblResourceName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtResourceName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPromote;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public CreateResourceFromStateDialog()
		{
			InitializeComponent();
            // InitializeUI has to run after InitializeComponent, because it reads btnOK and
            // btnCancel, which exist only once InitializeComponent has created them.
            InitializeUI();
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

		#region Windows Form Designer generated code

        /// <summary>
        /// Builds and places the controls. Each button's background images are read from this
        /// form's resources by key and stretched with 6 and 3 pixel margins.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CreateResourceFromStateDialog));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblResourceName = new Infragistics.Win.Misc.UltraLabel();
            this.txtResourceName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkPromote = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtResourceName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.Appearance = appearance1;
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.HotTrackAppearance = appearance2;
            this.btnOK.Location = new System.Drawing.Point(254, 100);
            this.btnOK.Name = "btnOK";
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            this.btnOK.PressedAppearance = appearance3;
            this.btnOK.ShowFocusRect = false;
            this.btnOK.ShowOutline = false;
            this.btnOK.Size = new System.Drawing.Size(64, 24);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance4.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance4.ImageBackground")));
            appearance4.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance4.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnCancel.Appearance = appearance4;
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            appearance5.BorderColor = System.Drawing.Color.Transparent;
            appearance5.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnCancel.HotTrackAppearance = appearance5;
            this.btnCancel.Location = new System.Drawing.Point(318, 100);
            this.btnCancel.Name = "btnCancel";
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            this.btnCancel.PressedAppearance = appearance6;
            this.btnCancel.ShowFocusRect = false;
            this.btnCancel.ShowOutline = false;
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblResourceName
            // 
            this.lblResourceName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblResourceName.Location = new System.Drawing.Point(16, 8);
            this.lblResourceName.Name = "lblResourceName";
            this.lblResourceName.Size = new System.Drawing.Size(376, 16);
            this.lblResourceName.TabIndex = 14;
            this.lblResourceName.Text = "Enter a name for the new resource";
            // 
            // txtResourceName
            // 
            this.txtResourceName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.txtResourceName.Location = new System.Drawing.Point(16, 24);
            this.txtResourceName.Name = "txtResourceName";
            this.txtResourceName.Size = new System.Drawing.Size(376, 21);
            this.txtResourceName.TabIndex = 15;
            // 
            // chkPromote
            // 
            this.chkPromote.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.chkPromote.Checked = true;
            this.chkPromote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPromote.Location = new System.Drawing.Point(16, 64);
            this.chkPromote.Name = "chkPromote";
            this.chkPromote.Size = new System.Drawing.Size(376, 24);
            this.chkPromote.TabIndex = 16;
            this.chkPromote.Text = "Clear the appearance properties of the State and apply the resource.";
            // 
            // CreateResourceFromStateDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(402, 134);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.chkPromote,
                                                                          this.txtResourceName,
                                                                          this.lblResourceName,
                                                                          this.btnOK,
                                                                          this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CreateResourceFromStateDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create a Resource from a State";
            ((System.ComponentModel.ISupportInitialize)(this.txtResourceName)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Methods

        private void InitializeUI()
        {
            // Turns off application styling for this form, so its own button appearances and
            // images are kept.
            AppStylingControlBase.DisableAllAppStyling(this);

            // With OK as the AcceptButton, Enter clicks btnOK, so btnOK_Click runs and the dialog
            // returns OK.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
        }

        /// <summary>
        /// Each caption is whatever SR.GetString returns for its key, and it replaces the matching
        /// designer text.
        /// </summary>
        private void LocalizeStrings()
        {
            this.btnOK.Text = SR.GetString("CreateResourceFromStateDialog_Button_OK");
            this.btnCancel.Text = SR.GetString("CreateResourceFromStateDialog_Button_Cancel");
            this.lblResourceName.Text = SR.GetString("CreateResourceFromStateDialog_ResourceName_Label");
            this.chkPromote.Text = SR.GetString("CreateResourceFromStateDialog_CheckBox_Promote_Label");
            this.Text = SR.GetString("CreateResourceFromStateDialog_Dialog_Title");
        }

        /// <summary>
        /// Seeds the name box and the check box before the dialog opens. After an OK result, read
        /// ResourceName and Promote back; both read the controls directly, so they hold whatever
        /// the user left there.
        /// </summary>
        internal DialogResult ShowDialog(IWin32Window owner, string resourceName, bool promote)
        {
            this.ResourceName = resourceName;
            this.Promote = promote;

            // Returns OK only through btnOK_Click. Cancel, Escape or closing the window gives
            // Cancel, and then the values read back should be ignored.
            return base.ShowDialog(owner);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The check box starts checked in the designer, but ShowDialog always overwrites it with
        /// the caller's value.
        /// </summary>
        internal bool Promote
        {
            // Reads the live check box, so after the dialog closes it holds the user's last
            // choice.
            get { return this.chkPromote.Checked; }
            set { this.chkPromote.Checked = value;  }
        }

        internal string ResourceName
        {
            // The text is returned exactly as typed, with no trimming or checking, so an empty
            // name can still come back with OK.
            get { return this.txtResourceName.Text; }
            set { this.txtResourceName.Text = value; }
        }

        #endregion

        #region Base class overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after the base load, so the localized strings replace the designer's text just
            // before the dialog is first shown.
            this.LocalizeStrings();
        }

        #endregion

        #region EventHandlers

        #region btnOK_Click

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult is what makes ShowDialog return OK. Cancel is also the form's
            // CancelButton, so Escape returns Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region btnCancel_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel from the designer, so this assignment
            // sets the same result the click would set anyway.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #endregion
    }
}
