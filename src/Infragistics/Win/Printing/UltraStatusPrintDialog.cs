/*
 * Modeless progress form shown by the status print controller on its own thread, showing which
 * page of which document is printing, with a Cancel button. The controller calls Initialize
 * through BeginInvoke at each page. The style overrides forward app-styling settings to the group
 * box, the button and the inbox styler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Printing
{
    #region UltraStatusPrintDialog

    internal class UltraStatusPrintDialog : AppStyledDialogBase
    {
        internal delegate void InitializePrintDialogDelegate(int pageNumber, string documentName);

        #region Private Variables
        private System.Windows.Forms.Label lblMessage;
        private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
        private System.ComponentModel.IContainer components;
        #endregion Private Variables

        #region Constructor

        public UltraStatusPrintDialog()
        {
            this.InitializeComponent();

            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Caption and button text come from resources; the accessible names copy them, so they
            // must be set after the text.
            this.Text = ResourceStrings.GetString("UltraStatusPrintDialog_Title");

            this.btnCancel.Text = ResourceStrings.GetString("UltraStatusPrintDialog_Cancel");

            this.lblMessage.Text = string.Empty;

            this.AccessibleName = this.Text;
            this.btnCancel.AccessibleName = this.btnCancel.Text;
        }

        #endregion  // Constructor

        #region Dispose

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// components owns the inbox styler created in InitializeComponent.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion	// Dispose

		#region Designer Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Location = new System.Drawing.Point(0, 0);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(3);
            this.lblMessage.Size = new System.Drawing.Size(41, 19);
            this.inboxControlStyler1.SetStyleSettings(this.lblMessage, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "label1";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(125, 51);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox1.Controls.Add(this.btnCancel);
            this.ultraGroupBox1.Controls.Add(this.lblMessage);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(351, 87);
            this.ultraGroupBox1.TabIndex = 2;
            // 
            // UltraStatusPrintDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(351, 87);
            this.ControlBox = false;
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UltraStatusPrintDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
            this.Text = "UltraStatusPrintDialog";
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion Designer Generated Code

        #region Methods

        /// <summary>
        /// Can arrive after a close has been queued, so it returns quietly on a disposed or
        /// disposing form.
        /// </summary>
        internal void Initialize(int pageNumber, string documentName)
        {
            if (this.IsDisposed || this.Disposing)
                return;

            // Limits the auto-sized label to the client width; a height of 0 leaves its height
            // unlimited, so long document names wrap onto more lines.
            this.lblMessage.MaximumSize = new Size(this.ClientSize.Width, 0);
            this.lblMessage.Text = string.Format( ResourceStrings.GetString("UltraStatusPrintDialog_Label"), pageNumber, documentName );

            // Always keep the dialog the minimum height
            int minHeight = this.btnCancel.Bounds.Height + this.lblMessage.Bounds.Height + 20;

            if (minHeight > this.ClientSize.Height)
                this.ClientSize = new Size(this.ClientSize.Width, minHeight);
        }

        #endregion  // Methods

        #region Events

        /// <summary>
        /// Closing raises Closed, which the print controller reads through DialogResult to decide
        /// whether the user cancelled.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion  // Events

        #region Points of Customization

        protected override void OnStyleLibraryNameChanged(string styleLibraryName)
        {
            // The chained assignment gives the group box, the button and the styler's default the
            // same library name.
            this.ultraGroupBox1.StyleLibraryName =
                this.btnCancel.StyleLibraryName =
                this.inboxControlStyler1.DefaultStyleLibraryName = styleLibraryName;            
        }

        protected override void OnStyleSetNameChanged(string styleSetName)
        {
            this.ultraGroupBox1.StyleSetName =
                this.btnCancel.StyleSetName =
                this.inboxControlStyler1.DefaultStyleSetName = styleSetName;   
        }

        protected override void OnUseAppStylingChanged(bool useAppStyling)
        {
            this.ultraGroupBox1.UseAppStyling =
                this.btnCancel.UseAppStyling = useAppStyling;
            // Maps the flag onto the styler's setting: true gives Always and false gives Never.
            this.inboxControlStyler1.ApplyAppStyling = useAppStyling ? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Always : Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.Never;
        }
        #endregion  // Points of Customization
    }
	#endregion UltraStatusPrintDialog
}
