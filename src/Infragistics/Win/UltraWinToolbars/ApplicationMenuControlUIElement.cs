using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
    #region ApplicationMenuControlUIElement

    /// <summary>
    /// The <see cref="UIElement"/> for the application menu.
    /// </summary>
    /// <seealso cref="ApplicationMenu"/>
    /// <seealso cref="ApplicationMenu.MenuControl"/>
    /// <seealso cref="ApplicationMenu2010"/>
    public class ApplicationMenuControlUIElement : ControlUIElementBase
    {
        #region Private Members

        private ApplicationMenuButtonUIElement buttonElement;
        private ApplicationMenu fileMenu;
        private ApplicationMenuHeaderUIElement headerElement;
        private ApplicationMenuMainAreaUIElement mainElement;
        private ScenicApplicationMenuButtonUIElement scenicButtonElement;
        private ApplicationMenuSideBarUIElement sideBarLeftElement;
        private ApplicationMenuSideBarUIElement sideBarRightElement;

        #endregion //Private Members

        #region Constructor

        internal ApplicationMenuControlUIElement(ApplicationMenuControl menuControl)
            : base(menuControl, menuControl.ToolbarsManager)
        {
            this.fileMenu = menuControl.ApplicationMenu;
            this.PrimaryContext = menuControl;
        }

        #endregion //Constructor	
    
        #region Base Class Overrides
    
            #region AreTouchMetricsEnabled
        /// <summary>
        /// Gets whether touch metrics are enabled for this element.
        /// </summary>
        public override bool AreTouchMetricsEnabled
        {
            get
            {
                // Follows fileMenu to its ribbon and manager with no null checks, so the menu must
                // belong to a ribbon.
                return this.fileMenu.Ribbon.ToolbarsManager.TouchMetricsEnabledResolved;
            }
        }
            #endregion //AreTouchMetricsEnabled

            #region BorderSides

        /// <summary>
        /// Specifies which sides of the element draw borders if the border style isn't Default.
        /// Default value is Border3DSide.All. Based on this value the element's border sides are
        /// drawn. For example if this value is Border3DSide.Left | Border3DSide.Top and the border
        /// style is BoldSquare, then the border on the right and bottom will not be drawn, hence
        /// creating an effect of square brackets.
        /// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get { return this.fileMenu.MenuAgent.DropDownBorderSides; }
        }

            #endregion // BorderSides

            #region BorderStyle

        /// <summary>
        /// Specifies the border style of the element. Default is UIElementBorderStyle.Default.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return this.fileMenu.MenuAgent.DropDownBorderStyle; }
        }

            #endregion // BorderStyle

            #region DrawChildElements

        /// <summary>
        /// Used for drawing elements which are added to the appropriate child element collections
        /// in the overridden PositionChildElements. This method is only called if the element
        /// returns true for HasChildElements regardless of whether the element draws.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            base.DrawChildElements(ref drawParams);

            // Only the Office 2007 style draws the rounded inner border and redraws the button
            // over the menu.
            if (this.fileMenu.Ribbon.Style == RibbonStyle.Office2007)
            {
                // Draw the bottom-left and bottom-right rounded corners.
                //
                using (Pen borderPen2 = new Pen(Office2007ColorTable.Colors.ApplicationMenuBorderColor2))
                {
                    // Drawn after the children so the inner rounded border sits over them, inset
                    // one pixel from the outer border.
                    DrawUtility.DrawRounded1Border(drawParams.Graphics, Border3DSide.All, borderPen2,
                        Rectangle.Inflate(this.Rect, -1, -1), drawParams.InvalidRect, Corners.All, true);
                }

                // Redraw the file menu button with the look indicating that it's pressed.
                // This is necessary in cases like the mouse going over the button and the tooltip's corner
                // overlaps the button. This causes the button to lose its pressed look. It doesn't draw itself
                // since it doesn't have a parent. It would draw itself if it were plugged into the manager's UI tree
                // but we don't want to do that since it actually doesn't have anything to do with the UI tree.
                //
                this.ButtonElement.DrawElement(ref drawParams);
            }
        }

            #endregion //DrawChildElements	
    
            #region GetContext

        /// <summary>
        /// Returns an object that represents the requested type of information.
        /// </summary>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            if (type != null)
            {
                // Requests for the menu's type or for Ribbon are answered here, so child elements
                // resolve the ribbon without a path through the manager's UI tree.
                if (type.IsAssignableFrom(this.fileMenu.GetType()))
                    return this.fileMenu;

                if (type.IsAssignableFrom(typeof(Ribbon)))
                    return this.fileMenu.Ribbon;
            }

            return base.GetContext(type, checkParentElementContexts);
        }

            #endregion //GetContext

            #region InitAppearance

        /// <summary>
        /// Applies the appropriate appearance and ensures that when the appearance of the element
        /// is resolved, all the relevant properties are resolved.
        /// </summary>
        /// <param name="appearance">Appearance object that contains information about the object's
        /// appearance.</param>
        /// <param name="requestedProps">Flags value that specifies the object's appearance that
        /// was requested to be resolved from the Appearance class.</param>
        protected override void InitAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            #region Border Color

            // Apply the border color.
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                switch (this.fileMenu.Ribbon.Style)
                {
                    case RibbonStyle.Office2007:
                    default:
                        appearance.BorderColor = Office2007ColorTable.Colors.ApplicationMenuBorderColor;
                        break;

                    case RibbonStyle.Office2010:
                        appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010BorderColor;
                        break;

                    case RibbonStyle.Office2013:
                        appearance.BorderColor = Office2013ColorTable.Colors.ApplicationMenu2010BorderColor;
                        break;

                    case RibbonStyle.Scenic:
                        appearance.BorderColor = ScenicRibbonColorTable.Colors.ApplicationMenuBorderColor;
                        break;
                }

                // Cleared before the base call so the base keeps the style-specific color instead
                // of replacing it.
                requestedProps &= ~(AppearancePropFlags.BorderColor);
            }

            #endregion // Border Color	
    
            // Call the base AFTER we set the appearance properties so that they supercede the base and
            // they are not overwritten.
            //
            base.InitAppearance(ref appearance, ref requestedProps);
        }

            #endregion //InitAppearance	

        #endregion // Base Class Overrides

        #region Methods

        #region PositionChildElements

        /// <summary>
        /// Overridden. Caollback from the layout engine to position its children.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Children are rebuilt on every layout; while the menu is closed it stays empty.
            this.ChildElements.Clear();

            // Don't add the buttons if we don't have to.
            if (!(this.fileMenu.IsOpen || this.fileMenu.IsOpening))
                return;

            Rectangle rectInflated = this.RectInsideBorders;
            int headerHeight = this.fileMenu.HeaderHeight;
            int sideBarLeftWidth = this.fileMenu.SidebarWidthLeft;
            int sideBarRightWidth = this.fileMenu.SidebarWidthRight;

            // Position the header element.
            Rectangle rect = rectInflated;
            rect.Height = headerHeight;
            this.HeaderElement.Rect = rect;
            this.ChildElements.Add(this.HeaderElement);

            // Position the main area element.
            rect = rectInflated;
            rect.X = rect.X + sideBarLeftWidth;
            // The main area takes what the side bars and header leave, e.g. width 300 with side
            // bars 40 and 20 gives 240, and the footer height is taken off its bottom too.
            rect.Width = rect.Width - (sideBarLeftWidth + sideBarRightWidth);
            rect.Y = rect.Y + headerHeight;
            rect.Height = rect.Height - (this.fileMenu.FooterDockArea.Height + headerHeight);
            this.MainElement.Rect = rect;
            this.ChildElements.Add(this.MainElement);

            // Position the left side bar element.
            if (sideBarLeftWidth > 0)
            {
                // Side bars copy the main area's vertical span, so they sit under the header and
                // above the footer.
                Rectangle sideBarRect = rect;
                sideBarRect.X = sideBarRect.X - sideBarLeftWidth;
                sideBarRect.Width = sideBarLeftWidth;
                this.SideBarLeftElement.Rect = sideBarRect;
                this.ChildElements.Add(this.SideBarLeftElement);
            }

            // Position the right side bar element.
            if (sideBarRightWidth > 0)
            {
                Rectangle sideBarRect = rect;
                // The right side bar starts at the main area's right edge.
                sideBarRect.X = rect.Right;
                sideBarRect.Width = sideBarRightWidth;
                this.SideBarRightElement.Rect = sideBarRect;
                this.ChildElements.Add(this.SideBarRightElement);
            }

            // Position the file menu button.
            //
            switch (this.fileMenu.Ribbon.Style)
            {
                case RibbonStyle.Office2007:
                default:
                    UltraToolbarsManager toolbarsManager = this.fileMenu.Ribbon.ToolbarsManager;

                    UIElement uiFileMenuButton = toolbarsManager.GetUIElement( typeof( ApplicationMenuButtonUIElement ), null ) as ApplicationMenuButtonUIElement;

                    if ( uiFileMenuButton != null )
                    {
                        // The ribbon's button rect is turned from its own control's coordinates
                        // into this control's, through screen coordinates.
                        Rectangle rectFileMenu = this.Control.RectangleToClient( uiFileMenuButton.Control.RectangleToScreen( uiFileMenuButton.Rect ) );
                        Rectangle buttonElementRect = this.Rect;

                        // The pressed-look copy is added only when the real button overlaps this
                        // menu, as when the menu opens over the button.
                        if ( buttonElementRect.IntersectsWith( rectFileMenu ) )
                        {
                            this.ButtonElement.Rect = rectFileMenu;
                            this.ChildElements.Add( this.ButtonElement );
                        }
                    }
                    break;

                case RibbonStyle.Scenic:
                case RibbonStyle.Office2010:
                case RibbonStyle.Office2013:
                    // Add the scenic button.
                    //
                    UltraToolbarsManager toolbarsManager1 = this.fileMenu.Ribbon.ToolbarsManager;

                    UIElement uiScenicButton = toolbarsManager1.GetUIElement( typeof( ScenicApplicationMenuButtonUIElement ), null ) as ScenicApplicationMenuButtonUIElement;

                    if ( uiScenicButton != null )
                    {
                        // Only the scenic button's top-left corner is mapped, and the button is
                        // added only if that point lies inside this element.
                        Point loc = this.Control.PointToClient( uiScenicButton.Control.PointToScreen( uiScenicButton.Rect.Location ) );
                        Rectangle elemRect = this.Rect;

                        if ( elemRect.Contains( loc ) )
                        {
                            // The copy takes the real button's X, the top of the inner area, the
                            // metric width and one pixel less than the header height.
                            Rectangle buttonRect = new Rectangle( loc.X,
                                rectInflated.Y, this.fileMenu.Ribbon.Metrics.ScenicApplicationMenuButtonWidth,
                                headerHeight - 1 );

                            this.ScenicButtonElement.Rect = buttonRect;
                            this.ChildElements.Add( this.ScenicButtonElement );
                        }
                    }
                    break;
            }
        }

        #endregion //PositionChildElements

        #endregion // Methods	

        #region Properties

        /// <summary>
        /// Child elements are created lazily on first use and then reused through every layout.
        /// </summary>
        private ApplicationMenuButtonUIElement ButtonElement
        {
            get
            {
                if (buttonElement == null)
                    buttonElement = new ApplicationMenuButtonUIElement(this);

                return buttonElement;
            }
        }

        private ApplicationMenuHeaderUIElement HeaderElement
        {
            get
            {
                if (headerElement == null)
                    headerElement = new ApplicationMenuHeaderUIElement(this);

                return headerElement;
            }
        }

        private ApplicationMenuMainAreaUIElement MainElement
        {
            get
            {
                if (mainElement == null)
                    mainElement = new ApplicationMenuMainAreaUIElement(this, fileMenu);

                return mainElement;
            }
        }

        private ScenicApplicationMenuButtonUIElement ScenicButtonElement
        {
            get
            {
                if (scenicButtonElement == null)
                    scenicButtonElement = new ScenicApplicationMenuButtonUIElement(this);

                return scenicButtonElement;
            }
        }

        private ApplicationMenuSideBarUIElement SideBarLeftElement
        {
            get
            {
                if (sideBarLeftElement == null)
                    sideBarLeftElement = new ApplicationMenuSideBarUIElement(this);

                return sideBarLeftElement;
            }
        }

        private ApplicationMenuSideBarUIElement SideBarRightElement
        {
            get
            {
                if (sideBarRightElement == null)
                    sideBarRightElement = new ApplicationMenuSideBarUIElement(this);

                return sideBarRightElement;
            }
        }
        #endregion // Properties
    }
    #endregion //ApplicationMenuControlUIElement
}
