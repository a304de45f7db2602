using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes Margins reports in its PropChangeInfo.
	/// </summary>
	public enum MarginsPropertyIds
	{
		Bottom,
		Left,
		Right,
		Top
	}
}
