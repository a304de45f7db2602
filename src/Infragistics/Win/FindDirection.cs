using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The direction in which a neighbouring element is looked for.
	/// </summary>
	public enum FindDirection
	{
		Left,
		Right,
		Above,
		Below
	}
}
