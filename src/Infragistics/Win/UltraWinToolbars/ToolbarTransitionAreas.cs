/*
 * Area flags, each member a single bit, so they combine with bitwise or.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The toolbar transition areas values.
	/// </summary>
	[Flags]
	public enum ToolbarTransitionAreas
	{
		None = 0,
		Default = 1,
		Ribbon = 2,
		MainMenuTools = 4,
		ToolRow = 8,
		RibbonTools = 16,
		MenuItems = 32,
		ToolbarTools = 64,
		GalleryItems = 128,
		/// <summary>
		/// Equals 254, the seven area bits without Default's bit 1.
		/// </summary>
		All = Ribbon | MainMenuTools | ToolRow | RibbonTools | MenuItems | ToolbarTools | GalleryItems
	}
}
