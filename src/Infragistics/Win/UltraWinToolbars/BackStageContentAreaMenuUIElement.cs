using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// ItemAreaUIElement for Backstage Content Area Submenu.
	/// </summary>
	public class BackStageContentAreaMenuUIElement : MenuItemAreaUIElement
    {
        #region Constructor

        /// <summary>
	    /// Constructor
	    /// </summary>
	    /// <param name="parent"></param>
	    /// <param name="menuAgent"></param>
	    internal BackStageContentAreaMenuUIElement( UIElement parent, MenuAgentBase menuAgent ): base( parent, menuAgent )
	    {
	    }
        #endregion //Constructor

        #region InitAppearance

        /// <summary>
	    /// Override for InitAppearance.
	    /// </summary>
	    /// <param name="appearance"></param>
	    /// <param name="requestedProps"></param>
	    protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) 
	    {
		    // The base resolves first so that any back colour it or the caller already set is
		    // kept; only an unset back colour falls through to transparent.
		    base.InitAppearance( ref appearance, ref requestedProps );

            if ((requestedProps & AppearancePropFlags.BackColor) != 0
                && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                // Clearing the flag tells later resolvers that back colour is settled, so the
                // transparent value is not overwritten further up the chain.
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }
        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
		/// Overridden. Creates the child UIElements based on the collection of MenuItems.
		/// </summary>
		protected override void PositionChildElements()
		{	
			// Layout starts at the agent's first item index for its default context rather than at
			// zero, so items before that index are not positioned here.
			PositionMenuItems(this.MenuAgent.MenuItems, this.MenuAgent.GetFirstItemIndex(this.MenuAgent.DefaultContext));	   
		}
        #endregion //PositionChildElements

        #region GetContext

        /// <summary>
	    /// Returns the context object of the type specified
	    /// </summary>
	    /// <param name="type">The type of object to look for</param>
	    /// <param name="checkParentElementContexts">A value indicating if the search is to check the parent element contexts if the object is not found on this element. To check the chain of contexts, specify true. </param>
	    /// <returns></returns>
	    public override object GetContext( System.Type type, bool checkParentElementContexts )
	    {
		    if ( type != null)
		    {
			    // Any menu agent type, including subclasses, resolves to this element's own agent
			    // before the parent chain is searched.
			    if ( type == typeof(MenuAgentBase) || type.IsSubclassOf( typeof(MenuAgentBase) ) )
			    {
				    return this.MenuAgent;
			    }
		    }

		    return base.GetContext( type, checkParentElementContexts ); 
        }
        #endregion //GetContext

        #region SetParentInternal

        /// <summary>
        /// Lets the owning element re-parent a cached instance on each layout pass instead of
        /// creating a new one.
        /// </summary>
        internal void SetParentInternal(UIElement parent)
        {
            this.SetParent(parent);
        }
        #endregion //SetParentInternal

    }
}
