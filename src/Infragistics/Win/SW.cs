using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The show commands of ShowWindow; the values are the SW_ commands of user32.
	/// </summary>
	internal enum SW
	{
		HIDE = 0,
		SHOWNORMAL = 1,
		SHOWNOACTIVATE = 4,
		SHOW = 5,
		SHOWNA = 8
	}
}
