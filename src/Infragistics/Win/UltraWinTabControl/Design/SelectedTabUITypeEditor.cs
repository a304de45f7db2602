using System;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinTabControl.Design
{
	/// <summary>
	/// The type editor of the tab control's selected and active tab properties.
	/// </summary>
	public class SelectedTabUITypeEditor : UITypeEditor
	{
	}
}
