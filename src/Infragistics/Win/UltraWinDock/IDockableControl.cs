using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A control that says whether it may be docked.
	/// </summary>
	public interface IDockableControl
	{
		/// <summary>
		/// Whether the control may be docked.
		/// </summary>
		bool AllowDocking { get; }
	}
}
