using System;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>The pixel of the image under the mouse, after the mouse moved to another pixel or off the image.</summary>
	public class MouseVirtualPositionChangedEventArgs : EventArgs
	{
		private int x;
		private int y;
		private bool isInBitmap;

		/// <summary>Creates the arguments.</summary>
		public MouseVirtualPositionChangedEventArgs(int x, int y, bool isInBitmap)
		{
			this.x = x;
			this.y = y;
			this.isInBitmap = isInBitmap;
		}

		/// <summary>The pixel's column.</summary>
		public int X { get { return this.x; } }

		/// <summary>The pixel's row.</summary>
		public int Y { get { return this.y; } }

		/// <summary>Whether the mouse is over the image; X and Y name a pixel only then.</summary>
		public bool IsInBitmap { get { return this.isInBitmap; } }
	}

	/// <summary>Handles the move of the mouse to another pixel of the image editor.</summary>
	public delegate void MouseVirtualPositionChangedEventHandler(object sender, MouseVirtualPositionChangedEventArgs e);
}
