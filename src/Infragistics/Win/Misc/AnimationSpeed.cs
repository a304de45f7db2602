using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How fast a desktop alert window animates.
	/// </summary>
	public enum AnimationSpeed
	{
		Default,
		Slow,
		Medium,
		Fast
	}
}
