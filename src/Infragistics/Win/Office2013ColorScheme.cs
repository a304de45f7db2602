using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2013 color scheme.
	/// </summary>
	public enum Office2013ColorScheme
	{
		Default,
		White,
		LightGray,
		DarkGray
	}
}
