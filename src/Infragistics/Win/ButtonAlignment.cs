using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The side of an editor on which its buttons are placed.
	/// </summary>
	public enum ButtonAlignment
	{
		Default,
		Left,
		Right
	}
}
