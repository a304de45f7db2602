using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Asks what to do with an exported image whose file already exists, and shows the image.
	/// </summary>
	internal class ImageExportConflictDialog : ConflictDialogBase
	{
		internal ImageExportConflictDialog( AppStylistSupport appStylistSupport, string fileName, Image image, string newFileName )
			: base( string.Format( "The file '{0}' already exists. Save the image as '{1}', overwrite the file, skip the image, or stop the export?", fileName, newFileName ) )
		{
			PictureBox picture = new PictureBox();
			picture.Image = image;
			picture.Location = new Point(12, 148);
			picture.Size = new Size(396, 96);
			picture.SizeMode = PictureBoxSizeMode.Zoom;
			this.Controls.Add(picture);
			this.ClientSize = new Size(420, 256);
			this.Text = "Image Export Conflict";
		}
	}
}
