using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where a drop-down list is aligned relative to its owner.
	/// </summary>
	public enum DropDownListAlignment
	{
		Left,
		Right,
		Center
	}
}
