/*
 * Implements a press-and-drag eyedropper button for the color palette. A left press captures the
 * mouse and records a drag box and the current palette color. Once the pointer leaves that box,
 * the first move shows a zoom window and swaps the cursor. Every move then crops a CaptureSize
 * square around the pointer from one full virtual-screen capture, enlarges it into a gridded
 * circle, and pushes the center pixel to the palette through SelectedColor. Mouse up or lost
 * capture ends the grab through ColorGrabIsOver, and Escape restores the color saved at the press.
 */
namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the color grabber button UI element.
    /// </summary>
    public class ColorGrabberUIElement : ColorPaletteButtonUIElementBase
    {
        #region Fields

        /// <summary>
        /// These defaults are used by the parameterless constructor and as fallbacks when a setter
        /// receives a value below 1.
        /// </summary>
        private const int DEFAULT_SCALE_FACTOR = 8;
        private const int DEFAULT_CAPTURE_SIZE = 15;
        private const int DEFAULT_BARS_WIDTH = 1;

        // Drawing.
        private int scaleFactor = DEFAULT_SCALE_FACTOR;
        /// <summary>
        /// The CaptureSize setter keeps this value odd, so the captured square has a single center
        /// pixel.
        /// </summary>
        private int captureSize = DEFAULT_CAPTURE_SIZE;
        private int barsWidth = DEFAULT_BARS_WIDTH;
        /// <summary>
        /// The ColorGrabberZoomAreaWindow property creates this window on demand, and it is
        /// disposed at the end of every grab.
        /// </summary>
        private ColorGrabberZoomAreaWindow colorGrabberZoomAreaWindow;
        private Color selectedColor = Color.Empty;
        /// <summary>
        /// Holds a capture of the whole virtual screen. It is taken once per grab on first use and
        /// cleared when the grab ends.
        /// </summary>
        private Image screenCapture;
        /// <summary>
        /// The color to restore on Escape. It is refreshed on each left press and when capture is
        /// aborted.
        /// </summary>
        private Color oldColor = Color.Empty;
        /// <summary>
        /// Both cursors are built lazily from small bitmaps and kept until OnDispose.
        /// </summary>
        private Cursor offsetCursor;
        private Cursor centeredCursor;

        // Dragnd'drop.
        private Rectangle dragBounds;
        /// <summary>
        /// Set on a left press and cleared by the first drag move, so the zoom window is shown and
        /// the cursor swapped only once per grab.
        /// </summary>
        private bool colorGrabberInitializing;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorGrabberUIElement"/> class with the specified parent.
        /// </summary>
        /// <param name="parent">The parent object for the element.</param>
        public ColorGrabberUIElement(UIElement parent)
            : this(parent, DEFAULT_SCALE_FACTOR, DEFAULT_CAPTURE_SIZE, DEFAULT_BARS_WIDTH)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorGrabberUIElement"/> class with the specified properties.
        /// </summary>
        /// <param name="parent">The parent object for the element.</param>
        /// <param name="scaleFactor">The scale upscale of the grabbed area.</param>
        /// <param name="captureSize">The size of the grabbed area.</param>
        /// <param name="barsWidth">The width of bars between the pixels (pixelPros).</param>
        public ColorGrabberUIElement(UIElement parent, int scaleFactor, int captureSize, int barsWidth)
            : base(parent)
        {
            // Assigning through the properties applies their clamping. For example, a capture size
            // of 10 becomes 11.
            this.ScaleFactor = scaleFactor;
            this.CaptureSize = captureSize;
            this.BarsWidth = barsWidth;
            // The palette is read here, so it must be reachable from the parent when the element
            // is constructed.
            this.oldColor = this.ColorPalette.Color;
        }

        #endregion Constructor

        #region Properties
        #region Private

        internal int BarsWidth
        {
            get
            {
                return this.barsWidth;
            }

            set
            {
                // Widths below 1 fall back to 1, so grid lines are always at least one pixel wide.
                if (value < DEFAULT_BARS_WIDTH)
                {
                    this.barsWidth = DEFAULT_BARS_WIDTH;
                    return;
                }

                if (value == this.barsWidth)
                {
                    return;
                }

                this.barsWidth = value;
            }
        }

        internal int CaptureSize
        {
            get
            {
                return this.captureSize;
            }

            set
            {
                if (value == this.captureSize)
                {
                    return;
                }

                // Zero or negative sizes fall back to 15.
                if (value < 1)
                {
                    this.captureSize = DEFAULT_CAPTURE_SIZE;
                    return;
                }

                this.captureSize = value;

                // Even sizes are raised by one, so 14 becomes 15. This keeps the selection
                // centered on the pointer pixel, and index CaptureSize / 2 (here 7 of 0..14) is
                // the true middle.
                if (this.captureSize % 2 == 0)
                {
                    this.captureSize = this.captureSize + 1;
                }
            }
        }

        internal ColorGrabberZoomAreaWindow ColorGrabberZoomAreaWindow
        {
            get
            {
                // The window is disposed at the end of each grab, so a fresh one is made for the
                // next grab. It takes the scale, capture and bar sizes that are current at that
                // moment.
                if (this.colorGrabberZoomAreaWindow == null || this.colorGrabberZoomAreaWindow.IsDisposed)
                {
                    this.colorGrabberZoomAreaWindow = new ColorGrabberZoomAreaWindow(this.ScaleFactor, this.CaptureSize, this.BarsWidth);
                }

                return this.colorGrabberZoomAreaWindow;
            }
        }

        internal int ScaleFactor
        {
            get
            {
                return this.scaleFactor;
            }

            set
            {
                if (value == this.scaleFactor)
                {
                    return;
                }

                // Values below 1 fall back to 8.
                if (value < 1)
                {
                    this.scaleFactor = DEFAULT_SCALE_FACTOR;
                    return;
                }

                this.scaleFactor = value;
            }
        }

        internal Image ScreenCapture
        {
            get
            {
                // Captures SystemInformation.VirtualScreen, which spans all monitors, so its
                // origin can be negative. GetScaledScreenCapture subtracts that origin.
                return this.screenCapture ?? (this.screenCapture = Utilities.CaptureScreen(SystemInformation.VirtualScreen));
            }

            set
            {
                if (this.screenCapture == value)
                {
                    return;
                }

                this.screenCapture = value;
            }
        }

        internal Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }

            set
            {
                // Assigning the same color again does nothing, so the palette is only updated when
                // the center pixel actually changes between moves.
                if (this.selectedColor == value)
                {
                    return;
                }

                this.selectedColor = value;
                this.ColorPalette.SetColor(value, true, true);
            }
        }

        private Cursor CenteredCursor
        {
            get
            {
                if (this.centeredCursor == null)
                {
                    // A blank 1x1 image, so in the Default and Centered modes the pointer is
                    // effectively hidden.
                    using (Bitmap bmp = new Bitmap(1, 1))
                    {
                        this.centeredCursor = new Cursor(bmp.GetHicon());
                    }
                }

                return this.centeredCursor;
            }
        }

        private Cursor OffsetCursor
        {
            get
            {
                if (this.offsetCursor == null)
                {
                    // Draws a 17x17 crosshair made of four white-outlined arms with black center
                    // lines, leaving an open gap around pixel (8, 8).
                    using (Bitmap bmp = new Bitmap(17, 17))
                    {
                        using (Graphics graphics = Graphics.FromImage(bmp))
                        {
                            graphics.DrawRectangle(Pens.White, new Rectangle(0, 7, 6, 2));
                            graphics.DrawRectangle(Pens.White, new Rectangle(10, 7, 6, 2));
                            graphics.DrawRectangle(Pens.White, new Rectangle(7, 0, 2, 6));
                            graphics.DrawRectangle(Pens.White, new Rectangle(7, 10, 2, 6));
                            graphics.DrawLine(Pens.Black, 1, 8, 5, 8);
                            graphics.DrawLine(Pens.Black, 11, 8, 15, 8);
                            graphics.DrawLine(Pens.Black, 8, 1, 8, 5);
                            graphics.DrawLine(Pens.Black, 8, 11, 8, 15);
                        }

                        this.offsetCursor = new Cursor(bmp.GetHicon());
                    }
                }

                return this.offsetCursor;
            }
        }

        #endregion Private
        #region Public Overrides

        /// <summary>
        /// Gets a value indicating whether the color grabber will be canceled if the user presses the Escape key.
        /// </summary>
        public override bool CancelCaptureOnEscape
        {
            get
            {
                // Reading this property also restores the color saved at the last press, so the
                // palette drops whatever color the grab picked.
                this.ColorPalette.SetColor(this.oldColor, true, true);
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating state of the button.
        /// </summary>
        public override UIElementButtonState ButtonState
        {
            get
            {
                UIElementButtonState state = base.ButtonState;
                // While the element holds the mouse, MouseDown is added to the state so the button
                // keeps its pressed look even with the pointer outside it. InitAppearance passes
                // this state on.
                if (this.HasCapture)
                {
                    state |= UIElementButtonState.MouseDown;
                }

                return state;
            }

            set
            {
                base.ButtonState = value;
            }
        }

        #endregion Public Overrides
        #endregion Properties

        #region Methods
        #region Private

        /// <summary>
        /// Determines the zoom area location based on the display area.
        /// </summary>
        /// <param name="location">The current location of the display area.</param>
        /// <param name="colorGrabberWindowSize">The size of the zoom area.</param>
        private void FixZoomWindowLocation(ref Point location, Size colorGrabberWindowSize)
        {
            // In Centered mode, the location is shifted by half the window size so the window
            // centers on the pointer. For example, a 136x136 window at pointer (500, 300) is
            // placed at (432, 232).
            if (this.ColorPalette.ColorGrabberZoomAreaLocationResolved == ColorGrabberZoomAreaLocation.Centered)
            {
                location.Offset(-colorGrabberWindowSize.Width / 2, -colorGrabberWindowSize.Height / 2);
                return;
            }

            // In Offset mode, the window's top-left stays at the pointer unless the window would
            // run past the bottom or right edge of the pointer's screen; in that case it flips
            // above or to the left. For example, with a screen at 0,0 sized 1920x1080, a window
            // 136 high and pointer Y 1000: 0 - 136 + 1080 = 944 < 1000, so Y becomes 864.
            if (this.ColorPalette.ColorGrabberZoomAreaLocationResolved == ColorGrabberZoomAreaLocation.Offset)
            {
                Screen screen = Screen.FromPoint(location);
                var screenBounds = screen.Bounds;

                if (screenBounds.Top - colorGrabberWindowSize.Height + screenBounds.Height < location.Y)
                {
                    location.Offset(0, -colorGrabberWindowSize.Height);
                }

                if (screenBounds.Left - colorGrabberWindowSize.Width + screenBounds.Width < location.X)
                {
                    location.Offset(-colorGrabberWindowSize.Width, 0);
                }
            }
        }

        /// <summary>
        /// Creates the color grabbing zoom area window.
        /// </summary>
        /// <param name="location">The current location of the zoom area window.</param>
        /// <returns>The scaled screen content.</returns>
        private Image GetScaledScreenCapture(Point location)
        {
            // A square of CaptureSize pixels centered on the pointer, in screen-capture
            // coordinates. For example, pointer (100, 50), size 15 and virtual screen origin
            // (-1920, 0) give X = 100 - 7 + 1920 = 2013 and Y = 43.
            Rectangle selection = new Rectangle(new Point(location.X - (this.CaptureSize / 2) - SystemInformation.VirtualScreen.Left, location.Y - (this.CaptureSize / 2) - SystemInformation.VirtualScreen.Top), new Size(this.CaptureSize, this.CaptureSize));

            // GetPixel
            Bitmap bmp = new Bitmap(selection.Width, selection.Height);
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                // Drawing the whole capture at the negated selection origin places the selected
                // square at (0, 0) of the small bitmap.
                graphics.DrawImage(this.ScreenCapture, new Point(-selection.X, -selection.Y));
            }

            // ScalePixel
            int bigDimension = this.CaptureSize * (this.ScaleFactor + this.BarsWidth) + this.BarsWidth;
            // Each source pixel becomes a cell ScaleFactor + BarsWidth wide, with one extra bar
            // closing the far edge. With the defaults this gives 15 * (8 + 1) + 1 = 136.
            Bitmap colorGrabberUIElement = new Bitmap(bigDimension, bigDimension);
            using (Graphics colorGrabberUIElementGraphics = Graphics.FromImage(colorGrabberUIElement))
            {
                colorGrabberUIElementGraphics.SmoothingMode = SmoothingMode.HighQuality;

                GraphicsPath graphicsPath = new GraphicsPath();
                // Clips all drawing to a circle inset by one bar and half a cell. With the
                // defaults the circle starts at 1 + 4 = 5 and spans 136 - 8 - 2 = 126 pixels.
                graphicsPath.AddEllipse(
                    this.barsWidth + this.scaleFactor / 2,
                    this.barsWidth + this.scaleFactor / 2,
                    bigDimension - this.scaleFactor - this.barsWidth * 2,
                    bigDimension - this.scaleFactor - this.barsWidth * 2);
                colorGrabberUIElementGraphics.Clip = new Region(graphicsPath);
                graphicsPath.Dispose();

                Rectangle selectedColorBorderBounds = Rectangle.Empty;
                // Grid lines are black at alpha 51 of 255, so the cell colors show through them.
                Pen borderPen = new Pen(Color.FromArgb(51, Color.Black), this.barsWidth);
                for (int x = 0; x < this.CaptureSize; x++)
                {
                    int scaledX = (this.ScaleFactor + this.BarsWidth) * x;
                    for (int y = 0; y < this.CaptureSize; y++)
                    {
                        int scaledY = (this.ScaleFactor + this.BarsWidth) * y;
                        Color color = bmp.GetPixel(x, y);

                        // With the defaults, cell (7, 7) covers 63..71 on both axes. It is filled
                        // with the pixel color and then outlined with the grid pen.
                        Rectangle allPixelRect = new Rectangle(scaledX, scaledY, this.ScaleFactor + this.BarsWidth, this.ScaleFactor + this.BarsWidth);
                        using (SolidBrush brush = new SolidBrush(color))
                        {
                            colorGrabberUIElementGraphics.FillRectangle(brush, allPixelRect);
                            // Shifts the outline back by half a bar so thicker lines straddle the
                            // cell edge. With a width of 1, integer division makes the shift 0.
                            allPixelRect.Offset(-this.barsWidth / 2, -this.barsWidth / 2);
                            colorGrabberUIElementGraphics.DrawRectangle(borderPen, allPixelRect);
                        }

                        // Only the center cell, at index CaptureSize / 2 on both axes, becomes the
                        // picked color, which SelectedColor forwards to the palette.
                        if (x == this.CaptureSize / 2 && y == this.CaptureSize / 2)
                        {
                            this.SelectedColor = color;
                            selectedColorBorderBounds = allPixelRect;
                        }
                    }
                }

                bmp.Dispose();

                // if the selected color is to close to the borders draw black inside the borders
                borderPen.Color = Color.Black;
                // The center cell gets a solid black outline and then a white one a pixel further
                // out, so it stands out against both light and dark colors.
                colorGrabberUIElementGraphics.DrawRectangle(borderPen, selectedColorBorderBounds);

                // draw a clasic white border arround the border
                borderPen.Color = Color.White;
                selectedColorBorderBounds.Inflate(1, 1);
                colorGrabberUIElementGraphics.DrawRectangle(borderPen, selectedColorBorderBounds);
                borderPen.Dispose();
            }

            return colorGrabberUIElement;
        }

        /// <summary>
        /// Sets the color grabber cursor.
        /// </summary>
        private void SetCursorIfNecessary()
        {
            // Default and Centered share the hidden cursor, and Offset gets the crosshair. Any
            // other value leaves the current cursor unchanged.
            switch (this.ColorPalette.ColorGrabberZoomAreaLocationResolved)
            {
                case ColorGrabberZoomAreaLocation.Default:
                case ColorGrabberZoomAreaLocation.Centered:
                    {
                        Cursor.Current = this.CenteredCursor;
                        break;
                    }

                case ColorGrabberZoomAreaLocation.Offset:
                    {
                        Cursor.Current = this.OffsetCursor;
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Performs the choose new color operations.
        /// </summary>
        private void ColorGrabIsOver()
        {
            // Ends a grab: restores the arrow cursor, drops the screen capture so the next grab
            // takes a fresh one, and disposes the zoom window. The property getter builds a new
            // window when one is next needed.
            Cursor.Current = Cursors.Default;
            this.ScreenCapture = null;

            this.ColorGrabberZoomAreaWindow.Dispose();
        }

        #endregion Private
        #region Public Overrides

        /// <summary>
        /// Init the appearance of the color grabber for win8 role.
        /// </summary>
        /// <param name="appearance">The Appearance object to resolve.</param>
        /// <param name="requestedProps">The requested props.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The button state, including the MouseDown flag added during capture, is passed so
            // the palette can resolve the appearance for that state.
            this.ColorPalette.ResolveColorGrabberAppearance(ref appearance, ref requestedProps, this.ButtonState);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Invoked when the mouse capture is aborted by the system (e.g. mouse messages which change the mouse capture along with SetCapture.)
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
            // Unlike Escape, a lost capture keeps the color grabbed so far and makes it the new
            // restore point.
            this.oldColor = this.ColorPalette.Color;

            this.ColorGrabIsOver();

            base.OnCaptureAborted();
        }

        /// <summary>
        /// Called when this instance is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Releases each lazily created resource that is still held. The window is skipped when
            // it is already being disposed.
            if (this.colorGrabberZoomAreaWindow != null && !this.colorGrabberZoomAreaWindow.Disposing)
            {
                this.colorGrabberZoomAreaWindow.Dispose();
            }

            if (this.screenCapture != null)
            {
                this.screenCapture.Dispose();
            }

            if (this.offsetCursor != null)
            {
                this.offsetCursor.Dispose();
            }

            if (this.centeredCursor != null)
            {
                this.centeredCursor.Dispose();
            }

            base.OnDispose();
        }

        /// <summary>
        /// Provides a last chance to handle messages before calling WindowProc
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <param name="adjustableArea">NotImplemented in this case.</param>
        /// <param name="captureMouseForElement">Set this parameter to this instance to capture the mouse</param>
        /// <returns>true if message has been handled, false otherwise</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Builds a drag box of the system drag size, centered on the press point in
                // control coordinates. Moves inside it do not start a grab, so a plain click never
                // opens the zoom window.
                Size dragSize = ScaledSystemInformation.GetDragSize(this.Control);
                this.dragBounds = new Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
                this.colorGrabberInitializing = true;
                this.oldColor = this.ColorPalette.Color;
                // Capturing the mouse lets the element keep receiving moves and the release even
                // when the pointer leaves it.
                captureMouseForElement = this;
            }

            base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Reports the press as handled for every button, not only the left one.
            return true;
        }

        /// <summary>
        /// Invoked when the mouse is moved over the element.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            // A grab runs only after the pointer leaves the drag box while capture is held. Other
            // moves go to the base handler.
            bool isDragging = !this.dragBounds.Contains(e.Location);
            if (isDragging && this.HasCapture)
            {
                if (this.colorGrabberInitializing)
                {
                    this.SetCursorIfNecessary();

                    // The window is owned by the form that holds the control and is shown without
                    // taking activation.
                    this.ColorGrabberZoomAreaWindow.Owner = Utilities.FindForm(this.Control);
                    this.ColorGrabberZoomAreaWindow.ShowNoActivate();
                    this.colorGrabberInitializing = false;
                }

                // The zoom is built around the pointer in screen coordinates, to match the screen
                // capture.
                Point location = this.Control.PointToScreen(e.Location);
                Image scaledScreenCapture = this.GetScaledScreenCapture(location);

                this.ColorGrabberZoomAreaWindow.ZoomedImage = scaledScreenCapture;

                // The window location starts at the pointer and is adjusted for the zoom area mode
                // before it is applied.
                this.FixZoomWindowLocation(ref location, this.ColorGrabberZoomAreaWindow.Size);
                this.ColorGrabberZoomAreaWindow.Location = location;
                this.ColorGrabberZoomAreaWindow.Invalidate();
            }
            else
            {
                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// Notification of the MouseUp event
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <returns>true if message has been handled, false otherwise</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // A release while holding capture ends the grab and keeps the last picked color.
            // Without capture, the release goes to the base handler.
            if (this.HasCapture)
            {
                this.ColorGrabIsOver();
                return true;
            }

            return base.OnMouseUp(e);
        }

        #endregion Public Overrides

        #endregion Methods
    }
}
