using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The side of a form a glow window is attached to.
	/// </summary>
	public enum GlowOrientation
	{
		Left,
		Top,
		Right,
		Bottom
	}
}
