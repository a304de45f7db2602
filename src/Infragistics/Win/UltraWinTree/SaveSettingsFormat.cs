using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The format the tree's settings are saved in.
	/// </summary>
	public enum SaveSettingsFormat
	{
		Binary,
		Xml
	}
}
