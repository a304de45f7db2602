using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How colors of an image are rendered.
	/// </summary>
	public enum ColorRenderMode
	{
		Color,
		FullColor,
		Monochrome,
		GrayScale
	}
}
