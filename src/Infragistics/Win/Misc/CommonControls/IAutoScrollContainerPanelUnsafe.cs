using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// The window procedure and scrolling members of a scroll container panel that its helper calls.
	/// </summary>
	public interface IAutoScrollContainerPanelUnsafe
	{
		void InternalAdjustFormScrollbars(bool enable);
		Point InternalScrollToControl(Control activeControl);
		void InternalWndProc(ref Message m);
	}
}
