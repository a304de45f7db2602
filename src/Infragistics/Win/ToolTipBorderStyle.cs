using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The border of a tool tip: none, the display style's default, raised, or solid.
	/// </summary>
	public enum ToolTipBorderStyle
	{
		Default,
		None,
		Raised,
		Solid
	}
}
