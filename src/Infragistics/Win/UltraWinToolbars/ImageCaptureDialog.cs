using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The image editor's capture of a part of the screen: a small window whose frame the user moves over what to
	/// capture; OK takes the screen under its frame, at the size of the image being edited, as the <see cref="Image"/>.
	/// </summary>
	internal class ImageCaptureDialog : Form
	{
		/// <summary>
		/// The room under the capture frame for the buttons.
		/// </summary>
		private const int ButtonAreaHeight = 33;

		private Size imageSize;
		private Panel captureFrame;
		private Button btnOK;
		private Button btnCancel;
		private Image image;

		internal ImageCaptureDialog( Size imageSize )
		{
			this.imageSize = imageSize;

			this.Text = DesignerUtilities.GetText( "ImageCaptureDialog_Caption", "Capture Image" );
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.StartPosition = FormStartPosition.CenterParent;
			this.TransparencyKey = Color.Magenta;

			this.captureFrame = new Panel();
			this.captureFrame.BackColor = Color.Magenta;
			this.captureFrame.BorderStyle = BorderStyle.FixedSingle;
			this.captureFrame.Bounds = new Rectangle( 4, 4, imageSize.Width + 2, imageSize.Height + 2 );

			int width = Math.Max( imageSize.Width + 10, 170 );

			this.btnOK = new Button();
			this.btnOK.Text = DesignerUtilities.GetText( "OKButtonText", "OK" );
			this.btnOK.Bounds = new Rectangle( width - 164, this.captureFrame.Bottom + 4, 75, 25 );
			this.btnOK.Click += new EventHandler( this.OnOKClick );

			this.btnCancel = new Button();
			this.btnCancel.Text = DesignerUtilities.GetText( "CancelButtonText", "Cancel" );
			this.btnCancel.Bounds = new Rectangle( width - 83, this.captureFrame.Bottom + 4, 75, 25 );
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size( width, this.captureFrame.Bottom + ButtonAreaHeight );
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.AddRange( new Control[] { this.captureFrame, this.btnOK, this.btnCancel } );
		}

		/// <summary>
		/// The image captured, or null when the dialog was cancelled.
		/// </summary>
		internal Image Image
		{
			get { return this.image; }
		}

		private void OnOKClick( object sender, EventArgs e )
		{
			Rectangle screenRect = this.captureFrame.RectangleToScreen( this.captureFrame.ClientRectangle );
			Bitmap bitmap = new Bitmap( this.imageSize.Width, this.imageSize.Height );

			// The dialog is hidden while the screen is copied, so only what is under it is taken.
			this.Hide();

			using ( Graphics graphics = Graphics.FromImage( bitmap ) )
				graphics.CopyFromScreen( screenRect.Location, Point.Empty, this.imageSize );

			this.image = bitmap;
			this.DialogResult = DialogResult.OK;
		}
	}
}
