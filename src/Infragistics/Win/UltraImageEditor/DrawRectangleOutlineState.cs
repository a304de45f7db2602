namespace Infragistics.Win.UltraImageEditor
{
	using System;
	using System.Drawing;

    /// <summary>
    /// State for drawing a rectangle outline
    /// </summary>
    internal class DrawRectangleOutlineState : DrawShapeBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public DrawRectangleOutlineState(UltraImageEditor owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Draws the rectangle
        /// </summary>
        /// <param name="virtualPosition">The position of the mouse</param>
        protected override void DrawShape(Point virtualPosition)
        {
            // The rectangle is normalised the same way as the filled rectangle so any drag
            // direction works, and its size includes both corner pixels.
            this.owner.DrawRectangleOutlineOnEditImage(this.drawingColor, new Rectangle(Math.Min(virtualPosition.X, this.mouseDownPosition.X),
											   Math.Min(virtualPosition.Y, this.mouseDownPosition.Y),
												Math.Abs(virtualPosition.X - this.mouseDownPosition.X) + 1,
												Math.Abs(virtualPosition.Y - this.mouseDownPosition.Y) + 1));
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.DrawRectangleOutline; }
        }
    }
}
