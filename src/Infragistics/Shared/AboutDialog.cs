/*
 * Shows a licensed component's full type name, its assembly version and, when available, its
 * licence product and status in a fixed-size form. An OK button sets the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// The dialog <see cref="AboutDialogEditor"/> shows: the component's type, version and licence.
	/// </summary>
	internal sealed class AboutDialog : Form
	{
		internal AboutDialog(IUltraLicensedComponent component)
		{
			Type type = component.GetType();
			UltraLicense license = component.License;

			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Padding = new Padding(8);
			// The licence line stays empty when there is no licence or no product info.
			label.Text = type.FullName + Environment.NewLine
				+ type.Assembly.GetName().Version + Environment.NewLine
				+ (license != null && license.ProductInfo != null ? license.ProductInfo.ProductName + " (" + license.ProductInfo.Status + ")" : string.Empty);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;

			this.Text = type.Name;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ClientSize = new Size(360, 140);
			this.AcceptButton = ok;
			// The label is added before the button because docking lays out the last-added control
			// first, so the button takes the bottom strip and the label fills the rest.
			this.Controls.Add(label);
			this.Controls.Add(ok);
		}
	}
}
