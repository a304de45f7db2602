using Infragistics.Win.Misc;
using System;
using System.Drawing;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// UltraDesktopAlert UI element based on <see cref="ButtonUIElementBase"/>.
    /// </summary>
    public abstract class DesktopAlertButtonUIElementBase : ButtonUIElementBase, IToolTipItem
    {
        /// <summary>
        /// Occurs when UI element is clicked.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public event UIElementEventHandler Click;

        /// <summary>
        /// Creates a new instance of <see cref="DesktopAlertButtonUIElementBase"/>
        /// </summary>
        /// <param name="parentElement">Parent element.</param>
        public DesktopAlertButtonUIElementBase(UIElement parentElement)
            : base(parentElement)
        { }



        internal UltraDesktopAlertWindow DesktopAlertControl
        {
            get
            {
                return this.Control as UltraDesktopAlertWindow;
            }
        }

        /// <summary>
        /// Gets the containing UltraDesktopAlertWindow&apos;s UltraDesktopAlert component. Null if the alert window doesn&apos;t currently have an associated UltraDesktopAlert component.
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get
            {
                UltraDesktopAlertWindow alertWindow = this.DesktopAlertControl;
                return alertWindow != null ? alertWindow.DesktopAlert : null;
            }
        }

        /// <summary>
        /// Gets the UltraDesktopAlertWindowInfo instance associated with the containing UltraDesktopAlertWindow, if available.
        /// </summary>
        public UltraDesktopAlertWindowInfo WindowInfo
        {
            get
            {
                UltraDesktopAlertWindow alertWindow = this.DesktopAlertControl;
                return alertWindow != null ? alertWindow.WindowInfo : null;
            }
        }

        /// <summary>
        /// Current UI state.
        /// </summary>
        public virtual ButtonUIState State
        {
            get
            {
                UIElementButtonState buttonState = this.ButtonState;
                ButtonUIState uiState = ButtonUIState.Normal;
                if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
                    uiState |= ButtonUIState.HotTracked;
                // MouseDownAndOver must match all of its bits, so a press only counts while the
                // cursor is still over the button; dragging off drops the pressed look.
                if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                    uiState |= ButtonUIState.Pressed;

                return uiState;
            }
        }

        /// <summary>
        /// Determines the widget button style for this button based on the <see cref="UltraDesktopAlert.ButtonStyle"/> property.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraDesktopAlert alert = this.DesktopAlert;
                // Without an owning alert the button falls back to a flat style.
                return alert != null ? alert.ButtonStyleResolved : UIElementButtonStyle.Flat;
            }
        }

        internal virtual DesktopAlertButtonType DesktopAlertButtonType
        {
            get { return DesktopAlertButtonType.AlertButton; }
        }

        internal virtual string ToolTipText
        {
            get { return string.Empty; }
        }

        internal virtual UltraDesktopAlertButton AlertButton
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the tool tip object for the button.
        /// </summary>
        public override IToolTipItem ToolTipItem
        {
            get
            {
                return this;
            }
            set
            {
                // The element is always its own tooltip item, so replacing it is refused.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Overridden. Returns the <see cref="UIRole"/> based on the instance of <see cref="UltraDesktopAlert"/> the alert window is associated with.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDesktopAlert alert = this.DesktopAlert;
                Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole alertRole = alert != null ? alert.ComponentRole as Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole : null;
                // The role ID comes from the button type, so each subclass gets its own styling
                // role just by overriding DesktopAlertButtonType.
                Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertApplicationStylingRole desktopAlertRoleID = Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole.ToRoleId(this.DesktopAlertButtonType);
                return alertRole != null ? alertRole.GetRole(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRoleInfo.ToInteger(desktopAlertRoleID)) : null;
            }
        }
        
        #region IToolTipItem Members

        ToolTipInfo IToolTipItem.GetToolTipInfo(System.Drawing.Point mousePosition,
            UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo)
        {
            string toolTipText = this.ToolTipText;
            // Buttons with no tooltip text (null or empty, as in the base) leave toolTipInfo
            // untouched, so no tooltip is set up.
            if (toolTipText != null && toolTipText.Length > 0)
            {
                // Lets the tooltip show while the alert's form is not active.
                toolTipInfo.ShowWhenOwningFormInactive = true;
                toolTipInfo.ToolTipText = toolTipText;

                UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
                if (windowInfo != null)
                {
                    Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertResolvedPropertyCache alertPropertyCache = windowInfo.DesktopAlertPropertyCache;
                    // The tooltip style follows the alert's resolved style: Office 2007 when set,
                    // otherwise the default.
                    toolTipInfo.DisplayStyle = alertPropertyCache.IsOffice2007Style ? ToolTipDisplayStyle.Office2007 : ToolTipDisplayStyle.Default;
                }
            }
            return toolTipInfo;
        }

        #endregion //IToolTipItem Members

        #region Base Class Overrides

        /// <summary>
        /// Resets the cached property data if appearance resolution logic has changed.
        /// </summary>
        /// <param name="appearance">Appearance to which the effective value shall be assigned.</param>
        /// <param name="requestedProps">Appearance properties requested for assignment.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert alert = this.DesktopAlert;
            UltraDesktopAlertWindow alertControl = this.DesktopAlertControl;

            // Appearance is resolved only while both the alert component and its window exist;
            // otherwise the appearance is left unchanged.
            if (null != alert && null != alertControl)
            {
                alert.AppearanceManager.ResolveAlertButtonAppearance(this.AlertButton, ref appearance, ref requestedProps, this.State);
            }
        }

        /// <summary>
        /// Overridden. Called when the button element is clicked.
        /// </summary>
        protected internal override void OnClick()
        {
            base.OnClick();

            switch (this.DesktopAlertButtonType)
            {
                case DesktopAlertButtonType.None:
                // The pin button does its own work in its OnClick override, so it is not forwarded
                // to the alert's button-click handling; None has no action either.
                case DesktopAlertButtonType.PinButton:                
                    break;

                default:
                    {
                        UltraDesktopAlert alert = this.DesktopAlert;
                        if (null != alert)
                        {
                            // Every other button type, including custom alert buttons, is reported
                            // to the owning alert along with the element's rectangle.
                            alert.OnButtonClick(this.DesktopAlertButtonType, this.AlertButton, this.WindowInfo, this.Rect);
                        }
                    }
                    break;
            }

            // Use the underlying UltraDesktopAlertWindow to prevent an exception if the button element is a place holder.
            if (this.Click != null && this.DesktopAlertControl != null)
                this.Click(this.DesktopAlertControl, new UIElementEventArgs(this));
        }
        #endregion //Base Class Overrides
    }

    /// <summary>
    /// A UIElement-derived class that represents the grip area of a UI element in <see cref="UltraDesktopAlertWindowUIElement"/>
    /// </summary>
    public class GripAreaUIElement : DesktopAlertUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="GripAreaUIElement"/>.
        /// </summary>
        /// <param name="parentElement">Parent element.</param>
        public GripAreaUIElement(UltraDesktopAlertWindowUIElement parentElement)
            : base(parentElement)
        { }

        #endregion Constructor

        #region Base Class Overrides

        /// <summary>
        /// Gets a value determining the border style for the alert window&#39;s grip area element. For the docking grip area, a value of none is always used..
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }


        /// <summary>
        /// Overridden. Returns or sets the <see cref="Infragistics.Win.AppStyling.UIRole"/> instance to use for this element.
        /// </summary>	
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDesktopAlert alert = this.DesktopAlert;
                Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole alertRole = alert != null ? alert.ComponentRole as Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole : null;
                return alertRole != null ? alertRole.GetRole(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRoleInfo.ToInteger(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertApplicationStylingRole.DesktopAlertGripArea)) : null;
            }
        }

        /// <summary>
        /// Virtual method called during initialization of the element's appearance.
        /// </summary>
        /// <param name="appearance">Appearance to which the effective value shall be assigned.</param>
        /// <param name="requestedProps">Appearance properties requested for assignment.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert alert = this.DesktopAlert;

            if (null != alert)
            {
                alert.AppearanceManager.ResolveGripAreaAppearance(ref appearance, ref requestedProps);
            }
        }

        /// <summary>
        /// Called to position child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection childElements = this.ChildElements;
            // Clears the collection so only elements added back below stay; the old indicator is
            // taken from the saved list so it can be reused.
            this.childElementsCollection = null;

            UltraDesktopAlert alertComponent = this.DesktopAlert;
            // The grip indicator appears only while the alert allows moving; otherwise the grip
            // area is left with no children.
            if (null != alertComponent && alertComponent.AllowMoveResolved)
            {
                GripIndicatorUIElement gripIndicator = UIElement.ExtractExistingElement(childElements, typeof(GripIndicatorUIElement), true) as GripIndicatorUIElement;
                if (null == gripIndicator)
                    gripIndicator = new GripIndicatorUIElement(this, null);
                else
                    gripIndicator.Initialize(null, System.Drawing.Size.Empty);

                Rectangle borderArea = this.RectInsideBorders;

                // determine the desired bounds of the indicator
                Size gripIndicatorSize = GripIndicatorUIElement.ElementSize;

                // center the indicator horizontally when it fits
                int x = gripIndicatorSize.Width >= borderArea.Width
                    ? borderArea.Left
                    : borderArea.Left + borderArea.Width / 2 - gripIndicatorSize.Width / 2;
                // Fixed gap from the top of the border area taken from Office2007Metrics, whatever
                // the style.
                int y = borderArea.Y + Infragistics.Win.Misc.UltraWinDesktopAlert.Office2007Metrics.GripIndicatorOffset;

                gripIndicator.Rect = new Rectangle(x, y, gripIndicatorSize.Width, gripIndicatorSize.Height);

                this.ChildElements.Add(gripIndicator);
            }
        }

        #endregion //Base Class Overrides
    }

    /// <summary>
    /// A UIElement-derived class that represents the grip indicator of a UI element in <see cref="UltraDesktopAlertWindowUIElement"/>
    /// </summary>
    public class GripIndicatorUIElement : DesktopAlertImageUIElementBase
    {
        /// <summary>
        /// Alpha levels used to tint the default grip image: faint for red pixels, almost opaque
        /// for black and white pixels.
        /// </summary>
        private static readonly byte OPACITY_LIGHT = 0x20;
        private static readonly byte OPACITY_DARK = 0xe0;

        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="GripIndicatorUIElement"/>.
        /// </summary>
        /// <param name="parentElement">Parent element.</param>
        /// <param name="image"></param>
        public GripIndicatorUIElement(GripAreaUIElement parentElement, System.Drawing.Image image)
            : base(parentElement, image, System.Drawing.Size.Empty)
        {
            // Re-runs Initialize after the base constructor so the default image and colour maps
            // are resolved, since the base was given an empty size.
            this.Initialize(image, GripIndicatorUIElement.ElementSize);
        }

        #endregion Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets the size of the grip indicator element.
        /// </summary>
        public static System.Drawing.Size ElementSize
        {
            // Fixed 35x3 size, used both for the image and for centring in GripAreaUIElement.
            get { return new System.Drawing.Size(35, 3); }
        }

        #endregion Public

        #endregion Properties

        #region Methods

        #region Public

        /// <summary>
        /// Re-initializes the element with new <paramref name="image"/> color maps based on the intended color.
        /// </summary>
        /// <param name="image">Close button image.</param>
        /// <param name="imageSize">Size of an image.</param>
        public override void Initialize(System.Drawing.Image image, System.Drawing.Size imageSize)
        {
            UltraDesktopAlert alert = this.DesktopAlert;
            // The grip image is never scaled, so it stays 35x3.
            this.Scaled = false;
            System.Drawing.Imaging.ColorMap[] imageColorMap = null;

            if (null != alert)
            {
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;
                alert.AppearanceManager.ResolveGripAreaAppearance(ref appData, ref requestedProps);
                // A resolved appearance image replaces the default bitmap; colour maps are applied
                // only to the default one, since a custom image keeps its own colours.
                bool useDefaultImage = !(appData.Image is System.Drawing.Image);
                image = useDefaultImage ? alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.GripIndicator) : (appData.Image as System.Drawing.Image);

                if (useDefaultImage)
                {
                    Color foreColor = appData.ForeColor;
                    // Black pixels take the grip fore colour at alpha 0xe0, white pixels become
                    // white at the same alpha, and red pixels take the fore colour at the faint
                    // 0x20 alpha.
                    Color blackPixelColor = Color.FromArgb(OPACITY_DARK, foreColor);
                    Color whitePixelColor = Color.FromArgb(OPACITY_DARK, Color.White);
                    Color redPixelColor = Color.FromArgb(OPACITY_LIGHT, foreColor);

                    imageColorMap = new System.Drawing.Imaging.ColorMap[3];
                    imageColorMap[0] = new System.Drawing.Imaging.ColorMap();
                    imageColorMap[0].OldColor = System.Drawing.Color.Black;
                    imageColorMap[0].NewColor = blackPixelColor;
                    imageColorMap[1] = new System.Drawing.Imaging.ColorMap();
                    imageColorMap[1].OldColor = System.Drawing.Color.White;
                    imageColorMap[1].NewColor = whitePixelColor;
                    imageColorMap[2] = new System.Drawing.Imaging.ColorMap();
                    imageColorMap[2].OldColor = System.Drawing.Color.Red;
                    imageColorMap[2].NewColor = redPixelColor;
                }
            }

            base.Initialize(image, GripIndicatorUIElement.ElementSize);
            // Set after base.Initialize so the maps apply to the new image; null clears any maps
            // left from an earlier default image.
            this.ColorMaps = imageColorMap;
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// Overridden. Draws the image background.
        /// </summary>
        /// <param name="drawParams">UI draw params.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // suppress wrapping parent implementation, since the container will have its own backcolor
        }

        /// <summary>
        /// Overridden. Draws the Element's background (not used in this class)
        /// </summary>
        /// <param name="drawParams">UI element draw params.</param>
        protected override void DrawBackColor(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
        }
        #endregion Protected

        #endregion Methods
    }

    /// <summary>
    /// A UIElement-derived class that represents the close button of a UI element.
    /// </summary>
    public class CloseButtonUIElement : DesktopAlertButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="CloseButtonUIElement"/>
        /// </summary>
        /// <param name="parentElement"></param>
        public CloseButtonUIElement(UIElement parentElement) : base(parentElement) { }

        #endregion Constructor

        internal override DesktopAlertButtonType DesktopAlertButtonType
        {
            get { return DesktopAlertButtonType.CloseButton; }
        }

        internal override string ToolTipText
        {
            get { return Shared.SR.GetString("DesktopAlertCloseButtonUIElement_ToolTipText"); }
        }

        /// <summary>
        /// Resets the cached property data if appearance resolution logic has changed.
        /// </summary>
        /// <param name="appearance">Appearance to which the effective value shall be assigned.</param>
        /// <param name="requestedProps">Appearance properties requested for assignment.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert alert = this.DesktopAlert;
            UltraDesktopAlertWindow alertControl = this.DesktopAlertControl;

            if (null != alert && null != alertControl)
            {
                alert.AppearanceManager.ResolveStockButtonAppearance(ref appearance, ref requestedProps, this.State, DesktopAlertButtonType.CloseButton);
            }
        }

        /// <summary>
        /// Positions child elements of this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            if (null == windowInfo)
                return;

            UltraDesktopAlert alert = this.DesktopAlert;
            bool isOffice2007Style = windowInfo.DesktopAlertPropertyCache.IsOffice2007Style;

            UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref requestedProps);
            bool useDefaultImage = !(appData.Image is System.Drawing.Image);
            System.Drawing.Color color = appData.ForeColor;
            // A fully transparent fore colour on the default image hides the glyph: the method
            // returns before adding any child, so the button draws empty.
            if (useDefaultImage && color.A == 0)
                return;

            System.Drawing.Image image = 
                useDefaultImage 
                ? (isOffice2007Style 
                    ? alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.CloseButton_Office2007)
                    : alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.CloseButton_WindowsLiveMessenger))
                : (appData.Image as System.Drawing.Image);

            DesktopAlertImageUIElementBase closeButtonElement = null;

            Size imageSize = image.Size;
            // The drawn size is the image size clamped to ButtonImageSizeResolved on each axis,
            // e.g. a 16x16 bitmap with a 12x20 limit is drawn at 12x16.
            Size buttonImageSize = alert.ButtonImageSizeResolved;

            // Adjust the image size to not exceed the set value.
            imageSize.Width = Math.Min(imageSize.Width, buttonImageSize.Width);
            imageSize.Height = Math.Min(imageSize.Height, buttonImageSize.Height);

            // Reuses the previous glyph element if there is one, so repeated layouts do not pile
            // up child elements.
            closeButtonElement = UIElement.ExtractExistingElement(childElements, typeof(DesktopAlertImageUIElementBase), true) as DesktopAlertImageUIElementBase;
            if (null == closeButtonElement)
                closeButtonElement = new DesktopAlertImageUIElementBase(this, image, imageSize);
            else
                closeButtonElement.Initialize(image, imageSize);

            if (useDefaultImage)
            {
                // Adds up to 2 color map entries for the image that represents the close button:
                // 1 for the white fill, and optionally 1 for the blue border. If we are using
                // an Office 2007 style, the color map is extended to mimic the transparencies
                // present in the set Office 2007 style image to tint it arbitrary colors.

                // Create list of old and new colors for the color map.
                Color[] initColors = null;

                // If the alert has Office 2007 style resolved, the image has antialiased blue borders,
                // so we need provide additional color mapping for each level of alpha in the blue color.
                if (isOffice2007Style)
                {
                    initColors = new Color[7] {
                        Color.Black, 
                        Color.White, 
                        Color.Red, 
                        Color.FromArgb(0x00, 0xff, 0x00), 
                        Color.Blue, 
                        Color.Cyan, 
                        Color.Magenta 
                    };
                }
                else
                {
                    initColors = new Color[2] {
                        Color.Black, 
                        Color.White 
                    };
                }
                // Each new colour lines up by index with an old colour: black becomes the fore
                // colour and white turns transparent.
                Color[] newColors = new Color[initColors.Length];

                if (isOffice2007Style)
                {
                    // The alpha at index i goes with initColors[i], e.g. red becomes the fore
                    // colour at alpha 192, blue at 64 and magenta at 16; entries 0 and 1 are set
                    // directly and do not use this table.
                    int[] alphaValues = new int[7] { 255, 0, 192, 128, 64, 32, 16 };

                    for (int i = 0; i < newColors.Length; i++)
                    {
                        if (i == 0)
                            newColors[i] = color;
                        else if (i == 1)
                            newColors[i] = Color.Transparent;
                        else if (isOffice2007Style)
                            newColors[i] = Color.FromArgb(alphaValues[i], color);
                    }
                }
                else
                {
                    for (int i = 0; i < newColors.Length; i++)
                    {
                        if (i == 0)
                            newColors[i] = color;
                        else
                            newColors[i] = Color.Transparent;
                    }

                }

                // One map per old colour; both arrays have the same length, so the loop fills
                // every entry.
                System.Drawing.Imaging.ColorMap[] closeButtonColorMaps = new System.Drawing.Imaging.ColorMap[initColors.Length];
                for (int i = 0; i < newColors.Length; i++)
                {
                    closeButtonColorMaps[i] = new System.Drawing.Imaging.ColorMap();
                    closeButtonColorMaps[i].OldColor = initColors[i];
                    closeButtonColorMaps[i].NewColor = newColors[i];
                }
                closeButtonElement.ColorMaps = closeButtonColorMaps;
            }

            Rectangle buttonBorders = this.RectInsideButtonBorders;

            // we need to set the close button element position within the borders
            Rectangle elRect = buttonBorders;
            // add the x offset if width is wider than image width
            elRect.X = buttonBorders.Left + buttonBorders.Width / 2 - imageSize.Width / 2;
            // add the y offset if height is taller than image height
            elRect.Y = buttonBorders.Top + buttonBorders.Height / 2 - imageSize.Height / 2;

            // Size is set after centring, since elRect started as the whole border area.
            elRect.Size = imageSize;

            closeButtonElement.Rect = elRect;
            this.ChildElements.Add(closeButtonElement);
        }
    }

    /// <summary>
    /// A UIElement-derived class that represents the drop down button of a UI element.
    /// </summary>
    public class DropDownButtonUIElement : DesktopAlertButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="DropDownButtonUIElement"/>
        /// </summary>
        /// <param name="parentElement"></param>
        public DropDownButtonUIElement(UIElement parentElement) : base(parentElement) { }

        #endregion Constructor

        internal override DesktopAlertButtonType DesktopAlertButtonType
        {
            get { return DesktopAlertButtonType.DropDownButton; }
        }

        internal override string ToolTipText
        {
            get { return Shared.SR.GetString("DesktopAlertDropDownButtonUIElement_ToolTipText"); }
        }

        /// <summary>
        /// Resets the cached property data if appearance resolution logic has changed.
        /// </summary>
        /// <param name="appearance">Appearance to which the effective value shall be assigned.</param>
        /// <param name="requestedProps">Appearance properties requested for assignment.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert alert = this.DesktopAlert;
            UltraDesktopAlertWindow alertControl = this.DesktopAlertControl;

            if (null != alert && null != alertControl)
            {
                alert.AppearanceManager.ResolveStockButtonAppearance(ref appearance, ref requestedProps, this.State, DesktopAlertButtonType.DropDownButton);
            }
        }

        /// <summary>
        /// Positions child elements of this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            if (null == windowInfo)
                return;

            UltraDesktopAlert alert = this.DesktopAlert;

            UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref requestedProps);
            bool useDefaultImage = !(appData.Image is System.Drawing.Image);
            System.Drawing.Color color = appData.ForeColor;
            if (useDefaultImage && color.A == 0)
                return;

            System.Drawing.Image image =
                useDefaultImage
                    ? alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.DropDownButton)
                    : (appData.Image as System.Drawing.Image);

            DesktopAlertImageUIElementBase dropDownButtonElement = null;

            Size imageSize = image.Size;
            Size buttonImageSize = alert.ButtonImageSizeResolved;

            // Adjust the image size to not exceed the set value.
            imageSize.Width = Math.Min(imageSize.Width, buttonImageSize.Width);
            imageSize.Height = Math.Min(imageSize.Height, buttonImageSize.Height);

            dropDownButtonElement = UIElement.ExtractExistingElement(childElements, typeof(DesktopAlertImageUIElementBase), true) as DesktopAlertImageUIElementBase;
            if (null == dropDownButtonElement)
                dropDownButtonElement = new DesktopAlertImageUIElementBase(this, image, imageSize);
            else
                dropDownButtonElement.Initialize(image, imageSize);

            if (useDefaultImage)
            {
                System.Drawing.Imaging.ColorMap[] dropDownButtonColorMaps = new System.Drawing.Imaging.ColorMap[2]
                    {
                        new System.Drawing.Imaging.ColorMap(), new System.Drawing.Imaging.ColorMap()
                    };
                // The default drop-down glyph maps white to transparent and black to the fore
                // colour; other pixels keep their colour.
                dropDownButtonColorMaps[0].OldColor = System.Drawing.Color.White;
                dropDownButtonColorMaps[0].NewColor = System.Drawing.Color.Transparent;
                dropDownButtonColorMaps[1].OldColor = System.Drawing.Color.Black;
                dropDownButtonColorMaps[1].NewColor = color;

                dropDownButtonElement.ColorMaps = dropDownButtonColorMaps;
            }

            Rectangle buttonBorders = this.RectInsideButtonBorders;

            // we need to set the drop down button element position within the borders
            Rectangle elRect = buttonBorders;
            // add the x offset if width is wider than image width
            elRect.X = buttonBorders.Left + buttonBorders.Width / 2 - imageSize.Width / 2;
            // add the y offset if height is taller than image height
            elRect.Y = buttonBorders.Top + buttonBorders.Height / 2 - imageSize.Height / 2;

            elRect.Size = imageSize;

            dropDownButtonElement.Rect = elRect;
            this.ChildElements.Add(dropDownButtonElement);
        }
    }

    /// <summary>
    /// A UIElement-derived class that represents the pin button of a UI element.
    /// </summary>
    public class PinButtonUIElement : DesktopAlertButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="PinButtonUIElement"/>
        /// </summary>
        /// <param name="parentElement"></param>
        public PinButtonUIElement(UIElement parentElement) : base(parentElement) { }

        #endregion Constructor

        /// <summary>
        /// Overridden. Returns or sets the <see cref="Infragistics.Win.AppStyling.UIRole"/> instance to use for this element.
        /// </summary>	
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDesktopAlert alert = this.DesktopAlert;
                Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole alertRole = alert != null ? alert.ComponentRole as Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole : null;
                return alertRole != null ? alertRole.GetRole(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRoleInfo.ToInteger(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertApplicationStylingRole.DesktopAlertPinButton)) : null;
            }
        }

        /// <summary>
        /// Current UI state.
        /// </summary>
        public override ButtonUIState State
        {
            get
            {
                UIElementButtonState buttonState = this.ButtonState;
                ButtonUIState uiState = ButtonUIState.Normal;
                if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
                    uiState |= ButtonUIState.HotTracked;
                // Unlike the base State, pressed here follows the pinned state and not the mouse,
                // so a pinned button stays drawn pressed.
                if (this.Pressed)
                    uiState |= ButtonUIState.Pressed;

                return uiState;
            }
        }

        internal override DesktopAlertButtonType DesktopAlertButtonType
        {
            get { return DesktopAlertButtonType.PinButton; }
        }

        internal override string ToolTipText
        {
            get { return this.Pinned ? Shared.SR.GetString("DesktopAlertPinButtonUIElement_ToolTipText_Pinned") : Shared.SR.GetString("DesktopAlertPinButtonUIElement_ToolTipText_Unpinned"); }
        }

        /// <summary>
        /// Gets value indicating if the containing alert window generated by a call to <see cref="UltraDesktopAlert.AddAlert(string, string)"/> is pinned or not. 
        /// </summary>
        public bool Pinned
        {
            get
            {
                UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
                // With no window info the button reads as unpinned, which also chooses the
                // unpinned tooltip and the pin image.
                return windowInfo != null ? windowInfo.Pinned : false;
            }
        }

        /// <summary>
        /// Indicates whether button is pressed or not.
        /// </summary>
        public bool Pressed
        {
            // Mirrors Pinned, so the pressed look always matches whether the window is pinned.
            get { return this.Pinned; }
        }

        /// <summary>
        /// Resets the cached property data if appearance resolution logic has changed.
        /// </summary>
        /// <param name="appearance">Appearance to which the effective value shall be assigned.</param>
        /// <param name="requestedProps">Appearance properties requested for assignment.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert alert = this.DesktopAlert;
            UltraDesktopAlertWindow alertControl = this.DesktopAlertControl;

            if (null != alert && null != alertControl)
            {
                alert.AppearanceManager.ResolveStockButtonAppearance(ref appearance, ref requestedProps, this.State, DesktopAlertButtonType.PinButton);
            }
        }

        /// <summary>
        /// Positions child elements of this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            if (null == windowInfo)
                return;

            UltraDesktopAlert alert = this.DesktopAlert;
            bool isOffice2007Style = windowInfo.DesktopAlertPropertyCache.IsOffice2007Style;
            bool pinned = this.Pinned;

            UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref requestedProps);
            bool useDefaultImage = !(appData.Image is System.Drawing.Image);
            System.Drawing.Color color = appData.ForeColor;
            if (useDefaultImage && color.A == 0)
                return;

            // The bitmap shows the action a click would take: the pin image while unpinned, the
            // unpin image while pinned.
            System.Drawing.Image image =
                useDefaultImage 
                ? (!pinned 
                    ? alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.PinButton)
                    : alert.ImageManager.GetBitmap(Infragistics.Win.Misc.UltraWinDesktopAlert.ImageName.UnpinButton))
                    : (appData.Image as System.Drawing.Image);

            DesktopAlertImageUIElementBase pinButtonElement = null;

            Size imageSize = image.Size;
            Size buttonImageSize = alert.ButtonImageSizeResolved;

            // Adjust the image size to not exceed the set value.
            imageSize.Width = Math.Min(imageSize.Width, buttonImageSize.Width);
            imageSize.Height = Math.Min(imageSize.Height, buttonImageSize.Height);

            pinButtonElement = UIElement.ExtractExistingElement(childElements, typeof(DesktopAlertImageUIElementBase), true) as DesktopAlertImageUIElementBase;
            if (null == pinButtonElement)
                pinButtonElement = new DesktopAlertImageUIElementBase(this, image, imageSize);
            else
                pinButtonElement.Initialize(image, imageSize);

            if (useDefaultImage)
            {
                // Create list of old and new colors for the color map.
                Color[] initColors = null;
                Color[] newColors = null;

                // For Office 2007 style alert windows, the color map mimics the transparencies 
                // present in the set Office 2007 style image to tint it arbitrary colors.
                initColors = new Color[] 
                    { 
                        Color.Black,
                        Color.White,
                        Color.Red,
                        Color.FromArgb(0, 255, 0)
                    };

                newColors = new Color[initColors.Length];
                // Matches initColors by index: red gets alpha 32 and green alpha 64 in the Office
                // 2007 style; entries 0 and 1 do not use the table.
                int[] alphaValues = new int[] { 255, 0, 32, 64 };

                for (int i = 0; i < newColors.Length; i++)
                {
                    if (i == 0)
                        newColors[i] = color;
                    else if (i == 1)
                        newColors[i] = Color.Transparent;
                    else if (isOffice2007Style)
                        newColors[i] = Color.FromArgb(alphaValues[i], color);
                    else
                        newColors[i] = color;
                }

                System.Drawing.Imaging.ColorMap[] pinButtonColorMaps = new System.Drawing.Imaging.ColorMap[initColors.Length];
                for (int i = 0; i < newColors.Length; i++)
                {
                    pinButtonColorMaps[i] = new System.Drawing.Imaging.ColorMap();
                    pinButtonColorMaps[i].OldColor = initColors[i];
                    pinButtonColorMaps[i].NewColor = newColors[i];
                }
                pinButtonElement.ColorMaps = pinButtonColorMaps;
            }

            Rectangle buttonBorders = this.RectInsideButtonBorders;

            // we need to set the pin button element position within the borders
            Rectangle elRect = buttonBorders;
            // add the x offset if width is wider than image width
            elRect.X = buttonBorders.Left + buttonBorders.Width / 2 - imageSize.Width / 2;
            // add the y offset if height is taller than image height
            elRect.Y = buttonBorders.Top + buttonBorders.Height / 2 - imageSize.Height / 2;

            elRect.Size = imageSize;


            pinButtonElement.Rect = elRect;
            this.ChildElements.Add(pinButtonElement);
        }

        #region Base Class Overrides

        /// <summary>
        /// Overridden. Called when the button element is clicked.
        /// </summary>
        protected internal override void OnClick()
        {
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            if (null != windowInfo)
            {
                // Toggles the pinned state before base.OnClick runs, so any Click handler raised
                // from the base already sees the new Pinned value.
                windowInfo.SetPinnedHelper(!windowInfo.Pinned, false, false);
                // Pinned has just flipped, so the image (pin or unpin) and the Pressed state both
                // change; marking children dirty forces PositionChildElements to run again and
                // pick the new image.
                this.DirtyChildElements(true);
            }

            base.OnClick();
        }
        #endregion //Base Class Overrides
    }
}
