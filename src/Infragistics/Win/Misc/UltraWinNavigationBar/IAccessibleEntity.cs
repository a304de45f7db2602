using System;
using System.Windows.Forms;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// An object of the navigation bar that an accessible object describes.
	/// </summary>
	public interface IAccessibleEntity
	{
		bool Collapsed { get; }
		bool Expanded { get; }
		bool Focused { get; }
		bool HotTracked { get; }
		bool Pressed { get; }
		bool Visible { get; }
		AccessibleRole AccessibleRole { get; }
		string DisplayName { get; }
		string Name { get; }
		string Description { get; }
		string DefaultAction { get; }
		void DoDefaultAction();
	}
}
