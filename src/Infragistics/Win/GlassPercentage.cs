using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How much of a glass gradient is the highlighted part.
	/// </summary>
	public enum GlassPercentage
	{
		Glass20,
		Glass37,
		Glass50
	}
}
