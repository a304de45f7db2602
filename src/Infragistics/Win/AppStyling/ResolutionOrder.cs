using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The order in which a component's own settings and the application style are applied.
	/// </summary>
	public enum ResolutionOrder
	{
		Default,
		ControlOnly,
		ApplicationOnly,
		ControlThenApplication,
		ApplicationThenControl,
		None
	}
}
