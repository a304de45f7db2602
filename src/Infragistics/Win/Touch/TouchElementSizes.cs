using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Sizes of elements in touch mode.
	/// </summary>
	public enum TouchElementSizes
	{
		Minimum,
		Optimal,
		InfrequentUse,
		ElementSpacing
	}
}
