using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// The design time dialog of the image editors (ImageEditorEx): picks an image of the component's
	/// image list (its index, or its key when it has one) or an image file. <see cref="SelectedImage"/>
	/// is the chosen value (an int, a string key or an Image), null when nothing was chosen.
	/// </summary>
	public class AppearanceImageEditorForm : Form
	{
		private readonly ListView list = new ListView();
		private object selectedImage;
		private Image fileImage;

		/// <summary>Creates the dialog for the property's current value and the component's image list.</summary>
		public AppearanceImageEditorForm(ITypeDescriptorContext context, IServiceProvider provider, object value, ImageList imageList, string propertyName)
		{
			this.Text = string.IsNullOrEmpty(propertyName) ? "Image" : propertyName;
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(360, 300);

			list.View = View.LargeIcon;
			list.MultiSelect = false;
			list.HideSelection = false;
			list.SetBounds(8, 8, 344, 240);
			list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			list.DoubleClick += delegate { if (list.SelectedItems.Count > 0) { this.DialogResult = DialogResult.OK; } };
			if (imageList != null)
			{
				list.LargeImageList = imageList;
				for (int i = 0; i < imageList.Images.Count; i++)
				{
					string key = imageList.Images.Keys.Count > i ? imageList.Images.Keys[i] : null;
					ListViewItem item = new ListViewItem(string.IsNullOrEmpty(key) ? i.ToString() : key, i);
					item.Tag = string.IsNullOrEmpty(key) ? i : key;
					list.Items.Add(item);
					if ((value is int && (int)value == i) || (value is string && (string)value == key))
						item.Selected = true;
				}
			}
			this.Controls.Add(list);

			Button browse = new Button();
			browse.Text = "Browse...";
			browse.SetBounds(8, 262, 80, 26);
			browse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			browse.Click += new EventHandler(this.OnBrowse);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(190, 262, 75, 26);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(277, 262, 75, 26);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.Controls.Add(browse);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		/// <summary>The chosen value: the image list index or key, or the image file's image; null for none.</summary>
		public object SelectedImage
		{
			get { return this.selectedImage; }
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.emf;*.wmf|All files|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					// Read into memory so the file is not held open by the image.
					using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(dialog.FileName)))
					using (Image image = Image.FromStream(stream))
						this.fileImage = new Bitmap(image);
					list.SelectedItems.Clear();
					this.DialogResult = DialogResult.OK;
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>Takes the chosen value when the dialog closes with OK.</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (this.DialogResult != DialogResult.OK)
				this.selectedImage = null;
			else if (this.fileImage != null)
				this.selectedImage = this.fileImage;
			else if (list.SelectedItems.Count > 0)
				this.selectedImage = list.SelectedItems[0].Tag;
		}
	}
}
