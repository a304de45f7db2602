using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// How a group displays its items, or that it hosts a container control.
	/// </summary>
	public enum GroupStyle
	{
		Default,
		SmallImagesWithText,
		LargeImagesWithText,
		SmallImages,
		LargeImages,
		LargeImagesWithTextBelow,
		SmallImagesWithTextOnRight,
		SmallIconWithText,
		LargeIconWithText,
		ControlContainer
	}
}
