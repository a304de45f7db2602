/*
 * Hosts an ImageBackgroundStretchMarginsEditor that fills a resizable tool window above an
 * OK/Cancel button panel. A caller constructs it with the AppStylistSupport, then calls ShowDialog
 * with an appearance, which loads the editor before the modal loop starts, and reads Margins
 * afterwards. Margins comes straight from the editor, so after Cancel it still holds the user's
 * last edits, and callers must check the returned DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A dialog that shows an appearance's background image with its stretch margins in an
	/// <see cref="ImageBackgroundStretchMarginsEditor"/> and returns the margins the user set.
	/// </summary>
	internal class ImageBackgroundStretchMarginsEditorDialog : System.Windows.Forms.Form
	{
		#region Private Members

		private ImageBackgroundStretchMarginsEditor editor;
		private System.Windows.Forms.Panel pnlButtons;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;

		#endregion // Private Members

		#region Constructor

		internal ImageBackgroundStretchMarginsEditorDialog( AppStylistSupport appStylistSupport )
		{
			this.InitializeComponent( );
			// Set after InitializeComponent because the editor only exists once that method has
			// created it.
			this.editor.AppStylistSupport = appStylistSupport;
		}

		#endregion // Constructor

		#region InitializeComponent

		private void InitializeComponent( )
		{
			this.editor = new ImageBackgroundStretchMarginsEditor();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// editor
			// 
			this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editor.Name = "editor";
			this.editor.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(240, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(400, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// ImageBackgroundStretchMarginsEditorDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 360);
			this.Controls.Add(this.editor);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageBackgroundStretchMarginsEditorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Background Stretch Margins";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion // InitializeComponent

		#region Methods

		/// <summary>
		/// Shows the background image and stretch margins of the specified appearance and returns how the dialog closed.
		/// </summary>
		internal DialogResult ShowDialog( AppearanceBase appearance )
		{
			this.editor.SetAppearance( appearance );
			return this.ShowDialog( );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// The stretch margins set in the editor.
		/// </summary>
		internal ImageBackgroundStretchMargins Margins
		{
			get { return this.editor.Margins; }
		}

		#endregion // Properties
	}
}
