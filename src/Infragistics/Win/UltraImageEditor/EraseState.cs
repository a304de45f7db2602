namespace Infragistics.Win.UltraImageEditor
{
    using System.Windows.Forms;

    /// <summary>
    /// State for erasing color(s)
    /// </summary>
    internal class EraseState : DrawBrushState
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public EraseState(UltraImageEditor owner)
            : base(owner)
        {
            // The eraser starts as a 5 pixel square brush.
            this.brushSize = 5;
            this.brushType = BrushType.Square;
        }

        /// <summary>
        /// Gets the color type used on this state
        /// </summary>
        /// <param name="button">The mouse button</param>
        /// <returns>The color type</returns>
        protected override ImageEditColorType GetColorType(MouseButtons button)
        {
            // Both mouse buttons erase with the third color type.
            return ImageEditColorType.Color3;
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.Erase; }
        }
    }
}
