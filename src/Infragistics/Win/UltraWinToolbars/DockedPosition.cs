using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Where a toolbar stands: docked at an edge of its container or floating.
	/// </summary>
	public enum DockedPosition
	{
		/// <summary>Not placed.</summary>
		None,
		/// <summary>Docked at the top.</summary>
		Top,
		/// <summary>Docked at the bottom.</summary>
		Bottom,
		/// <summary>Docked at the left.</summary>
		Left,
		/// <summary>Docked at the right.</summary>
		Right,
		/// <summary>Floating in a window of its own.</summary>
		Floating
	}
}
