using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The speed at which a group expands or collapses when animated.
	/// </summary>
	public enum AnimationSpeed
	{
		Slow,
		Medium,
		Fast
	}
}
