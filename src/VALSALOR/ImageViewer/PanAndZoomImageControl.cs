using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Valsalor.ImageViewer
{
    /// <summary>
    /// Shows an image zoomed and panned: the wheel zooms around the mouse point, dragging with PanButton moves
    /// the image, dragging a rectangle with ZoomRectButton zooms to it. The image is held as a ZoomableBitmap, and
    /// each zoom draws from the smallest of its levels that still has enough pixels.
    /// </summary>
    public class PanAndZoomImageControl : UserControl
    {
        private ZoomableBitmap _zoomableBitmap;
        private Bitmap _image;
        private double _zoomFactor = 1d;
        private Point _origin;
        private Point _mouseDownLocation;
        private Point _mouseDownOrigin;
        private Rectangle _zoomRect = Rectangle.Empty;

        public PanAndZoomImageControl()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.PanButton = MouseButtons.Right;
            this.ZoomRectButton = MouseButtons.Left;
            this.ZoomOnMouseWheel = true;
            this.AreasOfInterestBorderColor = Color.Red;
            this.Region_Quadrangle = Quadrangle.Empty;
        }

        /// <summary>
        /// The image shown; setting one shows it from StartPoint, fitted to the control when StretchImageToFit is set.
        /// </summary>
        public Bitmap Image
        {
            get { return _image; }
            set
            {
                _zoomableBitmap?.Dispose();
                _zoomableBitmap = null;
                _image = value;
                if (_image != null)
                {
                    _zoomableBitmap = new ZoomableBitmap(_image);
                    _origin = StartPoint;
                    if (StretchImageToFit)
                    {
                        FitImage();
                    }
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Shown while no image is set.
        /// </summary>
        public Bitmap initialimage { get; set; }

        /// <summary>
        /// The image's point at the control's top left corner, in image pixels.
        /// </summary>
        public Point Origin
        {
            get { return _origin; }
            set { _origin = value; Invalidate(); }
        }

        /// <summary>
        /// The origin an image is first shown at.
        /// </summary>
        public Point StartPoint { get; set; }

        /// <summary>
        /// Screen pixels per image pixel.
        /// </summary>
        public double ZoomFactor
        {
            get { return _zoomFactor; }
            set
            {
                if (value > 0)
                {
                    _zoomFactor = value;
                    Invalidate();
                }
            }
        }

        public bool StretchImageToFit { get; set; }

        public bool ZoomOnMouseWheel { get; set; }

        public MouseButtons PanButton { get; set; }

        public MouseButtons ZoomRectButton { get; set; }

        /// <summary>
        /// The view pans by PanButton; the control shows no scroll bars of its own.
        /// </summary>
        public bool ScrollbarsVisible { get; set; }

        /// <summary>
        /// Regions of the image outlined in AreasOfInterestBorderColor while AreasOfInterestShow is set.
        /// </summary>
        public List<Quadrangle> AreasOfInterest { get; set; }

        public bool AreasOfInterestShow { get; set; }

        public Color AreasOfInterestBorderColor { get; set; }

        /// <summary>
        /// A region of the image, outlined like an area of interest when it is not empty.
        /// </summary>
        public Quadrangle Region_Quadrangle { get; set; }

        /// <summary>
        /// Zooms by the factor keeping the image point under the control point where it is.
        /// </summary>
        public void ZoomAt(Point controlPoint, double factor)
        {
            PointF imagePoint = ToImage(controlPoint);
            _zoomFactor = _zoomFactor * factor;
            _origin = new Point((int)Math.Round(imagePoint.X - controlPoint.X / _zoomFactor), (int)Math.Round(imagePoint.Y - controlPoint.Y / _zoomFactor));
            Invalidate();
        }

        /// <summary>
        /// The smallest level of the image that still has a pixel for each screen pixel at the zoom.
        /// </summary>
        public ScaledBitmap LevelForZoom()
        {
            if (_zoomableBitmap == null)
            {
                return null;
            }
            return _zoomableBitmap.ScaledBitmaps.Where(level => level.ScaleFactor >= _zoomFactor).OrderBy(level => level.ScaleFactor).FirstOrDefault()
                ?? _zoomableBitmap.ScaledBitmaps.First();
        }

        private void FitImage()
        {
            if (_image == null || ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return;
            }
            _zoomFactor = Math.Min((double)ClientSize.Width / _image.Width, (double)ClientSize.Height / _image.Height);
            _origin = Point.Empty;
        }

        private PointF ToImage(Point controlPoint)
        {
            return new PointF((float)(_origin.X + controlPoint.X / _zoomFactor), (float)(_origin.Y + controlPoint.Y / _zoomFactor));
        }

        private PointF ToControl(PointF imagePoint)
        {
            return new PointF((float)((imagePoint.X - _origin.X) * _zoomFactor), (float)((imagePoint.Y - _origin.Y) * _zoomFactor));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ScaledBitmap level = LevelForZoom();
            if (level == null)
            {
                if (initialimage != null)
                {
                    e.Graphics.DrawImage(initialimage, 0, 0, initialimage.Width, initialimage.Height);
                }
                return;
            }

            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            // the level's pixels cover the original's at its scale factor
            float levelZoom = (float)(_zoomFactor / level.ScaleFactor);
            RectangleF destination = new RectangleF(ToControl(PointF.Empty), new SizeF(level.Size.Width * levelZoom, level.Size.Height * levelZoom));
            lock (level.BitmapLock)
            {
                e.Graphics.DrawImage(level.Bitmap, destination, new RectangleF(0, 0, level.Size.Width, level.Size.Height), GraphicsUnit.Pixel);
            }

            using (Pen pen = new Pen(AreasOfInterestBorderColor))
            {
                if (AreasOfInterestShow && AreasOfInterest != null)
                {
                    foreach (Quadrangle area in AreasOfInterest)
                    {
                        e.Graphics.DrawPolygon(pen, area.GetCorners().Select(corner => ToControl(corner.Location)).ToArray());
                    }
                }
                if (Region_Quadrangle != null && !Region_Quadrangle.IsEmpty)
                {
                    e.Graphics.DrawPolygon(pen, Region_Quadrangle.GetCorners().Select(corner => ToControl(corner.Location)).ToArray());
                }
            }
            if (!_zoomRect.IsEmpty)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, _zoomRect);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (StretchImageToFit)
            {
                FitImage();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _mouseDownLocation = e.Location;
            _mouseDownOrigin = _origin;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == PanButton && e.Button != MouseButtons.None)
            {
                Origin = new Point((int)Math.Round(_mouseDownOrigin.X - (e.X - _mouseDownLocation.X) / _zoomFactor),
                                   (int)Math.Round(_mouseDownOrigin.Y - (e.Y - _mouseDownLocation.Y) / _zoomFactor));
            }
            else if (e.Button == ZoomRectButton && e.Button != MouseButtons.None)
            {
                _zoomRect = Rectangle.FromLTRB(Math.Min(_mouseDownLocation.X, e.X), Math.Min(_mouseDownLocation.Y, e.Y),
                                               Math.Max(_mouseDownLocation.X, e.X), Math.Max(_mouseDownLocation.Y, e.Y));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == ZoomRectButton && _zoomRect.Width > 2 && _zoomRect.Height > 2)
            {
                PointF imageTopLeft = ToImage(_zoomRect.Location);
                _zoomFactor = _zoomFactor * Math.Min((double)ClientSize.Width / _zoomRect.Width, (double)ClientSize.Height / _zoomRect.Height);
                _origin = Point.Round(imageTopLeft);
            }
            _zoomRect = Rectangle.Empty;
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ZoomOnMouseWheel && e.Delta != 0)
            {
                ZoomAt(e.Location, e.Delta > 0 ? 1.25 : 0.8);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _zoomableBitmap?.Dispose();
                _zoomableBitmap = null;
            }
            base.Dispose(disposing);
        }
    }
}
