/*
 * Builds the element for the application menu's left area. The element takes its appearance and UI
 * role from the ApplicationMenuLeftArea it wraps, and each layout pass positions the agent's
 * left-hand menu items.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The element of the application menu's left area: its menu items from the agent's first visible left item on.
	/// </summary>
	public class ApplicationMenuLeftAreaUIElement : MenuItemAreaUIElement
	{
		private ApplicationMenuLeftArea toolArea;

		internal ApplicationMenuLeftAreaUIElement( UIElement parent, ApplicationMenuLeftArea toolArea )
			: base( parent, toolArea.ApplicationMenu.MenuAgent )
		{
			this.toolArea = toolArea;
			this.PrimaryContext = toolArea;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.toolArea.ResolveAppearance( this.toolArea.UIRole, ref appearance, ref requestedProps );
		}

		public override UIRole UIRole
		{
			get { return this.toolArea.UIRole; }
		}

		protected override void PositionChildElements()
		{
			ApplicationMenuAgent agent = this.toolArea.ApplicationMenu.ApplicationMenuAgent;
			this.PositionMenuItems( agent.MenuItemsLeft, agent.FirstItemIndexLeft );
		}

		/// <summary>
		/// Lets ApplicationMenuLeftArea.GetUIElement move its one cached element under a new parent
		/// instead of creating another.
		/// </summary>
		internal void SetParentInternal( UIElement parent )
		{
			this.SetParent( parent );
		}
	}
}
