using System;

namespace Infragistics.Win
{
	/// <summary>
	/// System sound events.
	/// </summary>
	public enum SoundEvents
	{
		Asterisk,
		Exclamation,
		Hand,
		Question,
		Start,
		Exit
	}
}
