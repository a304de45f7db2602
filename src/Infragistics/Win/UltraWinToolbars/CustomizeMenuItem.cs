using System;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A menu item that can only be used in a CustomizeListMenuAgent - represents the Customize... menu item in the tools list
    /// </summary>
    internal class CustomizeMenuItem : SpecialCommandMenuItemBase
    {
        #region Instance Members
        /// <summary>
        /// Default means the constructor was given no preference, and IsFirstInGroup then decides
        /// from the menu agent and the manager's style.
        /// </summary>
        private DefaultableBoolean isFirstInGroup = DefaultableBoolean.Default;
        #endregion        

        #region Constructor

        internal CustomizeMenuItem()
        {
        }

        #endregion

        #region Internal Virtual Methods
        internal CustomizeMenuItem(bool isFirstInGroup)
        {
            if (isFirstInGroup)
                this.isFirstInGroup = DefaultableBoolean.True;
            else
                this.isFirstInGroup = DefaultableBoolean.False;
        }

        #endregion

        #region Protected/Internal Virtual Methods
        
        /// <summary>
        /// Closes the dropdown for this menu item if there is one
        /// </summary>
        /// <param name="delay">True to allow the delay when closing to occur; false to close it immediately.</param>
        
        protected internal override void CloseDropDown(bool delay)
        {
            // Do not actually attempt to close anything - if we ever wanted a generic way to perform
            // work on behalf of closing the menu this would require a new mechanism. Right now we simply
            // override this to not take any action.
        }

        /// <summary>
        /// Called when an item in the list is clicked
        /// </summary>
        protected internal override void OnClick()
        {
            // The dropdown is closed immediately, without delay, before the customize dialog is
            // opened.
            base.MenuAgent.CloseDropDown(false);

			// On Asian Win98 machines having the customize dailog displayed
			// during the handling of a mouse event causes the drawing to become
			// corrupt. To get around this bug invoke displaying of the dialog
			// on the message queue.
			//
            if (this.MenuAgent != null && this.MenuAgent.OwningControlForDropDown != null && this.MenuAgent.OwningControlForDropDown.IsHandleCreated)
			{
				this.MenuAgent.OwningControlForDropDown.BeginInvoke(new MethodInvoker(this.ToolbarsManager.Customize));
			}
			else
				this.ToolbarsManager.Customize();
        }

        /// <summary>
        /// Returns a new instance of the UI element used to display this custom command menu instance.
        /// </summary>
        /// <param name="parentElement">The parent element for the <see cref="CustomizeMenuItemUIElement"/></param>
        /// <param name="previousElement">The previous element (which may be reused)</param>
        /// <returns>An instance of <see cref="CustomizeMenuItemUIElement"/></returns>
        protected override UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
        {
            CustomizeMenuItemUIElement menuItemElement = null;
			// An existing element is reused only when it has exactly this type and the same
			// parent, which avoids rebuilding the element on each layout pass.
			if (null != previousElement &&
				typeof (CustomizeMenuItemUIElement) == previousElement.GetType() &&
				previousElement.Parent == parentElement) 
			{
				menuItemElement = previousElement as CustomizeMenuItemUIElement;
			}

			if (null == menuItemElement)
			{
				menuItemElement = new CustomizeMenuItemUIElement(parentElement, this);
			}

			menuItemElement.InitializeElement(this);
			return menuItemElement;
        }

        /// <summary>
        /// Returns the type of ui element that is used to draw this command
        /// </summary>
        /// <returns></returns>
        protected internal override System.Type GetMenuUIElementType()
        {
            return typeof(CustomizeMenuItemUIElement);
        }

        /// <summary>
        /// Set to true if this menu item should be a member of its own group, i.e. shall be rendered with a separator before it,
        /// unless it is first in the dropdown
        /// </summary>
        internal protected override bool IsFirstInGroup
        {
            get
            {
                switch (this.isFirstInGroup)
                {
                    case DefaultableBoolean.True:
                        return true;

                    case DefaultableBoolean.False:
                        return false;
                        
                    default:
                        // Inside a toolbar list menu the item always starts a group; elsewhere it
                        // does so only for non-Office2000 styles.
                        if ( this.MenuAgent is ToolbarListMenuAgent )
                            return true;
                        else
                            return this.ToolbarsManager.IsNonOffice2000Style;
                }
            }
        }
        #endregion

        
        #region IsSameMenuItem
        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            // Any CustomizeMenuItem counts as the same item, since no instance carries state that
            // distinguishes it.
            CustomizeMenuItem customizeMenuItem = menuItem as CustomizeMenuItem;

            return customizeMenuItem != null;
        }
        #endregion

        #region Text

        /// <summary>
        /// Returns the text displayed in the item.
        /// </summary>
        protected internal override string Text
        {
            get
            {
                return UltraToolbarsManager.CustomizeLiteral;
            }
        }

        #endregion

        #region UIRole

        /// <summary>
        /// Returns the UIRole object assigned to this menu item or null if its resolved UIRole is null.
        /// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="UIRole"/> returned provides settings specific to the menu item 
		/// manifestation of this element. Each different display manifestation of an element (such as a menu 
		/// versus a toolbar) has a role so that it can have customizations specific to that particular use of 
		/// an element.</p>
		/// </remarks>
		/// <seealso cref="UIRole"/>
		/// <seealso cref="ToolBase.UIRole"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager utm = this.ToolbarsManager;
                // Without a toolbars manager no role can be resolved, so null is returned.
                if (utm != null)
                    return StyleUtils.GetRole(utm, StyleUtils.Role.MenuItemCustomize);

                return null;
            }
        }
        #endregion // UIRole
    }

    /// <summary>
	/// UI element for the customize menu item.
    /// </summary>
   
    public class CustomizeMenuItemUIElement : Infragistics.Win.UltraWinToolbars.SpecialCommandMenuItemUIElement
    {
		
		#region Constructor

        internal CustomizeMenuItemUIElement(UIElement parent, MenuItemBase menuItem) : base(parent, menuItem)
        {
        }
		
		#endregion
		
		#region UIRole

        /// <summary>
		/// Returns the <see cref="UIRole"/> object assigned to the individual ui element or null if it is unsupported or its resolved <see cref="UIRole"/> is null.
        /// </summary>
		/// <seealso cref="UIRole"/>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// This mirrors the menu item's role lookup so that the element and the item
				// resolve the same MenuItemCustomize role.
				UltraToolbarsManager utm = this.ToolbarsManager;
				if (utm != null)
					return StyleUtils.GetRole(utm, StyleUtils.Role.MenuItemCustomize);

				return null;
			}
		}
		#endregion //UIRole
    }

}
