using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The set of colors a color list shows.
	/// </summary>
	public enum ColorStyle
	{
		WebColors,
		SystemColors
	}
}
