using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The relative hidden toolbar location values.
	/// </summary>
	public enum RelativeHiddenToolbarLocation
	{
		HiddenToolbarIsMoreOutside,
		HiddenToolbarIsOnSameRowWithHigherColumn,
		HiddenToolbarIsOnSameRowWithLowerColumn,
		HiddenToolbarIsMoreInside
	}
}
