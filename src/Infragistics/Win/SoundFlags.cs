using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Flags of a PlaySound call; the values are those of the winmm PlaySound API.
	/// </summary>
	[Flags]
	public enum SoundFlags
	{
		Asynchronous = 0x1,
		Alias = 0x10000,
		FileName = 0x20000,
		Resource = 0x40004
	}
}
