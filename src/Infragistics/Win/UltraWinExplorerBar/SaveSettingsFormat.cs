using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The format the control's settings are saved in.
	/// </summary>
	public enum SaveSettingsFormat
	{
		Binary,
		Xml
	}
}
