using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The directions in which the middle mouse button pans the preview.
	/// </summary>
	public enum MousePanning
	{
		Default,
		None,
		Horizontal,
		Vertical
	}
}
