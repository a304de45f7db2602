using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// The month drop down DateTimeEditor creates when the code may use the UI (its
	/// CreateMonthDropDownWithUIPermissions). It is the plain <see cref="MonthDropDown"/>: nothing that
	/// calls it asks for more.
	/// </summary>
	[ToolboxItem(false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MonthDropDownWithUIPermissions : MonthDropDown
	{
		/// <summary>Creates the drop down of the editor.</summary>
		public MonthDropDownWithUIPermissions(DateTimeEditor editor)
			: base(editor)
		{
		}
	}
}
