using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Lists the images of a toolbars manager's image list for the customize dialog: picking one makes it the
	/// <see cref="SelectedImage"/> (its index in the list) and raises <see cref="OnImageSelected"/>.
	/// </summary>
	internal class ImageSelectionControl : UserControl
	{
		internal delegate void OnImageSelectedEventHandler(object sender, EventArgs e);

		internal event OnImageSelectedEventHandler OnImageSelected;

		private ListView listView;
		private PictureBox preview;
		private bool showPreview;
		private bool isInitializing;
		private object selectedImage;

		internal ImageSelectionControl()
		{
			this.preview = new PictureBox();
			this.preview.Dock = DockStyle.Right;
			this.preview.SizeMode = PictureBoxSizeMode.CenterImage;
			this.preview.Visible = false;

			this.listView = new ListView();
			this.listView.Dock = DockStyle.Fill;
			this.listView.MultiSelect = false;
			this.listView.HideSelection = false;
			this.listView.View = View.LargeIcon;
			this.listView.SelectedIndexChanged += new EventHandler(this.OnListSelectedIndexChanged);

			this.Controls.Add(this.listView);
			this.Controls.Add(this.preview);
		}

		/// <summary>
		/// Whether the selected image is shown beside the list.
		/// </summary>
		internal bool ShowPreview
		{
			get { return this.showPreview; }
			set
			{
				this.showPreview = value;
				this.preview.Visible = value;
			}
		}

		/// <summary>
		/// The index of the picked image in the image list, or the image itself when it is not in the list.
		/// </summary>
		internal object SelectedImage
		{
			get { return this.selectedImage; }
		}

		/// <summary>
		/// Lists the images of <paramref name="imageList"/> and selects <paramref name="image"/> (an index into the
		/// list or an image) without raising <see cref="OnImageSelected"/>.
		/// </summary>
		internal void Initialize(UltraToolbarsManager toolbarsManager, ImageList imageList, bool smallImages, object image)
		{
			this.isInitializing = true;

			try
			{
				this.selectedImage = image;

				this.listView.BeginUpdate();
				this.listView.Items.Clear();

				if (smallImages)
				{
					this.listView.View = View.SmallIcon;
					this.listView.SmallImageList = imageList;
				}
				else
				{
					this.listView.View = View.LargeIcon;
					this.listView.LargeImageList = imageList;
				}

				int count = imageList != null ? imageList.Images.Count : 0;
				for (int i = 0; i < count; i++)
				{
					ListViewItem item = new ListViewItem(string.Empty, i);
					item.Tag = i;
					this.listView.Items.Add(item);

					if (image is int && (int)image == i)
						item.Selected = true;
				}

				this.listView.EndUpdate();

				this.UpdatePreview(imageList);
			}
			finally
			{
				this.isInitializing = false;
			}
		}

		private void OnListSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.isInitializing || this.listView.SelectedItems.Count == 0)
				return;

			this.selectedImage = this.listView.SelectedItems[0].Tag;
			this.UpdatePreview(this.listView.View == View.SmallIcon ? this.listView.SmallImageList : this.listView.LargeImageList);

			if (this.OnImageSelected != null)
				this.OnImageSelected(this, EventArgs.Empty);
		}

		private void UpdatePreview(ImageList imageList)
		{
			Image image = this.selectedImage as Image;

			if (image == null && this.selectedImage is int && imageList != null)
			{
				int index = (int)this.selectedImage;
				if (index >= 0 && index < imageList.Images.Count)
					image = imageList.Images[index];
			}

			this.preview.Image = image;
		}
	}
}
