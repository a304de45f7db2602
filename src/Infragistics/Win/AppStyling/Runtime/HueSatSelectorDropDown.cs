/*
 * A colour drop-down that also tracks a hue and saturation and shows them in a preview strip and a
 * caption under its button. All instances share one HueSatSelector, created on first use, as the
 * control shown when dropped. InitializeDropDownControl loads that selector with this instance's
 * colour, hue and saturation. While this instance's handlers are hooked, the selector's
 * HueSatChanged copies its hue and saturation here, sets the base colour and re-raises
 * HueSatChanged, and its OK button closes the drop-down. Hue and Saturation are read-only and
 * change only through that event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    [Designer("Infragistics.Win.AppStyling.Runtime.ColorDropDownBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    internal class HueSatSelectorDropDown : ColorDropDownBase
    {
        #region Member Variables
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Caps the caption label's width.
        /// </summary>
        private const Int32 LABEL_WIDTH = 100;
        
        /// <summary>
        /// One selector for every instance; DisposeSharedHueSatSelector releases it, and the next
        /// read of SharedHueSatSelector builds a new one.
        /// </summary>
        private static HueSatSelector sharedHueSatSelector;
        private HueSatPreview			hueSatPreview;
        private UltraLabelEx			lblColorCategory;
        /// <summary>
        /// Only set from the shared selector in SharedHueSatSelector_HueSatChanged. It starts at 0
        /// and saturation starts at 1, the values the selector derives from Red, the InitialColor.
        /// </summary>
        private Int32         			hue;
        private Single					saturation = 1f;

        #endregion //Member Variables

        #region Constructor
        public HueSatSelectorDropDown()
            :
            base()
        {
			// This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }
        #endregion //Constructor

        #region Dispose
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HueSatSelectorDropDown));
            this.SuspendLayout();
            // 
            // HueSatSelectorDropDown
            // 
            this.Name = "HueSatSelectorDropDown";
            this.Size = new System.Drawing.Size(320, 104);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

        #region Methods

        #region Static

        #region DisposeSharedHueSatSelector
        /// <summary>
        /// Does nothing when no selector has been built; otherwise it disposes the selector and
        /// clears the field so the next access recreates it.
        /// </summary>
        public static void DisposeSharedHueSatSelector()
        {
            if (sharedHueSatSelector != null)
            {
                sharedHueSatSelector.Dispose();
                sharedHueSatSelector = null;
            }
        }
        #endregion //DisposeSharedHueSatSelector

        #endregion //Static

        #region InitializeFromColor
        /// <summary>
        /// This writes through SharedHueSatSelector, so the selector is built if it does not
        /// exist yet.
        /// </summary>
        internal void InitializeFromColor(System.Drawing.Color color)
        {
			// When we apply the initialization color, we raise an event
			// which allows the dde to apply an rad/lin gradient to the 
			// button's appearance. However, because that hasn't been
			// done at this point, we need to temporarily set the current
			// color to the intialize color first.
			//
			SharedHueSatSelector.Color = base.Color;

            // Hooked only for the next assignment, so the selector's HueSatChanged updates this
            // instance's hue, saturation and base colour.
            this.HookDropDownControlEvents();

			try
			{
            // If ColorSelector.IsSameColor judges this colour equal to the one just set, the
            // selector's setter returns without raising HueSatChanged and nothing changes here.
            SharedHueSatSelector.Color = color;
			}
			finally
			{
            // Unhooked in the finally, so an exception from the selector does not leave this
            // instance listening to the shared selector.
            this.UnHookDropDownControlEvents();
        }
        }
        #endregion //InitializeFromColor


        #endregion //Methods

        #region Properties

        #region Public

        #region Hue
        public Int32 Hue
        {
            get { return this.hue; }
        }
        #endregion //Hue

        #region Saturation
        public Single Saturation
        {
            get { return this.saturation; }
        }
        #endregion //Saturation

        #region Text
        /// <summary>
        /// Makes Text visible, browsable and serialized in the designer; its value is shown in the
        /// caption label.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override String Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        #endregion //Text


        #endregion //Public

        #region Internal

        #region SharedHueSatSelector

		internal static HueSatSelector SharedHueSatSelector
        {
            get
            {
                // Created on first access, with AppStylingControlBase.DisableAllAppStyling applied
                // to it.
                if (null == sharedHueSatSelector)
                {
                    sharedHueSatSelector = new HueSatSelector();
                    AppStylingControlBase.DisableAllAppStyling(sharedHueSatSelector);
                }

                return sharedHueSatSelector; 
            }
        } 
        #endregion //SharedHueSatSelector

        #endregion //Internal

        #region Protected

        #region DropDownControl

        /// <summary>
        /// Returns the control to display in the dropdown
        /// </summary>
        internal override System.Windows.Forms.Control DropDownControl
        {
            get { return SharedHueSatSelector; }
        }

        #endregion //DropDownControl

        #region InitialColor

        internal override Color InitialColor
        {
            // Red, the same colour the selector starts from in its own InitializeUI.
            get { return Color.Red; }
        }

        #endregion //InitialColor

        #endregion //Protected

        #region Private

        #region PlaceHolderImage

        internal override System.Drawing.Image PlaceHolderImage
        {
            get
            {
                return HueSatSelector.PlaceHolderImage;
            }
        }

        #endregion //PlaceHolderImage

        #region PreferredSize

        internal override System.Drawing.Size PreferredSize
        {
            get
            {
                // Each part adds its height plus a 1 pixel gap, or 0 before InitializeUI has
                // created it; e.g. a base height of 30 with a preview of 8 and a label of 15 gives
                // 30 + 9 + 16 = 55.
                Int32 hueSlider = this.hueSatPreview == null ? 0 : this.hueSatPreview.Height + 1;
                Int32 label = this.lblColorCategory == null ? 0 : this.lblColorCategory.Height + 1;
                Int32 labelWidth = lblColorCategory == null ? 0 : lblColorCategory.Width;

                // Width is the wider of the base size and the caption.
                Int32 width = Math.Max(base.PreferredSize.Width, labelWidth);
                Int32 height = base.PreferredSize.Height + hueSlider + label;

                return new Size(width, height);
            }
        }

        #endregion //PreferredSize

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

		#endregion //Events

        #region Overriden methods
        #region InitializeUI
        internal override void InitializeUI()
        {
            base.InitializeUI();

            // Centres the button horizontally; BoundsSpecified.X leaves its size and vertical
            // position unchanged.
            this.ultraDropDownButton1.SetBounds((this.Width - ultraDropDownButton1.Width) / 2, 0, 0, 0, BoundsSpecified.X);
            this.hueSatPreview = new HueSatPreview();
            // The preview sits 1 pixel below the button, as wide as it and a third of its height,
            // e.g. 8 pixels for a 24 pixel button with integer division.
            this.hueSatPreview.SetBounds(this.ultraDropDownButton1.Bounds.X, this.ultraDropDownButton1.Bottom + 1, this.ultraDropDownButton1.Width, this.ultraDropDownButton1.Height / 3);
            this.hueSatPreview.SetHueSat(this.Hue, this.Saturation);
            this.Controls.Add(this.hueSatPreview);

			this.lblColorCategory = new UltraLabelEx();
			// A zero height in MaximumSize leaves the height unbounded, so only the width is
			// capped at LABEL_WIDTH.
			this.lblColorCategory.MaximumSize = new Size( HueSatSelectorDropDown.LABEL_WIDTH, 0 );
			this.lblColorCategory.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            this.lblColorCategory.Text = this.Text;
			// Sized to its text within the width cap, then centred 1 pixel below the preview.
			this.lblColorCategory.Size = this.lblColorCategory.PreferredSize;
            this.lblColorCategory.Location = new Point((this.Width - lblColorCategory.Width) / 2, this.hueSatPreview.Bottom + 1);
            this.Controls.Add(this.lblColorCategory);
        }
        #endregion //InitializeUI

        #region InitializeDropDownControl
        internal override void InitializeDropDownControl()
        {
            // Color is set first. Hue and Saturation then overwrite the values derived from it,
            // and each one that differs makes UpdateProps rebuild the selector's colour at
            // lightness 0.5.
            SharedHueSatSelector.Color = base.Color;
            SharedHueSatSelector.Hue = this.Hue;
            SharedHueSatSelector.Saturation = this.Saturation;
        } 
        #endregion //InitializeDropDownControl

        #region HookDropDownControlEvents
        internal override void HookDropDownControlEvents()
        {
            // Each hook must be paired with UnHookDropDownControlEvents; otherwise the shared
            // selector keeps a reference to this instance and keeps raising events into it.
            SharedHueSatSelector.HueSatChanged += new EventHandler(SharedHueSatSelector_HueSatChanged);
            SharedHueSatSelector.OkClicked += new EventHandler(this.SharedHueSatSelector_OkClicked);
        }
        #endregion //HookDropDownControlEvents

        #region UnHookDropDownControlEvents
        internal override void UnHookDropDownControlEvents()
        {
            SharedHueSatSelector.HueSatChanged -= new EventHandler(SharedHueSatSelector_HueSatChanged);
            SharedHueSatSelector.OkClicked -= new EventHandler(this.SharedHueSatSelector_OkClicked);
        } 
        #endregion //UnHookDropDownControlEvents

        #region OnColorChanged
        /// <summary>
        /// The hue and saturation are read from this instance's fields rather than from the
        /// shared selector, so the preview shows this instance's own values.
        /// </summary>
        internal override void OnColorChanged(Color originalColor)
        {
            // Refreshes the preview before the base implementation runs.
            this.hueSatPreview.SetHueSat(this.Hue, this.Saturation);

            base.OnColorChanged(originalColor);
        }
        #endregion //OnColorChanged

        #region OnTextChanged

        protected override void OnTextChanged(EventArgs e)
        {
            // Before InitializeUI has built the caption there is nothing to lay out again, so only
            // the base handler runs.
            if (null != this.lblColorCategory)
            {
                this.lblColorCategory.Text = this.Text;
				this.lblColorCategory.Size = this.lblColorCategory.PreferredSize;
                this.SetBounds(0, 0, 0, 0, BoundsSpecified.Height);
                // The preview is placed from the button's position and the caption from the
                // preview's, so the button must move first.
                this.ultraDropDownButton1.Location = new System.Drawing.Point((this.Width - ultraDropDownButton1.Width) / 2, 0);
                this.hueSatPreview.Location = new Point(this.ultraDropDownButton1.Left, this.ultraDropDownButton1.Bottom + 1);
                this.lblColorCategory.Location = new Point((this.Width - lblColorCategory.Width) / 2, this.hueSatPreview.Bottom + 1);
            }

            base.OnTextChanged(e);
        }
        #endregion //OnTextChanged

        #endregion //Overriden methods

        #region Event Handlers

		#region SharedHueSatSelector_HueSatChanged
		private void SharedHueSatSelector_HueSatChanged( object sender, EventArgs e )
		{
			HueSatSelector selector = sender as HueSatSelector;

			// Set the hue, sat setter props so that OnColorChanged and the gradient
			// colors we set there are applied to the button's appearance.
			// They will be reset when we get the inherited ColorChanged notification
			this.hue = selector.Hue;
			this.saturation = selector.Saturation;

			base.Color = selector.Color;
			// Raised after base.Color is set, so listeners see this instance's colour, hue and
			// saturation together.
			this.OnHueSatChanged();
		}
		#endregion //SharedHueSatSelector_HueSatChanged

		#region SharedHueSatSelector_OkClicked
		private void SharedHueSatSelector_OkClicked( object sender, EventArgs e )
		{
			// The owning form, if there is one, is activated before CloseUp.
			Form owner = this.FindForm();

			if ( owner != null )
				owner.Activate();

			this.CloseUp();
		} 
		#endregion //SharedHueSatSelector_OkClicked

        #endregion //Event Handlers
    }
}
