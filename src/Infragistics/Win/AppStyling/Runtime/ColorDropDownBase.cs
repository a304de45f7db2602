/*
 * Provides a compact color picker: a drop-down button that shows a placeholder image, with a draw
 * filter painting the current Color over it, and a popup container that shows the control a
 * subclass supplies through DropDownControl. The constructor builds the button and the popup, then
 * InitializeUI wires up the popup, the draw filter and the sizing. Each drop-down calls
 * InitializeDropDownControl and HookDropDownControlEvents, and each close-up calls
 * UnHookDropDownControlEvents, so subclass handlers stay attached only while the popup is open.
 * Setting Color repaints the button and raises ColorChanged with the previous color.
 */
namespace Infragistics.Win.AppStyling.Runtime {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraImageEditor;
    using System.Drawing.Design;
    using System.ComponentModel.Design;
    using System.ComponentModel;
    using Infragistics.Win.Misc;

    [Designer("Infragistics.Win.AppStyling.Runtime.ColorDropDownBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    internal abstract class ColorDropDownBase : AppStylingControlBase {

        #region Required Designer Variable

        internal Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButton1;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
        private System.ComponentModel.IContainer components;

        #endregion // Required Designer Variable - Do not modify

        private Color color = SystemColors.Control;

        #region Constructor

        public ColorDropDownBase() {

            this.InitializeComponent();
            // InitializeUI is virtual and reads virtual members, so their overrides run here,
            // before a derived class's constructor body has executed.
            this.InitializeUI();
        }

        #endregion // Constructor

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Dispose

        #region Abstract Members

        internal abstract Control DropDownControl { get; }

        internal abstract void HookDropDownControlEvents();

        internal abstract void UnHookDropDownControlEvents();

        #endregion Abstract Members

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorDropDownBase));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraDropDownButton1 = new Infragistics.Win.Misc.UltraDropDownButton();
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.SuspendLayout();
            // 
            // ultraDropDownButton1
            // 
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance1.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.Appearance = appearance1;
            this.ultraDropDownButton1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraDropDownButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.HotTrackAppearance = appearance2;
            this.ultraDropDownButton1.Location = new System.Drawing.Point(0, 0);
            this.ultraDropDownButton1.Name = "ultraDropDownButton1";
            appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.PressedAppearance = appearance3;
            this.ultraDropDownButton1.ShowFocusRect = false;
            this.ultraDropDownButton1.ShowOutline = false;
            this.ultraDropDownButton1.Size = new System.Drawing.Size(40, 24);
            this.ultraDropDownButton1.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.ultraDropDownButton1.TabIndex = 0;
            this.ultraDropDownButton1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraDropDownButton1.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.ultraDropDownButton1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraDropDownButton1.DroppingDown += new System.ComponentModel.CancelEventHandler(this.ultraDropDownButton1_DroppingDown);
            this.ultraDropDownButton1.ClosedUp += new System.EventHandler(this.ultraDropDownButton1_ClosedUp);
            // 
            // ultraPopupControlContainer1
            // 
            this.ultraPopupControlContainer1.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.None;
            this.ultraPopupControlContainer1.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            // 
            // ColorDropDownBase
            // 
            this.Controls.Add(this.ultraDropDownButton1);
            this.Name = "ColorDropDownBase";
            this.Size = new System.Drawing.Size(320, 104);
            this.ResumeLayout(false);

        }

        #endregion // Component Designer generated code

        #region Initializing the ui

        internal virtual void InitializeUI() {
            // The field is assigned directly rather than through the Color property, so no
            // ColorChanged is raised during construction.
            this.color = this.InitialColor;
            this.ultraDropDownButton1.AutoSize = true;

            Infragistics.Win.AppearanceBase appBase = this.ultraDropDownButton1.Appearance;
            appBase.Image = this.PlaceHolderImage;
            appBase.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appBase.ImageHAlign = Infragistics.Win.HAlign.Center;
            // The image area takes the placeholder's size and the button then sizes itself to fit.
            // That size becomes PreferredSize and so fixes the bounds of the whole control.
            this.ultraDropDownButton1.ImageSize = this.PlaceHolderImage.Size;
            this.ultraDropDownButton1.Size = this.ultraDropDownButton1.PreferredSize;

            // On each paint of the button, the filter paints the current color over the
            // placeholder image.
            this.ultraDropDownButton1.DrawFilter = new ColorDropDownBaseDrawFilter(this);

            // DropDownControl is read only once, here, so a subclass must be able to supply it by
            // this point.
            this.ultraPopupControlContainer1.PopupControl = this.DropDownControl;
            this.ultraDropDownButton1.PopupItem = this.ultraPopupControlContainer1;
        }

        internal void CloseUp() {
            this.ultraDropDownButton1.CloseUp();
        }


        internal virtual void InitializeDropDownControl() {
        }

        internal virtual Color InitialColor {
            get {
                return SystemColors.Control;
            }
        }

        internal virtual Image PlaceHolderImage {
            get {
                return TabbedColorSelector.PlaceHolderImage;
            }
        }

        /// <summary>
        /// SetBoundsCore uses this, so the control always takes the drop-down button's current
        /// size.
        /// </summary>
        internal virtual Size PreferredSize {
            get {
                return this.ultraDropDownButton1.Size;
            }
        }

        #endregion Initializing the ui

        #region Color

        public Color Color {
            get {
                return this.color;
            }

            set {
                // When ColorSelector.IsSameColor reports a match, nothing happens: no repaint and
                // no event.
                if (ColorSelector.IsSameColor(this.color, value))
                    return;

                Color oldColor = this.color;
                // The stored color is updated before the button is dirtied and refreshed, so the
                // draw filter reads the new value when it repaints.
                this.color = value;

                ((Infragistics.Win.IUltraControlElement)this.ultraDropDownButton1).MainUIElement.DirtyChildElements(true);
                ultraDropDownButton1.Refresh();

                // ColorChanged receives the previous color, wrapped in
                // ColorSelectionCommittedEventArgs.
                this.OnColorChanged(oldColor);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeColor {
            get {
                return (Color == SystemColors.Control);
            }
        }

        internal void ResetColor() {
            // Goes through the Color setter, so ColorChanged fires only when the color actually
            // differs.
            this.Color = SystemColors.Control;
        }
        #endregion Color

        #region SetBoundsCore

        // In the case of this control we don't want the size to ever deviate from the size of inner editor

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            // The requested width and height are ignored. Only the location and the specified
            // flags pass through.
            base.SetBoundsCore(x, y, this.PreferredSize.Width, this.PreferredSize.Height, specified);
        }

        #endregion SetBoundsCore

        #region Event Handlers

        private void SharedTabbedColorSelector_ColorSelectionCommitted(object sender, ColorSelectionCommittedEventArgs e) {
            // The owning form, if there is one, is activated before the popup closes and the
            // selector's color is stored.
            Form form = this.FindForm();
            if (form != null) {
                form.Activate();
            }

            this.ultraDropDownButton1.CloseUp();
            TabbedColorSelector selector = sender as TabbedColorSelector;
            this.Color = selector.Color;
        }

        private void SharedTabbedColorSelector_ColorSelectionCancelled(object sender, ColorSelectionCancelledEventArgs e) {
            // The cancellation is marked handled and the popup closes, leaving Color unchanged.
            e.Handled = true;
            this.ultraDropDownButton1.CloseUp();
        }

        private void ultraDropDownButton1_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e) {
            // Runs before every drop-down, so the popup control is set up and its handlers
            // attached each time it opens. ClosedUp detaches them again.
            this.InitializeDropDownControl();
            this.HookDropDownControlEvents();
        }

        private void ultraDropDownButton1_ClosedUp(object sender, System.EventArgs e) {
            this.UnHookDropDownControlEvents();
        }

        #endregion // Event Handlers

        #region Events

        #region ColorChanged

        internal virtual void OnColorChanged(Color originalColor) {
            ColorSelectionCommittedEventArgs args = new ColorSelectionCommittedEventArgs(originalColor);
            if (this.ColorChanged != null) {
                this.ColorChanged(this, args);
            }
        }

        public event ColorChangedEventHandler ColorChanged;
        #endregion // ColorChanged

        #endregion // Events
    }

    internal class ColorDropDownBaseDrawFilter : Infragistics.Win.IUIElementDrawFilter {
        private ColorDropDownBase colorDropDownBase;

        internal ColorDropDownBaseDrawFilter(ColorDropDownBase colorDropDownBase) {
            this.colorDropDownBase = colorDropDownBase;
        }

        Infragistics.Win.DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams) {
            // Only the button's image element is filtered, and only after it has been drawn, so
            // DrawElement runs for that element alone and paints over the placeholder.
            if (drawParams.Element is ImageAndTextUIElement.ImageAndTextDependentImageUIElement) {
                return Infragistics.Win.DrawPhase.AfterDrawElement;
            }
            return Infragistics.Win.DrawPhase.None;
        }

        bool IUIElementDrawFilter.DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams) {
            // Paints a box in the owning control's current color over the element.
            Utils.DrawColorBox(drawParams, this.colorDropDownBase.Color);
            return true;
        }
    }
}
