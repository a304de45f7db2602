using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The side of a control its tabs are on.
	/// </summary>
	public enum TabLocation
	{
		Top,
		Bottom,
		Left,
		Right
	}
}
