/*
 * Sets to transparent the pixels inside a square brush whose hue, saturation and value all lie
 * within a threshold of the fore color (left button, or no button) or the back color (any other
 * button). The work happens in ShowMousedOverPixel on each mouse move, writing straight into the
 * owner's EditImage and recording in changedAPixel whether anything was erased. With no button
 * down, the image is reset first, so the hover preview is discarded on the next move. MouseUp
 * commits once all buttons are released, unless Undo cancelled the stroke or nothing changed.
 */
namespace Infragistics.Win.UltraImageEditor
{
	using System;
    using System.Drawing;
    using System.Windows.Forms;

	/// <summary>
	/// State for erasing pixels close to a color.
	/// </summary>
    internal class EraseColorState : EditStateBase
    {
        /// <summary>
        /// Width and height of the square brush in pixels, 5 by default.
        /// </summary>
        private int brushSize;

        /// <summary>
        /// Gets/sets the brush size.
        /// </summary>
        public int BrushSize
        {
            get { return this.brushSize; }
            set { this.brushSize = value; }
        }

        /// <summary>
        /// Set when a stroke erases at least one pixel, so MouseUp can skip committing empty
        /// strokes.
        /// </summary>
        private bool changedAPixel;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">The owner</param>
        public EraseColorState(UltraImageEditor owner)
            : base(owner)
        {
            this.brushSize = 5;
            this.changedAPixel = false;
            this.threshold = 5;
        }

        /// <summary>
        /// Handles a mouse down
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseDown(Point virtualPosition)
        {
            // Each press starts from ResetEditImage, discarding any uncommitted hover preview.
            this.owner.ResetEditImage();
        }

        /// <summary>
        /// Handles the mouse up
        /// </summary>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void MouseUp(Point virtualPosition)
        {
            if (Control.MouseButtons == MouseButtons.None)
            {
                // Both flags are cleared even for cancelled strokes, so the next press starts
                // fresh.
                if (!isCancelled && this.changedAPixel)
                    this.owner.CommitChanges();
                this.changedAPixel = false;
                this.isCancelled = false;
                return;
            }
        }

        /// <summary>
        /// Handles undo operations
        /// </summary>
        /// <returns>Returns true if the operation was canceled. Returns false otherwise.</returns>
        public override bool Undo()
        {
            // Cancels only mid-stroke; clearing DarkRect removes the brush highlight.
            if (!this.isCancelled && Control.MouseButtons != MouseButtons.None)
            {
                this.owner.ResetEditImage();
                this.owner.DarkRect = Rectangle.Empty;
                this.isCancelled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Highlights pixel(s) where the mouse is at
        /// </summary>
        /// <param name="oldVirtualPosition">The position of the mouse last move event</param>
        /// <param name="virtualPosition">The mouse position in a virtual coordinate system</param>
        public override void ShowMousedOverPixel(Point oldVirtualPosition, Point virtualPosition)
        {
            if (!this.isCancelled)
            {
                bool shouldRepaint = false;
                // Hovering with no button behaves like the left button, so the preview erases the
                // fore color.
                MouseButtons button = MouseButtons.Left;
                if (Control.MouseButtons == MouseButtons.None)
                    this.owner.ResetEditImage();
                else
                    button = Control.MouseButtons;
                this.owner.DarkRect = Rectangle.Empty;

                if (this.owner.IsMouseOverBlowUp || Control.MouseButtons != MouseButtons.None)
                {
                    // DuringImageEdit fires only while a button is held, not for hover previews.
                    shouldRepaint = Control.MouseButtons != MouseButtons.None;
                    // The brush is centred on the mouse, e.g. size 5 at (10,10) covers x and y 8
                    // to 12; an even size such as 4 covers 8 to 11.
                    Rectangle rect = new Rectangle(virtualPosition.X - this.brushSize / 2, virtualPosition.Y - this.brushSize / 2, this.brushSize, this.brushSize);
                    this.owner.DarkRect = rect;

                    Color mouseButton;
                    if (button == MouseButtons.Left)
                        mouseButton = this.owner.DrawingForeColor;
                    else
                        mouseButton = this.owner.DrawingBackColor;

                    ColorHandler.RGB rgbTemp = new ColorHandler.RGB(mouseButton.R, mouseButton.G, mouseButton.B);
                    ColorHandler.HSV hsvTemp = ColorHandler.RGBtoHSV(rgbTemp);
                    int colorArgb = Color.Transparent.ToArgb();
                    
                    // Clamped to the image, whose first dimension is x; a brush partly off the
                    // edge touches only the pixels inside it.
                    int maxX = Math.Min(owner.EditImage.GetLength(0), rect.Right);
                    int maxY = Math.Min(owner.EditImage.GetLength(1), rect.Bottom);

                    for (int i = Math.Max(0, rect.Left); i < maxX; i++)
                    {
                        for (int j = Math.Max(0, rect.Top); j < maxY; j++)
                        {
                            Color currentColor = Color.FromArgb(this.owner.EditImage[i, j]);
                            ColorHandler.RGB rgb = new ColorHandler.RGB(currentColor.R, currentColor.G, currentColor.B);
                            ColorHandler.HSV hsv = ColorHandler.RGBtoHSV(rgb);

                            // Hue comparison with wrapping
                            int diff = Math.Abs(hsv.Hue - hsvTemp.Hue);
                            // Hue is treated as wrapping at 255, e.g. hues 2 and 252 give diff
                            // 250, and 255 - 250 = 5 matches a threshold of 5.
                            if (diff <= this.threshold || 255 - diff <= this.threshold)
                            {
                                if (Math.Abs(hsv.Saturation - hsvTemp.Saturation) <= this.threshold && Math.Abs(hsv.value - hsvTemp.value) <= this.threshold)
                                {
                                    this.owner.EditImage[i, j] = colorArgb;
                                    this.changedAPixel = true;
                                }
                            }
                        }
                    }
                }
                if (shouldRepaint)
                    this.owner.FireDuringImageEdit();

                // Repainting the old brush area as well as the new one clears the previous
                // highlight.
                this.RepaintVirtualRectangle(new Rectangle(virtualPosition.X - this.brushSize / 2, virtualPosition.Y - this.brushSize / 2, this.brushSize, this.brushSize), true);
                this.RepaintVirtualRectangle(new Rectangle(oldVirtualPosition.X - this.brushSize / 2, oldVirtualPosition.Y - this.brushSize / 2, this.brushSize, this.brushSize), true);                
            }
        }

        /// <summary>
        /// Gets the current edit mode
        /// </summary>
        public override ImageEditMode EditMode
        {
            get { return ImageEditMode.EraseColor; }
        }

        /// <summary>
        /// Compared against absolute differences of each HSV component; 5 by default, 0 requires
        /// exact matches.
        /// </summary>
        private byte threshold;

        /// <summary>
        /// Gets/sets the color threshold
        /// </summary>
        public byte Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }
    }
}
