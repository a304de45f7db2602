using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The format a component's settings are saved in.
	/// </summary>
	public enum SaveSettingsFormat
	{
		Binary,
		Xml
	}
}
