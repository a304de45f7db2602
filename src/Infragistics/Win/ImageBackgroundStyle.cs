using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How a background image fills its area.
	/// </summary>
	public enum ImageBackgroundStyle
	{
		Default,
		Centered,
		Tiled,
		Stretched,
		Resize,
		StretchToFitWithTile
	}
}
