/*
 * Runs the drop-down lifecycle of a ribbon's application menu popup and turns off several generic
 * popup-menu behaviours: popup toolbar creation, hiding non-recently-used items, item padding and
 * supplemental drop shadows. Before dropping down, it ends any edit in progress on the toolbars
 * manager and refreshes the menu's tools. After dropping down, it invalidates the ribbon's
 * application menu button. The parameterless DropDown gets the button's rectangle and passes it to
 * the virtual overload, which subclasses override.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuAgentBase Class

	internal abstract class ApplicationMenuAgentBase :
		MenuItemMenuAgentBase
		
	{
		#region Private Variables

		/// <summary>
		/// The menu this agent serves; its Ribbon also supplies the toolbars manager handed to the
		/// base constructor.
		/// </summary>
		private ApplicationMenuBase								fileMenu;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// fileMenu must be non-null with a Ribbon, because the base call reads
		/// fileMenu.Ribbon.ToolbarsManager before this field is assigned.
		/// </summary>
		internal ApplicationMenuAgentBase( ApplicationMenuBase fileMenu )
			: base( fileMenu.Ribbon.ToolbarsManager )
		{
			this.fileMenu = fileMenu;
		}

		#endregion Constructor

		#region Base Class Overrides

			#region AfterDropDown
		
		/// <summary>
		/// Performs any actions that need to occur after the popup has actually been dropped down
		/// </summary>
		protected internal override void AfterDropDown()
		{
			// Repaints the ribbon's button once the popup is open, then lets the base finish.
			InvalidateApplicationMenuButton();
			
			base.AfterDropDown();
		}

			#endregion AfterDropDown

			#region AllowCreatePopupToolbar

		internal override bool AllowCreatePopupToolbar
		{
			get { return false; }
		}
		
			#endregion AllowCreatePopupToolbar

			#region BeforeDropDown

		/// <summary>
		/// Performs any actions that need to occur before the popup is dropped down
		/// </summary>
		/// <param name="cancel">Set to true to prevent the popup from being dropped down.</param>
		protected internal override void BeforeDropDown( ref bool cancel )
		{
			// Acts only when nothing has cancelled yet and an editor is active; if ExitEditMode
			// returns false, the drop-down is cancelled and the edit stays open.
			if ( cancel == false && this.ToolbarsManager != null && 
				this.ToolbarsManager.IsInEditMode == true )
			{
				cancel = !this.ToolbarsManager.ExitEditMode();

				// Capture is released only after edit mode really ended.
				if ( cancel == false )
					this.ToolbarsManager.ToolOwnerWithCapture = null;
			}

			// Runs even when cancel is already true; the base then sees the final cancel value.
			this.FileMenu.RefreshDropDownIfToolsWereChanged( );
			
			base.BeforeDropDown( ref cancel );
		}
		
			#endregion BeforeDropDown

			#region HideNonRecentlyUsedItems

		protected internal override bool HideNonRecentlyUsedItems
		{
			get { return false; }
		}

			#endregion HideNonRecentlyUsedItems

			#region IncludePaddingAroundMenuItems

		internal override bool IncludePaddingAroundMenuItems
		{
			get { return false; }
		}
		
			#endregion IncludePaddingAroundMenuItems

			#region OnDispose
		
		protected override void OnDispose()
		{
			base.OnDispose();
			
			// Cleared after the base cleanup, so FileMenu returns null from then on.
			this.fileMenu = null;
		}

			#endregion OnDispose

			#region ShowSupplementalDropShadows

		protected override bool ShowSupplementalDropShadows
		{
			get { return false; }
		}
		
			#endregion ShowSupplementalDropShadows

			#region UIRole

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return null; }
		}
		
			#endregion UIRole

		#endregion Base Class Overrides

		#region Instance Properties

			#region FileMenu

		/// <summary>
		/// Returns the applicationmenu associated with this agent.
		/// </summary>
		protected ApplicationMenuBase FileMenu
		{
			get
			{
				return this.fileMenu;
			}
		}

			#endregion FileMenu

		#endregion Instance Properties

		#region Methods

			#region DropDown

		internal void DropDown()
		{
			Rectangle buttonRect = this.GetRectForApplicationMenuButton();

			this.DropDown( buttonRect );
		}

			#endregion DropDown

			#region DropDown

		/// <summary>
		/// Does nothing here; a subclass override shows the popup relative to the button rectangle
		/// it receives.
		/// </summary>
		internal virtual void DropDown(Rectangle fileMenuButtonRect )
		{
		}

			#endregion DropDown

			#region GetRectForApplicationMenuButton

		internal Rectangle GetRectForApplicationMenuButton( )
		{
			// If no button element is found, Rectangle.Empty is returned, and DropDown passes that
			// empty rectangle on unchanged.
			UIElement fileMenuButtonUIElement = this.ToolbarsManager.GetUIElement( typeof(ApplicationMenuButtonUIElementBase), null );
			Rectangle rect = Rectangle.Empty;
			if ( fileMenuButtonUIElement != null )
			{
				rect = fileMenuButtonUIElement.Rect;
			}

			return rect;
		}
			#endregion GetRectForApplicationMenuButton

			#region InvalidateApplicationMenuButton

		internal void InvalidateApplicationMenuButton()
		{
			// Without a ribbon there is no button to repaint, so nothing happens.
			if ( this.FileMenu.Ribbon != null )
			{
				this.FileMenu.Ribbon.InvalidateApplicationMenuButton();
			}
		}
			#endregion InvalidateApplicationMenuButton

		#endregion Methods
	}

	#endregion // ApplicationMenuAgentBase Class
}
