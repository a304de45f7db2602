/*
 * Shows an appearance's background image at full size inside a viewport panel, lets two scroll
 * bars move it, and draws highlight lines over it at the four stretch margins held in numeric
 * editors. SetAppearance is the entry point. It loads the image (the normal one, otherwise the
 * disabled one), sizes the inner panel and the editor maxima to that image, clamps the
 * appearance's margins into the editors, and then rebuilds the scroll ranges. Each editor change
 * repaints the lines and raises MarginsChanged, and the Margins property reads the four editor
 * values back. Resizing the viewport recomputes both scroll ranges.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Shows the background image of an appearance in a scrolling panel, draws the four stretch
    /// margins over it, and lets the user edit them through four numeric editors.
    /// </summary>
    internal class ImageBackgroundStretchMarginsEditor : AppStylerDialogDependentControlBase
    {
        public ImageBackgroundStretchMarginsEditor()
        {
            // The designer controls must exist before InitializeUI, because SetAppearance touches
            // the panels, editors and scroll bars.
            InitializeComponent();
            this.InitializeUI();
        }

        #region IDisposable members

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion IDisposable members

        #region InitializeComponent

        /// <summary>
        /// pnlContainer holds the viewport panel plus the two docked scroll bar panels.
        /// </summary>
        private System.Windows.Forms.Panel pnlContainer;
        /// <summary>
        /// pnlOuter is the visible viewport. Its size sets the scroll range and the large step.
        /// </summary>
        private System.Windows.Forms.Panel pnlOuter;
        /// <summary>
        /// pnlInner carries the image at full size and is shifted to negative offsets to scroll it.
        /// Margin lines are painted on it in image coordinates.
        /// </summary>
        private System.Windows.Forms.Panel pnlInner;
        private System.Windows.Forms.Panel pnlScrollBarH;
        private System.Windows.Forms.Panel pnlScrollBarV;
        private UltraScrollBar usbHorizontal;
        private UltraScrollBar usbVertical;
        private UltraNumericEditor uneLeft;
        private UltraNumericEditor uneTop;
        private UltraNumericEditor uneRight;
        private UltraNumericEditor uneBottom;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlOuter = new System.Windows.Forms.Panel();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.pnlScrollBarH = new System.Windows.Forms.Panel();
            this.usbHorizontal = new UltraScrollBar();
            this.pnlScrollBarV = new System.Windows.Forms.Panel();
            this.usbVertical = new UltraScrollBar();
            this.uneLeft = new UltraNumericEditor();
            this.uneTop = new UltraNumericEditor();
            this.uneRight = new UltraNumericEditor();
            this.uneBottom = new UltraNumericEditor();
            this.pnlContainer.SuspendLayout();
            this.pnlOuter.SuspendLayout();
            this.pnlScrollBarH.SuspendLayout();
            this.pnlScrollBarV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.pnlContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.pnlOuter,
                                                                                       this.pnlScrollBarH,
                                                                                       this.pnlScrollBarV});
            this.pnlContainer.Location = new System.Drawing.Point(80, 40);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(248, 208);
            this.pnlContainer.TabIndex = 13;
            // 
            // pnlOuter
            // 
            this.pnlOuter.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.pnlInner});
            this.pnlOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Size = new System.Drawing.Size(231, 187);
            this.pnlOuter.TabIndex = 5;
            this.pnlOuter.Resize += new System.EventHandler(this.pnlOuter_Resize);
            // 
            // pnlInner
            // 
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(1311, 948);
            this.pnlInner.TabIndex = 0;
            this.pnlInner.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInner_Paint);
            // 
            // pnlScrollBarH
            // 
            this.pnlScrollBarH.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.usbHorizontal});
            this.pnlScrollBarH.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlScrollBarH.Location = new System.Drawing.Point(0, 187);
            this.pnlScrollBarH.Name = "pnlScrollBarH";
            this.pnlScrollBarH.Size = new System.Drawing.Size(231, 21);
            this.pnlScrollBarH.TabIndex = 7;
            // 
            // usbHorizontal
            // 
            this.usbHorizontal.AutoDisable = true;
            this.usbHorizontal.AutoSize = true;
            this.usbHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usbHorizontal.Name = "usbHorizontal";
            this.usbHorizontal.NonAutoSize = new System.Drawing.Size(315, 21);
            this.usbHorizontal.ScrollBarInfo.AutoDisable = true;
            this.usbHorizontal.ScrollBarInfo.Enabled = true;
            this.usbHorizontal.ScrollBarInfo.SetFocusOnClick = true;
            this.usbHorizontal.Size = new System.Drawing.Size(231, 21);
            this.usbHorizontal.TabIndex = 0;
            this.usbHorizontal.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usbHorizontal_Scroll);
            // 
            // pnlScrollBarV
            // 
            this.pnlScrollBarV.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.usbVertical});
            this.pnlScrollBarV.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlScrollBarV.Location = new System.Drawing.Point(231, 0);
            this.pnlScrollBarV.Name = "pnlScrollBarV";
            this.pnlScrollBarV.Size = new System.Drawing.Size(17, 208);
            this.pnlScrollBarV.TabIndex = 4;
            // 
            // usbVertical
            // 
            this.usbVertical.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left);
            this.usbVertical.AutoDisable = true;
            this.usbVertical.AutoSize = true;
            this.usbVertical.Name = "usbVertical";
            this.usbVertical.NonAutoSize = new System.Drawing.Size(24, 219);
            this.usbVertical.ScrollBarInfo.AutoDisable = true;
            this.usbVertical.ScrollBarInfo.Enabled = true;
            this.usbVertical.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.usbVertical.ScrollBarInfo.SetFocusOnClick = true;
            this.usbVertical.Size = new System.Drawing.Size(17, 187);
            this.usbVertical.TabIndex = 0;
            this.usbVertical.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usbVertical_Scroll);
            // 
            // uneLeft
            // 
            this.uneLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.uneLeft.Location = new System.Drawing.Point(8, 128);
            this.uneLeft.MaskInput = "nnnn";
            this.uneLeft.MinValue = 0;
            this.uneLeft.Name = "uneLeft";
            this.uneLeft.Size = new System.Drawing.Size(64, 21);
            this.uneLeft.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.uneLeft.TabIndex = 14;
            this.uneLeft.ValueChanged += new System.EventHandler(this.une_ValueChanged);
            this.uneLeft.Enter += new System.EventHandler(this.une_Enter);
            // 
            // uneTop
            // 
            this.uneTop.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.uneTop.Location = new System.Drawing.Point(188, 8);
            this.uneTop.MaskInput = "nnnn";
            this.uneTop.MinValue = 0;
            this.uneTop.Name = "uneTop";
            this.uneTop.Size = new System.Drawing.Size(64, 21);
            this.uneTop.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.uneTop.TabIndex = 15;
            this.uneTop.ValueChanged += new System.EventHandler(this.une_ValueChanged);
            this.uneTop.Enter += new System.EventHandler(this.une_Enter);
            // 
            // uneRight
            // 
            this.uneRight.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uneRight.Location = new System.Drawing.Point(336, 120);
            this.uneRight.MaskInput = "nnnn";
            this.uneRight.MinValue = 0;
            this.uneRight.Name = "uneRight";
            this.uneRight.Size = new System.Drawing.Size(64, 21);
            this.uneRight.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.uneRight.TabIndex = 16;
            this.uneRight.ValueChanged += new System.EventHandler(this.une_ValueChanged);
            this.uneRight.Enter += new System.EventHandler(this.une_Enter);
            // 
            // uneBottom
            // 
            this.uneBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.uneBottom.Location = new System.Drawing.Point(180, 256);
            this.uneBottom.MaskInput = "nnnn";
            this.uneBottom.MinValue = 0;
            this.uneBottom.Name = "uneBottom";
            this.uneBottom.Size = new System.Drawing.Size(64, 21);
            this.uneBottom.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.uneBottom.TabIndex = 17;
            this.uneBottom.ValueChanged += new System.EventHandler(this.une_ValueChanged);
            this.uneBottom.Enter += new System.EventHandler(this.une_Enter);
            // 
            // ImageBackgroundStretchMarginsEditor
            // 
            this.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.uneBottom,
                                                                          this.uneRight,
                                                                          this.uneTop,
                                                                          this.uneLeft,
                                                                          this.pnlContainer});
            this.Name = "ImageBackgroundStretchMarginsEditor";
            this.Size = new System.Drawing.Size(408, 288);
            this.Load += new System.EventHandler(this.ImageBackgroundStretchMarginsEditor_Load);
            this.pnlContainer.ResumeLayout(false);
            this.pnlOuter.ResumeLayout(false);
            this.pnlScrollBarH.ResumeLayout(false);
            this.pnlScrollBarV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uneLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneBottom)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent

        /// <summary>
        /// Set only by SetAppearance. While it is null, no image is shown and InitializeMargins
        /// leaves the editors alone.
        /// </summary>
        AppearanceBase appearance = null;

        #region AppearanceBase

        /// <summary>
        /// Sets up the UI with no appearance and disables app styling on this control
        /// </summary>
        private void InitializeUI()
        {
            // Starts with no appearance, so the image is empty, the editors' maxima are 0 and the
            // scroll bars have no range.
            SetAppearance(null);
            AppStylingControlBase.DisableAllAppStyling(this);
        }

        private void InitializeMargins()
        {
            // With no appearance the editors keep their current values.
            if (this.appearance == null)
                return;

			// Clamp the appearance's margins to the editors' ranges.
			//
           decimal margin = this.NormalizeValue((int)this.uneLeft.MinValue, (int)this.uneLeft.MaxValue, this.appearance.ImageBackgroundStretchMargins.Left);
            // Each margin is clamped between the editor's MinValue and MaxValue. InitializeImage
            // must run first, because it sets those maxima from the image size.
            this.uneLeft.Value = margin;
			margin = this.NormalizeValue((int)this.uneTop.MinValue, (int)this.uneTop.MaxValue, this.appearance.ImageBackgroundStretchMargins.Top);
            this.uneTop.Value = margin;
			margin = this.NormalizeValue((int)this.uneRight.MinValue, (int)this.uneRight.MaxValue, this.appearance.ImageBackgroundStretchMargins.Right);
            this.uneRight.Value = margin;
			margin = this.NormalizeValue((int)this.uneBottom.MinValue, (int)this.uneBottom.MaxValue, this.appearance.ImageBackgroundStretchMargins.Bottom);
            this.uneBottom.Value = margin;
        }

        private void InitializeImage()
        {
			Image image = null;

            if(this.appearance != null)
            {
                if(this.appearance.ImageBackground != null)
                {
                    image = this.appearance.ImageBackground;
                }
                else
                {
                    // The disabled image is used only when no normal background image is set.
                    image = this.appearance.ImageBackgroundDisabled;
                }
            }

            // With no image the size is empty, so the inner panel collapses to 0 by 0 and every
            // editor maximum becomes 0.
            Size imageSize = image != null ? image.Size : Size.Empty;



            this.pnlInner.BackgroundImage	= image;
            // The inner panel is exactly the image size; the scroll range is this size less the
            // visible outer panel.
            this.pnlInner.Size				= imageSize;

            // Left and right are limited by the image width, top and bottom by its height, so each
            // margin can span the whole image but no more.
            this.uneLeft.MaxValue			= imageSize.Width;
            this.uneTop.MaxValue			= imageSize.Height;
            this.uneRight.MaxValue			= imageSize.Width;
            this.uneBottom.MaxValue			= imageSize.Height;
        }

		/// <summary>
		/// Clamps val into min..max and returns it as a decimal for the editor's Value. For
		/// example, with min 0 and max 40, 55 gives 40, -3 gives 0 and 12 stays 12.
		/// </summary>
		private decimal NormalizeValue( int min, int max, int val )
		{
			decimal decVal = val;

			if ( decVal > max )
				decVal = max;
			else if ( decVal < min )
				decVal = min;

			return decVal;
		}

        private void InitializeHorizontalScrollBar()
        {
            if (this.usbHorizontal == null)
                return;

            int min = 0;
            // For example, a 1311 pixel image in a 231 pixel viewport gives max 1080, a small step
            // of 10 and a large step of 231.
            int max = this.pnlInner.Width - this.pnlOuter.Width;
            // When the image fits in the view, max is 0 and the scroll bar has no range.
            max = Math.Max(max, 0);

            // Small step is about one hundredth of the range, at least one pixel; a large step is
            // one viewport width.
            int one = Math.Max(max / 100, 1);
            // The floor of 1 keeps the large step positive even when the viewport has collapsed to
            // zero width.
            int many = Math.Max(this.pnlOuter.Width, 1);

            this.usbHorizontal.Initialize(min,max,one,many);
            // The scroll value can change during Initialize, so the panel offset is set again from
            // it.
            this.pnlInner.Left = -this.usbHorizontal.Value;
        }
        private void InitializeVerticalScrollBar()
        {
            if (this.usbVertical == null)
                return;

            int min = 0;
            // Same calculation as the horizontal bar, using heights instead of widths.
            int max = this.pnlInner.Height - this.pnlOuter.Height;
            max = Math.Max(max, 0);

            int one = Math.Max(max / 100, 1);
            int many = Math.Max(this.pnlOuter.Height, 1);

            this.usbVertical.Initialize(min,max,one,many);
            // Negating the scroll value puts image row Value at the top edge of the viewport.
            this.pnlInner.Top = -this.usbVertical.Value;
        }
        private void usbHorizontal_Scroll(object sender, ScrollEventArgs e)
        {
            // A new value of 200 puts pnlInner at Left -200, so image column 200 shows at the
            // viewport's left edge.
            this.pnlInner.Left = - e.NewValue;
            // Repaints the inner panel so the margin lines are drawn at the new position.
            this.pnlInner.Invalidate();
        }
        private void usbVertical_Scroll(object sender, ScrollEventArgs e)
        {
            this.pnlInner.Top = - e.NewValue;
            this.pnlInner.Invalidate();
        }
        /// <summary>
        /// A new viewport size changes both the scroll range and the large step, so both bars are
        /// rebuilt here.
        /// </summary>
        private void pnlOuter_Resize(object sender, System.EventArgs e)
        {
            this.InitializeHorizontalScrollBar();
            this.InitializeVerticalScrollBar();
        }

        #endregion

        #region SetAppearance

        /// <summary>
        /// Order matters: the image sets the editors' maxima, then margins are clamped to them,
        /// then the scroll bars use the new inner panel size.
        /// </summary>
        internal void SetAppearance(AppearanceBase appearance)
        {
            // The field is stored first because InitializeImage and InitializeMargins read it
            // rather than taking a parameter.
            this.appearance = appearance;
            this.InitializeImage();
            this.InitializeMargins();
            this.InitializeHorizontalScrollBar();
            this.InitializeVerticalScrollBar();
        }

        #endregion

        #region Margins

        internal ImageBackgroundStretchMargins Margins
        {
            get
            {
                // Built fresh on each read from the editors' decimal values. Changing the returned
                // object does not feed back into the editors.
                return new ImageBackgroundStretchMargins(Convert.ToInt32(this.uneLeft.Value), Convert.ToInt32(this.uneTop.Value), Convert.ToInt32(this.uneRight.Value), Convert.ToInt32(this.uneBottom.Value));
            }
        }

        #endregion

        #region Event Declarations
        /// <summary>
        /// Raised for every change in any of the four editors, including changes made in code.
        /// </summary>
        internal event EventHandler MarginsChanged;
        #endregion

        #region Event Raisers
        /// <summary>
        /// Called only from une_ValueChanged. Handlers run synchronously before the repaint of the
        /// inner panel is processed.
        /// </summary>
        protected virtual void OnMarginsChanged()
        {
            if(this.MarginsChanged != null)
                this.MarginsChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Event Subscriptions

        #region Inner Panel

        private void pnlInner_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.Panel pnl = sender as System.Windows.Forms.Panel;

			// Left and top lines sit one pixel inside the margin, so a margin of N marks the last
			// pixel of the N pixel edge band.
			int leftMargin   = Convert.ToInt32(this.uneLeft.Value) - 1;
			// Right and bottom margins are not reduced by one, because they are subtracted from
			// the far edge. A right margin of 4 on a 100 pixel panel draws at x 96, the first
			// pixel of the 4 pixel band.
			int rightMargin  = Convert.ToInt32(this.uneRight.Value);
			int topMargin    = Convert.ToInt32(this.uneTop.Value) - 1;
			int bottomMargin = Convert.ToInt32(this.uneBottom.Value);

			// A left margin of 0 gives x = -1, which lies outside the panel, so no line is visible
			// for a zero margin.
			Point p1 = new Point(leftMargin, 0);
			Point p2 = new Point(leftMargin, pnl.Height);
			e.Graphics.DrawLine(SystemPens.Highlight, p1, p2);

			// Right and bottom lines are measured from the far edges of the panel, which are the
			// image edges.
			p1 = new Point(pnl.Width - rightMargin, 0);
			p2 = new Point(pnl.Width - rightMargin, pnl.Height);
			e.Graphics.DrawLine(SystemPens.Highlight, p1, p2);

			p1 = new Point(0, topMargin);
			p2 = new Point(pnl.Width, topMargin);
			e.Graphics.DrawLine(SystemPens.Highlight, p1, p2);

			// Both points span the full panel width, so each horizontal line crosses the whole
			// image.
			p1 = new Point(0, pnl.Height - bottomMargin);
			p2 = new Point(pnl.Width, pnl.Height - bottomMargin);
			e.Graphics.DrawLine(SystemPens.Highlight, p1, p2);
        }

        #endregion Inner Panel

        #region Editors

        private void une_ValueChanged(object sender, EventArgs e)
        {
            // Invalidating the inner panel redraws the highlight lines at the new margin values.
            this.pnlInner.Invalidate();
			// Raised on every editor change, including each set made by InitializeMargins.
			this.OnMarginsChanged();
        }

        private void une_Enter(object sender, System.EventArgs e)
        {
			// This handler is attached only to the four numeric editors, so the cast always finds
			// one of them.
			Infragistics.Win.UltraWinEditors.UltraNumericEditor une = sender as Infragistics.Win.UltraWinEditors.UltraNumericEditor;
			// The whole number is selected on entry so typing replaces it.
			une.SelectAll();
        }

        #endregion Editors

        #region Control

        private void ImageBackgroundStretchMarginsEditor_Load(object sender, System.EventArgs e)
        {
            // The scroll bar panels are sized when the control loads, from scaled system metrics
            // plus one pixel, overriding the designer sizes.
            this.pnlScrollBarV.Width = ScaledSystemInformation.GetVerticalScrollBarWidth(this) + 1;

            this.pnlScrollBarH.Height = ScaledSystemInformation.GetHorizontalScrollBarHeight(this) + 1;
        }

        #endregion Control

        #endregion Event Subscriptions
    }
}
