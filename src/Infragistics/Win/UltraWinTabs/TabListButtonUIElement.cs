namespace Infragistics.Win.UltraWinTabs
{
    using Infragistics.Win;
    using Infragistics.Win.Design;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// UIElement for the area where the tab list button is located.
    /// </summary>
    public class TabListButtonUIElement : ButtonUIElementBase
    {
        private AccessibleObject accessibleObject = null;

        /// <summary>
        /// Initializes a new <see cref="TabListButtonUIElement"/>
        /// </summary>
        /// <param name="parent"></param>
        public TabListButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the tab manager associated with the tab close button.
        /// </summary>
        public TabManager TabManager { get { return this.GetContext(typeof(TabManager), true) as TabManager; } }

        /// <summary>
        /// Gets the button style in effect for the current element
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                TabManager manager = this.TabManager;

                if (null != manager)
                    return manager.ScrollButtonStyleResolved;

                return base.ButtonStyle;
            }
        }


        /// <summary>
        /// Returns/sets whether the element is currently enabled. The default is true.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                TabManager manager = this.TabManager;

                // Enabled follows the manager's ShowTabListButton. The setter only affects the
                // base value, which is used when there is no manager.
                if (null != manager)
                    return manager.ShowTabListButton;

                return base.Enabled;
            }

            set { base.Enabled = value; }
        }

        /// <summary>
        /// Gets the UIRole associated with the element
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // This, unlike the other members, does not check for a null TabManager.
                return this.TabManager.GetRole(TabManager.TabRole.TabListButton);
            }
        }

        /// <summary>
        /// Called when the element's appearance needs to be resolved.
        /// </summary>
        /// <param name="appearance">Appearance object that should have relevant properties set.</param>
        /// <param name="requestedProps">Property settings that are being requested for resolution</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            TabManager manager = this.TabManager;

            if (manager != null)
                manager.ResolveTabListButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        /// <returns>True if the click was successful. False if the click is cancelled.</returns>
        protected override bool ButtonClick()
        {
            TabManager manager = this.TabManager;

            if (manager != null)
            {
                Rectangle rcBtn = this.DrawingRect;
                // The list menu opens just below the button's bottom left, offset 3 pixels left
                // and 3 pixels down.
                Point pt = new Point(rcBtn.Left - 3, rcBtn.Bottom + 3);
                manager.ShowTabListContextMenu(this.Control, pt);
            }

            // Returns false after showing the menu, so the click is reported as not successful.
            return false;
        }

        /// <summary>
        /// Used to draw the element using the current XP theme.
        /// </summary>
        /// <returns>True if the theme draw is sucessful. False if the default draw should be performed.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            TabManager manager = this.TabManager;

            if (manager != null)
            {
                System.Windows.Forms.Orientation orientation = manager.IsVerticalTab ? Orientation.Vertical : Orientation.Horizontal;
                Rectangle rc = this.Rect;

                // Failing to draw the theme thumb returns false, so default drawing takes over.
                // The scaled button image is tried first, before the plain image.
                if (!XPThemes.ScrollBar.DrawScrollThumb(orientation, ref drawParams, rc, drawParams.InvalidRect, this.ButtonState, false))
                    return false;

                if (this.TabManager.DrawScaledTabListButton(ref drawParams, true))
                    return true;

                manager.DrawTabListButtonImage(ref drawParams, rc, Point.Empty);

                return true;
            }

            return base.DrawTheme(ref drawParams);
        }

        /// <summary>
        /// Draws the ui element with state button appearance with image background (only when theme is not shown). You should override this method if you create a custom ui element derived from MiscUIElementBase but only overriding the DrawImageBackground allows your element to support image backgrounds with state button appearance.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            TabManager manager = this.TabManager;
            if (manager != null)
            {
                if (!this.TabManager.DrawScaledTabListButton(ref drawParams, false))
                {
                    // The image is offset by the button state's press offset so it moves with the
                    // button when pressed, which the themed path does not do.
                    Size sizeImageOffset = DrawCache.GetButtonImageOffset(this.ButtonState, this.ButtonStyle, this.ButtonType);
                    Point pointImageOffset = new Point(sizeImageOffset.Width, sizeImageOffset.Height);

                    manager.DrawTabListButtonImage(ref drawParams, this.Rect, pointImageOffset);
                }

            }

            base.DrawForeground(ref drawParams);
        }

        /// <summary>
        /// Used to initialize the default appearance settings.
        /// </summary>
        /// <param name="appearanceData"></param>
        /// <param name="requestedProps"></param>
        protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            UIElementButtonStyle buttonStyle = this.ButtonStyle;

            // Back colours default to transparent only when nothing has set them and they are
            // requested. Clearing the flag stops later resolution from overriding them.
            if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                appearanceData.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0)
            {
                appearanceData.BackColor2 = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }
        }

        /// <summary>
        /// Indicates if the element should behave as if the buttons style is Mouse when the buttons style is Default.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            get { return true; }
        }

        /// <summary>
        /// Used to provide the AccessibleOjbect according to MSAA automation standards
        /// </summary>
        /// <returns>The AccessibleObject associated with this UIElement</returns>
        protected virtual AccessibleObject CreateAccessibilityInstance()
        {
            // The accessible name here is "TabCloseButton" even though this element is the tab
            // list button.
            return (new UIElementAccessibleObject(this, System.Windows.Forms.AccessibleRole.PushButton, "TabCloseButton")).AccessibleObject;
        }

        /// <summary>
        /// Used to provide the AccessibleOjbect according to MSAA automation standards
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // The accessible object is created once on first access and cached after that.
                if (this.accessibleObject == null)
                    this.accessibleObject = this.CreateAccessibilityInstance();

                return this.accessibleObject;
            }
        }

        /// <summary>
        /// This property returns a bool value that indicates when this UIElement is an 'accessible' object. 'Accessible' refers to MSAA.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
    }
}
