using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinExplorerBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region NavigationPaneExpansionButtonUIElement Class
    /// <summary>
    /// This is a button that expands or collapses the navigation pane.
    /// </summary>
    public class NavigationPaneExpansionButtonUIElement : ButtonUIElement, IToolTipItem
    {
        /// <summary>
        /// Size of the button element.
        /// </summary>
        public static readonly Size ElementSize = new Size(18, 18);

        /// <summary>
        /// Size of the default image above.
        /// </summary>
        public static readonly Size DefaultImageSize = new Size(11, 9);
        private bool expanded;

        #region Constructor
        /// <summary>
        /// Initializes a <see cref="NavigationPaneExpansionButtonUIElement"/> with the specified group element.
        /// </summary>
        /// <param name="parent">The parent for element being created.</param>
        /// <param name="expanded">
        /// <b>true</b> if expanded; otherwise <b>false</b></param>
        public NavigationPaneExpansionButtonUIElement(UltraExplorerBarGroupHeaderUIElement parent, bool expanded)
            : base(parent)
        {
            this.Initialize(expanded);
        }
        #endregion Constructor

        #region Initialize
        /// <summary>
        /// Initializes a <see cref="NavigationPaneExpansionButtonUIElement"/>.
        /// </summary>
        /// <param name="expanded"><b>True</b> if the <see cref="ExplorerBar"/> is expanded.</param>
        public void Initialize(bool expanded)
        {
            this.expanded = expanded;
            // The button copies the bar's Enabled state when it is initialized; a detached element
            // is treated as disabled.
            this.Enabled = this.ExplorerBar == null ? false : this.ExplorerBar.Enabled;
            this.ToolTipItem = this;
        }
        #endregion Initialize

        #region DrawForeground
        /// <summary>
        /// Draws the Foreground depreciated
        /// </summary>
        /// <param name="drawParams">The initialized draw parameters</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Infragistics.Win.UIElementDrawParams.DrawImage(System.Drawing.Image,Infragistics.Win.ColorMaps[],System.Drawing.Rectangle,System.Drawing.Size,System.Drawing.Color)", Justification = "This is a depricated method OnDrawForeground()")]
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            base.DrawForeground(ref drawParams);
        }
        #endregion DrawForeground

        #region InitAppearance
        /// <summary>
        /// Delegates the initialization of appearance to the group.
        /// </summary>
        /// <param name="appearance">The appearance to initialize.</param>
        /// <param name="requestedProps">Specifies which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Appearance properties are limited to the set this button uses, so the group cannot
            // add others.
            requestedProps &= ApplicableAppearanceProperties;

            UltraExplorerBarGroup group = this.GetContext(typeof(UltraExplorerBarGroup)) as UltraExplorerBarGroup;
            if (group != null)
            {

                // The button state, which covers hot-tracked, pressed and expanded, is passed in
                // so the group can pick an appearance for each state.
                group.ResolveNavigationPaneExpansionButtonAppearance(ref appearance, ref requestedProps, this.State);
            }
        }

        /// <summary>
        /// Retrieves the appropriate appearance properties that should be resolved for the element.
        /// </summary>
        /// <value>
        /// Will either be one of the AppearancePropFlags enum values or the combination (i.e. bitwise OR) of one or more of AppearancePropFlags enum values.
        /// </value>
        public static AppearancePropFlags ApplicableAppearanceProperties
        {
            get
            {
                return AppearancePropFlags.BackColor |
                       AppearancePropFlags.ForeColor |
                       AppearancePropFlags.BorderColor |
                       AppearancePropFlags.Image |
                       AppearancePropFlags.ImageBackground |
                       AppearancePropFlags.ForeColorDisabled |
                       AppearancePropFlags.BackColorDisabled |
                       AppearancePropFlags.BackColor2 |
                       AppearancePropFlags.BackColorDisabled2 |
                       AppearancePropFlags.BackGradientStyle |
                       AppearancePropFlags.ThemedElementAlpha |
                       AppearancePropFlags.Cursor;
            }
        }

        #endregion InitAppearance

        #region PositionChildElements
        /// <summary>
        /// Overridden. Positions any child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            bool isDefaultImage = false;
            Color foreColor = Color.Empty;
            // A custom appearance image is drawn with the bar's transparent colour. The built-in
            // image gets black remapped to the resolved fore colour, so it follows the theme.
            Image image = this.GetImage(out isDefaultImage, out foreColor);

            // With no image there is nothing to add, and the old child collection is left
            // untouched.
            if (image != null)
            {
                Rectangle rect = this.RectInsideBorders;
                UIElementsCollection elements = this.ChildElements;
                this.childElementsCollection = null;
                UltraExplorerBar ultraExplorerBar = this.ExplorerBar;
                ImageUIElement imageUIElement = ExtractExistingElement(elements, typeof(ImageUIElement), true) as ImageUIElement;
                if (imageUIElement != null)
                {
                    imageUIElement.Image = image;
                }
                else
                {
                    imageUIElement = new ImageUIElement(this, image);
                }

                imageUIElement.Scaled = false;
                imageUIElement.ColorMaps = null;

                if (!isDefaultImage)
                {
                    UltraExplorerBarUtility.ApplyTransparentColor(imageUIElement, ultraExplorerBar == null ? Color.Transparent : ultraExplorerBar.ImageTransparentColor);
                }
                else
                {
                    UltraExplorerBarUtility.MapColor(imageUIElement, Color.Black, foreColor);
                }

                Size imageSize = this.ImageSize;

                // The fixed image size is clipped to the button. For example, an 11x9 image in a
                // 18x18 button stays 11x9, and in an 8 px tall button it becomes 11x8.
                imageSize.Width = Math.Min(rect.Width, imageSize.Width);
                imageSize.Height = Math.Min(rect.Height, imageSize.Height);
            
                Rectangle r = rect;

                // The image is centered by halving each size separately. With width 16 and image
                // 11, X moves by 8-5 = 3.
                r.X += rect.Width / 2;
                r.X -= imageSize.Width / 2;
                r.Y += rect.Height / 2;
                r.Y -= imageSize.Height / 2;

                r.Size = imageSize;
                
                imageUIElement.Rect = r;
                this.ChildElements.Add(imageUIElement);
            }
        }
        #endregion PositionChildElements

        #region OnClick
        /// <summary>
        /// Called when the element is clicked with the mouse.
        /// </summary>
        protected internal override void OnClick()
        {
            if (!this.Enabled)
                return;

            UltraExplorerBar expBar = this.ExplorerBar;

            if (expBar == null)
                return;

            // The click requests the opposite of the state captured at Initialize. The bar then
            // rebuilds the button with the new state.
            bool expanded = !this.Expanded;
            expBar.NavigationPaneExpansionManager.ExpandNavigationPane(expanded);
        }
        #endregion OnClick

        #region ExplorerBar 
        /// <summary>
        /// Gets the <see cref="UltraExplorerBar"/> that this element belongs to.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this.Control as UltraExplorerBar;
            }
        }
        #endregion ExplorerBar

        /// <summary>
        /// Gets whether the navigation pane is expanded.
        /// </summary>
        public bool Expanded
        {
            get
            {
                return this.expanded;
            }
        }

        /// <summary>
        /// Returns the style of the element based on the border styling.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraExplorerBar expBar = this.ExplorerBar;
                if (expBar == null)
                    return UIElementButtonStyle.Borderless;

                ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(expBar);
                UIRole role = StyleUtils.GetRole(expBar, StyleUtils.Role.NavigationPaneExpansionButton);

                // A button style set through app styling wins. Only Default falls through to the
                // view-style mapping below.
                UIElementButtonStyle btnStyle
                    = (resOrder.UseStyleBefore || resOrder.UseStyleAfter)
                    ? role.GetButtonStyle(null)
                    : UIElementButtonStyle.Default;

                if (btnStyle != UIElementButtonStyle.Default)
                    return btnStyle;

                switch (expBar.ViewStyleResolved)
                {
                    case UltraExplorerBarViewStyle.Office2003:
                        return UIElementButtonStyle.OfficeXPToolbarButton;

                    case UltraExplorerBarViewStyle.Office2007:
                        return UIElementButtonStyle.PopupBorderless;

                    case UltraExplorerBarViewStyle.XP:
                        return UIElementButtonStyle.ButtonSoft;

                    case UltraExplorerBarViewStyle.Standard:
                        return UIElementButtonStyle.Borderless;

                    case UltraExplorerBarViewStyle.VisualStudio2005:
                        return UIElementButtonStyle.VisualStudio2005Button;

                    default:
                        return UIElementButtonStyle.Borderless;
                }
            }
        }

        #region State

        /// <summary>
        /// Returns the state of the element.
        /// </summary>
        public RoleState State
        {
            get
            {
                RoleState res = RoleState.Normal;
                if (this.IsHotTracked)
                    res |= RoleState.HotTracked;

                if (this.IsPressed)
                    res |= RoleState.Pressed;

                if (this.Expanded)
                    res |= RoleState.Expanded;

                return res;
            }
        }
        #endregion // State

        #region UIRole

        /// <summary>
        /// Returns cross-themable role for this ui element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                StyleUtils.Role role = this.Expanded ? StyleUtils.Role.NavigationPaneExpansionButtonExpanded
                    : StyleUtils.Role.NavigationPaneExpansionButton;

                return StyleUtils.GetRole(this.ExplorerBar, role);
            }
        }

        #endregion // UIRole

        #region ImageSize

        /// <summary>
        /// Gets the fixed size used for the display image.
        /// </summary>
        /// <remarks>
        /// <p class="body">To change the image, use the <see cref="UltraExplorerBar.NavigationPaneExpansionButtonAppearance"/> property.</p>
        /// </remarks>
        /// <seealso cref="UltraExplorerBar.NavigationPaneExpansionButtonAppearance"/>
        /// <seealso cref="UltraExplorerBar.NavigationPaneExpansionImage"/>
        public virtual Size ImageSize
        {
            get
            {
                return DefaultImageSize;
            }
        }
        #endregion // ImageSize

        #region GetImage
        
        private Image GetImage(out bool isDefaultImage, out Color foreColor)
        {
            isDefaultImage = false;
            foreColor = Color.Empty;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = NavigationPaneExpansionButtonUIElement.ApplicableAppearanceProperties & 
                (AppearancePropFlags.ForeColor | AppearancePropFlags.Image | AppearancePropFlags.ForeColorDisabled );

            this.InitAppearance(ref appearance, ref flags);

            if (appearance.Image is Image)
                return appearance.Image as Image;

            isDefaultImage = true;
            // The disabled fore colour tints the default image when the button is disabled.
            foreColor = this.Enabled ? appearance.ForeColor : appearance.ForeColorDisabled;

            UltraExplorerBar ultraExplorerBar = this.ExplorerBar;
            Bitmap img = null;

            if (ultraExplorerBar != null)
                img = ultraExplorerBar.GetNavigationPaneExpansionButtonImage(this.Expanded);

            return img;
        }
        #endregion GetImage

        #region IToolTipItem Members

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfo)
        {
            string textKey = this.Expanded ? "NavigationPaneExpansionButton_ToolTipText_Collapse" : "NavigationPaneExpansionButton_ToolTipText_Expand";

            toolTipInfo.ToolTipText = SR.GetString(textKey);

            Point p = Control.MousePosition;
            // The tooltip is offset by one cursor height below the mouse, so the cursor does not
            // cover it.
            p.Offset(0, SystemInformation.CursorSize.Height);
            toolTipInfo.Location = p;

            return toolTipInfo;
        }
        #endregion // IToolTipItem Members

        #region CreateUIAutomationProvider (override)
        /// <summary>
        /// Overridden. Returns an instance of <see cref="UltraExplorerBarNavigationPaneExpansionButtonUiaProvider"/>.
        /// </summary>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            UltraExplorerBar.UltraExplorerBarUIAProviderStub stubToUse = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;
            if (stubToUse != null)
            {
                return stubToUse.GetNavigationPaneExpansionButtonProviderStub().Provider;
            }

            return base.CreateUIAutomationProvider();
        }

        /// <summary>
        /// Gets the Microsoft UI Automation provider for this instance.
        /// </summary>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                return this.CreateUIAutomationProvider(); 
            }
        }
        #endregion CreateUIAutomationProvider (override)

        #region IsUiaElement (override)
        /// <summary>
        /// Gets a value indicating whether instances of this type can be considered UI Automation enabled elements.
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                // If we are not in outlook nav pane then return false.
                if (this.ExplorerBar.IsOutlookNavigationPaneStyle == false)
                    return false;
                return this.ExplorerBar.NavigationPaneExpansionButtonVisibleResolved;
            }
        }
        #endregion // IsUiaElement (override)
    }
    #endregion NavigationPaneExpansionButtonUIElement Class
}
