using System;

namespace Infragistics.Win
{
	/// <summary>
	/// When an ink button is shown.
	/// </summary>
	public enum ShowInkButton
	{
		Default,
		Always,
		Never,
		Inherit,
		WhenInkAvailable
	}
}
