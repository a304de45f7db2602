using System;
using System.Drawing;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>The font the image editor draws text in, after it changed.</summary>
	public class DrawingFontChangedEventArgs : EventArgs
	{
		private Font font;

		/// <summary>Creates the arguments.</summary>
		public DrawingFontChangedEventArgs(Font font)
		{
			this.font = font;
		}

		/// <summary>The new font.</summary>
		public Font Font { get { return this.font; } }
	}

	/// <summary>Handles a change of the image editor's drawing font.</summary>
	public delegate void DrawingFontChangedEventHandler(object sender, DrawingFontChangedEventArgs e);
}
