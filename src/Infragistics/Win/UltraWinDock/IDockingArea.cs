using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A window that takes part in docking: the drag and drop indicator windows shown while a pane
	/// is dragged. Areas of a higher priority level are above the others.
	/// </summary>
	public interface IDockingArea
	{
		/// <summary>
		/// The priority level of the area.
		/// </summary>
		int PriorityLevel { get; }
	}
}
