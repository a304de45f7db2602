#region Using directives

using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win;
using Infragistics.Shared;
using System.Windows.Automation.Provider;
using Infragistics.Win.UIAutomation;
#endregion //Using directives

namespace Infragistics.Win.UltraWinToolbars
{
    #region NavigationMenuAreaUIElement Class

    /// <summary>
    /// The ui element for NavigationMenu
    /// </summary>
	public class NavigationMenuAreaUIElement : MenuItemAreaUIElement
	{
		#region Member Variables

		private NavigationMenu	toolArea;

        #endregion //Member Variables

        #region UIAutomationProvider

        /// <summary>
        /// Returns the automation provider used by supporting user interface (UserInterface) automation.
        /// </summary>
        /// <value>The ui automation provider.</value>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                NavigationMenu menu = this.GetContext() as NavigationMenu;

                // This area exposes no automation node of its own. Queries are forwarded to the
                // backstage menu agent, and null is returned when there is none.
                IProvideUIAutomation backstageMenu = menu.ApplicationMenu2010.BackStageMenuAgent;
                if (null == backstageMenu)
                    return null;

                return backstageMenu.UIAutomationProvider;
            }
        }

        #endregion //UIAutomationProvider

        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		internal NavigationMenuAreaUIElement( UIElement parent, NavigationMenu toolArea ) : base( parent, toolArea.ApplicationMenu2010.MenuAgent )
		{
			this.toolArea = toolArea;
			// GetContext() in UIAutomationProvider casts the context back to NavigationMenu, so
			// the primary context must stay the owning menu.
			this.PrimaryContext = toolArea;
		}

		#endregion //Constructor

		#region Properties
        
		#region BorderSides

		/// <summary>
		/// Indicates which border sides are exposed
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
           
			get
			{
                // Borders follow the owning menu rather than being set per element.
                return this.toolArea.BorderSides;
			}
		}

        #endregion //BorderSides

        #region BorderStyle
        
        /// <summary>
        /// Returns the border style of the navigation menu
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.toolArea.BorderStyle;
            }
        }

        #endregion //BorderStyle

        #endregion //Properties

        #region Methods

        #region DrawBackColor

        /// <summary>
        /// Draws the backcolor of the element's rect using the current 
        /// backcolor and alpha
        /// </summary>
        /// <param name="drawParams">Contains current draw parameters</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            base.DrawBackColor(ref drawParams);

            // border needs to be drawn after we draw the background and border to make sure that one-pixel thick border is drawn in correct color
            //
            if (this.toolArea.ApplicationMenu2010.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2010)
            {
                // The curved edge is drawn only in the Office2010 display style. It uses the
                // border color resolved by InitAppearance.
                NavigationMenu.DrawCurvedEdge(ref drawParams, this.Rect,drawParams.AppearanceData.BorderColor);
            }          

        }

        #endregion //DrawBackColor

        #region InitAppearance

        /// <summary>
        /// Allows an element to assign appearance properties
        /// </summary>
        /// <param name="appearance">Appearance structure</param>
        /// <param name="requestedProps">Requested property flags</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Appearance resolves through the owning menu's UI role, so app styling of the menu
			// also applies to this area.
			toolArea.ResolveAppearance( toolArea.UIRole, ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance    

		#region PositionChildElements

		/// <summary>
		/// Allows derived element classes to create and position child elements
		/// </summary>
		protected override void PositionChildElements()
		{
            MenuAgentBase menuAgent = this.toolArea.ApplicationMenu2010.MenuAgent;
            // Items come from the same MenuAgent passed to the base constructor. Positioning
            // starts at that agent's first item for its default context.
            this.PositionMenuItems(menuAgent.MenuItems, menuAgent.GetFirstItemIndex(menuAgent.DefaultContext));
		} 	
		
		#endregion //PositionChildElements    
        # endregion //Methods

        #region UIRole
        /// <summary>
        /// Returns the UIRole object associated with the element
        /// </summary>
        /// <value>A UIRole-derived object associated with the element</value>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return this.toolArea.UIRole;
            }
        }
        #endregion //UIRole

        /// <summary>
        /// This exposes the protected SetParent inside the assembly so the element can be
        /// re-parented without being recreated.
        /// </summary>
        internal void SetParentInternal(UIElement parent)
        {
            this.SetParent(parent);
        }
    }

    #endregion //NavigationMenuAreaUIElement Class
}
