using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The ribbon group layout alignment values.
	/// </summary>
	public enum RibbonGroupLayoutAlignment
	{
		Center,
		Near,
		Far
	}
}
