using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The print preview dialog's caption, icon, position, size and zoom; -1 leaves a value to the
	/// dialog.
	/// </summary>
	public class PrintPreviewSettings
	{
		private string dialogCaption;
		private Icon dialogIcon;
		private int dialogLeft = -1;
		private int dialogTop = -1;
		private int dialogWidth = -1;
		private int dialogHeight = -1;
		private double zoom = -1;

		/// <summary>
		/// The dialog's caption, or null for its own.
		/// </summary>
		[DefaultValue( null )]
		public string DialogCaption
		{
			get { return this.dialogCaption; }
			set { this.dialogCaption = value; }
		}

		/// <summary>
		/// The dialog's icon, or null for its own.
		/// </summary>
		[DefaultValue( null )]
		public Icon DialogIcon
		{
			get { return this.dialogIcon; }
			set { this.dialogIcon = value; }
		}

		/// <summary>
		/// The dialog's left edge on the screen.
		/// </summary>
		[DefaultValue( -1 )]
		public int DialogLeft
		{
			get { return this.dialogLeft; }
			set { this.dialogLeft = value; }
		}

		/// <summary>
		/// The dialog's top edge on the screen.
		/// </summary>
		[DefaultValue( -1 )]
		public int DialogTop
		{
			get { return this.dialogTop; }
			set { this.dialogTop = value; }
		}

		/// <summary>
		/// The dialog's width.
		/// </summary>
		[DefaultValue( -1 )]
		public int DialogWidth
		{
			get { return this.dialogWidth; }
			set { this.dialogWidth = value; }
		}

		/// <summary>
		/// The dialog's height.
		/// </summary>
		[DefaultValue( -1 )]
		public int DialogHeight
		{
			get { return this.dialogHeight; }
			set { this.dialogHeight = value; }
		}

		/// <summary>
		/// The preview's zoom, 1 for 100%.
		/// </summary>
		[DefaultValue( -1.0 )]
		public double Zoom
		{
			get { return this.zoom; }
			set { this.zoom = value; }
		}
	}
}
