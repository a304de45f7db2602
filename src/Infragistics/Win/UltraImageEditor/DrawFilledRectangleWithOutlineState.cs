namespace Infragistics.Win.UltraImageEditor
{
	using System;
	using System.Drawing;

	/// <summary>
	/// State for drawing a rectangle with an outline and fill color
	/// </summary>
	internal class DrawFilledRectangleWithOutlineState : DrawShapeBase
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="owner">The owner</param>
		public DrawFilledRectangleWithOutlineState(UltraImageEditor owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Draws the rectangle
		/// </summary>
		/// <param name="virtualPosition">The position of the mouse</param>
		protected override void DrawShape(Point virtualPosition)
		{
			// The two corners may be dragged in any direction, so the left/top edge comes from the
			// smaller coordinate and the size is inclusive of both corner pixels; dragging from
			// (5,5) to (2,8) gives X=2, Y=5, 4 by 4.
			Rectangle outlineRectangle = new Rectangle(Math.Min(virtualPosition.X, this.mouseDownPosition.X),
											   Math.Min(virtualPosition.Y, this.mouseDownPosition.Y),
												Math.Abs(virtualPosition.X - this.mouseDownPosition.X) + 1,
												Math.Abs(virtualPosition.Y - this.mouseDownPosition.Y) + 1);

			// The outline is drawn first with the primary color, then the fill with the secondary
			// color.
			this.owner.DrawRectangleOutlineOnEditImage(this.drawingColor, outlineRectangle);

			Rectangle fillRect = new Rectangle(outlineRectangle.Location, outlineRectangle.Size);
			// Shrinking by one on every side keeps the fill inside the outline; a 4 by 4 outline
			// leaves a 2 by 2 fill.
			fillRect.Inflate(-1, -1);
			this.owner.DrawFilledRectangleOnEditImage(this.drawingColor2, fillRect);
		}

		/// <summary>
		/// Gets the current edit mode
		/// </summary>
		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.DrawFilledRectangleWithOutline; }
		}
	}
}
