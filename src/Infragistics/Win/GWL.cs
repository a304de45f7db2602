using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The window data GetWindowLong reads; the values are the GWL_ indexes of user32.
	/// </summary>
	internal enum GWL
	{
		HWNDPARENT = -8,
		STYLE = -16,
		EXSTYLE = -20
	}
}
