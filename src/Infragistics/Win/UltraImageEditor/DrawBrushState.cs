using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// A brush painted along the mouse's path (the gaps of a fast move filled in), in the colour
	/// <see cref="GetColorType"/> gives the button (the fore colour for the left button, the back colour for the right one);
	/// committed on release.
	/// </summary>
	internal class DrawBrushState : EditStateBase
	{
		protected int brushSize = 1;
		protected BrushType brushType = BrushType.Square;

		private bool isPainting;
		private Point lastPosition;
		private int colorArgb;

		/// <summary>The side (or diameter) of the brush in pixels.</summary>
		internal int BrushSize
		{
			get { return this.brushSize; }
			set { this.brushSize = Math.Max(1, value); }
		}

		/// <summary>The shape of the brush.</summary>
		internal BrushType BrushType
		{
			get { return this.brushType; }
			set { this.brushType = value; }
		}

		public DrawBrushState(UltraImageEditor owner)
			: base(owner)
		{
		}

		/// <summary>The colour the button paints with.</summary>
		protected virtual ImageEditColorType GetColorType(MouseButtons button)
		{
			return button == MouseButtons.Right ? ImageEditColorType.BackColor : ImageEditColorType.ForeColor;
		}

		/// <summary>The brush paints the image.</summary>
		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.DrawBrush; }
		}

		public override void MouseDown(Point virtualPosition)
		{
			MouseButtons button = this.owner.PressedMouseButton;

			if (button != MouseButtons.Left && button != MouseButtons.Right)
				return;

			base.MouseDown(virtualPosition);

			switch (this.GetColorType(button))
			{
				case ImageEditColorType.ForeColor:
					this.colorArgb = this.owner.DrawingForeColor.ToArgb();
					break;
				case ImageEditColorType.BackColor:
					this.colorArgb = this.owner.DrawingBackColor.ToArgb();
					break;
				default:
					this.colorArgb = Color.Transparent.ToArgb();
					break;
			}

			this.isCancelled = false;
			this.isPainting = true;
			this.lastPosition = virtualPosition;
			this.Paint(virtualPosition);
		}

		public override void MouseMove(Point virtualPosition)
		{
			if (!this.isPainting || this.isCancelled)
				return;

			// The brush is laid at each pixel of the line from the last position, so a fast move leaves no gaps.
			int steps = Math.Max(Math.Abs(virtualPosition.X - this.lastPosition.X), Math.Abs(virtualPosition.Y - this.lastPosition.Y));

			for (int i = 1; i <= steps; i++)
				this.Paint(new Point(this.lastPosition.X + (virtualPosition.X - this.lastPosition.X) * i / steps,
					this.lastPosition.Y + (virtualPosition.Y - this.lastPosition.Y) * i / steps));

			this.lastPosition = virtualPosition;
		}

		public override void MouseUp(Point virtualPosition)
		{
			if (!this.isPainting)
				return;

			this.isPainting = false;

			if (!this.isCancelled)
				this.owner.CommitChanges();
		}

		private void Paint(Point center)
		{
			int[,] image = this.owner.EditImage;
			int half = this.brushSize / 2;
			Rectangle rect = new Rectangle(center.X - half, center.Y - half, this.brushSize, this.brushSize);

			for (int x = Math.Max(0, rect.Left); x < Math.Min(image.GetLength(0), rect.Right); x++)
			{
				for (int y = Math.Max(0, rect.Top); y < Math.Min(image.GetLength(1), rect.Bottom); y++)
				{
					if (this.brushType == BrushType.Circle)
					{
						int dx = x - center.X, dy = y - center.Y;

						if (dx * dx + dy * dy > half * half)
							continue;
					}

					image[x, y] = this.colorArgb;
				}
			}

			this.RepaintVirtualRectangle(rect, false);
			this.owner.FireDuringImageEdit();
		}
	}
}
