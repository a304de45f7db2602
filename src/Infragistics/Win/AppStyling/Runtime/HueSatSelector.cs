/*
 * A user control for picking a hue and a saturation, either with two track bars or by seeding them
 * from a drop-down colour selector, with a preview strip and an OK button. Every change, whether
 * from a track bar, the drop-down or the public Color, Hue and Saturation setters, goes through
 * UpdateProps. UpdateProps derives the other two values, stores all three, pushes them into the
 * child controls and raises HueSatChanged. While it writes the controls it detaches their
 * value-change handlers. InitializeComponent must run before InitializeUI, which swaps the
 * designer's placeholder panels for the real controls.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.UltraImageEditor;

namespace Infragistics.Win.AppStyling.Runtime
{
    internal class HueSatSelector : UserControl
    {
        #region Member Variables
		private Container			components;
        private System.Windows.Forms.Panel _tcsddInitializeColorPlaceHolder;
        private Infragistics.Win.Misc.UltraLabel lblInitialize;
        private System.Windows.Forms.Panel _tbSaturationTrackBarPlaceholder;
        private System.Windows.Forms.Panel _tbHueTrackBarPlaceHolder;
        private Infragistics.Win.Misc.UltraLabel lblSaturation;
        private Infragistics.Win.Misc.UltraLabel lblHue;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Panel _hueSatPreviewPlaceholder;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbDivider;
        private Infragistics.Win.Misc.UltraGroupBox grpPalette;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private System.Windows.Forms.Panel pnlMain;

		/// <summary>
		/// Shared by every instance; created on the first read of PlaceHolderImage.
		/// </summary>
		internal static Bitmap placeHolderImage = null;
        /// <summary>
        /// Tells UpdateProps which value the caller changed, and so which other two it must derive.
        /// </summary>
        private enum ChangeType
        {
            Color,
            Hue,
            Saturation
        }
        
        /// <summary>
        /// Hue in whole degrees, up to 360 to match the hue track bar's maximum.
        /// </summary>
        private Int32				hue;
        private TabbedColorSelectorDropDown tcsddInitializeColor;
        private HueSatPreview		hueSatPreview;
        private HueSatTrackBar		tbHue;
        private HueSatTrackBar		tbSaturation;
        /// <summary>
        /// Saturation from 0 to 1; the saturation track bar shows it scaled by 255. It starts at 1
        /// to match that bar, which InitializeUI sets to its maximum.
        /// </summary>
        private Single				saturation = 1f;
        /// <summary>
        /// Starts empty, so the first assignment of Red in InitializeUI is compared against Empty.
        /// </summary>
        private Color				color = Color.Empty;

        /// <summary>
        /// Size of the blank placeholder bitmap.
        /// </summary>
        private static readonly Size ColorBoxSize = new Size(23, 23);
        #endregion //Member Variables

        #region Constructor
        public HueSatSelector()
        {
            // InitializeComponent must come first: InitializeUI replaces the placeholder panels it
            // creates, and LocalizeStrings overwrites the label texts it sets.
            this.InitializeComponent();
            this.InitializeUI();
            this.LocalizeStrings();
        }
        #endregion //Constructor

        #region Dispose

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Detaches the handlers on the child track bars and drop-down before the
                // components are disposed.
                this.UnHookEvents();

                if (this.components != null)
                    this.components.Dispose();
            }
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
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HueSatSelector));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.grpPalette = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.lblInitialize = new Infragistics.Win.Misc.UltraLabel();
            this._tcsddInitializeColorPlaceHolder = new System.Windows.Forms.Panel();
            this.upbDivider = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this._hueSatPreviewPlaceholder = new System.Windows.Forms.Panel();
            this._tbSaturationTrackBarPlaceholder = new System.Windows.Forms.Panel();
            this._tbHueTrackBarPlaceHolder = new System.Windows.Forms.Panel();
            this.lblHue = new Infragistics.Win.Misc.UltraLabel();
            this.lblSaturation = new Infragistics.Win.Misc.UltraLabel();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpPalette)).BeginInit();
            this.grpPalette.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.grpPalette);
            this.pnlMain.Controls.Add(this.upbDivider);
            this.pnlMain.Controls.Add(this.ultraLabel1);
            this.pnlMain.Controls.Add(this._hueSatPreviewPlaceholder);
            this.pnlMain.Controls.Add(this._tbSaturationTrackBarPlaceholder);
            this.pnlMain.Controls.Add(this._tbHueTrackBarPlaceHolder);
            this.pnlMain.Controls.Add(this.lblHue);
            this.pnlMain.Controls.Add(this.lblSaturation);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(296, 210);
            this.pnlMain.TabIndex = 42;
            // 
            // grpPalette
            // 
            this.grpPalette.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance.BackColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.grpPalette.Appearance = appearance;
            this.grpPalette.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpPalette.Controls.Add(this.btnOK);
            this.grpPalette.Controls.Add(this.lblInitialize);
            this.grpPalette.Controls.Add(this._tcsddInitializeColorPlaceHolder);
            this.grpPalette.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.grpPalette.Location = new System.Drawing.Point(1, 1);
            this.grpPalette.Name = "grpPalette";
            this.grpPalette.Size = new System.Drawing.Size(294, 31);
            this.grpPalette.TabIndex = 52;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.Appearance = appearance2;
            this.btnOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnOK.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.btnOK.HotTrackAppearance = appearance3;
            this.btnOK.Location = new System.Drawing.Point(253, 4);
            this.btnOK.Name = "btnOK";
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            this.btnOK.PressedAppearance = appearance4;
            this.btnOK.ShowFocusRect = false;
            this.btnOK.ShowOutline = false;
            this.btnOK.Size = new System.Drawing.Size(34, 22);
            this.btnOK.TabIndex = 45;
            this.btnOK.Text = "OK";
            this.btnOK.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.btnOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblInitialize
            // 
            this.lblInitialize.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance5.FontData.BoldAsString = "True";
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 9.5F;
            appearance5.ForeColor = System.Drawing.Color.White;
            appearance5.TextVAlignAsString = "Middle";
            this.lblInitialize.Appearance = appearance5;
            this.lblInitialize.Location = new System.Drawing.Point(6, 2);
            this.lblInitialize.Name = "lblInitialize";
            this.lblInitialize.Size = new System.Drawing.Size(144, 26);
            this.lblInitialize.TabIndex = 43;
            this.lblInitialize.Text = "Initialize From Color:";
            // 
            // _tcsddInitializeColorPlaceHolder
            // 
            this._tcsddInitializeColorPlaceHolder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._tcsddInitializeColorPlaceHolder.Location = new System.Drawing.Point(151+10, 6);
            this._tcsddInitializeColorPlaceHolder.Name = "_tcsddInitializeColorPlaceHolder";
            this._tcsddInitializeColorPlaceHolder.Size = new System.Drawing.Size(39, 26);
            this._tcsddInitializeColorPlaceHolder.TabIndex = 44;
            // 
            // upbDivider
            // 
            appearance6.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance6.ImageBackground")));
            this.upbDivider.Appearance = appearance6;
            this.upbDivider.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbDivider.Location = new System.Drawing.Point(10, 139);
            this.upbDivider.Name = "upbDivider";
            this.upbDivider.Size = new System.Drawing.Size(278, 2);
            this.upbDivider.TabIndex = 51;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.FontData.BoldAsString = "True";
            appearance7.FontData.Name = "Trebuchet MS";
            appearance7.FontData.SizeInPoints = 9.5F;
            appearance7.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance7;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 145);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(278, 23);
            this.ultraLabel1.TabIndex = 50;
            this.ultraLabel1.Text = "Range Preview";
            // 
            // _hueSatPreviewPlaceholder
            // 
            this._hueSatPreviewPlaceholder.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this._hueSatPreviewPlaceholder.BackColor = System.Drawing.Color.FromArgb(200, 202, 206);
            this._hueSatPreviewPlaceholder.Location = new System.Drawing.Point(8, 169);
            this._hueSatPreviewPlaceholder.Name = "_hueSatPreviewPlaceholder";
            this._hueSatPreviewPlaceholder.Size = new System.Drawing.Size(278, 24);
            this._hueSatPreviewPlaceholder.TabIndex = 49;
            // 
            // _tbSaturationTrackBarPlaceholder
            // 
            this._tbSaturationTrackBarPlaceholder.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this._tbSaturationTrackBarPlaceholder.Location = new System.Drawing.Point(8, 106);
            this._tbSaturationTrackBarPlaceholder.Name = "_tbSaturationTrackBarPlaceholder";
            this._tbSaturationTrackBarPlaceholder.Size = new System.Drawing.Size(278, 24);
            this._tbSaturationTrackBarPlaceholder.TabIndex = 48;
            // 
            // _tbHueTrackBarPlaceHolder
            // 
            this._tbHueTrackBarPlaceHolder.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this._tbHueTrackBarPlaceHolder.Location = new System.Drawing.Point(8, 57);
            this._tbHueTrackBarPlaceHolder.Name = "_tbHueTrackBarPlaceHolder";
            this._tbHueTrackBarPlaceHolder.Size = new System.Drawing.Size(278, 24);
            this._tbHueTrackBarPlaceHolder.TabIndex = 47;
            // 
            // lblHue
            // 
            this.lblHue.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance8.BackColor = System.Drawing.Color.Transparent;
            appearance8.FontData.BoldAsString = "True";
            appearance8.FontData.Name = "Trebuchet MS";
            appearance8.FontData.SizeInPoints = 9.5F;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.lblHue.Appearance = appearance8;
            this.lblHue.Location = new System.Drawing.Point(8, 37);
            this.lblHue.Name = "lblHue";
            this.lblHue.Size = new System.Drawing.Size(278, 17);
            this.lblHue.TabIndex = 45;
            this.lblHue.Text = "Hue";
            // 
            // lblSaturation
            // 
            this.lblSaturation.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.FontData.BoldAsString = "True";
            appearance9.FontData.Name = "Trebuchet MS";
            appearance9.FontData.SizeInPoints = 9.5F;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.lblSaturation.Appearance = appearance9;
            this.lblSaturation.Location = new System.Drawing.Point(8, 86);
            this.lblSaturation.Name = "lblSaturation";
            this.lblSaturation.Size = new System.Drawing.Size(278, 17);
            this.lblSaturation.TabIndex = 46;
            this.lblSaturation.Text = "Saturation";
            // 
            // HueSatSelector
            // 
            this.Controls.Add(this.pnlMain);
            this.Name = "HueSatSelector";
            this.Size = new System.Drawing.Size(296, 210);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpPalette)).EndInit();
            this.grpPalette.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

        #region Methods
        #region Private
        private void InitializeUI()
        {
            this.tbHue = new HueSatTrackBar();
            // 360 lets the bar hold any whole-degree hue, including the 360 that rounding
            // Color.GetHue can yield.
            this.tbHue.Maximum = 360;
            Utils.ReplacePlaceHolderControl(this._tbHueTrackBarPlaceHolder, this.tbHue);
            // Initial hue image; tbHue_Resize builds a new one on each resize and disposes the one
            // it replaces.
            this.tbHue.BackgroundImage = this.tbHue.CreateHueImage();

            this.tbSaturation = new HueSatTrackBar();
            // The saturation bar works in steps from 0 to 255. UpdateProps multiplies by 255 and
            // tbSaturation_ValueChanged divides by 255 to convert to and from the 0 to 1 field.
            this.tbSaturation.Maximum = 255;
            this.tbSaturation.Value = this.tbSaturation.Maximum;
            Utils.ReplacePlaceHolderControl(this._tbSaturationTrackBarPlaceholder, this.tbSaturation);

            this.tcsddInitializeColor = new TabbedColorSelectorDropDown();
            Utils.ReplacePlaceHolderControl(this._tcsddInitializeColorPlaceHolder, this.tcsddInitializeColor);

            this.hueSatPreview = new HueSatPreview();
            Utils.ReplacePlaceHolderControl(this._hueSatPreviewPlaceholder, hueSatPreview);

            // The events are hooked before the starting colour is assigned: UpdateProps unhooks
            // the UI events while it writes the controls and hooks them once again in its finally.
            this.HookEvents();
            // Red has hue 0 and saturation 1, so UpdateProps writes 0 to the hue bar and 255 to
            // the saturation bar.
            this.Color = Color.Red; 
        }
        

        /// <summary>
        /// Hooks the lifetime handlers, which rebuild the hue image on resize and paint the
        /// saturation gradient, plus the value-change handlers that UpdateProps toggles.
        /// </summary>
        private void HookEvents()
        {
            this.tbHue.Resize += new EventHandler(tbHue_Resize);
            this.tbSaturation.Paint += new PaintEventHandler(tbSaturation_Paint);
            this.HookUIEvents();
        }

        /// <summary>
        /// Only these value-change handlers are detached and reattached by UpdateProps; the Resize
        /// and Paint handlers stay attached.
        /// </summary>
        private void HookUIEvents()
        {
            tbHue.ValueChanged += new EventHandler(tbHue_ValueChanged);
            tbSaturation.ValueChanged += new EventHandler(tbSaturation_ValueChanged);
            this.tcsddInitializeColor.ColorChanged += new ColorChangedEventHandler(tcsddInitializeColor_ColorChanged);
        }

        private void UnHookEvents()
        {
            this.tbHue.Resize -= new EventHandler(tbHue_Resize);
            this.tbSaturation.Paint -= new PaintEventHandler(tbSaturation_Paint);
            this.UnHookUIEvents();
        }        

        private void UnHookUIEvents()
        {
            tbHue.ValueChanged -= new EventHandler(tbHue_ValueChanged);
            tbSaturation.ValueChanged -= new EventHandler(tbSaturation_ValueChanged);
            this.tcsddInitializeColor.ColorChanged -= new ColorChangedEventHandler(tcsddInitializeColor_ColorChanged);
        }

        private void LocalizeStrings()
        {
            // Resource strings replace the texts set in InitializeComponent.
            lblInitialize.Text = SR.GetString("HueSatSelector_InitializeFromColor");
            lblHue.Text = SR.GetString("HueSatSelector_Hue");
            lblSaturation.Text = SR.GetString("HueSatSelector_Saturation");
            ultraLabel1.Text = SR.GetString("HueSatSelector_RangePreview");
            
            btnOK.Text = SR.GetString("HueSatSelector_OkButton");
        }        

        /// <summary>
        /// Updates other props and the UI in response to a change of one of the props.
        /// </summary>
        private void UpdateProps(ChangeType changeType, Object newValue)
        {
            // Without this, writing tbHue.Value or tbSaturation.Value below would raise
            // ValueChanged, call back into the Hue or Saturation setter and re-enter UpdateProps
            // with the bar's truncated value.
            this.UnHookUIEvents();
            
            Color color = Color.Empty;
			Int32 hue = 0;
			Single sat = 0.0f;

			try
			{
			// An early return inside the switch still passes through the finally, so the handlers
			// are reattached.
			switch (changeType)
				{
				case ChangeType.Color:
					{
						if (!(newValue is System.Drawing.Color))
							return;

						color = (Color)newValue;
						
                            // Color.GetHue gives degrees from 0 to 360; rounding to whole degrees,
                            // e.g. 359.6 to 360, keeps the result within the hue bar's range.
                            hue = (int)Math.Round(color.GetHue(), 0);

						// Only hue and saturation are kept from the colour, not its lightness, so
						// later Hue or Saturation changes rebuild the colour at lightness 0.5.
						sat = color.GetSaturation();

						break;
					}
					case ChangeType.Hue:
					{
						if (!(newValue is Int32))
							return;

						hue = (Int32)newValue;
						sat = this.saturation;
						// The colour is rebuilt at a fixed lightness of 0.5 with the stored
						// saturation.
						color = XPItemColor.ColorFromHLS(hue, 0.5f, sat);
						break;
					}
					case ChangeType.Saturation:
					{
						if (!(newValue is Single))
							return;

						sat = (Single)newValue;
						hue = this.hue;
						color = XPItemColor.ColorFromHLS(hue, 0.5f, sat);
						break;
					}
                    default:
                        return;
				}

				// Compared before the field is overwritten. Only a hue change alters the
				// saturation gradient, which tbSaturation_Paint draws from Hue.
				bool hueChanged = this.hue != hue;

				this.hue = hue;
				this.saturation = sat;
				this.color = color;

				this.tbHue.Value = hue;
				// Truncates, e.g. saturation 0.5 gives 127 and 1 gives 255.
				this.tbSaturation.Value = (Int32)(sat * 255);
				this.tcsddInitializeColor.Color = color;

				// Need to redraw the gradient so it's consistent with the current hue.
				//
				if (hueChanged)
					this.tbSaturation.Invalidate();

				// The preview receives the stored values, with saturation still from 0 to 1.
				this.hueSatPreview.SetHueSat(this.hue, this.saturation);

				// Raised after every field and control has been updated, so handlers read
				// consistent values.
				this.OnHueSatChanged();
			}
			finally
			{
            this.HookUIEvents();
        }
        }
        #endregion //Private
        #region Public
		/// <summary>
		/// Gets or sets the <see cref="Color"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="Color"/> is based on the <see cref="Hue"/> and <see cref="Saturation"/> values exposed by this class.</p>
		/// </remarks>
        public Color Color
        {
            get 
            {
                return this.color; 
            }
            set
            {
                // Colours that ColorSelector.IsSameColor judges equal are ignored, so no
                // HueSatChanged is raised.
                if (ColorSelector.IsSameColor(this.color, value))
                    return;

                this.UpdateProps(ChangeType.Color, value);
            }
        }

		/// <summary>
		/// Gets or sets the hue.
		/// </summary>
        public Int32 Hue
        {
            get 
            {
                return this.hue; 
            }
            set 
            {
                // The valid range is the hue bar's own limits; the upper one is 360, as set in
                // InitializeUI.
                if (value < this.tbHue.Minimum || value > this.tbHue.Maximum)
                {
                    throw new ArgumentOutOfRangeException("Hue", value, String.Format("Hue must be between {0} and {1}", this.tbHue.Minimum, this.tbHue.Maximum));
                }

                if (this.hue == value)
                    return;

                this.UpdateProps(ChangeType.Hue, value);
            }
        }

        public Single Saturation
        {
            get 
            {
                return this.saturation; 
            }
            set
            {
                // Both ends, 0 and 1, are allowed.
                if (value < 0 || value > 1f)
                    throw new ArgumentOutOfRangeException("Hue", value, "Saturation must be between 0 and 1");

                if (this.saturation == value)
                    return;

                this.UpdateProps(ChangeType.Saturation, value);
            }
        }
        #endregion //Public

        #endregion //Methods

        #region Properties

        #region Private

        #region PlaceHolderImage

        /// <summary>
        /// Built once as a blank ColorBoxSize bitmap and returned to every later caller.
        /// </summary>
        internal static Bitmap PlaceHolderImage
        {
            get
            {
                if (HueSatSelector.placeHolderImage == null)
                    HueSatSelector.placeHolderImage = new Bitmap(ColorBoxSize.Width, ColorBoxSize.Height);

                return HueSatSelector.placeHolderImage;
            }
        } 
        #endregion //PlaceHolderImage

        #endregion //Private

        #endregion //Properties

        #region Events

        #region HueSatChanged
		public event EventHandler HueSatChanged;

		/// <summary>
		/// Called after the <see cref="HueSatChanged"/> event has fired. Callers can override this method to preform additional processing.
		/// </summary>
		protected virtual void OnHueSatChanged()
		{
			if ( this.HueSatChanged != null )
				this.HueSatChanged( this, EventArgs.Empty );
		} 
        #endregion //HueSatChanged

		#region OkClicked
		/// <summary>
		/// Event that is fired when the ok button is clicked
		/// </summary>
		public event EventHandler OkClicked;

		/// <summary>
		/// Called after the <see cref="OkClicked"/> event has fired. Callers can override this method to preform additional processing.
		/// </summary>
		protected virtual void OnOkClicked()
		{
			if ( this.OkClicked != null )
				this.OkClicked( this, EventArgs.Empty );
		}
		#endregion // OkClicked

		#endregion //Events

        #region Event Handlers

        #region tbHue_Resize
        /// <summary>
        /// Builds a new hue image sized for the bar, swaps it in and only then disposes the old
        /// one, so the bar is never left holding a disposed image.
        /// </summary>
        private void tbHue_Resize(object sender, EventArgs e)
        {
            HueSatTrackBar trackBar = sender as HueSatTrackBar;
            
            Bitmap image = trackBar.CreateHueImage();
            Image old = trackBar.BackgroundImage;
            trackBar.BackgroundImage = image;

            if (old != null)
                old.Dispose();
        }
        #endregion //tbHue_Resize

        #region tbHue_ValueChanged
        private void tbHue_ValueChanged(object sender, EventArgs e)
        {
            HueSatTrackBar trackBar = sender as HueSatTrackBar;
            // Goes through the Hue setter for its range check. This handler is detached while
            // UpdateProps writes the bar, so it does not fire for UpdateProps' own writes.
            this.Hue = trackBar.Value;
        }
        #endregion //tbHue_ValueChanged

        #region tbSaturation_Paint
        /// <summary>
        /// Paint the custom background that indicates the range of colors
        /// for the selected hue.
        /// </summary>
        private void tbSaturation_Paint(object sender, PaintEventArgs e)
        {
            HueSatTrackBar trackBar = sender as HueSatTrackBar;
            Rectangle rect = trackBar.TrackRect;

            // Both ends use the current hue at lightness 0.5, from saturation 0 on the left to 1
            // on the right, matching the bar's 0 to 255 scale.
            Color gray = XPItemColor.ColorFromHLS(this.Hue, 0.5f, 0f);
            Color white = XPItemColor.ColorFromHLS(this.Hue, 0.5f, 1f);

            // Shift the brush left one pixel so that we don't have a gap during the
            // scroll. This is most notable during keyboard navigation where the ui draws
            // corners at the end of the track.
            //
            rect.X -= 1;

            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, gray, white, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            rect.X += 1;

            e.Graphics.FillRectangle(brush, rect);
            brush.Dispose();
        }
        #endregion //tbSaturation_Paint

        #region tbSaturation_ValueChanged
        private void tbSaturation_ValueChanged(object sender, EventArgs e)
        {
            HueSatTrackBar trackBar = sender as HueSatTrackBar;
            // Float division maps the bar's 0 to 255 back to 0 to 1, e.g. 127 gives about 0.498.
            this.Saturation = (Single)trackBar.Value/255;
        }
        #endregion //tbSaturation_ValueChanged

        #region tcsddInitializeColor_ColorChanged
        private void tcsddInitializeColor_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
        {
            // The drop-down's colour is passed through Utils.GetActualColor before it reaches the
            // Color setter and UpdateProps.
            Color color = Utils.GetActualColor(this.tcsddInitializeColor.Color);
            this.Color = color;
        }
        #endregion //tcsddInitializeColor_ColorChanged

        #region btnOK_Click
        /// <summary>
        /// When the user clicks the ok button we want to notify the dropdown so that it can
        /// commit the value and close the dropdown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.OnOkClicked();
        } 
        #endregion //btnOK_Click


        #endregion //Event Handlers
    }
}
