namespace Infragistics.Win.UltraImageEditor
{
	using System;
	using System.Drawing;

	/// <summary>
	/// State for drawing a rectangle filled with one colour
	/// </summary>
	internal class DrawFilledRectangleState : DrawShapeBase
	{
		public DrawFilledRectangleState(UltraImageEditor owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Fills the rectangle between the pixel pressed and the pixel the mouse is over, both included
		/// </summary>
		protected override void DrawShape(Point virtualPosition)
		{
			Rectangle rect = new Rectangle(Math.Min(virtualPosition.X, this.mouseDownPosition.X),
				Math.Min(virtualPosition.Y, this.mouseDownPosition.Y),
				Math.Abs(virtualPosition.X - this.mouseDownPosition.X) + 1,
				Math.Abs(virtualPosition.Y - this.mouseDownPosition.Y) + 1);

			this.owner.DrawFilledRectangleOnEditImage(this.drawingColor, rect);
		}

		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.DrawFilledRectangle; }
		}
	}
}
