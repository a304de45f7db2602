using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The paint messages an MDI parent still has to process.
	/// </summary>
	[Flags]
	public enum WmPaintEvents
	{
		/// <summary>None.</summary>
		None = 0,
		/// <summary>The non-client area must be painted.</summary>
		WM_NCPAINT = 1,
		/// <summary>The background must be erased.</summary>
		WM_ERASEBKGND = 2
	}
}
