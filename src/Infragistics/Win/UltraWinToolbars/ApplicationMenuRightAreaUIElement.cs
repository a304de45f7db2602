using System.Windows.Forms;

#region Using directives

using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using System.Drawing.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using System.Windows;
using System.Windows.Automation.Provider;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuRightAreaUIElement class

	/// <summary>
	/// Represents UI element associated with the <see cref="ApplicationMenuRightArea"/>.
	/// </summary>
	public class ApplicationMenuRightAreaUIElement : MenuItemAreaUIElement
	{
		#region Member Variables
		
		private ApplicationMenuRightArea toolArea;
		#endregion //Member Variables

		#region Constructor
		
		/// <summary>
		/// The tool area must not be null and must have an ApplicationMenu, since its MenuAgent is
		/// read before the body runs.
		/// </summary>
		internal ApplicationMenuRightAreaUIElement(UIElement parent, ApplicationMenuRightArea toolArea)
			: base(parent, toolArea.ApplicationMenu.MenuAgent)
		{
			this.toolArea = toolArea;
			this.PrimaryContext = toolArea;
		}
		#endregion //Constructor
	
		#region InitAppearance
		
		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance">The appearance instance which is to be initialized.</param>
		/// <param name="requestedProps">The flags identifying which properties are to be initialized.</param>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
		{
			// Appearance is resolved by the tool area with its own role, so the element keeps no
			// colours of its own.
			this.toolArea.ResolveAppearance(this.toolArea.UIRole, ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance
	
		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> instance.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return this.toolArea.UIRole;
			}
		}
		#endregion //UIRole

		#region PositionChildElements
		
		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Only the right-hand items are positioned, starting at the agent right first-item
			// index, which allows scrolling through the list.
			ApplicationMenuAgent agent = this.toolArea.ApplicationMenu.ApplicationMenuAgent;

			this.PositionMenuItems(agent.MenuItemsRight, agent.FirstItemIndexRight);
		}
		#endregion //PositionChildElements

		#region SetParentInternal
		
		/// <summary>
		/// Internal method used to set the element's parent since the tool area is typically not in the same element tree.
		/// </summary>
		/// <param name="parent">The new parent for the element.</param>
		internal void SetParentInternal(UIElement parent)
		{
			// Used by the main area layout, which reparents this element on every pass.
			base.SetParent(parent);
		}
		#endregion //SetParentInternal

        #region IsUiaElement

        /// <summary>
        /// Gets whether the element is exposed as an element to any accessibility implementation (e.g. UiaAutomation, MSAA, etc.)
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                // Always exposed so accessibility tools can reach the right area even though the
                // element is taken from another tree.
                return true;
            }
        }
        #endregion //IsUiaElement

        #region UIAutomationProvider

        /// <summary>
        /// Returns the IRawElementProviderSimple instance associated with this instance.
        /// </summary>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get 
            {
				ApplicationMenuAgent agent = this.MenuAgent as ApplicationMenuAgent;

				// Null when the menu agent is not an ApplicationMenuAgent, so no provider is
				// exposed then.
				if (agent == null)
					return null;

                return agent.RightUIAutomationProvider; 
            }
        }
        #endregion //UIAutomationProvider
	}
	#endregion //ApplicationMenuRightAreaUIElement class
}
