/*
 * Paints a horizontal strip that shows one hue and saturation across a series of lightness values.
 * The control cannot take focus and serves only as a preview. Hue and Saturation each repaint only
 * when their value changes, while SetHueSat writes both and repaints once. All drawing happens in
 * OnPaintBackground, which computes ten lightness stops and joins each neighbouring pair with a
 * gradient strip, so together they span the full width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using System.Windows.Forms;
   

namespace Infragistics.Win.AppStyling.Runtime
{
    [ToolboxItem(false)]
    internal class HueSatPreview : Control
    {
        #region Member Variables
        private Container components;
        private Int32 hue;
        /// <summary>
        /// Passed straight to XPItemColor.ColorFromHLS when painting; the callers in this document
        /// supply it in the 0 to 1 range through SetHueSat.
        /// </summary>
        private Single saturation = 255;

        #endregion //Member Variables

        #region Constructor
        public HueSatPreview()
        {
            // ResizeRedraw repaints after every size change, so the strips are rescaled to the new
            // width; double buffering with all painting in WM_PAINT draws the strip in one pass.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Not selectable, so the preview never takes keyboard focus.
            base.SetStyle(ControlStyles.Selectable, false);

            this.InitializeComponent();
        }
        #endregion //Constructor

        #region Dispose

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion //Dispose

        #region Component Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// HueSatTrackBar
			// 
			this.Name = "HueSatTrackBar";
			this.Size = new System.Drawing.Size(176, 16);

		}
		#endregion Component Designer generated code

        #region Properties

        #region Public

        #region Hue

        public Int32 Hue
        {
            get { return hue; }
            set
            {
                // Skipping an equal value avoids a needless repaint.
                if (hue == value)
                    return;

                hue = value;
                this.Invalidate();
            }
        }
        #endregion //Hue

        #region Saturation

        public Single Saturation
        {
            get { return saturation; }
            set
            {
                if (saturation == value)
                    return;

                saturation = value;
                this.Invalidate();
            }
        }
        #endregion //Saturation
        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public
        /// <summary>
        /// Writes both values without comparing them to the current ones and invalidates once, so a
        /// caller changing both causes one repaint instead of two.
        /// </summary>
        public void SetHueSat(Int32 hue, Single saturation)
        {
            this.hue = hue;
            this.saturation = saturation;
            this.Invalidate();
        }
        #endregion //Public

        #region Overridden
        /// <summary>
        /// The whole strip is painted here rather than in OnPaint. Lightness stops are i/10 for i =
        /// 0..9, so they run from 0.0 to 0.9, and the nine gaps between them each get their own
        /// strip.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Control ctrl = this;
            Int32 count = 10;
            Int32 hue = this.Hue;
            Single sat = this.Saturation;
            Single light = 0.0f;
            Color[] colors = new Color[10];
            Int32 width = ctrl.Width;

            Int32 i;
            for (i = 0; i < colors.Length; i++)
            {
                light = i / (Single)count;
                colors[i] = XPItemColor.ColorFromHLS(hue, light, sat);
            }

            // Width of each strip: there are count - 1 gaps between count stops, e.g. a 278 pixel
            // control gives strips about 30.9 pixels wide, the last ending at 278.
            Single halfStep = width / (Single)(count - 1);
            Single startY = 0.0f;
            Single height = ctrl.Height;

            for (i = 0; i < colors.Length - 1; i++)
            {
                Color start = colors[i];
                Color finish = colors[i + 1];

                Single startX = halfStep * i;
                RectangleF rect = new RectangleF(startX, startY, halfStep, height);

                // Each brush runs horizontally from one stop colour to the next across its own
                // rectangle, so adjacent strips meet at their shared stop colour; the using block
                // disposes each brush after its fill.
                Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, start, finish, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                using (brush)
                {
                    pevent.Graphics.FillRectangle(brush, rect);
                }
            }
        } 
        #endregion //Overridden

        #endregion //Methods
    }
}
