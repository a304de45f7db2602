using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Security.Permissions;

namespace Infragistics.Win.IGControls
{
	#region IGRadioButton class
	/// <summary>
	/// A WinForms radio button that ignores mnemonics when it cannot be selected
	/// </summary>
	[ToolboxItem(false)]
	public class IGRadioButton : RadioButton
	{
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic(char ch)
		{
			// When the radio button cannot be selected, the mnemonic is left unhandled so it does
			// not check this button.
			if (false == this.CanSelect)
				return false;

			return base.ProcessMnemonic(ch);
		}
	}
	#endregion
}
