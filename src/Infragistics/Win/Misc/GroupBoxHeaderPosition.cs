using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where the header of a group box shows.
	/// </summary>
	public enum GroupBoxHeaderPosition
	{
		Default,
		TopInsideBorder,
		TopOnBorder,
		TopOutsideBorder,
		RightInsideBorder,
		RightOnBorder,
		RightOutsideBorder,
		BottomInsideBorder,
		BottomOnBorder,
		BottomOutsideBorder,
		LeftInsideBorder,
		LeftOnBorder,
		LeftOutsideBorder
	}
}
