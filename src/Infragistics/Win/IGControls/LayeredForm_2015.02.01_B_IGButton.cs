using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Security.Permissions;

namespace Infragistics.Win.IGControls
{
	#region IGButton class
	/// <summary>
	/// A WinForms button that ignores mnemonics when it cannot be selected
	/// </summary>
	[ToolboxItem(false)]
	public class IGButton : Button
	{
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic(char ch)
		{
			// A control that cannot be selected, for example one that is disabled or hidden,
			// leaves the mnemonic unhandled for other controls.
			if (false == this.CanSelect)
				return false;

			return base.ProcessMnemonic(ch);
		}
	}
	#endregion
}
