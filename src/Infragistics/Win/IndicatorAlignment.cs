using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where an indicator is placed along its element.
	/// </summary>
	public enum IndicatorAlignment
	{
		Near,
		Center,
		Far
	}
}
