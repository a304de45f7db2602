using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc.UltraWinDesktopAlert;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// UI element of the <see cref="UltraDesktopAlertWindow"/>.
    /// </summary>
	public class UltraDesktopAlertWindowUIElement : ControlUIElementBase
	{
		#region Constructor
        /// <summary>
        /// The owning desktop alert is taken from the window's info, so that info must already be
        /// set when this element is created.
        /// </summary>
        internal UltraDesktopAlertWindowUIElement(UltraDesktopAlertWindow desktopAlertWindow)
            : base(desktopAlertWindow, desktopAlertWindow.WindowInfo.DesktopAlert)
		{
            this.desktopAlertWindow = desktopAlertWindow;
		}
		#endregion Constructor

		#region Member variables
        private UltraDesktopAlertWindow desktopAlertWindow;
        /// <summary>
        /// Point.Empty here; (-1,-1) on a mouse down means no drag is in progress.
        /// </summary>
        private Point lastLeftButtonDown = Point.Empty;
		#endregion Member variables

		#region Properties

		#region Overrides

        /// <summary>
        /// Returns the border style of this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UltraDesktopAlertWindowInfo info = this.desktopAlertWindow.WindowInfo;

                var propertyCache = info == null ? null : info.DesktopAlertPropertyCache;

                // The TwoColor border is used only when the style is known to be something other
                // than Office 2007; with no cache the border is Solid.
                return propertyCache != null && propertyCache.IsOffice2007Style == false
                    ? UIElementBorderStyle.TwoColor
                    : UIElementBorderStyle.Solid;
            }
        }

        /// <summary>
        /// Returns a boolean value that identifies whether the child elements of this element should be clipped to fit into its rectangle.
        /// </summary>
        protected override bool ClipChildren
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the role associated with this element.
        /// </summary>
        /// <remarks>
        /// <p class="body">UIRole is used in conjunction with the <see cref="UltraDesktopAlert"/>'s <see cref="UltraDesktopAlert.ComponentRole"/> property to detemine the appearance of this element based on its role. For additional information about roles, see <see cref="UltraDesktopAlert.ComponentRole"/> and <see cref="Infragistics.Win.AppStyling.UIRole"/>.</p>
        /// </remarks>
        public override AppStyling.UIRole UIRole
        {
            get
            {
                UltraDesktopAlert desktopAlert = this.desktopAlertWindow.DesktopAlert;
                UltraDesktopAlertRole role = desktopAlert == null ? null : desktopAlert.ComponentRole as UltraDesktopAlertRole;

                if (role == null)
                    return null;

                return role.GetRole(UltraDesktopAlertRoleInfo.ToInteger(UltraDesktopAlertApplicationStylingRole.DesktopAlertControlArea));
            }
        }

        /// <summary>
        /// Exposes access to the appearance of the element when the element is drawn.
        /// </summary>
        /// <param name="appearance">An AppearanceData structure that will have the property values of the element filled in.</param>
        /// <param name="requestedProps">A bit-array flags value that denotes what appearance attributes are being requested. Values retrieved from a parent element need not be re- requested as they're already resolved to their final value.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraDesktopAlert desktopAlert = this.desktopAlertWindow.DesktopAlert;

            if (desktopAlert != null)
            {
                desktopAlert.AppearanceManager.ResolveWindowAppearance(DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.ControlBorders, ref appearance, ref requestedProps);
            }
        }

        #endregion Overrides

		#endregion Properties

		#region Methods

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            UltraDesktopAlertWindowInfo windowInfo = this.desktopAlertWindow == null ? null : this.desktopAlertWindow.WindowInfo;

            if (windowInfo != null)
            {
                UIElementsCollection oldElements = this.ChildElements;
                var animationManager = windowInfo.AnimationManager;

                // Drops the old children so that only the elements reused below are added again.
                this.childElementsCollection = null;

                // While animating, only the captured window bitmap is drawn, so the live content
                // is not laid out on every frame.
                if (animationManager.IsAnimating)
                {
                    WindowImageUIElement windowImageElement = null;

                    windowImageElement = UIElement.ExtractExistingElement(oldElements, typeof(WindowImageUIElement), false) as WindowImageUIElement;

                    if (windowImageElement == null)
                    {
                        // A disposed animation manager has no image to show, so no element is
                        // added.
                        if (animationManager.IsDisposed)
                            return;

                        windowImageElement = new WindowImageUIElement(this, animationManager.WindowImage, windowInfo.WindowSize);
                    }

                    Rectangle elementRect = Rectangle.Empty;
                    elementRect = new Rectangle(Point.Empty, windowInfo.WindowSize);
                    // Shifts the image by the animation offset, which lets the bitmap slide inside
                    // the window.
                    elementRect.Offset(animationManager.WindowOriginOffset);

                    windowImageElement.Rect = elementRect;
                    this.ChildElements.Add(windowImageElement);

                    return;
                }

                bool isOffice2007 = windowInfo.DesktopAlertPropertyCache.IsOffice2007Style;

                if (isOffice2007)
                    this.PositionChildElementsOffice2007(windowInfo, oldElements);
                else
                    this.PositionChildElementsWindowsLiveMessenger(windowInfo, oldElements);
            }
		}

        private void PositionChildElementsOffice2007(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
        {
            Rectangle rectInsideBorders = this.RectInsideBorders;

            Rectangle remainingRect = rectInsideBorders;

            Office2007Metrics metrics = windowInfo.Metrics as Office2007Metrics;

            GripAreaUIElement gripAreaUIElement = null;

            gripAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(GripAreaUIElement), true) as GripAreaUIElement;

            if (gripAreaUIElement == null)
            {
                gripAreaUIElement = new GripAreaUIElement(this);
            }

            Rectangle gripRect = rectInsideBorders;
            // The grip strip has a fixed height at the top; the client area gets everything below
            // it.
            gripRect.Height = Office2007Metrics.GripAreaHeight;

            gripAreaUIElement.Rect = gripRect;
            this.ChildElements.Add(gripAreaUIElement);

            remainingRect.Y += gripRect.Height;
            remainingRect.Height -= gripRect.Height;

            // Position the client area now.
            WindowClientAreaUIElement clientAreaUIElement = null;

            clientAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(WindowClientAreaUIElement), true) as WindowClientAreaUIElement;

            if (clientAreaUIElement == null)
            {
                clientAreaUIElement = new WindowClientAreaUIElement(this);
            }

            Rectangle clientRect = remainingRect;
            clientAreaUIElement.Rect = clientRect;
            this.ChildElements.Add(clientAreaUIElement);
        }

        private void PositionChildElementsWindowsLiveMessenger(UltraDesktopAlertWindowInfo windowInfo, UIElementsCollection oldElements)
        {
            Rectangle rectInsideBorders = this.RectInsideBorders;

            Rectangle remainingRect = rectInsideBorders;

            WindowsLiveMessengerMetrics metrics = windowInfo.Metrics as WindowsLiveMessengerMetrics;

            CaptionAreaUIElement captionAreaUIElement = null;

            captionAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(CaptionAreaUIElement), true) as CaptionAreaUIElement;

            if (captionAreaUIElement == null)
            {
                captionAreaUIElement = new CaptionAreaUIElement(this);
            }

            Rectangle captionRect = rectInsideBorders;
            // The caption takes its size from the metrics and sits at the top-left inside the
            // borders; the client area gets the height left under it.
            captionRect.Size = metrics.CaptionAreaSize;

            captionAreaUIElement.Rect = captionRect;
            this.ChildElements.Add(captionAreaUIElement);

            remainingRect.Y += captionRect.Height;
            remainingRect.Height -= captionRect.Height;

            // Position the client area now.
            WindowClientAreaUIElement clientAreaUIElement = null;

            clientAreaUIElement = UIElement.ExtractExistingElement(oldElements, typeof(WindowClientAreaUIElement), true) as WindowClientAreaUIElement;

            if (clientAreaUIElement == null)
            {
                clientAreaUIElement = new WindowClientAreaUIElement(this);
            }

            Rectangle clientRect = remainingRect;
            clientAreaUIElement.Rect = clientRect;
            this.ChildElements.Add(clientAreaUIElement);
        }
		#endregion

        #region OnMouseDown
        /// <summary>
        /// Notification of left button being depressed.
        /// </summary>
        /// <param name="e">MouseEventArgs instance <b>which should be adjusted to describe the relative location and extent of the hit</b> when <b>adjustableArea</b> is true.</param>
        /// <param name="adjustableArea">True if adjustment of e is allowed, otherwise false.</param>
        /// <param name="captureMouseForElement">Can be set by the UIElement to specify that the mouse cursor should be captured for this UIElement or another UIElement if the hit was successful.</param>
        /// <returns>True if the hit was successful, false otherwise.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Cleared on every mouse down, so a press that is not left-button, or where moving is
            // not allowed, never starts a drag.
            this.lastLeftButtonDown = new Point(-1, -1);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                UltraDesktopAlert desktopAlert = this.desktopAlertWindow.DesktopAlert;

                if (desktopAlert != null && desktopAlert.AllowMoveResolved)
                {
                    captureMouseForElement = this;

                    // The press point in window coordinates, used in OnMouseMove so the grabbed
                    // spot stays under the cursor.
                    this.lastLeftButtonDown = new Point(e.X, e.Y);
                }
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion OnMouseDown

        #region OnMouseMove
        /// <summary>
        /// Notifies the element of mouse movement.
        /// </summary>
        /// <param name="e">The arguments for the event.</param>
        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // A negative X means no drag was started.
            if (this.lastLeftButtonDown.X >= 0)
            {
                UltraDesktopAlertWindowInfo windowInfo = this.desktopAlertWindow == null ? null : this.desktopAlertWindow.WindowInfo;

                if (windowInfo != null)
                {
                    UltraDesktopAlert desktopAlert = this.desktopAlertWindow.DesktopAlert;

                    // The drag also requires this element to still hold the mouse capture.
                    if (desktopAlert != null && desktopAlert.AllowMoveResolved && this.ElementWithMouseCapture == this)
                    {
                        Point currentLocation = System.Windows.Forms.Control.MousePosition;

                        // Example: a press at (10,5) with the cursor at (500,300) on screen moves
                        // the window to (490,295).
                        currentLocation.Offset(this.lastLeftButtonDown.X * -1, this.lastLeftButtonDown.Y * -1);

                        windowInfo.Move(currentLocation);
                    }
                }
            }

            base.OnMouseMove(e);
        }
        #endregion OnMouseMove

        #region GetLinkElement
        internal LinkUIElement GetLinkElement(DesktopAlertLinkType linkType)
        {
            // Finds the link element whose context matches the requested link type; null when
            // there is none.
            return this.GetDescendant(typeof(LinkUIElement), linkType) as LinkUIElement;
        }

		#endregion GetLinkElement
        #endregion Methods
    }
}
