/*
 * Shows a horizontal hue or saturation slider whose thumb is a picture box moved along the
 * control. VerifyMetrics lazily derives the track geometry from the thumb and control widths and
 * caches it until a resize sets metricsDirty. GetValueFromXCoord maps a pixel column to a value
 * and UpdateThumbPosition maps the value back to the thumb's left edge. Clicking the track sets
 * Value and hands mouse capture to the thumb, so the thumb's MouseMove handler carries on the drag
 * using dragOffset. CreateHueImage reuses the same pixel-to-value mapping to paint a
 * one-pixel-high colour strip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.AppStyling.Runtime
{
    [ToolboxItem( false )]
    internal class HueSatTrackBar : Control
    {
        public HueSatTrackBar()
        {
            // All drawing is done by the control itself, using an optimized double buffer.
            //
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );


            // Keep the control from taking focus
            //
            this.SetStyle( ControlStyles.Selectable, false );

            InitializeComponent();

            this.ultraPictureBox1.BackColor	= Color.Transparent;
            // This replaces the image that InitializeComponent loaded from resources.
            this.ultraPictureBox1.Image		= Utils.GetImage( EnumImage.TrackBarThumb );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region InitializeComponent

		private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private System.ComponentModel.Container components;

		private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HueSatTrackBar));
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.SuspendLayout();
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.AutoSize = true;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(8, 15);
            this.ultraPictureBox1.TabIndex = 0;
            this.ultraPictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseUp);
            this.ultraPictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseMove);
            this.ultraPictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseDown);
            // 
            // HueSatTrackBar
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ultraPictureBox1});
            this.Name = "HueSatTrackBar";
            this.Size = new System.Drawing.Size(176, 16);
            this.ResumeLayout(false);
        }

        #endregion InitializeComponent

        #region Properties

        /// <summary>
        /// Kept between minimum and maximum by all three setters; the Minimum and Maximum setters
        /// clamp it without raising ValueChanged.
        /// </summary>
        private int mValue;
        private int minimum;
        private int maximum = 100;

        public int Minimum
        {
            get
            {
                return this.minimum;
            }
            set
            {
                if ( this.minimum == value )
                    return;

                this.minimum = value;

                // Maximum is pushed up so the range never goes negative; for example, setting
                // Minimum to 150 when Maximum is 100 makes both 150.
                if( this.maximum < this.minimum )
                    this.maximum = this.minimum;

                if( this.mValue < this.minimum )
                    this.mValue = this.minimum;

                // Adjust the thumb
                //
                this.UpdateThumbPosition();
            }
        }

        public int Maximum
        {
            get
            {
                return this.maximum;
            }
            set
            {
                if ( this.maximum == value )
                    return;

                this.maximum = value;

                // Lowering Maximum below Minimum drags Minimum down with it, mirroring the Minimum
                // setter.
                if( this.minimum > this.maximum )
                    this.minimum = this.maximum;

                if( this.mValue > this.maximum )
                    this.mValue = this.maximum;

                // Adjust the thumb
                //
                this.UpdateThumbPosition();
            }
        }


        [ Browsable(false) ]
        public System.Drawing.Rectangle TrackRect
        {
            get
            {
                // Spans x from MinZone to MaxZone inclusive, which is why its width is MidZone +
                // 1.
                this.VerifyMetrics();

                return this.trackRect;
            }
        }

        public int Value
        {
            get
            {
                return this.mValue;
            }
            set
            {
                if ( this.mValue == value )
                    return;

                // GetValueFromXCoord always returns a number inside the range, so the mouse
                // handlers never reach this throw.
                if( this.minimum > value || value > this.maximum )
                    throw new ArgumentOutOfRangeException("Value", value, "Value must be between Minimum and Maximum.");

                this.mValue = value;

                // Adjust the thumb
                //
                this.UpdateThumbPosition();

                // Raised only after the thumb has moved, and only when the value actually changed.
                this.OnValueChanged();
            }
        }

        private int AvailableWidth
        {
            get
            {
                this.VerifyMetrics();

                return this.availableWidth;
            }
        }

        private int DeadZoneLeft
        {
            get
            {
                this.VerifyMetrics();

                return this.deadZoneLeft;
            }
        }

        private int DeadZoneRight
        {
            get
            {
                this.VerifyMetrics();

                return this.deadZoneRight;
            }
        }

        private int MidZone
        {
            get
            {
                this.VerifyMetrics();

                return this.midZone;
            }
        }

        private int MinZone
        {
            get
            {
                this.VerifyMetrics();

                return this.minZone;
            }
        }

        private int MaxZone
        {
            get
            {
                this.VerifyMetrics();

                return this.maxZone;
            }
        }

        // Calculated from the min and max value properties
        //
        private int Range
        {
            get
            {
                // This is zero when Minimum equals Maximum.
                return this.Maximum - this.Minimum;
            }
        }

        private int ThumbWidth
        {
            get
            {
                this.VerifyMetrics();

                return this.thumbWidth;
            }
        }

        #endregion Properties

        #region Tracking Metrics

        /// <summary>
        /// These -1 values are placeholders; the properties that read them call VerifyMetrics
        /// first, so they are filled before use.
        /// </summary>
        int thumbWidth = -1;

        int deadZoneLeft  = -1;
        int deadZoneRight = -1;

        int minZone = -1;
        int maxZone = -1;
        int midZone = -1;

        int availableWidth = -1;

        private Rectangle trackRect = Rectangle.Empty;

        private void VerifyMetrics()
        {
            if ( !this.metricsDirty )
                return;

            this.thumbWidth = this.ultraPictureBox1.Width;

            // Odd widths give the extra pixel to the left: a 9-pixel thumb has 5 on the left and 4
            // on the right, an 8-pixel thumb 4 and 4.
            this.deadZoneLeft  = this.thumbWidth / 2 + this.thumbWidth % 2;
            this.deadZoneRight = this.thumbWidth / 2;

            // With the 8-pixel thumb on a 176-pixel control, minZone is 3, maxZone is 176 - 1 - 4
            // = 171, midZone is 168 and availableWidth is 168.
            this.minZone = this.deadZoneLeft - 1;
            this.maxZone = this.Width - 1 - this.deadZoneRight;

            this.midZone = this.maxZone - this.minZone;

            this.availableWidth = this.Width - this.thumbWidth;

            this.trackRect = new Rectangle( this.minZone, 0, this.midZone + 1, this.Height);

            // The cache stays valid until OnSizeChanged marks it dirty again; a change to the
            // thumb's width alone does not invalidate it.
            this.metricsDirty = false;
        }

        #endregion Tracking Metrics

        #region Value Calculation Methods

        /// <summary>
        /// Columns at or left of MinZone give Minimum and at or right of MaxZone give Maximum. In
        /// between, the value is interpolated and rounded: with MinZone 3, MidZone 168 and range 0
        /// to 100, x = 87 gives percent 0.5 and value 50.
        /// </summary>
        private int GetValueFromXCoord(int x)
        {
            if ( x <= this.MinZone )
                return this.Minimum;

            if ( x >= this.MaxZone )
                return this.Maximum;

            // Get the current position as a percentage of the width
            //
            double percent = (x - (double) this.MinZone) / this.MidZone;

            // Calculate the current value
            //
            return this.Minimum + (int) Math.Round( this.Range * percent, 0 );
        }

        private void UpdateThumbPosition()
        {
            // Calculate the position in percentage terms on the track
            //
            double percent = (this.mValue - this.Minimum) / (double) this.Range;

            // Convert the percentage to a pixel count
            //
            double pixels = this.AvailableWidth * percent;

            int position = (int) Math.Round( pixels, 0 );

            // Only X is specified, so the thumb's Y, width and height are left as they are.
            this.ultraPictureBox1.SetBounds(position, 0, 0, 0, System.Windows.Forms.BoundsSpecified.X);

		}

        #endregion Value Calculation Methods

        #region Create Track Bar Image

        internal Bitmap CreateHueImage()
        {
            // The strip is one pixel high, so callers presumably stretch it to the height they
            // need.
            Bitmap image = new Bitmap( this.Width, 1 );

            for ( int i = 0; i < image.Width; i++ )
            {
                Color clr;
                // Columns under the thumb's half-width at either end are outside the track and get
                // the control's BackColor.
                if( i < this.MinZone || i > this.MaxZone )
                    clr = this.BackColor;
                else
                {
                    int hue = GetValueFromXCoord( i );
                    // Each column's slider value is passed as the hue, with fixed 0.5 and 1 for
                    // the other two components.
                    clr = XPItemColor.ColorFromHLS( hue, .5f, 1 );
                }

                image.SetPixel( i, 0, clr );
            }

            return image;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Maps an x coordinate in control space to the value it would select, without changing
        /// Value.
        /// </summary>
        public int HitTest( int x )
        {
            return this.GetValueFromXCoord( x );
        }

        #endregion Public Methods

        #region Event Declarations

        public event EventHandler ValueChanged;

        #endregion Event Declarations


        #region Event Raisers

        protected virtual void OnValueChanged()
        {
            if( this.ValueChanged != null )
                this.ValueChanged( this, EventArgs.Empty );
        }

        #endregion Event Raisers

        #region Event Subscriptions

        #region Thumb Events

        private void ultraPictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // If the thumb has captured the cursor, calculate the new value and adjust the value property
            //
            if( this.ultraPictureBox1.Capture == true )
            {
                Point p = this.ultraPictureBox1.Location;

                // e.X is relative to the thumb, so adding the thumb's location gives control
                // coordinates; subtracting the grab offset keeps the grab point at the same place
                // on the thumb as it moves.
                int x = (p.X + e.X) - this.dragOffset;

                // Assigning Value moves the thumb, which shifts the coordinate frame of the next
                // MouseMove event.
                this.Value = this.GetValueFromXCoord( x );
            }
        }

		private void ultraPictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            int thumbWidth = this.ThumbWidth;

            int deadZoneLeft = thumbWidth / 2 + thumbWidth % 2;

            // This stores where the thumb was grabbed relative to its left-side reference pixel,
            // so a grab right of centre gives a positive offset.
            this.dragOffset = e.X - deadZoneLeft;
		}

        /// <summary>
        /// Set to -1 when no drag is in progress; it is only read by the thumb's MouseMove handler
        /// while the thumb holds capture.
        /// </summary>
        private int dragOffset = -1;

		private void ultraPictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            this.dragOffset = -1;
		}

        #endregion Thumb Events

        #region Track Events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Set the value from the clicked position on the track
            //
            this.Value = this.GetValueFromXCoord( e.X );

            base.OnMouseDown( e );

            // A zero offset makes the following drag track the thumb's left edge plus the cursor's
            // offset within the thumb.
            this.dragOffset = 0;

            // Capture the thumb so that further mouse moves drag it across the values.
            //
            this.ultraPictureBox1.Capture = true;
        }

        #endregion Track Events

        #region Control Events

        /// <summary>
        /// Starts dirty so the first metric read computes from the real sizes.
        /// </summary>
        bool metricsDirty = true;

        protected override void OnSizeChanged(EventArgs e)
        {
            // The metrics must be marked dirty before UpdateThumbPosition so that it reads an
            // AvailableWidth recomputed for the new width.
            this.metricsDirty = true;
            this.UpdateThumbPosition();

            base.OnSizeChanged (e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested height is ignored and the thumb's height, 15 after
            // InitializeComponent, is used, while x, y and width pass through unchanged.
            base.SetBoundsCore (x, y, width, this.ultraPictureBox1.Height, specified);
        }

        #endregion Control Events

        #endregion Event Subscriptions
    }
}
