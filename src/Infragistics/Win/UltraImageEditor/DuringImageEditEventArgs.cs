using System;
using System.Drawing;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>The image as a stroke in progress draws it.</summary>
	public class DuringImageEditEventArgs : EventArgs
	{
		private Bitmap image;

		/// <summary>Creates the arguments.</summary>
		public DuringImageEditEventArgs(Bitmap image)
		{
			this.image = image;
		}

		/// <summary>The image with the stroke drawn so far (a copy the handler may keep).</summary>
		public Bitmap Image { get { return this.image; } }
	}

	/// <summary>Handles a step of a stroke of the image editor.</summary>
	public delegate void DuringImageEditEventHandler(object sender, DuringImageEditEventArgs e);
}
