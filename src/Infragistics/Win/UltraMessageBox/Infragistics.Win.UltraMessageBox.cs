using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
namespace Infragistics.Win.UltraMessageBox
{
    #region ButtonAreaUIElement class
    /// <summary>
    /// This class encapsulates the functionality of buttons area in UltraMessageBoxManager.
    /// It contains the buttons UIElements and has a border on the top.
    /// </summary>
    public class ButtonAreaUIElement : MessageBoxAreaUIElementBase
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of ButtonAreaUIElement object.
        /// </summary>
        public ButtonAreaUIElement(UIElement parent) :
            base(parent)
        {
        }
        #endregion Constructor

        #region Methods
        #region Protected

        /// <summary>
        /// Gets the object associated with this UIElement.
        /// </summary>
        /// <returns></returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            // The button area is exposed with the Window role and no name. Its buttons are reached
            // through Navigate.
            return new UIElementAccessibleObject(this, AccessibleRole.Window).AccessibleObject;
        }

        /// <summary>
        /// Called by UIElement.DrawElement to draw any borders.
        /// </summary>
        /// <param name="drawParams">A UIElementDrawParams structure containing information about the drawing environment.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Only the top edge gets a raised border, which separates the buttons from the content
            // above.
            drawParams.DrawBorders(UIElementBorderStyle.Raised, Border3DSide.Top);
        }


        /// <summary>
        /// Initializes appearance from the UIElement. 
        /// Called by the DrawBackColor() method. 
        /// </summary>
        /// <param name="appearance">Reference to an AppearanceData structure that represents this UIElement's appearance, and may have properties that are unresolved (i.e. set to Default).</param>
        /// <param name="requestedProps">Reference to a flag indicating which properties need to be resolved</param>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            // The appearance comes from the message box info, so the button area follows the
            // message box settings.
            this.MessageBoxInfo.ResolveButtonAreaAppearance(ref appearance, ref requestedProps, true);
        }

        /// <summary>
        /// override the functionality of UIElement Navigate.
        /// </summary>
        /// <param name="navdir"></param>
        /// <param name="includedTypes"></param>
        /// <returns></returns>
        public override AccessibleObject Navigate(AccessibleNavigation navdir, Type[] includedTypes)
        {
            // With no buttons, every direction falls back to the base navigation.
            UIElementsCollection messageBoxButtonElements = this.ChildElements;
            if (messageBoxButtonElements.Count > 0)
            {
                switch (navdir)
                {
                    // Left and LastChild both go to the last button in the collection.
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.LastChild:
                        return messageBoxButtonElements[messageBoxButtonElements.Count - 1].AccessibilityInstanceResolved;
                    // Right and FirstChild both go to the first button in the collection.
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.FirstChild:
                        return messageBoxButtonElements[0].AccessibilityInstanceResolved;
                    // Next and Previous are left to the base navigation.
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        break;
                }
            }

            return base.Navigate(navdir, includedTypes);
        }

        /// <summary>
        /// This method initializes the UIElements.
        /// It first aligns the message box buttons as per MessageBoxAlignment property.
        /// Using the MessageBoxButtonsMetrics object it fetches the list of buttons to be added.
        /// For each button it creates a MessageBoxButtonUIElement and adds it to the ChildElements collection.
        /// It also set the position of the button based on the alignment property.
        /// The button size is specified by the ButtonSize property in MessageBoxButtonMetrics.
        /// Also for the default button, the IsDefaultButton property is set to true.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraMessageBoxInfo info = this.MessageBoxInfo;
            System.Collections.Generic.IList<MessageBoxButton> list = info.Metrics.Buttons;

            HAlign buttonAlignment = info.ButtonAlignmentResolved;
            // A button is marked default only when its list index equals this index. Any index
            // outside the list marks none.
            int defaultButtonIndex = (this.Control as MessageBoxControl).ActiveButtonIndex; 


            // The children are rebuilt from scratch on every layout. Existing button elements are
            // not reused.
            this.ChildElements.Clear();

            Size buttonSize = Size.Empty;
            int buttonXPos = 0;
            int buttonYPos;


            // Right alignment walks the list backwards from the right edge and puts 10 pixels
            // before each button. For example, with the right edge at 400 and buttons 75 wide, the
            // last button starts at 315 and the one before it at 230.
            if (buttonAlignment == HAlign.Right)
            {
                buttonXPos = rectValue.Right; //add some padding on the right border
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    MessageBoxButtonUIElement button = new MessageBoxButtonUIElement(this, list[i]);

                    //Calculate button size and position
                    buttonSize = list[i].ButtonSize;
                    buttonXPos -= (buttonSize.Width + 10);

                    buttonYPos = rectValue.Y + 11; //add padding

                    button.Rect = new Rectangle(buttonXPos, buttonYPos, buttonSize.Width, buttonSize.Height);


                    if (i == defaultButtonIndex)
                        button.IsDefaultButton = true;

                    //Add element
                    this.ChildElements.Insert(0, button);
                }
                // Returning here skips the left-to-right loop shared by center and left alignment.
                return;
            }
            else if(buttonAlignment == HAlign.Center)
            {
                int minButtonsWidth = info.Metrics.GetMinWidthBasedOnButtons();
                // The center start is measured from the right edge of the area. For example, with
                // the right edge at 400 and a minimum button width of 250, the first button starts
                // at (400 - 250) / 2 + 10 = 85.
                buttonXPos = (rectValue.Right - minButtonsWidth) / 2 + 10;                
            }
            else
            {
                // Left alignment starts 10 pixels inside the left edge.
                buttonXPos = rectValue.X + 10;
            }

            // Center and left alignment lay the buttons out left to right, with 8 pixels between
            // them. Right alignment uses 10.
            for (int i = 0; i < list.Count; i++)
            {
                
                MessageBoxButtonUIElement button = new MessageBoxButtonUIElement(this, list[i]);

                //Calculate button size and position
                buttonSize = list[i].ButtonSize;
                // Every button sits 11 pixels below the top of the area, whatever the alignment.
                buttonYPos = rectValue.Y + 11; //add padding
                
                
                button.Rect = new Rectangle(buttonXPos, buttonYPos, buttonSize.Width, buttonSize.Height);

                
                if (i == defaultButtonIndex)
                    button.IsDefaultButton = true;

                //Add element
                this.ChildElements.Add(button);

                //Get ready for next button
                buttonXPos += buttonSize.Width + 8;  
            }
        }
        #endregion Protected

        #endregion methods

        #region Properties
        #region Private

        /// <summary>
        /// Hooks the Role which allows us to use UIElement uirole as a key to a different appearance from the app's style from UltraMessageBoxInfo.
        /// </summary>
        internal override string Role
        {
            // This string is the UI role key used to look up the button area's style appearance.
            get { return "MessageBoxButtonArea"; }
        }

        #endregion Private
        #endregion Properties
    }
    #endregion ButtonAreaUIElement class
    /// <summary>
    /// Used to provide accessibility info for the message box area ui elements.
    /// </summary>
    public abstract class MessageBoxAreaUIElementBase : UIElement
    {
        #region Member Variables

        /// <summary>
        /// The accessible object is created once and then reused for the life of the element.
        /// </summary>
        private AccessibleObject accessibleObject;
        private UIRoleCache roleCache;
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Creates an instance of <see cref="MessageBoxAreaUIElementBase"/> class.
        /// </summary>
        /// <param name="parent">The parent element of this message box area which is the message box element.</param>
        public MessageBoxAreaUIElementBase(UIElement parent) :
            base(parent)
        {
        }
        #endregion Constructor

        #region Base class overrides
        #region UIRole
        /// <summary>
        /// Returns the object that defines the formatting cached by us.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                // The role cache is built on first use from the Role key of the subclass. Later
                // reads return the cached role.
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, this.Role);

                return this.roleCache.Role;
            }
        }
        #endregion //UIRole

        #endregion Base class overrides

        #region Methods
        #region Protected
        /// <summary>
        /// Creates the instance of the accessibility object for this element
        /// </summary>
        /// <returns></returns>
        protected abstract System.Windows.Forms.AccessibleObject CreateAccessibilityInstance();

        #endregion Protected
        #endregion Methods

        #region Properties
        #region Public
        /// <summary>
        /// The <b>UltraMessageBoxInfo</b> associated with this MessageBoxAreaUIElementBase
        /// <para>Shortcut for ((MessageBoxControl)this.Control).MessageBoxInfo.</para>
        /// </summary>
        protected UltraMessageBoxInfo MessageBoxInfo
        {
            get
            {
                // This is null when the element is not hosted in a MessageBoxControl, so callers
                // that dereference it need that host.
                MessageBoxControl control = this.Control as MessageBoxControl;
                if (control != null)
                    return control.MessageBoxInfo;

                return null;
            }
        }

        #endregion Public

        #region Private
        /// <summary>
        /// Hooks the Role which allows us to use UIElement uirole as a key to a different appearance from the app's style from UltraMessageBoxInfo.
        /// </summary>
        internal abstract string Role
        {
            get;
        }

        #endregion Private

        #region Protected

        /// <summary>
        /// Returns an AccessibilityObject of the UltraMessageBox element passed in.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get 
            {
                if (this.accessibleObject == null)
                {
                    // Creation is delegated to the subclass the first time and cached after that.
                    this.accessibleObject = this.CreateAccessibilityInstance();
                }

                return this.accessibleObject;
            }
        }

        /// <summary>
        /// Overridden. Returns whether or not the element is Accessible.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                // Message box areas are always reported as accessible.
                return true;
            }
        }

        #endregion Protected
        #endregion Properties	
    }

    /// <summary>
    /// Base class for the areas that have text displayed by the UltraMessageBox.
    /// Provides accessibility support for the text.
    /// </summary>
    public abstract class MessageBoxAreaWithTextUIElementBase : MessageBoxAreaUIElementBase
    {
        #region Member Variables

        private bool useFormatting;

        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Creates an instance of <see cref="MessageBoxAreaWithTextUIElementBase"/> class.
        /// </summary>
        /// <param name="parent">The parent element of this message box area which is the message box element.</param>
        public MessageBoxAreaWithTextUIElementBase(UIElement parent) :
            base(parent)
        {

        }
        #endregion Constructor

        #region Base class overrides
        #region CreateAccessibilityInstance
        /// <summary>
        /// Gets the object associated with this UIElement.
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
            // An empty text gives the accessible object a null name instead of an empty one.
            string text = this.RawText;
            return new UIElementAccessibleObject(this, AccessibleRole.StaticText, string.IsNullOrEmpty(text) ? null : text).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance

        #region PositionChildElements

        /// <summary>
        /// Creates a message box element based on the element type and adds it as a child.
        /// </summary>
        protected override void PositionChildElements()
        {
            AddImageAndTextElement();
        }
        #endregion //PositionChildElements

        #endregion Base class overrides

        #region Methods

        #region Private
        /// <summary>
        /// Resolves and returns the text related UIElement associated with this UIElement based on the use of formatting.
        /// </summary>
        private UIElement TextElement
        {
            get
            {
                // The descendant type is chosen by the flag that AddImageAndTextElement sets.
                // Before the first layout the flag is false, so the plain text element is looked
                // for.
                if (this.UseFormatting)
                    return this.GetDescendant(typeof(ImageAndFormattedTextUIElementEx));

                return this.GetDescendant(typeof(ImageAndTextUIElementEx));
            }
        }
        #endregion //Private
        #endregion Methods

        #region Properties

        #region Public

        #region RawText
        /// <summary>
        /// Returns the text appearing for the UltraMessageBox element
        /// </summary>
        private string RawText
        {
            get
            {
                // The plain text element is tried first. The formatted element's text is read only
                // when it has a parsed value.
                ImageAndTextUIElementEx textElement = this.TextElement as ImageAndTextUIElementEx;
                if (textElement != null)
                    return textElement.Text;

                ImageAndFormattedTextUIElementEx formattedTextElement = this.TextElement as ImageAndFormattedTextUIElementEx;
                if (formattedTextElement != null && formattedTextElement.Value != null)
                    return formattedTextElement.Value.RootNode.GetText(true);

                // An area without a text element reports an empty string.
                return string.Empty;
            }
        }
        #endregion //RawText
        #endregion Public

        #region Private
        #region AreaType
        /// <summary>
        /// Returns the <see cref="MessageBoxElement"/> true type of this UIElement.
        /// </summary>
        /// <remarks>
        /// <b>Note</b> This is typically the same as UIRole but can differ to the PseudoElement usage.
        /// </remarks>
        internal virtual MessageBoxElement AreaType
        {
            // Base matches no case in AddImageAndTextElement, so an area that doesn't override
            // this gets no child element.
            get
            {
                // The base type shouldn't be used for the role.
                return MessageBoxElement.Base;
            }
        }
        #endregion //AreaType

        #region UseFormatting
        internal bool UseFormatting
        {
            get { return this.useFormatting; }
        }

        #endregion //UseFormatting
        #endregion Private
        #endregion Properties	
    
        #region Methods
        #region Private

        #region AddImageAndTextElement

        /// <summary>
        /// Using area info creates an element that's aligned appropriately based on the specified <see cref="ImageAndTextUIElementEx.TextHAlign"/> &amp; <see cref="ImageAndTextUIElementEx.ImageVAlign"/> for the element type.
        /// </summary>
        private void AddImageAndTextElement()
        {
            UltraMessageBoxInfo info = this.MessageBoxInfo;
            AppearanceData appData = new AppearanceData();
            // All render properties are requested, so the resolved appearance carries alignment
            // and image settings.
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
            string textValue = string.Empty;
            string formattedTextValue = string.Empty;
            FormattedLinkLabel.ParsedFormattedTextValue parsedValue = null;
            MessageBoxAreaInfo areaInfo = null;
            ScaleImage imageScaling = ScaleImage.Never;
            bool autoWrap = false;
            Size elementOffset = Size.Empty;

            // Set values that vary based on the element type.
            switch (this.AreaType)
            {
                // The header does not wrap, and its image is never scaled.
                case MessageBoxElement.Header:
                    {
                        textValue = info.Header;
                        formattedTextValue = info.HeaderFormatted;
                        parsedValue = info.HeaderParsed;
                        areaInfo = info.Metrics.HeaderAreaInfo;
                        imageScaling = ScaleImage.Never;
                        autoWrap = false;
                        info.ResolveHeaderAppearance(ref appData, ref requestedProps, true);

                        // Set the offset from the rectangle's edge.
                        elementOffset = new Size(15, 15);
                        break;
                    }
                case MessageBoxElement.Content:
                    {
                        textValue = info.Text;
                        formattedTextValue = info.TextFormatted;
                        parsedValue = info.TextParsed;
                        areaInfo = info.Metrics.ContentAreaInfo;
                        imageScaling = ScaleImage.Never;
                        // Content wraps and is inset further vertically, by 25 pixels, than the
                        // other areas.
                        autoWrap = true;
                        info.ResolveContentAreaAppearance(ref appData, ref requestedProps, true);

                        // Set the offset from the rectangle's edge.
                        elementOffset = new Size(15, 25);
                        break;
                    }
                case MessageBoxElement.Buttons:
                    {
                        textValue = info.Header;
                        formattedTextValue = info.HeaderFormatted;
                        parsedValue = info.HeaderParsed;
                        areaInfo = info.Metrics.HeaderAreaInfo;
                        imageScaling = ScaleImage.Never;
                        autoWrap = false;
                        info.ResolveButtonAreaAppearance(ref appData, ref requestedProps, true);

                        // Set the offset from the rectangle's edge.
                        elementOffset = new Size(15, 15);
                        break;
                    }
                case MessageBoxElement.Footer:
                    {
                        textValue = info.Footer;
                        formattedTextValue = info.FooterFormatted;
                        parsedValue = info.FooterParsed;
                        areaInfo = info.Metrics.FooterAreaInfo;
                        // Only the footer scales its image, and only when needed.
                        imageScaling = ScaleImage.OnlyWhenNeeded;
                        autoWrap = true;
                        info.ResolveFooterAppearance(ref appData, ref requestedProps, true);

                        // Set the offset from the rectangle's edge.
                        elementOffset = new Size(15, 15);
                        break;
                    }
                // Any other area type leaves the children untouched and adds nothing.
                default:
                    return;
            }

            // Add the element
            this.AddImageAndTextElement(textValue, parsedValue, appData, areaInfo, imageScaling, autoWrap, elementOffset);
        }
        #endregion //AddImageAndTextElement

        #endregion //Private

        #region Internal

        #region AddImageAndTextElement
        internal void AddImageAndTextElement(string textValue, FormattedLinkLabel.ParsedFormattedTextValue parsedValue, AppearanceData appData, MessageBoxAreaInfo areaInfo, ScaleImage imageScaling, bool wrapText, Size elementOffset)
        {
            // The current children are captured before the cached collection is dropped, so that
            // existing text elements can be pulled out and reused below.
            UIElementsCollection areaChildElements = this.ChildElements;

            // Also clear out the cached child elements collection so we don't end up operating on the
            // cached collection object.
            this.childElementsCollection = null;

            // Determine whether the element is being created to use formatting
            bool useFormatting = (parsedValue != null);
            // The flag is stored so that TextElement and RawText later look for the matching
            // element type.
            this.useFormatting = useFormatting;

            // Determine the rect for the image and text element based on the area rectangle and offset.
            Rectangle textElementRect = new Rectangle(
                new Point(this.rectValue.X + elementOffset.Width, this.rectValue.Y + elementOffset.Height),
                new Size(this.rectValue.Width - (2 * elementOffset.Width), areaInfo.minSizeOfArea.Height - (2 * elementOffset.Height)));

            // Based on the element type determine the horizontal and vertical alignment for the text and image.
            HAlign textHAlign;
            // The defaults apply only for properties the appearance did not set: text Left and
            // Middle, image Center and Top.
            if (appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
                textHAlign = appData.TextHAlign;
            else
                textHAlign = HAlign.Left;

            VAlign textVAlign;
            if (appData.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
                textVAlign = appData.TextVAlign;
            else
                textVAlign = VAlign.Middle;

            HAlign imageHAlign;
            if (appData.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
                imageHAlign = appData.ImageHAlign;
            else
                imageHAlign = HAlign.Center;

            VAlign imageVAlign;
            if (appData.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
                imageVAlign = appData.ImageVAlign;
            else
                imageVAlign = VAlign.Top;

            if (useFormatting)
            {
                // An existing formatted element is reused when one is found, and a new one is
                // created only when none exists.
                ImageAndFormattedTextUIElementEx messageBoxElement = UIElement.ExtractExistingElement(areaChildElements, typeof(ImageAndFormattedTextUIElementEx), true) as ImageAndFormattedTextUIElementEx;

                if (messageBoxElement == null)
                    messageBoxElement = new ImageAndFormattedTextUIElementEx(this);

                // Set value related properties
                messageBoxElement.Value = parsedValue.Clone();
                messageBoxElement.TextHAlign = textHAlign;
                messageBoxElement.TextVAlign = textVAlign;

                //Set image related properties as long as an image exists!
                if (appData.Image != null)
                {
                    // The image properties are set only when the appearance actually resolves to
                    // an image.
                    Image image = appData.GetImage(null);
                    if (image != null)
                    {
                        messageBoxElement.ImageHAlign = imageHAlign;
                        messageBoxElement.ImageVAlign = imageVAlign;
                        messageBoxElement.Image = image;
                        messageBoxElement.ScaleImage = imageScaling;
                        // The image is scaled to a square whose side equals the text height. For
                        // example, a text height of 16 gives a 16 by 16 image.
                        messageBoxElement.ScaledImageSize = new Size(areaInfo.textSize.Height, areaInfo.textSize.Height);
                        messageBoxElement.ImagePadding = this.MessageBoxInfo.Metrics.GeneralImagePadding;
                    }
                }
                else
                    messageBoxElement.Image = null;

                // Set time and element level properties
                messageBoxElement.WrapText = wrapText;
                messageBoxElement.Rect = textElementRect;

                // Actually add the element.
                this.ChildElements.Add(messageBoxElement);
            }
            else
            {
                // An existing plain text element is reused when one is found.
                ImageAndTextUIElementEx messageBoxElement = UIElement.ExtractExistingElement(areaChildElements, typeof(ImageAndTextUIElementEx), true) as ImageAndTextUIElementEx;

                if (messageBoxElement == null)
                    messageBoxElement = new ImageAndTextUIElementEx(this);

                // Set value related properties
                messageBoxElement.Text = textValue;
                messageBoxElement.TextHAlign = textHAlign;
                messageBoxElement.TextVAlign = textVAlign;

                // Must be set for the text alignment to work correctly.
                messageBoxElement.WrapText = wrapText;

                // Multi-line is always on, so line breaks in the text are kept.
                messageBoxElement.MultiLine = true;

                // Set time and element level properties
                messageBoxElement.Rect = textElementRect;

                //Set image related properties as long as an image exists!
                if (appData.Image != null)
                {
                    Image image = appData.GetImage(null);
                    if (image != null)
                    {
                        messageBoxElement.ImageHAlign = imageHAlign;
                        messageBoxElement.ImageVAlign = imageVAlign;
                        messageBoxElement.Image = image;
                        messageBoxElement.ScaleImage = imageScaling;
                        // The plain text path uses the image size from the area info rather than
                        // the text height.
                        messageBoxElement.ScaledImageSize = areaInfo.imageSize;
                        messageBoxElement.ImagePadding = this.MessageBoxInfo.Metrics.GeneralImagePadding;
                    }
                }

                // Actually add the element.
                this.ChildElements.Add(messageBoxElement);
            }
        }
        #endregion //AddImageAndTextElement

        #endregion //Internal

        #endregion Methods
    }
}
