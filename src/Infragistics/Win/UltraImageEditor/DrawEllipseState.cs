namespace Infragistics.Win.UltraImageEditor
{
	using System;
	using System.Drawing;

	/// <summary>
	/// State for drawing the ellipse in the rectangle between the pixel pressed and the pixel the mouse is over: its outline,
	/// its inside filled with the drawing colour, or both (the outline in the drawing colour, the inside in the second one)
	/// </summary>
	internal class DrawEllipseState : DrawShapeBase
	{
		private readonly ImageEditMode editMode;

		public DrawEllipseState(UltraImageEditor owner, ImageEditMode editMode)
			: base(owner)
		{
			this.editMode = editMode;
		}

		protected override void DrawShape(Point virtualPosition)
		{
			Rectangle rect = new Rectangle(Math.Min(virtualPosition.X, this.mouseDownPosition.X),
				Math.Min(virtualPosition.Y, this.mouseDownPosition.Y),
				Math.Abs(virtualPosition.X - this.mouseDownPosition.X) + 1,
				Math.Abs(virtualPosition.Y - this.mouseDownPosition.Y) + 1);

			Color outline, inside;

			switch (this.editMode)
			{
				case ImageEditMode.DrawEllipseOutline:
					outline = this.drawingColor;
					inside = Color.Empty;
					break;
				case ImageEditMode.DrawFilledEllipse:
					outline = this.drawingColor;
					inside = this.drawingColor;
					break;
				default:
					outline = this.drawingColor;
					inside = this.drawingColor2;
					break;
			}

			// A pixel is in the ellipse when its centre is; an inside pixel with a neighbour (left, right, up or down) out of
			// the ellipse is on the outline.
			for (int x = rect.Left; x < rect.Right; x++)
			{
				for (int y = rect.Top; y < rect.Bottom; y++)
				{
					if (!IsInEllipse(rect, x, y))
						continue;

					bool isEdge = !IsInEllipse(rect, x - 1, y) || !IsInEllipse(rect, x + 1, y) ||
						!IsInEllipse(rect, x, y - 1) || !IsInEllipse(rect, x, y + 1);

					if (isEdge)
						this.owner.DrawFilledRectangleOnEditImage(outline, new Rectangle(x, y, 1, 1));
					else if (!inside.IsEmpty)
						this.owner.DrawFilledRectangleOnEditImage(inside, new Rectangle(x, y, 1, 1));
				}
			}
		}

		private static bool IsInEllipse(Rectangle rect, int x, int y)
		{
			if (!rect.Contains(x, y))
				return false;

			double rx = rect.Width / 2.0, ry = rect.Height / 2.0;
			double dx = (x + 0.5 - rect.Left - rx) / rx, dy = (y + 0.5 - rect.Top - ry) / ry;

			return dx * dx + dy * dy <= 1.0;
		}

		public override ImageEditMode EditMode
		{
			get { return this.editMode; }
		}
	}
}
