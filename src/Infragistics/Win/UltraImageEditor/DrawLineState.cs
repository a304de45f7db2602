namespace Infragistics.Win.UltraImageEditor
{
	using System.Drawing;

    /// <summary>
    /// State for drawing a line
    /// </summary>
    internal class DrawLineState : DrawShapeBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public DrawLineState(UltraImageEditor owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Draws the line
        /// </summary>
        /// <param name="virtualPosition">The position of the mouse</param>
        protected override void DrawShape(Point virtualPosition)
        {
            // The line always starts at the mouse down point and follows the current mouse
            // position, drawn in the color chosen for the pressed button.
            this.owner.DrawLineOnEditImage(this.drawingColor, this.mouseDownPosition, virtualPosition);
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.DrawLine; }
        }
    }
}
