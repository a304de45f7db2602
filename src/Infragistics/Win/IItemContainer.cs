using System.Drawing;
using Infragistics.Win.UltraWinExplorerBar;

namespace Infragistics.Win
{
	/// <summary>
	/// A control that shows groups and items of an explorer bar and finds them by point.
	/// </summary>
	public interface IItemContainer
	{
		/// <summary>
		/// The group at the point, in client coordinates, or null.
		/// </summary>
		UltraExplorerBarGroup GroupFromPoint(Point point);

		/// <summary>
		/// The item at the point, in client coordinates, or null.
		/// </summary>
		UltraExplorerBarItem ItemFromPoint(Point point);
	}
}
