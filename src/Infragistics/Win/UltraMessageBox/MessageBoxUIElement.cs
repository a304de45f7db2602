using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// MessageBox ui element.
    /// </summary>
    public class MessageBoxUIElement : ControlUIElementBase
    {

        Infragistics.Win.AppStyling.UIRoleCache roleCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxUIElement"/> class.
        /// </summary>
		/// <param name="control">The control that owns the new element</param>
		/// <param name="ultraControl">The ultra control</param>
		public MessageBoxUIElement(System.Windows.Forms.Control control, IUltraControl ultraControl)
            : base(control, ultraControl)
        {
        }

        /// <summary>
        /// Initializes the appearance for the element.
        /// </summary>
        protected override void InitAppearance(ref
            AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // The message box appearance is resolved before the base class runs. Properties it
            // sets are presumably no longer requested, so they take precedence over the base
            // defaults.
            this.MessageBoxInfo.ResolveAppearance(ref appearance, ref requestedProps, true);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraMessageBoxInfo messageBoxInfo = this.MessageBoxInfo;

            bool hasFooter = messageBoxInfo.HasFooter;
            bool hasHeader = messageBoxInfo.HasHeader;

            // Layout always restarts from the control's full client rectangle, whatever rect this
            // element had before.
            this.rectValue = this.Control.ClientRectangle;
            Rectangle workRect = this.rectValue;

            int workWidth = workRect.Width;
            int footerHeight = hasFooter ? messageBoxInfo.Metrics.FooterAreaInfo.minSizeOfArea.Height : 0;
            int headerHeight = hasHeader ? messageBoxInfo.Metrics.HeaderAreaInfo.minSizeOfArea.Height : 0;
            int contentHeight = messageBoxInfo.Metrics.ContentAreaInfo.minSizeOfArea.Height;
            int buttonHeight = messageBoxInfo.Metrics.ButtonAreaInfo.minSizeOfArea.Height;

            ContentAreaUIElement contentAreaElement = null;
            ButtonAreaUIElement buttonAreaElement = null;
            FooterAreaUIElement footerAreaElement = null;
            HeaderAreaUIElement headerAreaElement = null;

            // ExtractExistingElement calls come before the addition of the elements to the ChildElements collection
            // so that they don't end up dirtying all the rects up the chain
            UIElementsCollection childElements = this.ChildElements;
            // Resetting the cached collection makes the ChildElements reads below build a new,
            // empty list. Children that are not extracted from the old snapshot here are dropped,
            // which is how a header or footer disappears when it is no longer shown.
            this.childElementsCollection = null;

            contentAreaElement = UIElement.ExtractExistingElement(childElements, typeof(ContentAreaUIElement), true) as ContentAreaUIElement;
            if (contentAreaElement == null)
                contentAreaElement = new ContentAreaUIElement(this);

            buttonAreaElement = UIElement.ExtractExistingElement(childElements, typeof(ButtonAreaUIElement), true) as ButtonAreaUIElement;
            if (buttonAreaElement == null)
                buttonAreaElement = new ButtonAreaUIElement(this);

            // A header that is enabled but has a zero minimum height gets no element at all,
            // rather than an empty one.
            if (hasHeader && headerHeight > 0)
            {
                headerAreaElement = UIElement.ExtractExistingElement(childElements, typeof(HeaderAreaUIElement), true) as HeaderAreaUIElement;
                if (headerAreaElement == null)
                    headerAreaElement = new HeaderAreaUIElement(this);

                headerAreaElement.Rect = CreateAreaRectangle(ref workRect, workWidth, headerHeight);
                this.ChildElements.Add(headerAreaElement);
            }

            contentAreaElement.Rect = CreateAreaRectangle(ref workRect, workWidth, contentHeight);
            this.ChildElements.Add(contentAreaElement);

            buttonAreaElement.Rect = CreateAreaRectangle(ref workRect, workWidth, buttonHeight);
            this.ChildElements.Add(buttonAreaElement);

            if (hasFooter && footerHeight > 0)
            {
                footerAreaElement = UIElement.ExtractExistingElement(childElements, typeof(FooterAreaUIElement), true) as FooterAreaUIElement;
                if (footerAreaElement == null)
                    footerAreaElement = new FooterAreaUIElement(this);

                footerAreaElement.Rect = CreateAreaRectangle(ref workRect, workWidth, footerHeight);
                this.ChildElements.Add(footerAreaElement);
            }
        }

        /// <summary>
        /// Gets the <see cref="UIRole"/>.
        /// </summary>       
        public override UIRole UIRole
        {
            get
            {
                // UIRoleCache is a struct field, so the first read sees its default state. The
                // role is resolved once and then reused on later reads.
                if (this.roleCache.IsEmpty)
                {
                    this.roleCache = new UIRoleCache(this, "MessageBox");
                }

                return this.roleCache.Role;
            }
        }

        /// <summary>
        /// Gets a list of the accessible child UI elements.
        /// </summary>
        internal List<UIElement> AccessibleElements
        {
            get
            {
                UIElementsCollection childElements = this.ChildElements;
                int childCount = childElements.Count;

                List<UIElement> accessibleElements = new List<UIElement>();

                for (int i = 0; i < childCount; i++)
                {
                    // Header, content and footer areas derive from the text area base, so each one
                    // is reported as a single accessible element. Their order follows the layout
                    // order from top to bottom.
                    if (childElements[i] is MessageBoxAreaWithTextUIElementBase)
                    {
                        accessibleElements.Add(childElements[i]);
                        continue;
                    }

                    // For the button area, only its button children are listed, not the area
                    // itself. Anything else in the button area is skipped.
                    if (childElements[i] is ButtonAreaUIElement)
                    {
                        UIElementsCollection buttonElements = childElements[i].ChildElements;

                        foreach (UIElement buttonElement in buttonElements)
                        {
                            if (buttonElement is MessageBoxButtonUIElement)
                                accessibleElements.Add(buttonElement);
                        }
                    }
                }

                return accessibleElements;
            }
        }

        /// <summary>
        /// Gets the <see cref="UltraMessageBoxInfo"/> of the control associated with this UI element.
        /// </summary>
        protected UltraMessageBoxInfo MessageBoxInfo
        {
            get
            {
                // Returns null when the element is not hosted by a MessageBoxControl.
                // InitAppearance and PositionChildElements dereference the result without a check,
                // so they need that host.
                MessageBoxControl messageBoxControl = this.Control as MessageBoxControl;

                if (messageBoxControl != null)
                    return messageBoxControl.MessageBoxInfo;

                return null;
            }
        }

        /// <summary>
        /// Creates a new area rect by taking the desired area size and the remaining work rectangle.
        /// </summary>
        /// <param name="workRect">The work rect representing the rectangle remaining.</param>
        /// <param name="width">The width of the area rectangle.</param>
        /// <param name="height">The height of the area rectangle.</param>
        /// <returns>A rectangle with the specified width and height whose position is the position of the work rect.</returns>
        private Rectangle CreateAreaRectangle(ref Rectangle workRect, int width, int height)
        {
            // Every area gets the full client width and starts where the previous area ended. For
            // example, with client height 200, a header of 30 and content of 100, the header is
            // placed at Y 0, the content at Y 30 and the buttons at Y 130.
            Rectangle areaRect = new Rectangle(workRect.Location, new Size(width, height));

            // Heights are not clamped. If the minimum sizes add up to more than the client height,
            // the remaining height goes negative and the later areas extend past the bottom edge.
            workRect.Height -= height;
            workRect.Y += height;

            return areaRect;
        }
    }
}
