/*
 * Gives each rectangle corner its own bit, so corners combine; each side value joins two corners.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Corners of a rectangle.
	/// </summary>
	[Flags]
	public enum Corners
	{
		None = 0,
		TopLeft = 1,
		TopRight = 2,
		BottomLeft = 4,
		BottomRight = 8,
		Top = TopLeft|TopRight,
		Bottom = BottomLeft|BottomRight,
		Left = TopLeft|BottomLeft,
		Right = TopRight|BottomRight,
		/// <summary>
		/// Top|Bottom sets all four bits: 1+2+4+8 = 15.
		/// </summary>
		All = Top|Bottom
	}
}
