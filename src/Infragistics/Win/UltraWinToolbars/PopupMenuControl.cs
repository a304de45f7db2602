using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The control that the <see cref="ContextMenu"/> like popup menu appears in. This control is normally not directly instantiated by users. 
	/// <see cref="UltraPopupControlContainerTool"/> can be used to add embedded controls that appear when this popup is dropped down.
	/// </summary>
    [ToolboxItem(false)]
	public class PopupMenuControl : PopupControlBase
	{
		#region Private Members

		private PopupMenuControlUIElement mainElement;

		#endregion Private Members

		#region Constructor

	
		internal PopupMenuControl( MenuAgentBase menuAgent ) : base( menuAgent ) {}

        internal static PopupMenuControl Create(MenuAgentBase menuAgent)
        {
			return PopupMenuControl.Create(menuAgent, null);
        }

		/// <summary>
		/// The dockArea argument is not used by this method. When the permission check or the
		/// trusted constructor throws, a plain PopupMenuControl is created instead, which has no
		/// dialog-key handling of its own.
		/// </summary>
		internal static PopupMenuControl Create(MenuAgentBase menuAgent, UltraToolbarsDockArea dockArea)
		{
			try
			{
				// Demand UIPermission for all windos each time we try to
				// get the UIPermissionWindow.AllWindows version
				//
				UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);
				ToolbarsManagerUtilities.VerifyPermission(uiPermission);

				return PopupMenuControl.CreatePopupMenuControlFull(menuAgent);
			}
			catch( System.Exception )
			{
				return new PopupMenuControl( menuAgent );
			}
		}

		private static PopupMenuControl CreatePopupMenuControlFull( MenuAgentBase menuAgent )
		{		
			try
			{
				return new PopupMenuControlTrusted( menuAgent );
			}
			catch( System.Exception )
			{
				return new PopupMenuControl( menuAgent );
			}
		}

		#endregion Constructor

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			// The popup toolbar is detached from its dock before disposal, so it is not disposed
			// along with the dock's controls.
			PopupToolBase popupTool = this.MenuAgent.PopupTool;

			// prior to disposing of this control remove a possible embedded popup toolbar
			//
			if ( popupTool != null &&
				popupTool.HasPopupToolbar &&
				this != null && this.Controls.Count > 0 )
			{
				UltraToolbarsDockArea toolbarDockArea = this.Controls[0] as UltraToolbarsDockArea;

				if ( toolbarDockArea != null )
					toolbarDockArea.RemoveToolbar( popupTool.PopupToolbar );
			}

			base.Dispose( disposing );
		}

		#endregion Dispose

		#region ProcessMnemonic

		[UIPermission( SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows )]
		protected override bool ProcessMnemonic( char charCode )
		{
			// Mnemonics go to the manager except while the toolbars are being customized.
			if( this.ToolbarsManager != null  && this.ToolbarsManager.Customizing == false )
				return this.ToolbarsManager.ProcessMnemonic( charCode );

			return base.ProcessMnemonic( charCode );
		}
		#endregion //ProcessMnemonic

		#region SupportsAnimation

		protected internal override bool SupportsAnimation
		{
			get
			{
				return true;
			}
		}

		#endregion SupportsAnimation
		
		#region GetControlUIElement

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// create the mainelement for this control
			if (this.mainElement == null)
				this.mainElement = new PopupMenuControlUIElement( this );		

			return this.mainElement;
		}
		#endregion //GetControlUIElement
	}

	/// <summary>
	/// A <see cref="PopupMenuControl"/> that does not check for security permissions. This control is normally not directly instantiated by users. 
	/// <seealso cref="PopupMenuControl"/>
	/// </summary>
	public class PopupMenuControlTrusted : PopupMenuControl
	{
		#region Constructor

		internal PopupMenuControlTrusted( MenuAgentBase menuAgent ) : base( menuAgent ) {}

		#endregion Constructor

		#region ProcessDialogKey

		[UIPermission( SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows )]
		protected override bool ProcessDialogKey(Keys keyData) 
		{
			// Modifiers are removed, so Shift+Up and Up go the same way; the navigation call
			// receives the key without modifiers.
			Keys keyCode	= keyData & ~( Keys.Shift | Keys.Control | Keys.Alt );

			// Resolve the keys code without the modifiers once above and just use it in the
			// switch.
			// 
			switch ( keyCode ) 
			{
				// Return and the arrow keys go to the manager's navigation handling instead of the
				// default dialog processing.
				case Keys.Return:
					break;
				case Keys.Escape:
					// Escape is handled by the manager only while the menu is open.
					if( this.MenuAgent.IsOpen )
						return this.MenuAgent.ToolbarsManager.ProcessEscapeKey( false );
					return base.ProcessDialogKey(keyData);
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
					break;
				default:
					return base.ProcessDialogKey(keyData);
			}

			return this.MenuAgent.ToolbarsManager.ProcessNavigationKey( keyCode, false );
		}
		#endregion //ProcessDialogKey
	}
}
