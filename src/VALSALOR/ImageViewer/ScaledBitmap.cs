/*
 * Wraps a bitmap with a scale factor and a pixel size, and records the original bitmap's size and
 * resolution. The one-argument constructor keeps the caller's bitmap when it is already 32bpp
 * premultiplied ARGB; otherwise it works on a clone in that format. The four-argument constructor
 * records the original properties from one bitmap and then draws a second, scaled bitmap.
 * _bitmapMustBeDisposed records whether this object created its Bitmap, and Dispose releases the
 * bitmap only in that case.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Valsalor.ImageViewer
{
    public class ScaledBitmap : IDisposable
    {

      #region --- Public Fields -----------------------

        public float ScaleFactor;
        public Size Size;
        public Bitmap Bitmap;

      #endregion

      #region --- Constructors ---------------------------

        /// <summary>
        /// ScaleFactor is 1 and Size is the original size; a clone has the same pixel dimensions as
        /// its source.
        /// </summary>
        public ScaledBitmap(Bitmap originalBitmap_p)
        {

            this.ScaleFactor = 1f;
            this.Bitmap = originalBitmap_p;

            // If the original bitmap has a pixelformat like the ones
            // for cameras with HDR mode it may not yet be possible
            // to create a Graphics object from an Image. So we create a
            // a clone with a pixelformat that is supported in all situations.
            if (Bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
            {
                // BitmapLock is already set here, because field initializers run before the
                // constructor body.
                lock (BitmapLock)
                {
                    Rectangle _sourceRectangle = new Rectangle(0, 0, Bitmap.Width, Bitmap.Height);
                    Bitmap = Bitmap.Clone(_sourceRectangle, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                }
                _bitmapMustBeDisposed = true;
            }
            else
            {
                _bitmapMustBeDisposed = false;
            }

            // Reads from Bitmap after any cloning, which keeps the original width, height and
            // resolution.
            CollectOriginalBitmapProperties(Bitmap);
                        
            this.Size = _originalSize;
        }

        /// <summary>
        /// Properties come from originalBitmap_p, but pixels come from scaleSourceBitmap_p, and
        /// ScaleFactor is set to originalScaleFactor rather than scaleFactor_p.
        /// </summary>
        public ScaledBitmap(Bitmap originalBitmap_p, float originalScaleFactor, Bitmap scaleSourceBitmap_p, float scaleFactor_p)
        {
            CollectOriginalBitmapProperties(originalBitmap_p);
            this.ScaleFactor = originalScaleFactor;
            ScaleBitmap(scaleSourceBitmap_p, scaleFactor_p);
        }

      #endregion

      #region --- private methods ------------------------

        private void CollectOriginalBitmapProperties(Bitmap originalBitmap_p)
        {
            lock (BitmapLock)
            {
                _originalSize = originalBitmap_p.Size;
                _originalXDpi = originalBitmap_p.HorizontalResolution;
                _originalYDpi = originalBitmap_p.VerticalResolution;
            }
        }

        private void ScaleBitmap(Bitmap scaleSourceBitmap_p, float scaleFactor_p)
        {
            // Convert.ToInt32 rounds to the nearest integer, and ties go to the even number: 1000
            // × 0.25 gives 250, while 1001 × 0.5 = 500.5 gives 500.
            int scaledWidth = Convert.ToInt32(scaleSourceBitmap_p.Width * scaleFactor_p);
            int scaledHeight = Convert.ToInt32(scaleSourceBitmap_p.Height * scaleFactor_p);
            this.Size = new Size(scaledWidth, scaledHeight);

            // Resolution scales with the pixel count, so the printed size stays the same: 96 dpi
            // at 0.25 becomes 24 dpi.
            float scaledXDpi = _originalXDpi * scaleFactor_p;
            float scaledYDpi = _originalYDpi * scaleFactor_p;


            this.Bitmap = new Bitmap(scaledWidth, scaledHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            this.Bitmap.SetResolution(scaledXDpi, scaledYDpi);
            _bitmapMustBeDisposed = true;

            using (Graphics graphics = Graphics.FromImage(Bitmap))
            {
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                // Nearest-neighbour interpolation copies whole pixels without blending, which
                // keeps sharp edges when enlarging.
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                Rectangle sourceRectangle = new Rectangle(0, 0, scaleSourceBitmap_p.Width, scaleSourceBitmap_p.Height);
                Rectangle scaledRectangle = new Rectangle(0, 0, scaledWidth, scaledHeight);

                graphics.DrawImage(scaleSourceBitmap_p, scaledRectangle, sourceRectangle, GraphicsUnit.Pixel);
            }
        }


        #endregion 

        #region --- private fields ---------------------------

        Size _originalSize;
        float _originalXDpi;
        float _originalYDpi;

        /// <summary>
        /// Public so callers can lock on the same object while they use Bitmap.
        /// </summary>
        public Object BitmapLock = new object();

        #endregion

        #region --- public methods ------------------------ 

        /// <summary>
        /// False while Bitmap is the caller's own object, which the caller still owns.
        /// </summary>
        bool _bitmapMustBeDisposed = false;

        public void Dispose()
        {
            if (Bitmap != null & _bitmapMustBeDisposed == true)
                Bitmap.Dispose();
        }
        #endregion

    }

}
