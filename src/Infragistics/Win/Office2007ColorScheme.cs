using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2007 color scheme.
	/// </summary>
	public enum Office2007ColorScheme
	{
		Default,
		Blue,
		Black,
		Silver
	}
}
