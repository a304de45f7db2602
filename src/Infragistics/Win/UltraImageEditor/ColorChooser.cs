using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// The dialog the colour selector shows to pick a custom colour: red, green and blue (and alpha)
	/// with a preview, OK and Cancel. <see cref="Color"/> is the initial colour before and the chosen
	/// colour after the dialog.
	/// </summary>
	public class ColorChooser : Form
	{
		private readonly NumericUpDown[] components = new NumericUpDown[4];
		private readonly Panel preview = new Panel();
		private bool updating;

		/// <summary>Creates the dialog.</summary>
		public ColorChooser()
		{
			this.Text = "Color";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(260, 170);

			string[] names = { "Red", "Green", "Blue", "Alpha" };
			for (int i = 0; i < components.Length; i++)
			{
				Label label = new Label();
				label.Text = names[i];
				label.SetBounds(10, 12 + i * 28, 50, 20);
				NumericUpDown box = new NumericUpDown();
				box.Minimum = 0;
				box.Maximum = 255;
				box.Value = i == 3 ? 255 : 0;
				box.SetBounds(65, 10 + i * 28, 60, 20);
				box.ValueChanged += new EventHandler(this.OnComponentChanged);
				components[i] = box;
				this.Controls.Add(label);
				this.Controls.Add(box);
			}
			preview.SetBounds(140, 10, 110, 104);
			preview.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(preview);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(90, 135, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(175, 135, 75, 25);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.UpdatePreview();
		}

		/// <summary>The colour shown (the initial colour before, the chosen colour after the dialog).</summary>
		public Color Color
		{
			get
			{
				return Color.FromArgb((int)components[3].Value, (int)components[0].Value, (int)components[1].Value, (int)components[2].Value);
			}
			set
			{
				this.updating = true;
				try
				{
					components[0].Value = value.R;
					components[1].Value = value.G;
					components[2].Value = value.B;
					components[3].Value = value.IsEmpty ? 255 : value.A;
				}
				finally
				{
					this.updating = false;
				}
				this.UpdatePreview();
			}
		}

		private void OnComponentChanged(object sender, EventArgs e)
		{
			if (!this.updating)
				this.UpdatePreview();
		}

		private void UpdatePreview()
		{
			preview.BackColor = Color.FromArgb((int)components[0].Value, (int)components[1].Value, (int)components[2].Value);
		}
	}
}
