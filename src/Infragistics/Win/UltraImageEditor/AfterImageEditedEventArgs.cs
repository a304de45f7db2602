using System;
using System.Drawing;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>The image as it stands after an edit of the image editor.</summary>
	public class AfterImageEditedEventArgs : EventArgs
	{
		private Bitmap image;

		/// <summary>Creates the arguments.</summary>
		public AfterImageEditedEventArgs(Bitmap image)
		{
			this.image = image;
		}

		/// <summary>The edited image (a copy the handler may keep).</summary>
		public Bitmap Image { get { return this.image; } }
	}

	/// <summary>Handles the end of an edit of the image editor.</summary>
	public delegate void AfterImageEditedEventHandler(object sender, AfterImageEditedEventArgs e);
}
