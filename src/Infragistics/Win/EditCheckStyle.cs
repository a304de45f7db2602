using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How a check editor draws its check.
	/// </summary>
	public enum EditCheckStyle
	{
		Standard,
		Check,
		Button,
		Custom
	}
}
