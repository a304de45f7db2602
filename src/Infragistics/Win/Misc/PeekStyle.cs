using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The look of an UltraPeekPopup: the colour table its caption and borders are drawn with.
	/// </summary>
	public enum PeekStyle
	{
		/// <summary>The style resolves from the application style, else Office2013.</summary>
		Default,
		Office2003,
		Office2007,
		Office2010,
		Office2013,
		Scenic,
		VisualStudio2005,
		WindowsVista
	}
}
