/*
 * Builds a fixed-size confirmation box in code, with a label naming both resources and OK and
 * Cancel buttons. Each button's DialogResult closes the form when it is shown modally. Enter and
 * Escape reach the buttons through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A dialog that asks whether the settings of one resource replace those of another; OK confirms.
	/// </summary>
	internal class ResourceCopyFromConfirmationDialog : System.Windows.Forms.Form
	{
		private UltraLabel lblMessage;
		private UltraButton btnOK;
		private UltraButton btnCancel;

		internal ResourceCopyFromConfirmationDialog( AppStylistSupport appStylistSupport, ResourceSettings originalResource, ResourceSettings newResource )
		{
			this.lblMessage = new UltraLabel();
			this.btnOK = new UltraButton();
			this.btnCancel = new UltraButton();
			// Layout is suspended while the controls are placed and added. It resumes at the end
			// without forcing an immediate layout pass.
			this.SuspendLayout();

			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Size = new Size(336, 48);
			// originalResource is the one whose settings get replaced. Both resources must be
			// non-null, since each Name is read here.
			this.lblMessage.Text = string.Format( "The settings of the resource '{0}' are replaced by those of '{1}'. Continue?", originalResource.Name, newResource.Name );

			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(196, 72);
			this.btnOK.Size = new Size(72, 24);
			this.btnOK.Text = "OK";

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(276, 72);
			this.btnCancel.Size = new Size(72, 24);
			this.btnCancel.Text = "Cancel";

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(360, 108);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Copy Resource";
			this.ResumeLayout(false);
		}
	}
}
