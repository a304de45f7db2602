using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style headers are drawn in.
	/// </summary>
	public enum HeaderStyle
	{
		Default,
		Standard,
		XPThemed,
		WindowsXPCommand,
		WindowsVista
	}
}
