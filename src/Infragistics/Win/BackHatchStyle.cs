using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The hatch pattern drawn over an element's back color.
	/// </summary>
	public enum BackHatchStyle
	{
		Default,
		None,
		Percent50,
		BackwardDiagonal
	}
}
