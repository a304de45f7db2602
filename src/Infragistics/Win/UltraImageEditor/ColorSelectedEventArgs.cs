using System;
using System.Drawing;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>The colours of the image editor a colour is picked for.</summary>
	public enum ImageEditColorType
	{
		ForeColor,
		BackColor,
		Color3
	}

	/// <summary>The colour picked and which colour of the image editor it is for.</summary>
	public class ColorSelectedEventArgs : EventArgs
	{
		private Color color;
		private ImageEditColorType type;

		/// <summary>Creates the arguments.</summary>
		public ColorSelectedEventArgs(Color color, ImageEditColorType type)
		{
			this.color = color;
			this.type = type;
		}

		/// <summary>The colour picked.</summary>
		public Color Color { get { return this.color; } }

		/// <summary>Which colour it is for.</summary>
		public ImageEditColorType Type { get { return this.type; } }
	}

	/// <summary>Handles the pick of a colour.</summary>
	public delegate void ColorSelectedEventHandler(object sender, ColorSelectedEventArgs e);
}
