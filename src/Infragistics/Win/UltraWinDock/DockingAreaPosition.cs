using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Where a docking area stands among the docking windows; the indicator windows stand in front.
	/// </summary>
	public enum DockingAreaPosition
	{
		/// <summary>In front of the other docking windows.</summary>
		Front
	}
}
