using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How alpha blending is done when drawing.
	/// </summary>
	public enum AlphaBlendMode
	{
		Optimized,
		Standard,
		Disabled,
		DontAlphaBlend
	}
}
