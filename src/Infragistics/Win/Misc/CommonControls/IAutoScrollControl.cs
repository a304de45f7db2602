using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// A control whose client area scrolls through an auto scroll container panel.
	/// </summary>
	public interface IAutoScrollControl
	{
		bool AutoScroll { get; set; }
		AutoSizeMode AutoSizeMode { get; set; }
		void DirtyControlElement();
		Control Control { get; }
		ControlUIElementBase ControlElement { get; }
		bool HasMultipleScrollRegions { get; }
		bool HasScrollBarLook { get; }
		Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; }
		string Name { get; }
		RightToLeft RightToLeft { get; }
	}
}
