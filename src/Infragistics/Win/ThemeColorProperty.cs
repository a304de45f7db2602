using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Color properties read from a visual style theme; the values are the TMT_ ids of the uxtheme API.
	/// </summary>
	public enum ThemeColorProperty
	{
		BORDERCOLOR = 3801,
		FILLCOLOR = 3802,
		TEXTCOLOR = 3803,
		EDGEDKSHADOWCOLOR = 3807,
		GRADIENTCOLOR1 = 3810,
		GRADIENTCOLOR2 = 3811
	}
}
