using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A boolean that can be left at its default.
	/// </summary>
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}
}
