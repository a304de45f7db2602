using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2010 color scheme.
	/// </summary>
	public enum Office2010ColorScheme
	{
		Default,
		Blue,
		Black,
		Silver
	}
}
