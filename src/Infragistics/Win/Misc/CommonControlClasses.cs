using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The common control classes InitCommonControlsEx registers (its ICC_ flags).
	/// </summary>
	public enum CommonControlClasses
	{
		AnimateClass = 0x00000080
	}
}
