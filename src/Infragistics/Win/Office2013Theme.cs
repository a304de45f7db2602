using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2013 theme.
	/// </summary>
	public enum Office2013Theme
	{
		Default
	}
}
