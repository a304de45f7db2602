using System;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The item of the toolbar list menu that locks the toolbars in place (or unlocks them); it is checked while the
	/// toolbars are locked.
	/// </summary>
	internal class LockToolbarsMenuItem : SpecialCommandMenuItemBase
	{
		private bool isFirstInGroup;

		internal LockToolbarsMenuItem( bool isFirstInGroup )
		{
			this.isFirstInGroup = isFirstInGroup;
		}

		protected internal override bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
		}

		protected internal override bool IsCheckedAsVisible
		{
			get { return this.ToolbarsManager.LockToolbars; }
		}

		protected internal override string Text
		{
			get { return UltraToolbarsManager.LockToolbarsLiteral; }
		}

		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return manager != null ? StyleUtils.GetRole( manager, StyleUtils.Role.MenuItemLockToolbars ) : null;
			}
		}

		internal override bool IsSameMenuItem( MenuItemBase menuItem )
		{
			return menuItem is LockToolbarsMenuItem;
		}

		protected override UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
		{
			PopupMenuItemUIElement element = previousElement != null && previousElement.GetType() == typeof( PopupMenuItemUIElement )
				? (PopupMenuItemUIElement)previousElement
				: new PopupMenuItemUIElement( parentElement, this );

			element.InitializeElement( this, parentElement );
			return element;
		}

		protected internal override Type GetMenuUIElementType()
		{
			return typeof( PopupMenuItemUIElement );
		}

		protected internal override void OnClick()
		{
			this.ToolbarsManager.CloseAllOpenToolbarSubmenus();
			this.MenuAgent.CloseDropDown( false );

			this.ToolbarsManager.LockToolbars = !this.ToolbarsManager.LockToolbars;
		}
	}
}
