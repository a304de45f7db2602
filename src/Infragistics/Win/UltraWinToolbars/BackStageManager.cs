using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Keeps what the back stage shows: the active content tool (the popup tool of the navigation menu that is
	/// selected) and the columns of the content area (<see cref="MenuInfoList"/>), and raises the drop down and
	/// close up events of the content tools.
	/// </summary>
	internal class BackStageManager
	{
		/// <summary>
		/// Handles a change of the back stage's active content tool.
		/// </summary>
		internal delegate void PopupToolHandler( BackStageManager sender, PopupToolBase popupTool );

		/// <summary>
		/// Raised when a content tool is shown in the content area.
		/// </summary>
		internal event PopupToolHandler ActiveContentToolOpened;

		/// <summary>
		/// Raised when the active content tool is clicked again while it is shown.
		/// </summary>
		internal event PopupToolHandler ActiveContentToolClickedWhileOpen;

		private ApplicationMenu2010 applicationMenu;
		private List<MenuInfo> menuInfoList;

		internal BackStageManager( ApplicationMenu2010 applicationMenu )
		{
			this.applicationMenu = applicationMenu;
		}

		/// <summary>
		/// The popup tool of the navigation menu whose content is shown.
		/// </summary>
		internal PopupToolBase ActiveContentTool
		{
			get { return this.applicationMenu.HasNavigationMenu ? this.applicationMenu.NavigationMenu.ActiveContentTool : null; }
		}

		/// <summary>
		/// The columns of the content area: the active content tool first.
		/// </summary>
		internal List<MenuInfo> MenuInfoList
		{
			get
			{
				if ( this.menuInfoList == null )
					this.RefreshMenuList();

				return this.menuInfoList;
			}
		}

		internal bool HasMenuInfoList
		{
			get { return this.menuInfoList != null && this.menuInfoList.Count > 0; }
		}

		/// <summary>
		/// The size the content area needs for its columns.
		/// </summary>
		internal Size BackStageSize
		{
			get
			{
				int width = 0;
				int height = 0;

				if ( this.HasMenuInfoList )
				{
					int spacing = this.applicationMenu.ContentArea.SpaceBetweenColumns;

					foreach ( MenuInfo info in this.menuInfoList )
					{
						Size size = info.PreferredSize;
						width += spacing + size.Width;
						height = Math.Max( height, size.Height );
					}

					height += this.applicationMenu.ContentArea.DistanceFromTop;
				}

				return new Size( width, height + this.applicationMenu.BackStageHeaderHeight );
			}
		}

		/// <summary>
		/// Makes the first visible and enabled popup tool of the navigation menu the active content tool when none
		/// (or a hidden one) is.
		/// </summary>
		internal void AssignDefaultContentTool()
		{
			if ( !this.applicationMenu.HasNavigationMenu )
				return;

			NavigationMenu navigationMenu = this.applicationMenu.NavigationMenu;
			PopupToolBase active = navigationMenu.ActiveContentTool;

			if ( active != null && active.VisibleResolved && active.EnabledResolved )
				return;

			foreach ( ToolBase tool in navigationMenu.Tools )
			{
				PopupToolBase popupTool = tool as PopupToolBase;
				if ( popupTool != null && popupTool.VisibleResolved && popupTool.EnabledResolved )
				{
					navigationMenu.ActiveContentTool = popupTool;
					break;
				}
			}

			this.RefreshMenuList();
		}

		/// <summary>
		/// A content tool of the navigation menu was clicked: it becomes the active content tool and is shown, or,
		/// when it already is, <see cref="ActiveContentToolClickedWhileOpen"/> is raised.
		/// </summary>
		internal void OnContentToolClicked( PopupToolBase popupTool )
		{
			if ( popupTool == this.ActiveContentTool )
			{
				if ( this.ActiveContentToolClickedWhileOpen != null )
					this.ActiveContentToolClickedWhileOpen( this, popupTool );

				return;
			}

			PopupToolBase previous = this.ActiveContentTool;

			this.FireCloseUpEvents( previous );
			this.FireBeforeDropDownEvents( popupTool );

			this.applicationMenu.NavigationMenu.ActiveContentTool = popupTool;
			this.RefreshMenuList();

			this.FireAfterDropDownEvents( popupTool );
			this.applicationMenu.DirtyUIElement();
		}

		/// <summary>
		/// Builds the columns of the content area again from the active content tool.
		/// </summary>
		internal void RefreshMenuList()
		{
			if ( this.menuInfoList == null )
				this.menuInfoList = new List<MenuInfo>();
			else
				this.menuInfoList.Clear();

			PopupToolBase active = this.ActiveContentTool;
			if ( active != null )
				this.menuInfoList.Add( new MenuInfo( active ) );
		}

		internal bool ContainsTool( PopupToolBase popupTool )
		{
			if ( !this.HasMenuInfoList )
				return false;

			foreach ( MenuInfo info in this.menuInfoList )
			{
				if ( info.Tool == popupTool )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Stops showing a content tool that is being removed; returns whether it was shown.
		/// </summary>
		internal bool RemovePopupToolFromActiveContentList( PopupToolBase popupTool )
		{
			if ( popupTool == null || !this.ContainsTool( popupTool ) )
				return false;

			if ( this.ActiveContentTool == popupTool )
				this.applicationMenu.NavigationMenu.ActiveContentTool = null;

			this.RefreshMenuList();
			return true;
		}

		internal void FireBeforeDropDownEvents( PopupToolBase popupTool )
		{
			UltraToolbarsManager manager = this.applicationMenu.Ribbon.ToolbarsManager;
			if ( popupTool == null || manager == null )
				return;

			manager.FireEvent( ToolbarEventIds.BeforeToolDropdown, new BeforeToolDropdownEventArgs( popupTool, null ) );
		}

		internal void FireAfterDropDownEvents( PopupToolBase popupTool )
		{
			UltraToolbarsManager manager = this.applicationMenu.Ribbon.ToolbarsManager;
			if ( popupTool == null || manager == null )
				return;

			manager.FireEvent( ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs( popupTool, null ) );

			if ( this.ActiveContentToolOpened != null )
				this.ActiveContentToolOpened( this, popupTool );
		}

		internal void FireCloseUpEvents( PopupToolBase popupTool )
		{
			UltraToolbarsManager manager = this.applicationMenu.Ribbon.ToolbarsManager;
			if ( popupTool == null || manager == null )
				return;

			manager.FireEvent( ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs( popupTool, null ) );
		}

		/// <summary>
		/// A column of the content area: a content tool shown as its menu, or as its control for a popup control
		/// container tool.
		/// </summary>
		internal class MenuInfo
		{
			private PopupToolBase tool;
			private UIElement element;
			private Size preferredSize = Size.Empty;

			internal MenuInfo( PopupToolBase tool )
			{
				this.tool = tool;
			}

			internal PopupToolBase Tool
			{
				get { return this.tool; }
			}

			/// <summary>
			/// The size the column asks for: its control's size, or the size its menu needs.
			/// </summary>
			internal Size PreferredSize
			{
				get
				{
					if ( this.preferredSize.IsEmpty )
					{
						PopupControlContainerTool controlTool = this.tool as PopupControlContainerTool;

						this.preferredSize = controlTool != null
							? controlTool.GetControlSize()
							: this.tool.MenuAgent.CalculateRequiredDropDownSize();
					}

					return this.preferredSize;
				}
			}

			internal void DirtyPreferredSize()
			{
				this.preferredSize = Size.Empty;
			}

			/// <summary>
			/// The column's element in the content area, made once.
			/// </summary>
			internal UIElement GetUIElement( UIElement parent )
			{
				if ( this.element == null )
				{
					PopupControlContainerTool controlTool = this.tool as PopupControlContainerTool;

					if ( controlTool != null )
						this.element = new ControlContainerUIElement( parent, controlTool, controlTool.Control );
					else
						this.element = new BackStageContentAreaMenuUIElement( parent, this.tool.MenuAgent );
				}

				return this.element;
			}
		}
	}
}
