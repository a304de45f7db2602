using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.LayeredForm;
using System.Drawing.Drawing2D;
using Infragistics.Shared;

namespace Infragistics.Win.UltraColorPalette
{
    internal class ColorGrabberZoomAreaWindow : LayeredWindowForm
    {
        #region Private Vars

        // The scale factor that the color grabber will use when it zooms into
        // a region.  This is used so that we can adapt the formula based on the
        // scaling factor.
        //
        int scaleFactor;

        // The grabber size in the regular resolution.  This helper object uses
        // this to determine what size to make the help window.
        //
        int captureSize;

        // The pixel width of the bars drawn inside the zoom window that denote
        // the cells.
        //
        int barsWidth;

        int borderWidth;

        // The image that is being zoomed.
        //
        Image zoomedImage;

        private Size formSize = Size.Empty;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Window size is derived from the zoom settings. Example: captureSize 5, scaleFactor 8,
        /// barsWidth 1 gives 5*9-8-1+8 = 44 pixels square.
        /// </summary>
        public ColorGrabberZoomAreaWindow( int scaleFactor, int captureSize, int barsWidth )
        {
            this.scaleFactor = scaleFactor;
            this.captureSize = captureSize;
            this.barsWidth = barsWidth;

            this.borderWidth = 4;

            // There is one bar fewer than cells, which is why one scaleFactor plus one barsWidth
            // is subtracted; the border is added on both sides.
            int size = this.captureSize * ( this.scaleFactor + this.barsWidth ) - this.scaleFactor - this.barsWidth + this.borderWidth * 2;

            this.Width = size;
            this.Height = size;

            // Set the window region to an elipse.
            //
            GraphicsPath path = new GraphicsPath();
            // The region clips the form to a circle, so drawing outside the ellipse is never
            // shown.
            path.AddEllipse( 0, 0, this.Width, this.Height );
            this.Region = new Region( path );
        }
        #endregion Constructor

        #region Properties

        internal Image ZoomedImage
        {
            get { return zoomedImage; }
            set
            {
                if (zoomedImage != value)
                {
                    zoomedImage = value;
                }
            }
        }

        #endregion Properties

        #region Base Overrides

        // Draws the window.
        //
        public override void Draw( Graphics g )
        {
            // Set the smoothing mode to high quality since we are drawing with an
            // ellipse as the form's region.
            //
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Fills the background of the window, which will show in the border
            // regions outside the region that is the area being zoomed in and in
            // the seperating bars.
            //
            g.FillRectangle( Brushes.White, this.DisplayRectangle );

            // A widget might want to zoom on the color picker, without setting 
            // the CaptureSize. If this happens the zoom window won't be initialized and
            // the zoomedImage will be null.
            //
            if ( zoomedImage != null )
            {
                // Draw the background ellipse that's where the
                // zoomed into image is eventually drawn.
                //
                RectangleF ellipseRect = new RectangleF( 0, 0, this.Width, this.Height );
                // The fill is inset by half the border width, so a white ring remains; with
                // borderWidth 4 the black ellipse is inset 2 pixels on each side.
                ellipseRect.Inflate( -borderWidth / 2, -borderWidth / 2 );

                // Set the color properly.
                //
                g.FillEllipse( Brushes.Black, ellipseRect );

                // Draw the image.  We need to adjust the x, y coordinates right
                // here by the scale factor because we went over the border before
                // zooming, so we need to shift it the otherway.
                //
                g.DrawImage(zoomedImage, borderWidth - scaleFactor / 2 - barsWidth, 
                    borderWidth - scaleFactor / 2 - barsWidth);
            }
        }

        #endregion Base Overrides
    }
}
