using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The phases of drawing an element that a draw filter can take over.
	/// </summary>
	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 0x1,
		BeforeDrawTheme = 0x2,
		AfterDrawTheme = 0x4,
		BeforeDrawBackColor = 0x8,
		AfterDrawBackColor = 0x10,
		BeforeDrawImageBackground = 0x20,
		AfterDrawImageBackground = 0x40,
		BeforeDrawBorders = 0x80,
		AfterDrawBorders = 0x100,
		BeforeDrawImage = 0x200,
		AfterDrawImage = 0x400,
		BeforeDrawForeground = 0x800,
		AfterDrawForeground = 0x1000,
		BeforeDrawChildElements = 0x2000,
		AfterDrawChildElements = 0x4000,
		BeforeDrawFocus = 0x8000,
		AfterDrawElement = 0x10000
	}
}
