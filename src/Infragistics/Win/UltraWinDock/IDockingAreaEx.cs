using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A docking area that says where it stands among the docking windows.
	/// </summary>
	public interface IDockingAreaEx
	{
		/// <summary>
		/// Where the area stands.
		/// </summary>
		DockingAreaPosition Position { get; }
	}
}
