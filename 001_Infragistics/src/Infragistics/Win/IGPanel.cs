using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The panel the controls' page, client area and container controls derive from: a panel that takes no
	/// mnemonic while it cannot be selected.
	/// </summary>
	[ToolboxItem(false)]
	public class IGPanel : Panel
	{
		/// <summary>
		/// Processes a mnemonic only while the panel can be selected.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic( char charCode )
		{
			if ( false == this.CanSelect )
				return false;

			return base.ProcessMnemonic( charCode );
		}
	}
}
