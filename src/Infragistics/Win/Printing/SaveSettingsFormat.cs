using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The format the print document's settings are saved in.
	/// </summary>
	public enum SaveSettingsFormat
	{
		Binary,
		Xml
	}
}
