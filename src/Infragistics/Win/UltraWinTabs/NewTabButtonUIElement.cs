namespace Infragistics.Win.UltraWinTabs
{
    using Infragistics.Win;
    using System.Drawing;

    /// <summary>
    /// The button of the tab area that adds a new tab: clicking it calls the tab manager's
    /// <see cref="TabManager.NewTabButtonClick"/>. It takes the style of the scroll buttons and
    /// draws the manager's new tab glyph.
    /// </summary>
    public class NewTabButtonUIElement : ButtonUIElementBase
    {
        /// <summary>
        /// Initializes a new <see cref="NewTabButtonUIElement"/>
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public NewTabButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the tab manager associated with the button.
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
        /// Gets the UIRole associated with the element
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                TabManager manager = this.TabManager;

                if (null != manager)
                    return manager.GetRole(TabManager.TabRole.NewTabButton);

                return base.UIRole;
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
                manager.ResolveNewTabButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Called when the button is clicked: the tab manager adds the new tab.
        /// </summary>
        /// <returns>True if the click was successful.</returns>
        protected override bool ButtonClick()
        {
            TabManager manager = this.TabManager;

            if (manager == null)
                return false;

            manager.NewTabButtonClick();
            return true;
        }

        /// <summary>
        /// Draws the new tab glyph, moved with the button when it is pressed.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            TabManager manager = this.TabManager;

            if (manager != null && !manager.DrawScaledNewTabButton(ref drawParams, false))
            {
                Size sizeImageOffset = DrawCache.GetButtonImageOffset(this.ButtonState, this.ButtonStyle, this.ButtonType);
                manager.DrawNewTabButtonImage(ref drawParams, this.Rect, new Point(sizeImageOffset.Width, sizeImageOffset.Height));
            }

            base.DrawForeground(ref drawParams);
        }

        /// <summary>
        /// Indicates if the element should behave as if the buttons style is Mouse when the buttons style is Default.
        /// </summary>
        protected override bool IsButtonStyleMouseActive
        {
            get { return true; }
        }
    }
}
