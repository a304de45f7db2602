/*
 * Builds a fixed set of sample controls: a group box holding a label, a text editor, a combo, a
 * check editor and a button. Every control is bound to the generator's themed preview library
 * name, so their look follows whatever library is registered under that name. The combo starts on
 * the first of its two items, and the check editor starts checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Sample controls that take their look from the style library the generator builds, which it loads into
	/// the <see cref="StyleManager"/> under <see cref="IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME"/>.
	/// </summary>
	[ToolboxItem(false)]
	internal class IslGeneratorPreview : System.Windows.Forms.UserControl
	{
		#region Private Members

		private UltraGroupBox grpSample;
		private UltraLabel lblName;
		private UltraTextEditor txtName;
		private UltraComboEditor cboChoice;
		private UltraCheckEditor chkOption;
		private UltraButton btnSample;

		#endregion // Private Members

		#region Constructor

		internal IslGeneratorPreview()
		{
			this.InitializeComponent();
		}

		#endregion // Constructor

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.grpSample = new UltraGroupBox();
			this.lblName = new UltraLabel();
			this.txtName = new UltraTextEditor();
			this.cboChoice = new UltraComboEditor();
			this.chkOption = new UltraCheckEditor();
			this.btnSample = new UltraButton();
			this.grpSample.SuspendLayout();
			this.SuspendLayout();

			this.grpSample.Dock = DockStyle.Fill;
			this.grpSample.Text = "Group Box";
			this.lblName.Location = new Point(16, 32);
			this.lblName.Size = new Size(80, 20);
			this.lblName.Text = "Label";
			this.txtName.Location = new Point(104, 30);
			this.txtName.Size = new Size(160, 21);
			this.txtName.Text = "Text Editor";
			this.cboChoice.Location = new Point(104, 62);
			this.cboChoice.Size = new Size(160, 21);
			this.cboChoice.Items.Add("Combo Editor");
			this.cboChoice.Items.Add("Second Item");
			this.cboChoice.SelectedIndex = 0;
			this.chkOption.Location = new Point(104, 94);
			this.chkOption.Size = new Size(160, 20);
			this.chkOption.Text = "Check Editor";
			this.chkOption.Checked = true;
			this.btnSample.Location = new Point(104, 126);
			this.btnSample.Size = new Size(96, 24);
			this.btnSample.Text = "Button";

			this.grpSample.Controls.Add(this.lblName);
			this.grpSample.Controls.Add(this.txtName);
			this.grpSample.Controls.Add(this.cboChoice);
			this.grpSample.Controls.Add(this.chkOption);
			this.grpSample.Controls.Add(this.btnSample);
			this.Controls.Add(this.grpSample);
			this.Name = "IslGeneratorPreview";
			this.Size = new Size(384, 394);

			this.grpSample.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;
			this.lblName.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;
			this.txtName.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;
			this.cboChoice.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;
			this.chkOption.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;
			this.btnSample.StyleLibraryName = IslGenerator.THEMED_PREVIEW_STYLELIBRARY_NAME;

			this.grpSample.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion // InitializeComponent
	}
}
