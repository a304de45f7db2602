#pragma warning disable 1591

namespace Infragistics.Win.Misc
{
    using System;
    using System.Drawing;
    using Infragistics.Win;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Win.Misc;
    using Infragistics.Win.Misc.UltraWinDesktopAlert;

    #region LinkUIElement

    /// <summary>
    /// Represents the link element in an <see cref="UltraDesktopAlert"/>.
    /// </summary>
    public class LinkUIElement : FormattedTextUIElement, IToolTipItem
    {
        #region Private member variables

        private DesktopAlertLinkType linkType;

        /// <summary>
        /// Static, so at most one link element is hot tracked at a time across all alert windows.
        /// Mouse enter replaces it and mouse leave clears it.
        /// </summary>
        private static LinkUIElement hotTrackingElement = null;

        private FormattedTextLinkStatus linkStatus;

        private const AppearancePropFlags ResolvedFlagsToClear = (AppearancePropFlags)0x3E00008L;

        #endregion // Private member variables

        #region Constructor

        /// <summary>
        /// Initializes a new LinkUIElement.
        /// </summary>
        /// <param name="parentElement">Parent element.</param>
        /// <param name="linkType">Type of element.</param>
        public LinkUIElement(UIElement parentElement, DesktopAlertLinkType linkType)
            : base(parentElement)
        {
            this.Initialize(linkType);
        }

        #endregion // Constructor

        #region Non-public Methods

        #region Initialize

        /// <summary>
        /// Updates the element associated with this instance to the corresponding element type in the desktop alert window.
        /// </summary>
        public void Initialize(DesktopAlertLinkType linkType)
        {
            this.linkType = linkType;
            // The link type becomes the primary context so that GetContext lookups and role
            // resolution for this element see which text it shows.
            this.PrimaryContext = this.linkType;

            string rawText = string.Empty;

            // WindowInfo is null when the element is not hosted in an UltraDesktopAlertWindow.
            // The text is then left empty instead of being read from it.
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;

            // Types other than Caption, Text and Footer leave the text empty, so the element
            // parses an empty string and shows nothing.
            switch (windowInfo == null ? DesktopAlertLinkType.None : this.linkType)
            {
                case DesktopAlertLinkType.Caption: rawText = windowInfo.CaptionResolved; break;
                case DesktopAlertLinkType.Text: rawText = windowInfo.TextResolved; break;
                case DesktopAlertLinkType.Footer: rawText = windowInfo.FooterTextResolved; break;
                default: break;
            }

            // Reset before parsing so a reused element never keeps the status of its previous text
            // when parsing fails.
            this.linkStatus = FormattedTextLinkStatus.NoLink;

            // Parsing the raw text can throw on malformed markup. The exception is swallowed, so
            // the element keeps its previous Value and the status stays NoLink, which is the value
            // set just above.
            try
            {
                Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue value = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue(rawText);
                this.Value = value;

                // A value that is entirely a link counts as OnlyLink; one that only contains a
                // link somewhere counts as PartialLink; anything else stays NoLink. The status is
                // passed to the appearance manager so the three cases can be styled differently.
                this.linkStatus =
                    value.IsLink ? FormattedTextLinkStatus.OnlyLink :
                    value.IsLink || !value.ContainsLink ? FormattedTextLinkStatus.NoLink :
                    FormattedTextLinkStatus.PartialLink;
            }
            catch
            {
                // ignore errors
            }
        }
        #endregion // Initialize

        #endregion // Non-public Methods

        #region Public Properties

        #region LinkType

        /// <summary>
        /// Returns type of element this instance represents.
        /// </summary>
        public DesktopAlertLinkType LinkType
        {
            get
            {
                return this.linkType;
            }
        }
        #endregion // LinkType

        #region AssociatedLinkElement

        /// <summary>
        /// Pairs the caption with the body text, and the body text with the caption, so that both
        /// are highlighted together while the pointer is over either one. The footer has no
        /// partner. A partner is only reported in the Office 2007 style and only when the control
        /// element is an alert window element.
        /// </summary>
        private LinkUIElement AssociatedLinkElement
        {
            get
            {
                UltraDesktopAlert desktopAlert = this.DesktopAlert;

                // only report associated link for office2007 style
                if (desktopAlert == null || !this.IsOffice2007Style)
                    return null;

                DesktopAlertLinkType link = DesktopAlertLinkType.None;

                switch (this.linkType)
                {
                    case DesktopAlertLinkType.Caption:
                        link = DesktopAlertLinkType.Text;
                        break;
                    case DesktopAlertLinkType.Text:
                        link = DesktopAlertLinkType.Caption;
                        break;
                }

                UltraDesktopAlertWindowUIElement linkParent = this.ControlElement as UltraDesktopAlertWindowUIElement;

                if (link == DesktopAlertLinkType.None || linkParent == null)
                    return null;

                return linkParent.GetLinkElement(link);
            }
        }
        #endregion //AssociatedLinkElement

        #region IsHotTracking

        /// <summary>
        /// Returns true if this instance is hot tracking.
        /// </summary>
        public bool IsHotTracking
        {
            get
            {
                // True for the element under the pointer, and also for its partner, so the whole
                // caption and body pair is drawn hot tracked.
                if (hotTrackingElement == this)
                    return true;

                LinkUIElement associatedElement = this.AssociatedLinkElement;

                if (associatedElement != null && hotTrackingElement == associatedElement)
                    return true;

                return false;
            }
        }
        #endregion // IsHotTracking

        #region DesktopAlert

        /// <summary>
        /// Returns the <see cref="UltraDesktopAlert"/> instance this instance is associated with.
        /// </summary>
        public UltraDesktopAlert DesktopAlert
        {
            get
            {
                UltraDesktopAlertWindow ctl = this.DesktopAlertControl;
                if (ctl == null)
                    return null;

                return ctl.DesktopAlert;
            }
        }
        #endregion // DesktopAlert

        #region DesktopAlertControl
        /// <summary>
        /// Returns the <see cref="UltraDesktopAlertWindow"/> instance this instance is associated with.
        /// </summary>
        internal UltraDesktopAlertWindow DesktopAlertControl
        {
            get
            {
                return this.Control as UltraDesktopAlertWindow;
            }
        }
        #endregion // DesktopAlertControl

        #region WindowInfo

        /// <summary>
        /// Returns the <see cref="UltraDesktopAlertWindowInfo"/> instance this instance is associated with.
        /// </summary>
        public UltraDesktopAlertWindowInfo WindowInfo
        {
            get
            {
                UltraDesktopAlertWindow ctl = this.DesktopAlertControl;
                if (ctl == null)
                    return null;

                return ctl.WindowInfo;
            }
        }
        #endregion // WindowInfo

        #region ToolTipItem

        /// <summary>
        /// Overridden. Explicitly sets this property.
        /// </summary>
        public override IToolTipItem ToolTipItem
        {
            get
            {
                // The element itself supplies its tooltip through IToolTipItem. The setter ignores
                // assignments so that this can never be replaced.
                return this;
            }
            set
            {
                // can't change this 
            }
        }

        #endregion // ToolTipItem        

        #region Base Class Overrides

        /// <summary>
        /// Explicitly overrides this property.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraDesktopAlert desktopAlert = this.DesktopAlert;
                UltraDesktopAlertRole role = desktopAlert == null ? null : desktopAlert.ComponentRole as UltraDesktopAlertRole;
                // The role id is computed from the link type, so caption, body and footer each
                // resolve their own styling role. With no alert or component role there is no UI
                // role.
                UltraDesktopAlertApplicationStylingRole roleId = UltraDesktopAlertRole.ToRoleId(this.LinkType);

                if (role == null)
                    return null;

                return role.GetRole(UltraDesktopAlertRoleInfo.ToInteger(roleId));
            }
        }
        #endregion // Base Class Overrides

        #region IsOffice2007Style

        internal bool IsOffice2007Style
        {
            get
            {
                // With no window info or property cache the element falls back to the Office 2007
                // style. That style turns on the caption and body pairing and the callout tooltip.
                return this.WindowInfo == null || this.WindowInfo.DesktopAlertPropertyCache == null ? true : this.WindowInfo.DesktopAlertPropertyCache.IsOffice2007Style;
            }
        }
        #endregion
        #endregion // Public Properties

        #region Protected Methods

        #region InitAppearance

        /// <summary>
        /// Overridden; Initializes the real appearance for the object.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> to be modified with the object's appearance attributes.</param>
        /// <param name="requestedProps">The <see cref="AppearancePropFlags"/> that you want set.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Apply the link specific formatted text appearance first. The base call then resolves
            // the role appearance for whatever properties are still requested.
            this.InitAppearanceHelper(ref appearance, ref requestedProps, string.Empty);

            // base method will resolve appearance for the element's role
            base.InitAppearance(ref appearance, ref requestedProps);

            // Clear the resolved flags up-front so that a later pass through
            // PositionChildElements resolves the appearance fully again.
            requestedProps &= ~ResolvedFlagsToClear;
        }

        /// <summary>
        /// Overridden; Initializes the real appearance for the object.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> to be modified with the object's appearance attributes.</param>
        /// <param name="requestedProps">The <see cref="AppearancePropFlags"/> that you want set.</param>
        /// <param name="customArea">The custom area of the current element, any property not defined in the <see cref="AppearancePropFlags"/> enumeration by default.</param>
        protected override void InitCustomAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, string customArea)
        {
            this.InitAppearanceHelper(ref appearance, ref requestedProps, customArea);

            // base method will resolve appearance for the element's role
            base.InitCustomAppearance(ref appearance, ref requestedProps, customArea);
        }

        /// <summary>
        /// This method is used when overriding one of the InitializeAppearance methods (<see cref="InitAppearance(ref AppearanceData,ref AppearancePropFlags)"/> or <see cref="InitCustomAppearance(ref AppearanceData,ref AppearancePropFlags,string)"/>)
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to be modified with the object's appearance attributes.</param>
        /// <param name="requestedProps">The <see cref="Infragistics.Win.AppearancePropFlags"/> that you want set.</param>
        /// <param name="customArea"> The custom area of the current element. (will be null for any property not defined in the <see cref="Infragistics.Win.AppearancePropFlags"/> enumeration)</param>
        private void InitAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, string customArea)
        {
            UltraDesktopAlert desktopAlert = this.DesktopAlert;
            UltraDesktopAlertWindow desktopAlertControl = this.DesktopAlertControl;

            if (desktopAlert != null && desktopAlertControl != null)
            {
                // The state follows IsHotTracking, so the partner element is also drawn hot
                // tracked while the pointer is over this one.
                FormattedTextUIState state = this.IsHotTracking ? FormattedTextUIState.HotTracking : FormattedTextUIState.Normal;
                desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(this.LinkType, this.linkStatus, ref appearance, ref requestedProps, state);
            }
        }
        #endregion // InitAppearance

        #region MouseEvents

        /// <summary>
        /// Raised when the mouse has entered this element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // Set the shared hot tracking element before invalidating, so the repaint resolves the
            // HotTracking state in InitAppearanceHelper.
            hotTrackingElement = this;

            base.OnMouseEnter();

            this.Invalidate();

            LinkUIElement associatedElement = this.AssociatedLinkElement;

            // work-around - since invalidating the from the control doesnt map to the associated link
            if (associatedElement != null)
                associatedElement.Invalidate();
        }

        /// <summary>
        /// Raised when the mouse has left this element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Cleared unconditionally. If the pointer has already entered another link, that
            // link's hot tracking is dropped as well.
            hotTrackingElement = null;
            
            base.OnMouseLeave();

            this.Invalidate();

            LinkUIElement associatedElement = this.AssociatedLinkElement;

            // work-around - since invalidating the from the control doesnt map to the associated link
            if (associatedElement != null)
                associatedElement.Invalidate();
        }
        #endregion // MouseEvents

        #region GetContext

        /// <summary>
        /// Calls GetContext on the container and the parent UIElement. DesktopAlert is handled specially with the call to the UIElement being made first because proper role is determined by the context of this element.
        /// </summary>        
        /// <param name="type">The type of instance to return.</param>
        /// <param name="checkParentElementContexts">True to call GetContext on parent element.</param>
        /// <returns>An instance of the object if found; otherwise null.</returns>
        /// <remarks>
        /// <para class="body">This is a virtual method named GetContext that returns an object reference. It takes two parameters, type and checkElementContext. The type parameter is a System.Type that specifies which object type you are requesting from the element's context chain. The checkElementContext parameter is a boolean flag that determines whether this element's elementContext should be returned if its type matches. If the checkElementContext parameter is set to False, then the element's elementContext will not be checked.</para>
        /// </remarks>
        /// <seealso cref="ServiceProviderBase"/>
        /// <seealso cref="UIElement"/>
        /// <seealso cref="ServiceProviderBase.PrimaryContext"/>
        public override object GetContext(System.Type type, bool checkParentElementContexts)
        {
            // Answered here before the base lookup, so a request for the link type always gets
            // this element's type and not a value found further up the context chain.
            if (type == typeof(DesktopAlertLinkType))
                return this.LinkType;

            return base.GetContext(type, checkParentElementContexts);
        }
        #endregion // GetContext

        #region OnLinkClick

        /// <summary>
        /// Raised when the mouse was clicked over the link.
        /// </summary>
        /// <param name="e">A <see cref="LinkClickedEventArgs"/> instance containing event information.</param>
        protected override void OnLinkClicked(LinkClickedEventArgs e)
        {
            // The click reaches the owning alert together with the link type and window info, so
            // the alert can tell which text was clicked and in which window. The base handler runs
            // afterwards even when there is no alert.
            UltraDesktopAlert alert = this.DesktopAlert;
            if (alert != null)
            {
                alert.OnLinkClick(this.LinkType, this.WindowInfo, e);
            }

            base.OnLinkClicked(e);
        }
        #endregion // OnLinkClick

        #endregion // Protected Methods

        #region IToolTipItem

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo)
        {
            bool isOffice2007 = this.IsOffice2007Style;
            // The resource key ends with the style name. For example, body text in the Office 2007
            // style looks up "DesktopAlertLinkUIElement_Text_ToolTipText_Office2007".
            string resx_style = isOffice2007 ? DesktopAlertStyle.Office2007.ToString() : DesktopAlertStyle.WindowsLiveMessenger.ToString();
            string resxValue = string.Empty;

            switch (this.linkType)
            {
                case DesktopAlertLinkType.Caption:
                    resxValue = Infragistics.Shared.SR.GetString(string.Format("DesktopAlertLinkUIElement_Caption_ToolTipText_{0}", resx_style));
                    break;
                case DesktopAlertLinkType.Text:
                    resxValue = Infragistics.Shared.SR.GetString(string.Format("DesktopAlertLinkUIElement_Text_ToolTipText_{0}", resx_style));
                    break;
                case DesktopAlertLinkType.Footer:
                    resxValue = Infragistics.Shared.SR.GetString(string.Format("DesktopAlertLinkUIElement_Footer_ToolTipText_{0}", resx_style));
                    break;
            }

            // Link types other than Caption, Text and Footer get an empty tooltip text.
            toolTipInfo.ToolTipText = resxValue;
            // The Office 2007 style uses a callout tooltip and the other style uses a standard
            // tooltip, so the tooltip matches the alert's look.
            toolTipInfo.DisplayStyle = isOffice2007 ? ToolTipDisplayStyle.Callout : ToolTipDisplayStyle.Standard;
            return toolTipInfo;
        }
        #endregion // IToolTipItem Implementation
    }

    #endregion // LinkUIElement
    #region MainImageAreaUIElement

    /// <summary>
    /// Element that represents the image area of the alert.
    /// </summary>
    public class MainImageAreaUIElement : DesktopAlertUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainImageAreaUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">Parent element</param>
        public MainImageAreaUIElement(UIElement parentElement)
            : base(parentElement)
        {
        }
        #endregion //Constructor

        #region Base class overrides

        #region InitAppearance

        /// <summary>
        /// Initializes appearance for this image area.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> to be modified with this element's appearance attributes.</param>
        /// <param name="requestedProps">The <see cref="AppearancePropFlags"/> that you want set.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The background is transparent so the alert background shows behind the image.
            appearance.BackColor = System.Drawing.Color.Transparent;

            // Only a border color request is kept. All other appearance properties are left
            // unresolved by this element.
            requestedProps = requestedProps & AppearancePropFlags.BorderColor;

            if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
            {
                UltraDesktopAlert desktopAlert = this.DesktopAlert;

                if (desktopAlert != null)
                {
                    appearance.BorderColor = desktopAlert.MainImageAreaBorderColorResolved;
                    requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                }
            }

            // All requests are cleared on return, so nothing is resolved further for this element.
            requestedProps = AppearancePropFlags.Empty;
        }
        #endregion // InitAppearance

        #region PositionChildElements
        /// <summary>
        /// Positions child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Keep the old children so an existing image element can be reused instead of being
            // created again on every layout pass.
            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection = null;

            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            if (null != windowInfo)
            {
                Rectangle insideArea = this.RectInsideBorders;

                UltraDesktopAlert desktopAlert = this.DesktopAlert;
                DesktopAlertMetricsBase metrics = this.WindowInfo.Metrics;

                Size imageSize = desktopAlert.ImageSizeResolved;
                Image image = windowInfo.ImageResolved;

                Margins imageMargins = metrics.MainImageMargins;

                // An element left in the old collection is reinitialized with the current image
                // and size. If none is found, a new one is created.
                MainImageUIElement imageElement = UIElement.ExtractExistingElement(oldElements, typeof(DesktopAlertImageUIElementBase), true) as MainImageUIElement;
                if (imageElement != null)
                    imageElement.Initialize(image, imageSize);
                else
                    imageElement = new MainImageUIElement(this, image, imageSize);

                // Since the text area can have borders, we should not just offset the image element
                // by the top and left borders.
                Rectangle imageElementRect = insideArea;
                // The image rectangle is the area inside the borders reduced by the style's main
                // image margins.
                DesktopAlertUtilities.DeflateRect(ref imageElementRect, imageMargins);
                imageElement.Rect = imageElementRect;

                this.ChildElements.Add(imageElement);
            }
        }
        #endregion // PositionChildElements
        #endregion // Base class overrides
    }
    #endregion // MainImageAreaUIElement

    #region MainImageUIElement
    /// <summary>
    /// UI element that represents the main image area.
    /// </summary>
    public class MainImageUIElement : DesktopAlertImageUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainImageUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The parent element, which must not be null and must be a MainImageAreaUIElement</param>
        /// <param name="image">Image associated with the element</param>
        /// <param name="imageSize">Size of the image</param>
        public MainImageUIElement(MainImageAreaUIElement parentElement, Image image, Size imageSize) : base(parentElement, image, imageSize)
        {
            // Initialize is called from the constructor as well, so a new element and a reused
            // element end up with the same settings, including CenterImage.
            Initialize(image, imageSize);
        }
        #endregion //Constructor

        #region Base Class Overrides

        #region BorderStyle

        /// <summary>
        /// Gets the border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            // The image should be centered if there is less space, so we
            // return the Rounded1 border style to have the drawing engine
            // center the image.
            //
            get { return UIElementBorderStyle.Rounded1; }
        }
        #endregion // BorderStyle

        #region Initialize
        /// <summary>
        /// Initializes this element to display the specified image.
        /// </summary>
        /// <param name="image">Image for this element to initialize with.</param>
        /// <param name="imageSize">Size of the image</param>
        public override void Initialize(Image image, System.Drawing.Size imageSize)
        {
            // When the UIElementCollection attempts to reuse an element type
            // derived from DesktopAlertImageUIElementBase, it will call this
            // method to reinit the element.
            base.Initialize(image, imageSize);

            // Set after the base call so that reinitializing a reused element keeps the image
            // centered.
            this.CenterImage = true;
        }
        #endregion //Initialize

        #endregion //Base Class Overrides
    }
    #endregion // MainImageUIElement
    #region TextAreaUIElement

    /// <summary>
    /// Element that represents the text area of the alert.
    /// </summary>
    public class TextAreaUIElement : DesktopAlertUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAreaUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">Parent element</param>
        public TextAreaUIElement(UIElement parentElement)
            : base(parentElement)
        {
        }
        #endregion //Constructor

        #region Base class overrides

        #region InitAppearance

        /// <summary>
        /// Initializes appearance for this text area.
        /// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> to be modified with this element's appearance attributes.</param>
        /// <param name="requestedProps">The <see cref="AppearancePropFlags"/> that you want set.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert desktopAlert = this.DesktopAlert;
            UltraDesktopAlertWindow desktopAlertControl = this.DesktopAlertControl;

            if (desktopAlert != null && desktopAlertControl != null)
            {
                // Since this element is associated with the text element and is
                // formatted-text-like, resolve the formatted text appearance.
                desktopAlert.AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, ref appearance, ref requestedProps, FormattedTextUIState.Normal);
            }
        }
        #endregion // InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraDesktopAlertWindowInfo windowInfo = this.WindowInfo;
            // Without window info the old children are left in place and no layout is done.
            if (windowInfo == null)
                return;

            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection = null;

            Rectangle insideArea = this.RectInsideBorders;

            UltraDesktopAlert desktopAlert = this.DesktopAlert;
            DesktopAlertMetricsBase metrics = windowInfo.Metrics;

            Margins textMargins = null;
            // Only the margins are used here. The returned size is not needed to place the text.
            Size textAreaSize = metrics.GetTextAreaSize(out textMargins);

            Rectangle textArea = insideArea;
            DesktopAlertUtilities.DeflateRect(ref textArea, textMargins);

            // We're going to take on the appearance of the text element.
            //
            LinkUIElement linkElement = null;
            // The existing text element is reused and reinitialized so that it rereads the current
            // body text and link status on each layout.
            linkElement = UIElement.ExtractExistingElement(oldElements, typeof(LinkUIElement), true) as LinkUIElement;
            if (linkElement == null)
                linkElement = new LinkUIElement(this, DesktopAlertLinkType.Text);
            else
                linkElement.Initialize(DesktopAlertLinkType.Text);

            linkElement.Rect = textArea;
            this.ChildElements.Add(linkElement);
        }
        #endregion // PositionChildElements
        #endregion // Base class overrides
    }
    #endregion // TextAreaUIElement
}
#pragma warning restore 1591
