using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Security.Permissions;

namespace Infragistics.Win.IGControls
{
	#region IGCheckBox class
	/// <summary>
	/// A WinForms check box that ignores mnemonics when it cannot be selected
	/// </summary>
	[ToolboxItem(false)]
	public class IGCheckBox : CheckBox
	{
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic(char ch)
		{
			// When the check box cannot be selected, the mnemonic is left unhandled so it does not
			// toggle.
			if (false == this.CanSelect)
				return false;

			return base.ProcessMnemonic(ch);
		}
	}
	#endregion
}
